/*
 * Lists the cursor identifiers as one enum with two sets of names. The upper-case OVER_ and PAN_
 * set runs from 0, and a second set used by the ViewModel and View starts after it so their values
 * never overlap. Default and POINTER are aliases that share values with other members.
 */
namespace Elsalix.BridaNix.Utilities
{
    /// <summary>
    /// Specifies identifiers to indicate the mouse icon shown at a given time.
    /// </summary>
    public enum ElsalixCursorType
    {
        /// <summary>
        /// DEFAULT is 0, so an unassigned field or default(ElsalixCursorType) holds DEFAULT, not
        /// NONE.
        /// </summary>
        DEFAULT,

        /// <summary>
        /// The entries count up from OVER_TEXT = 1, so OVER_WEB_ELEMENT_MOVING ends this set at 51.
        /// </summary>
        OVER_TEXT,
        OVER_DEVICE_HAL,
        OVER_DEVICE_RAD,
        OVER_DEVICE_DR,
        OVER_DEVICE_EXP,
        OVER_DEVICE_MOVING,
        OVER_LOCATE,
        OVER_BLOCK,
        OVER_BLOCK_MOVING,
        OVER_BLOCK_IN,
        OVER_BLOCK_OUT,
        OVER_BLOCK_DYN,
        OVER_BLOCK_FILT,
        OVER_BLOCK_MISC,
        OVER_BLOCK_MIX,
        OVER_BLOCK_PAGE,
        OVER_BLOCK_CONF,
        OVER_BLOCK_SEL,
        OVER_WIRE,
        OVER_WIRE_MOVING,
        OVER_WIRE_TAG,
        OVER_ENDPOINT,
        OVER_ENDPOINT_MOVING,
        OVER_KNOB,
        OVER_KNOB_MOVING,
        OVER_GRAPHHANDLE,
        OVER_GRAPHHANDLE_MOVING,
        OVER_ANYTHING,
        OVER_ANYTHING_MOVING,
        OVER_LINK,
        OVER_PRESET,
        OVER_ROOM,
        OVER_ROOM_MOVING,
        OVER_WALL,
        OVER_METER,

        OVER_LABEL,

        PAN_WORKSPACE,
        PAN_WORKSPACE_PANNING,

        OVER_WEB_ELEMENT_COMMAND,
        OVER_WEB_ELEMENT_LEVEL,
        OVER_WEB_ELEMENT_SELECTOR,
        OVER_WEB_ELEMENT_TOGGLE,
        OVER_WEB_ELEMENT_IMAGE,
        OVER_WEB_ELEMENT_PAGELINK,
        OVER_WEB_ELEMENT_WORKSPACELABEL,
        OVER_WEB_ELEMENT_HORIZONTALSEPARATOR,
        OVER_WEB_ELEMENT_VERTICALSEPARATOR,
        OVER_WEB_ELEMENT_LOGINBUTTON,
        OVER_WEB_ELEMENT_LOGOUTBUTTON,
        OVER_WEB_ELEMENT_NAVIGATION_PANEL,
        OVER_WEB_ELEMENT_MOVING,

        /// <summary>
        /// The names the ViewModel and View use beside the ones above; Default is DEFAULT.
        /// </summary>
        Default = DEFAULT,
        /// <summary>
        /// Without this explicit start, Arrow would follow Default (0) and take 1, the same value
        /// as OVER_TEXT. Starting at OVER_WEB_ELEMENT_MOVING + 1 (52) keeps the second set apart
        /// from the first.
        /// </summary>
        Arrow = OVER_WEB_ELEMENT_MOVING + 1,
        Pointer,
        /// <summary>
        /// POINTER has Pointer's value (53), so ToString on that value may return either name, and
        /// a switch cannot have a case for both. MOUSE then continues at 54.
        /// </summary>
        POINTER = Pointer,
        MOUSE,
        BlankCursor,
        Label,
        Help,
        HandReady,
        HandClicked,
        ClickHand,
        CursorReady,
        CursorDrag,
        PanReady,
        PanClicked,
        DraggingUiElement,
        DragCopy,
        DragImage,
        DragWebControl,
        AddStoredPreset,
        Load,
        BusyHour,
        ComWait,
        RadWait,
        ResWait,
        Dnd_DSP_Input,
        Dnd_DSP_Output,
        Dnd_DSP_Dynamic,
        Dnd_DSP_FilterEQ,
        Dnd_DSP_Misc,
        Dnd_DSP_MixMatrix,
        Dnd_DSP_PagingRommCmb,
        Dnd_DSP_Conferencing,
        Dnd_DSP_Selectors,
        Dnd_DSP_Wires,
        DRAG_WORKSPACELABEL,
        DRAG_HORIZONTALSEPARATOR,
        DRAG_VERTICALSEPARATOR,
        DRAG_LOGOUTBUTTON,
        WebControlDragCommandControl,
        WebControlDragLevelControl,
        WebControlDragSelectorControl,
        WebControlDragToggleControl,

        /// <summary>
        /// NONE is the last member, so it holds the highest value, and inserting members above it
        /// changes its number.
        /// </summary>
        NONE
    }
}
