using System.Collections.ObjectModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Interfaces;

namespace Elsalix.Rooster.ViewModel.Managers
{
    /// <summary>
    /// The selected items of one workspace. The first item selected is the primary one; each
    /// item shows its state through UISelectionState.
    /// </summary>
    public class SelectionManager
    {
        public SelectionManager()
        {
            CurrentSelection = new ObservableCollection<ISelectable>();
        }

        public ObservableCollection<ISelectable> CurrentSelection { get; private set; }

        /// <summary>
        /// Makes the item the only one selected.
        /// </summary>
        public void SelectItem(ISelectable item)
        {
            DeselectAll();
            AddToSelection(item, true);
        }

        /// <summary>
        /// Adds the item to the selection; as the primary one when asked or when it is the first.
        /// </summary>
        public void AddToSelection(ISelectable item, bool makePrimary = false)
        {
            if (item == null || CurrentSelection.Contains(item))
            {
                return;
            }
            if (makePrimary || CurrentSelection.Count == 0)
            {
                foreach (ISelectable selected in CurrentSelection)
                {
                    selected.UISelectionState = UI_SELECTION_STATE.SELECTED_SECONDARY;
                }
                CurrentSelection.Insert(0, item);
                item.UISelectionState = UI_SELECTION_STATE.SELECTED_PRIMARY;
            }
            else
            {
                CurrentSelection.Add(item);
                item.UISelectionState = UI_SELECTION_STATE.SELECTED_SECONDARY;
            }
        }

        /// <summary>
        /// Takes the item out of the selection; the next one becomes the primary one.
        /// </summary>
        public void RemoveFromSelection(ISelectable item)
        {
            if (CurrentSelection.Remove(item))
            {
                item.UISelectionState = UI_SELECTION_STATE.NORMAL;
                if (CurrentSelection.Count > 0)
                {
                    CurrentSelection[0].UISelectionState = UI_SELECTION_STATE.SELECTED_PRIMARY;
                }
            }
        }

        public void DeselectAll()
        {
            foreach (ISelectable item in CurrentSelection)
            {
                item.UISelectionState = UI_SELECTION_STATE.NORMAL;
            }
            CurrentSelection.Clear();
        }
    }
}
