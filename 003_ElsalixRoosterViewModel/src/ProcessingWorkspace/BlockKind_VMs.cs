using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    /// <summary>
    /// A room combine block, which the workspace draws with templates of its own.
    /// </summary>
    public class RoomCombineBlock_VM : Block_VM
    {
        public RoomCombineBlock_VM(Block block) : base(block)
        {
        }
    }

    /// <summary>
    /// A label placed on the workspace.
    /// </summary>
    public class LabelBlock_VM : Block_VM
    {
        public LabelBlock_VM(Block block) : base(block)
        {
        }
    }

    /// <summary>
    /// The source end of a wire tag, which carries a branch across the workspace by name.
    /// </summary>
    public class WireTagSourceBlock_VM : Block_VM
    {
        public WireTagSourceBlock_VM(Block block) : base(block)
        {
        }
    }

    /// <summary>
    /// The destination end of a wire tag.
    /// </summary>
    public class WireTagDestinationBlock_VM : Block_VM
    {
        public WireTagDestinationBlock_VM(Block block) : base(block)
        {
        }
    }
}
