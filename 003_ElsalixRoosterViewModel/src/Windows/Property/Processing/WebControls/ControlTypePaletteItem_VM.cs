/*
 * Represents one control type (level, toggle, selector or command) in the web controls palette,
 * along with the list of that type's controls. The constructor picks the matching
 * ThirdPartyControlManager list and wraps each Control in it as a ControlPaletteItem_VM through
 * Collection_VM. Commands add new controls of this type to the manager. Two update methods push
 * the state of a web page onto the child items: whether each control can still be added to it, and
 * each control's selection state on that page.
 */
using System;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

#pragma warning disable 105
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using Elsalix.ElsalixFrame.Utilities;
#pragma warning restore 105

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
	public class ControlTypePaletteItem_VM : WebControlsPaletteItem_VM
	{
		#region Private Members

		private String _name = String.Empty;

		private CONTROL_TYPE _type;

		/// <summary>
		/// Shared manager; the constructor reads one of its four lists, and AddControl and
		/// canAddControl use it again later.
		/// </summary>
		private ThirdPartyControlManager _tpControlManager;

		#endregion Private Members

		#region Constructors

		public ControlTypePaletteItem_VM(ThirdPartyControlManager thirdPartyControlManager, CONTROL_TYPE type, WebControlsProperty_VM webControlsPropertyVM)
			: base(webControlsPropertyVM)
		{
			_tpControlManager = thirdPartyControlManager;
			_type = type;
			
			// Stays null for a type outside the four cases, and then no collection is created.
			ControlList list = null;

			switch (type)
			{
				case CONTROL_TYPE.LEVEL:
					list = _tpControlManager.Levels;
					break;
				case CONTROL_TYPE.BOOLEAN:
					list = _tpControlManager.Toggles;
					break;
				case CONTROL_TYPE.SELECTOR:
					list = _tpControlManager.Selectors;
					break;
				case CONTROL_TYPE.COMMAND:
					list = _tpControlManager.Commands;
					break;
			}

			if (list !=  null)
				ControlPaletteItemCollectionVM = new Collection_VM<Control>(list, createControlPaletteItemVM);
		}

		#endregion Constructors

		#region Private Methods

		private IMatchable createControlPaletteItemVM(Object modelObject)
		{
			// An object that is not a Control becomes null through the as cast before it reaches
			// the item constructor.
			return new ControlPaletteItem_VM(modelObject as Control, WebControlsPropertyVM);
		}

		#endregion Private Methods
		
		#region Public Properties

		public Collection_VM<Control> ControlPaletteItemCollectionVM { get; private set; }

		public CONTROL_TYPE Type
		{
			get { return _type; }
			set
			{
				_type = value;
				RaisePropertyChanged("Type");
			}
		}

		public String Name
		{
			get 
			{
				// Built on first read and cached; assigning null or an empty string makes the next
				// read build it again from the current Type.
				if (String.IsNullOrEmpty(_name) == true)
					_name = SH.Get(SH.Format(SH.Get("String.WebControls.Palette_Name_Format"), Type.ToString()));

				return _name; 
			}
			set
			{
				_name = value;
				RaisePropertyChanged("Name");
			}
		}

		#endregion Public Properties

		#region ViewModelBase Overrides

		public override void Cleanup()
		{
			if (ControlPaletteItemCollectionVM != null)
			{
				ControlPaletteItemCollectionVM.Cleanup();
			}

			base.Cleanup();
		}

		#endregion ViewModelBase Overrides

		#region Methods

		public void AddControl()
		{
			try
			{
				// The target list is chosen again from _type, so a later change to Type switches
				// which list gets the new control.
				switch (_type)
				{
					case CONTROL_TYPE.LEVEL:
						_tpControlManager.Levels.AddControl();
						break;
					case CONTROL_TYPE.SELECTOR:
						_tpControlManager.Selectors.AddControl();
						break;
					case CONTROL_TYPE.BOOLEAN:
						_tpControlManager.Toggles.AddControl();
						break;
					case CONTROL_TYPE.COMMAND:
						_tpControlManager.Commands.AddControl();
						break;
				}
			}
			catch (Exception e)
			{
				// Any exception thrown while adding is caught and handed to GH.Oops instead of
				// being rethrown to the command.
				GH.Oops("ViewModel", "ControlTypePaletteItem_VM", "AddControl", "", e);
			}
		}

		public void UpdateCanAddToPage(WebPage_VM webPageVM)
		{
			// Asks the given page, control by control, whether it can take each palette control.
			foreach (ControlPaletteItem_VM controlPVM in ControlPaletteItemCollectionVM.ItemVMs)
			{
				controlPVM.CanBeAddedToPage = webPageVM.WebPage.CanAddControl(controlPVM.ControlItemVM.Control);
			}
		}

		/// <summary>
		/// Mirrors selection from page to palette: a palette control takes the UISelectionState of
		/// the first ControlPageItem_VM on the page with the same ControlID, or NORMAL if none has
		/// it. For example, if the page item with ControlID 7 is SELECTED_PRIMARY, the palette item
		/// for control 7 becomes SELECTED_PRIMARY and its IsSelected turns true.
		/// </summary>
		public void UpdateIsControlItemSelected(WebPage_VM webPageVM)
		{
			UI_SELECTION_STATE selState;
			ControlPageItem_VM currControlItemVM;

			foreach (ControlPaletteItem_VM controlPaletteItemVM in ControlPaletteItemCollectionVM.ItemVMs)
			{
				// Reset for each palette item, so one that is no longer on the page falls back to
				// NORMAL.
				selState = UI_SELECTION_STATE.NORMAL;

				foreach (WebPageItem_VM itemVM in webPageVM.WebPageItemCollectionVM)
				{
					if (itemVM is ControlPageItem_VM)
					{
						currControlItemVM = itemVM as ControlPageItem_VM;
						// Matching is by ControlID, not by object reference.
						if (currControlItemVM.ControlItemVM.Control.ControlID == controlPaletteItemVM.ControlItemVM.Control.ControlID)
						{
							selState = currControlItemVM.UISelectionState;
							break;
						}
					}
				}

				controlPaletteItemVM.UISelectionState = selState;
			}
		}

		#endregion Methods

		#region Commands

		RelayCommand addControlCommand;
		public ICommand AddControlCommand
		{
			get
			{
				if (addControlCommand == null)
				{
					addControlCommand = new RelayCommand(
						() => doAddControlCommand(),
						() => canAddControl()
					);
				}
				return addControlCommand;
			}
		}
		private void doAddControlCommand()
		{
			AddControl();
		}
		private bool canAddControl()
		{
			// Enablement depends only on the manager's CanAdd and not on this type's own list.
			bool ret = _tpControlManager.CanAdd;

			return ret;
		}

		#endregion

	}
}
