using System.ComponentModel;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Zone state is held in Parameter objects: active state, paging bus index and name. These can
    /// be addressed like any other parameter, and the interface also raises PropertyChanged.
    /// </summary>
    public interface IPagingZoneBlock : INotifyPropertyChanged
    {
        /// <summary>
        /// Add a page audio paging zone input node to this zone.
        /// </summary>
        Node AddPageInputNode();

        /// <summary>
        /// Get the parameter that controls the active state of this zone.
        /// </summary>
        Parameter PageActiveParameter { get; }
        /// <summary>
        /// Get the parameter that controls the paging bus selection for this zone.
        /// </summary>
        Parameter PageIndexParameter { get; }
        /// <summary>
        /// Get the parameter that controls the name of this zone.
        /// </summary>
        Parameter NameParameter { get; }
        /// <summary>
        /// Get the nodes representing the inputs for this zone.
        /// </summary>
        NodeGroup PagingInputNodes { get; }
        /// <summary>
        /// Get the paging zones for this block.
        /// </summary>
        PagingZoneList Zones { get; }
    }
}
