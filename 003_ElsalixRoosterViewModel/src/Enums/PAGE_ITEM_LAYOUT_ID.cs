/*
 * Keys for layout measures of control page items, grouped by prefix: frame, label, panel, control,
 * level, select, toggle switch, navigation panel and separator. Values are positional from
 * FRAME_PADDING at 0, so LEVEL_BUTTON_HEIGHT is 15 and SEPARATOR_RADIUS, the last, is 33.
 * Inserting a key anywhere but the end shifts every later value.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum PAGE_ITEM_LAYOUT_ID
    {
        FRAME_PADDING,
        FRAME_MIN_WIDTH,
        FRAME_MIN_HEIGHT,
        LABEL_FONTSIZE,
        PANEL_PADDING,
        PANEL_BORDER_WIDTH,
        PANEL_BORDER_RADIUS,
        CONTROL_PADDING,
        CONTROL_SPACING,
        CONTROL_BORDER_WIDTH,
        CONTROL_BORDER_RADIUS,
        CONTROL_GRIP_RADIUS,
        CONTROL_INDICATOR_SIZE,
        CONTROL_FONT_SIZE,
        CONTROL_ENABLE_MARGIN,
        LEVEL_BUTTON_HEIGHT,
        LEVEL_BUTTON_WIDTH,
        LEVEL_ARROW_SIZE,
        LEVEL_HANDLE_SIZE,
        LEVEL_HANDLE_RADIUS,
        LEVEL_GRIP_RADIUS,
        LEVEL_SLIDERCHANNEL_SIZE,
        LEVEL_VALUE_HEIGHT,
        LEVEL_VALUE_WIDTH,
        SELECT_BUTTON_HEIGHT,
        SELECT_INDICATOR_RADIUS,
        TOGGLESWITCH_CONTROL_RADIUS,
        TOGGLESWITCH_HANDLE_RADIUS,
        TOGGLESWITCH_GRIP_RADIUS,
        TOGGLESWITCH_HANDLE_WIDTH,
        TOGGLESWITCH_FONT_SIZE,
        NAVPANEL_BUTTON_HEIGHT,
        SEPARATOR_PADDING,
        SEPARATOR_RADIUS,
    }
}
