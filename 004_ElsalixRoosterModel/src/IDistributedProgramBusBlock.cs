namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Internal, so only this assembly can query distributed program bus nodes.
    /// </summary>
    internal interface IDistributedProgramBusBlock
    {
        /// <summary>
        /// Get the nodes that represent the distributed program buses for the given device. Note that Rocket hosts provide no
        /// nodes through this property and should be prevented from returning such nodes via the IsPassthrough code mechanism.
        /// </summary>
        NodeGroup DistributedProgBusNodes { get; }
    }
}
