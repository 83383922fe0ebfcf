/*
 * Two internal enums: one gives the rules for how many parameter instances exist, and the other
 * gives the kinds of parameter index.
 */
namespace Elsalix.Rooster.Model
{
    internal enum ParameterGroupingRule
    {
        InstancePerBlock = 1,
        InstancePerInputXOutput,
        InstancePerBand,
        /// <summary>
        /// The numbering skips 4, 5, 9, 10 and 15 to 18, because each explicit value restarts the
        /// sequence.
        /// </summary>
        InstancePerInputNode = 6,
        InstancePerOutputNode,
        InstancePerMixer,
        InstancePerRoom = 11,
        InstancePerAutomixInputInRoom,
        InstancePerMixerInputInRoom,
        RoomCountMinusRoomIndexInstancesPerRoom,
        ConferenceMixerCrosspoint = 19,
        FIRCoefficient
    };

    internal enum ParameterIndexType
    {
        DSP = 1,
        ECM,
        GUI,
        PS,
        PP,
        SSP,
        RC
    };

}
