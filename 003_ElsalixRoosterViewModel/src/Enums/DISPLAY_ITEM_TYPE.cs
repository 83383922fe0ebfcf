namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum DISPLAY_ITEM_TYPE
    {
        /// <summary>
        /// DEFAULT is 0, and the others take 1 to 6 in order.
        /// </summary>
        DEFAULT,
        DR_DISPLAY_LABEL,
        DR_LIST_ITEM,
        PAGER1_LIST_ITEM,
        RAD26_HEADER,
        RAD26_ITEM,
        RAD26_LABEL_ITEM,
        // How the hardware control window and the display label converter show a control's label
        Button,
        Fader,
        LABEL,
        LABEL_BOOLEAN_CONDITIONAL_COMMAND,
        LABEL_ENUM_SELECT,
        LABEL_FOR_SELECTOR,
    }
}
