/*
 * Wraps one model Control as an item in the web controls palette, so it can be shown, selected,
 * deleted or dragged onto a web page. The constructor derives the page item type and drag cursor
 * from the control's type, and asks the currently selected web page whether the control may be
 * added. The item cleans itself up when the model control raises OnObjectDeleted. While a drag is
 * running it sets a flag on the shared WebControlsProperty_VM and clears it when the drag ends.
 */
using System;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.BridaNix.DnD;
using Elsalix.BridaNix.Utilities;

#pragma warning disable 105
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
#pragma warning restore 105

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
	public class ControlPaletteItem_VM : WebControlsPaletteItem_VM, IMatchable, IDragSource
	{
		#region Private Members
		/// <summary>
		/// Model control this item wraps; IsMatch compares against it by reference.
		/// </summary>
		private Control _control;

		private Boolean _isItemUsedOnPage;
		/// <summary>
		/// Starts true, so an item stays addable when no valid page is selected at construction
		/// time.
		/// </summary>
		private Boolean _canBeAddedToPage = true;

		protected UI_SELECTION_STATE _uiSelectionState = UI_SELECTION_STATE.NORMAL;

		#endregion Private Members

		#region Constructors

		public ControlPaletteItem_VM(Control control, WebControlsProperty_VM webControlsPropertyVM)
			: base(webControlsPropertyVM)
		{                        
			_control = control;
			// The ControlItem_VM is built before the switch because the switch reads its Type.
			ControlItemVM = new ControlItem_VM(_control, null, false);

			// A type outside these four cases leaves ItemType and CursorType at whatever the base
			// class holds.
			switch (ControlItemVM.Type)
			{
				case CONTROL_TYPE.BOOLEAN:
					ItemType = WEB_PAGE_ITEM_TYPE.TOGGLE_CONTROL;
					CursorType = ElsalixCursorType.WebControlDragToggleControl;
					break;

				case CONTROL_TYPE.COMMAND:
					ItemType = WEB_PAGE_ITEM_TYPE.COMMAND_CONTROL;
					CursorType = ElsalixCursorType.WebControlDragCommandControl;
					break;

				case CONTROL_TYPE.LEVEL:
					ItemType = WEB_PAGE_ITEM_TYPE.LEVEL_CONTROL;
					CursorType = ElsalixCursorType.WebControlDragLevelControl;
					break;

				case CONTROL_TYPE.SELECTOR:
					ItemType = WEB_PAGE_ITEM_TYPE.SELECTOR_CONTROL;
					CursorType = ElsalixCursorType.WebControlDragSelectorControl;
					break;
			}

			// Only checked when a valid page is selected;
			// ControlTypePaletteItem_VM.UpdateCanAddToPage refreshes this later for the whole
			// palette.
			if (webControlsPropertyVM.SelectedWebPageIsValid == true)
				CanBeAddedToPage = webControlsPropertyVM.SelectedWebPageWorkspaceVM.WebPageVM.WebPage.CanAddControl(control);

			// Removed again in Cleanup, so the model does not keep this view model reachable after
			// cleanup.
			control.OnObjectDeleted += control_OnObjectDeleted;
		}

		#endregion Constructors

		#region Event Handlers

		/// <summary>
		/// A deleted model control makes this item dead, so it releases its subscriptions and its
		/// child view model.
		/// </summary>
		private void control_OnObjectDeleted(Object sender)
		{
			Cleanup();
		}

		#endregion Event Handlers

		#region Public Properties

		public ControlItem_VM ControlItemVM { get; private set; }

		public Boolean IsItemUsedOnPage
		{
			get { return _isItemUsedOnPage; }
			set
			{
				// Both properties are raised, so bindings to the negated IsItemNotUsedOnPage
				// refresh as well.
				if (value != _isItemUsedOnPage)
				{
					_isItemUsedOnPage = value;
					RaisePropertyChanged("IsItemUsedOnPage");
					RaisePropertyChanged("IsItemNotUsedOnPage");
				}
			}
		}

		public Boolean IsItemNotUsedOnPage
		{
			get { return !_isItemUsedOnPage; }
		}

		public virtual UI_SELECTION_STATE UISelectionState
		{
			get { return _uiSelectionState; }
			// No equality check here, so every assignment raises both notifications, even when the
			// state is unchanged.
			set
			{
				_uiSelectionState = value;

				RaisePropertyChanged("UISelectionState");
				RaisePropertyChanged("IsSelected");
			}
		}

		public Boolean IsSelected
		{
			// Only SELECTED_PRIMARY counts as selected; other selection states give false.
			get { return (_uiSelectionState == UI_SELECTION_STATE.SELECTED_PRIMARY); }
		}

		public Boolean CanBeAddedToPage
		{
			get { return _canBeAddedToPage; }
			set
			{
				if (value != _canBeAddedToPage)
				{
					_canBeAddedToPage = value;
					RaisePropertyChanged("CanBeAddedToPage");
				}
			}
		}

		#endregion Public Properties

		#region ViewModelBase Overrides

		public override void Cleanup()
		{
			if (_control != null)
				_control.OnObjectDeleted -= control_OnObjectDeleted;
			ControlItemVM.Cleanup();

			base.Cleanup();
		}

		#endregion ViewModelBase Overrides

		#region Methods

		public void DeleteControl()
		{
			// Passes true to the model's Remove; a successful delete raises OnObjectDeleted, which
			// runs Cleanup on this item.
			ControlItemVM.Control.Remove(true);
		}

		#endregion Methods

		#region IMatchable Members

		public Boolean IsMatch(object control)
		{
			// Reference comparison against the wrapped model control, so Collection_VM can find
			// the view model that belongs to a given model object.
			return _control == control;
		}

		public Boolean IsMatchingVM(ControlPaletteItem_VM controlPaletteItemVM)
		{
			return (this == controlPaletteItemVM);
		}

		#endregion IMatchable Members

		#region Commands

		RelayCommand deleteControlCommand;
		public ICommand DeleteControlCommand
		{
			get
			{
				if (deleteControlCommand == null)
				{
					deleteControlCommand = new RelayCommand(
						() => doDeleteControlCommand(),
						() => canDeleteControl()
					);
				}
				return deleteControlCommand;
			}
		}
		private void doDeleteControlCommand()
		{
			DeleteControl();
		}
		private bool canDeleteControl()
		{
			bool ret = true;

			return ret;
		}

		#endregion

		#region IDragSource

		/// <summary>
		/// The drag payload is this view model itself, tagged with a fixed name and offered as a
		/// copy, so the control stays in the palette after the drop.
		/// </summary>
		public void StartDrag(DragSourceInfo dragSourceInfo)
		{
			dragSourceInfo.Operation = DragDropOp.Copy;
			dragSourceInfo.Name = "WebControls_CONTROL_Palette";
			dragSourceInfo.Data = this;

			// Raised here and cleared in EndDrag; the two calls must stay paired or the flag is
			// left set.
			WebControlsPropertyVM.IsWebItemDragInProgress = true;
		}

		public void EndDrag(DragSourceInfo dragSourceInfo)
		{
			WebControlsPropertyVM.IsWebItemDragInProgress = false; 
		}

		#endregion IDragSource
	}
}
