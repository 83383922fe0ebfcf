using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Interfaces
{
    /// <summary>
    /// An item of a workspace that a SelectionManager selects.
    /// </summary>
    public interface ISelectable
    {
        UI_SELECTION_STATE UISelectionState { get; set; }
    }
}
