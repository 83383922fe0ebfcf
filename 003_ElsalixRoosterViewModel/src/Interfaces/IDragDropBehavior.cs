using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Interfaces
{
    /// <summary>
    /// A view model that shows itself as a drag source or drop target while a drag goes on.
    /// </summary>
    public interface IDragDropBehavior
    {
        UI_DND_HIGHLIGHT_STATE DnDHighlightState { get; set; }
    }
}
