namespace Elsalix.Rooster.Model
{
    public enum DeviceModel
    {
        //Hosts
        HAL1 = 301,
        /// <summary>
        /// Models are numbered by hundreds: 1xx RAD devices, 2xx log devices, 3xx hosts, 4xx
        /// expansions, 5xx pagers and 9xx AM.
        /// </summary>
        HAL2 = 302,
        HAL3 = 303,
        HAL1X = 304,
        HAL4 = 305,
        HAL3s = 306,

        //Expansions
        EXP1 = 401,
        /// <summary>
        /// X expansions start at 411 rather than 402 and leave 414 and 416 unused.
        /// </summary>
        EXP1X = 411,
        EXP2X = 412,
        EXP3X = 413,
        EXP5X = 415,
        EXP7X = 417,

        //Rapid Log Devices
        DR1 = 201,
        DR2 = 202,
        DR3 = 203,
        DR4 = 204,
        DR5 = 205,
        DR6 = 206,

        AM1 = 901, // reserved for possible future use
        AM2 = 902, // reserved for possible future use

        //Pagers
        Pager1 = 501,

        //RAD only RX Devices
        RAD16z = 116,

        //RAD only TX Devices
        RAD26 = 126
    }

    public enum DeviceReturn
    {
        OK,
        Failed,
        HAL1Unsupported
    }
}
