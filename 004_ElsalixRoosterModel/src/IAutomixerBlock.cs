namespace Elsalix.Rooster.Model
{
    public interface IAutomixerBlock
    {
        /// <summary>
        /// A cascade input is a pair, a mix input port and its amplitude port. Removal and moves
        /// take that pair as one NodeGroup.
        /// </summary>
        void AddCascadeInput(AudioPort MixInput, AudioPort Amplitude);
        void RemoveCascadeInput(NodeGroup ExpandInPair);

        /// <summary>
        /// Attempt to move a cascade input pair from one location to another. Note that this only applies
        /// to RAD Automixers with Combined cascade inputs. Rapid Automixers will either not have them or will
        /// not use this method.
        /// </summary>
        /// <param name="ExpandInPair"></param>
        /// <param name="sourcePort"></param>
        /// <param name="targetPort"></param>
        /// <param name="resetOldPP"></param>
        void MoveCascadeInput(NodeGroup ExpandInPair, DevicePort sourcePort, DevicePort targetPort, bool resetOldPP);

        bool CanAddCascadeInput { get; }
        ParameterGroup PriorityLevels { get; }
    }
}
