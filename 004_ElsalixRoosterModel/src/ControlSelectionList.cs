using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The selections of a selector control, in order.
    /// </summary>
    public class ControlSelectionList : ElsalixObservableCollection<ControlSelection>
    {
        /// <summary>
        /// Adds a selection after the last, named by its position ("Selection 3").
        /// </summary>
        internal void addSelection()
        {
            ControlSelection last = this[Count - 1];
            ControlSelection.CreateControlSelection(last.ConfigMgr, last.ParentControl, "Selection " + (Count + 1));
        }

        /// <summary>
        /// Removes the last selection.
        /// </summary>
        internal void deleteSelection()
        {
            this[Count - 1].Delete();
        }
    }
}
