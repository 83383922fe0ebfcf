using GalaSoft.MvvmLight;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;

namespace Elsalix.Rooster.ViewModel.Managers
{
public class WebPageSelections : ElsalixObservableCollection<WebPageItem_VM>
{
	public WebPageSelections() : base()
	{
	}
}

public class WebControlsSelectionManager : ViewModelBase
{
	public WebControlsSelectionManager()
	{
		this._currentSelection = new WebPageSelections();
	}

	/// <summary>
	/// Read-only indicator property when we are in a state of having 
	/// one or more selected elements.
	/// </summary>
	public bool HasSelections
	{
		// Computed on each read and never raised through PropertyChanged, so bindings do not
		// refresh when the selection changes.
		get { return this._currentSelection.Count > 0; }
	}

	/// <summary>
	/// The current viable selections (those that a future command will act upon)
	/// </summary>
	public WebPageSelections CurrentSelection
	{
		get { return this._currentSelection; }
	}

	public void SelectItem(WebPageItem_VM webPageItemVM)
	{
		// Single selection: every other item is reset to NORMAL before this one is marked.
		this.DeselectAll();
		this.AddToSelection(webPageItemVM);
	}

	/// <summary>
	/// Does not check for duplicates; adding an item already selected puts it in the list twice.
	/// </summary>
	public void AddToSelection(WebPageItem_VM webPageItemVM)
	{
		webPageItemVM.UISelectionState = UI_SELECTION_STATE.SELECTED_PRIMARY;
		this._currentSelection.Add(webPageItemVM);
	}

	public void RemoveFromSelection(WebPageItem_VM webPageItemVM)
	{
		webPageItemVM.UISelectionState = UI_SELECTION_STATE.NORMAL;
		this._currentSelection.Remove(webPageItemVM);
	}

	public void DeselectAll()
	{
		// States are reset before Clear, since afterwards the items can no longer be reached.
		foreach (var webPageItemVM in _currentSelection)
		{
			webPageItemVM.UISelectionState = UI_SELECTION_STATE.NORMAL;
		}
		this._currentSelection.Clear();
	}

	/// <summary>
	/// Empties the list without resetting UISelectionState, so the removed items keep showing as
	/// selected.
	/// </summary>
	public void ClearAll()
	{
		this._currentSelection.Clear();
	}	

	#region Private Members

	private WebPageSelections _currentSelection;

	#endregion
}
}
