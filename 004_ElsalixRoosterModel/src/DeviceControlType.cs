namespace Elsalix.Rooster.Model
{
    public enum DeviceControlType
    {
        // These are device control type reference ids used when creating/loading controls for devices.
        RelayOut = 1,
        /// <summary>
        /// Values are implicit from RelayOut = 1, so inserting or reordering a member shifts every
        /// later id. Add new types at the end only.
        /// </summary>
        LogicIn,
        DR1Level,
        DR2Combo,
        DR3Combo,
        Pager1,
        ThirdParty,
        DR4LogicIns,
        DR4LogicOuts,
        DR4Levels,
        DR4IRIns,
        DR5LogicIO,
        HAL2IRIns,
        RAD27USBConnectionStatus,
        EXP3xLogicOut,
        RAD16zLogicIns,
        RAD16zLogicOuts,
        ScheduledEvents,
        RAD26GenericLogicIns,
        RAD26PlugDetectLogicIns,
        RAD26Display,
        RAD26LogicOuts,
        RAD26DisplayParms,
        RAD26InputBlockParms,
        RAD26OutputBlockParms,

        // Names used by code written for other hardware. Those this hardware has stand for its
        // types; the others match no device control of this hardware.
        EVENTS = ScheduledEvents,
        EVENT_LIST = ScheduledEvents,
        HOST = 100,
        GPIO,
        GPIOPULLUP,
        GPIORELAY,
        XLR,
        DTP_4R,
        RP22_GPIO,
        DEVICE_CONTROL_RMI50_GPIO,
        DEVICE_CONTROL_DSIO_ONBOARD_GPIO,
        RAD26_ICVLINX_RFID,
        CONTACTCLOSURE,
        CONTROLSOURCE,
        CONTROLDESTINATION,
        CONTROLSINK,
        STATSDISPLAY,

        // Port counts of two of those device controls.
        GPIO_PortCount = 8,
        RAD26_ICVLINX_RFID_PortCount = 8
    };
}
