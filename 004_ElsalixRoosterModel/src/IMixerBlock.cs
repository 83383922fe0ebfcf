namespace Elsalix.Rooster.Model
{
    /// <summary>Interface implemented by mixer blocks that specifies which parameters may be included in preset definitions.</summary>
    public interface IMixerBlock
    {
        /// <summary>Parameter to store priority level values.</summary>
        Parameter PriorityLevel { get; }

        /// <summary>Parameters that store input mute values.</summary>
        ParameterGroup InputMuteParameters { get; }
        /// <summary>Parameters that stores input gain values.</summary>
        ParameterGroupList OutputParameters { get; }
        /// <summary>Parameters that stores crosspoint level values.</summary>
        ParameterGroupListList CrosspointParameters { get; }

        /// <summary>Input meters for IMixerBlock descendants.</summary>
        MeterGroup InputMeters { get; }
        /// <summary>Output meters for IMixerBlock descendants.</summary>
        MeterGroup OutputMeters { get; }
    }
}
