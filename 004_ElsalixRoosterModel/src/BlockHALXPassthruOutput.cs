using System.Reflection;

using Elsalix.ElsalixFrame.Utilities;

using MsgBlock = Elsalix.common.messages.model.Block;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A hidden block on the host (type 144) that expansion-bus routing puts after a processing
    /// output whose audio must leave for a device. A hidden branch feeds its one input node, and
    /// routing sets the DSP node ID of its one output node to the HAL input or bus channel the
    /// audio goes to, so that the compiler routes to it.
    /// </summary>
    public class BlockHALXPassthruOutput : Block
    {
        #region Protected and Private Fields and Constants
        private const string CLASSNAME = "BlockHALXPassthruOutput";
        internal const uint BLOCK_TYPE_ID = 144u;
        #endregion

        internal BlockHALXPassthruOutput(ConfigManager configMgr, MsgBlock blockMessage)
            : base(configMgr, blockMessage, configMgr.ConfiguredHost)
        {
            addNodeGroup(_inputNodeGroups, NodeType.InputPort);
            addNodeGroup(_outputNodeGroups, NodeType.OutputPort);
        }

        #region Public Properties
        /// <summary>
        /// Its audio leaves for the expansion bus, so the hidden branch into it counts as an
        /// expansion-bus branch.
        /// </summary>
        public override bool XBusOutput
        {
            get { return true; }
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Takes the block out of the configuration while routing is rebuilt for the compiler. The
        /// hidden branches on it are deleted first, and nothing is compiled here.
        /// </summary>
        internal void delete()
        {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "Processing View Block Operation", "");
            _configMgr.Blocks.Remove(this);
            RaiseObjectDeleted(this);
        }
        #endregion
    }
}
