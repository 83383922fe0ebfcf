/*
 * Names each colored part of a web page and its elements: the page background, the workspace
 * label's border, background and text, and the panels. It also covers control borders, grips,
 * states and text, the separator, and a further set of color picker entries.
 * WorkspaceLabelPageItem_VM passes WORK_LABEL_TEXT, WORK_LABEL_BACK and WORK_LABEL_BORDER_BASE to
 * its three color view-models.
 */
namespace Elsalix.Rooster.ViewModel.Enums
    {
    public enum WEB_ELEMENT_COLOR_ID
        {
        PAGE_BACK,

        WORK_LABEL_BORDER_EDGE,
        WORK_LABEL_BORDER_BASE,
        WORK_LABEL_BORDER_FADE,

        WORK_LABEL_BACK,
        WORK_LABEL_TEXT,

        PANEL_BORDER_EDGE,
        PANEL_BORDER_BASE,
        PANEL_BORDER_FADE,
        PANEL_BACK,

        CONTROL_BORDER_EDGE,
        CONTROL_BORDER_BASE,
        CONTROL_BORDER_FADE,

        CONTROL_GRIP_BASE,
        CONTROL_GRIP_FADE,

        CONTROL_DISABLED,

        CONTROL_TEXT,
        CONTROL_LED_ON,
        CONTROL_LED_OFF,
        CONTROL_TEXT_ON,
        CONTROL_TEXT_OFF,
        CONTROL_LABEL_TEXT,

        SEPARATOR_BASE,
        // Colors of the View's color picker (past the theme tables: white, GetThemeColorString)
        Foreground,
        LineChartSeries1,
        MeterOutline,
        NumberOff,
        PanelBorder,
        Border,
        TextboxBorder,
        Major,
        Minor,
        Accent,
        }
    }
