/*
 * Keys for the colors of control page items: page background, workspace label, panel, control
 * parts and separator. Values are positional from PAGE_BACK at 0, so SEPARATOR_BASE, the last, is
 * 19.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum PAGE_ITEM_COLOR_ID
    {
        PAGE_BACK,
        WORK_LABEL_BORDER_EDGE,
        WORK_LABEL_BACK,
        WORK_LABEL_TEXT,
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
        SEPARATOR_BASE
    }
}
