/*
 * Flag set of device property groups, one bit each, from Name (0x0001) to OutputPowerMode
 * (0x1000). No member is 0, so an empty set has no name.
 */
using System;

namespace Elsalix.Rooster.ViewModel.Enums
{
    [Flags]
    public enum DEVICE_PROPERTYSET
    {
        Name = 0x0001,
        NameAndLocate = 0x0002,
        StatusAndHealth = 0x0004,
        LEDSettings = 0x0008,
        IOChannels = 0x0010,
        BacklightSettings = 0x0020,
        ControlMode = 0x0040,
        OutputPowerTap = 0x0080,
        DanteInformation = 0x0100,
        AmbientSenstivity = 0x0200,
        ResetDanteModuleConfig = 0x0400,
        DanteRenameWarning = 0x0800,
        OutputPowerMode = 0x1000
    }
}
