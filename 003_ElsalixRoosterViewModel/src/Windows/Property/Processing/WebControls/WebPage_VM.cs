/*
 * Keeps an editable view-model list in step with a web page model's element list, and lets the
 * designer select, move, resize and delete those elements on a grid-snapped canvas. The
 * constructor builds one item view model per model element, placing each visible control label
 * directly after its control. It then listens to the model list, so later adds, removes and moves
 * are mirrored here. Drag operations come in pairs: the ByDelta methods change only view-model
 * positions and sizes and set shared flags, and the matching Completed method writes the flagged
 * values to the model with the web manager's generator switched off, then recomputes PayloadSize.
 * Selection changes decide which single-item view model is exposed and whether deletion is
 * enabled, and the page URL is rebuilt whenever the name, the host connection or a preferred
 * address changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
	public class WebPage_VM : ViewModelBase, IMatchable
	{
		#region Constructor

		public WebPage_VM(WebPage webPage, WebPageWorkspace_VM webPageWorkspaceVm)
		{
			_webPage = webPage;
			this.WebPageWorkspaceVM = webPageWorkspaceVm;
			_webManager = webPageWorkspaceVm.WebControlsPropertyVM.WebManager;
			// Initializing stays true until the last line of the constructor, so readers of it can
			// tell set-up from later edits.
			Initializing = true;

			// create page theme VM's
			AvailablePageThemes = new ObservableCollection<string>()
			{
				"Light",
				"Dark",
				"Blue",
				"Green",
				"Red",
				"Gold"
			};

			// add name to web page
			NameVM = new Name_VM(webPage);
			// Any property change on the name view model, not only the name itself, rebuilds the
			// URL.
			NameVM.PropertyChanged += new PropertyChangedEventHandler(NameVM_PropertyChanged);

			// add title to web page
			TitleNameVM = new Name_VM(_webPage.Title);
			// Title edits are pushed straight into the model's title by
			// TitleNameVM_PropertyChanged.
			TitleNameVM.PropertyChanged += new PropertyChangedEventHandler(TitleNameVM_PropertyChanged);

			// The page itself is the selected item type until exactly one item is selected.
			SelectedItemType = WEB_PAGE_ITEM_TYPE.WEB_PAGE;

			// set starting themes
			updateFromModel_PageTheme(_webPage.Theme.Theme);

			// add all existing webPage items
			_webElementList = _webPage.WebElements;
			WebPageItemCollectionVM = new ObservableCollection<WebPageItem_VM>();

			// Items are populated before the CollectionChanged handler is attached on the next
			// step, so existing elements are not added a second time through the Add branch.
			populateWebPageItems();

			_webElementList.CollectionChanged += new NotifyCollectionChangedEventHandler(OnWebPageItemCollectionChangedHandler);
			// PayloadSize is computed from WebPageItemCollectionVM, so it must run after
			// populateWebPageItems.
			updatePayloadSize();

			// create selection manager and register for selection changed events
			SelectionManager = new WebControlsSelectionManager();
			// Every change to the current selection re-evaluates delete availability, the selected
			// item type and each item's sizing availability.
			SelectionManager.CurrentSelection.CollectionChanged += new NotifyCollectionChangedEventHandler(onSelectionsChanged);

			updatePageURL();

			// These observers rebuild URL whenever the connection state or either preferred
			// address changes; Cleanup unregisters the same three handlers.
			_observerFramework = new PropertyObserver<Framework_VM>(VMLocator.MainStatic)
				.RegisterHandler(n => n.IsHostConnected, n => updatePageURL())
				.RegisterHandler(n => n.WebControlsPreferredHostAddress, n => updatePageURL());
			_observerUserPrefs = new PropertyObserver<UserPreferences_VM>(VMLocator.UserPrefsStatic)
				.RegisterHandler(n => n.WebControlsPreferredLocalAddress, n => updatePageURL());

			// The colour view model reports edits back through OnUseThemeChanged and
			// OnCustomColorChanged, which write them to the page's Background model.
			BackgroundWebColorVM = new WebColor_VM(_webPage.Background.UseTheme,
				_webPage.Background.Color.WebElementColor_FromModelColorString(),
				WEB_ELEMENT_COLOR_ID.PAGE_BACK,
				this,
				OnUseThemeChanged,
				OnCustomColorChanged);

			// When the model page reports deletion, this view model cleans itself up.
			_webPage.OnObjectDeleted += new Elsalix.ElsalixFrame.MVVM.ObservableObject.ObjectDeletedHandler(webPage_OnObjectDeleted);
			// Removal starts disabled; onSelectionsChanged recalculates it from the selection.
			IsRemoveEnabled = false;

			Initializing = false;
		}

		#endregion

		#region Public properties

		public Name_VM NameVM { get; private set; }
		public Name_VM TitleNameVM { get; private set; }
		public WebControlsDropTarget_VM WebControlsDropTargetVM { get; set; }
		public WebControlsSelectionManager SelectionManager { get; set; }
		/// <summary>
		/// True between the first MoveSelectedElementsByDelta call of a drag and
		/// MoveSelectedElementsCompleted.
		/// </summary>
		public bool WorkspaceMoveInProgress { get; set; }
		public WebPageWorkspace_VM WebPageWorkspaceVM { get; private set; }
		/// <summary>
		/// Extent of the furthest right and bottom item edges, measured from the canvas origin; see
		/// updatePayloadSize.
		/// </summary>
		public System.Windows.Size PayloadSize { get; private set; }
		public WebPage WebPage { get { return _webPage; } }
		public WebColor_VM BackgroundWebColorVM { get; private set; }
		public bool Initializing { get; private set; }
		public ObservableCollection<WebPageItem_VM> WebPageItemCollectionVM { get; private set; }
		public ObservableCollection<string> AvailablePageThemes { get; private set; }

		public string URL
		{
			get { return _url; }
			set
			{
				if (_url != value)
				{
					_url = value;
					RaisePropertyChanged("URL");
				}
			}
		}

		public WEB_THEME PageTheme
		{
			get { return _pageTheme; }
			set
			{
				if (_pageTheme != value)
				{
					_pageTheme = value;
					RaisePropertyChanged("PageTheme");
					RaisePropertyChanged("SelectedPageTheme");
					// The model theme is stored first, so OnPageThemeChanged handlers already see
					// it in the model; both PageTheme and SelectedPageTheme are raised because one
					// is derived from the other.
					_webPage.Theme.Theme = value.WebTheme_ToModelWebTheme();
					// Listeners run under a busy cursor with the web manager's generator off, and
					// the generator is turned back on after they return.
					_webManager.GeneratorActive = false;
					PresentationHelper.ShowBusyCursor(() =>
					{
						if (OnPageThemeChanged != null)
							OnPageThemeChanged(_pageTheme);
					});
					_webManager.GeneratorActive = true;
				}
			}
		}

		/// <summary>
		/// Exposes the same theme as its integer WEB_THEME value; setting it goes through
		/// PageTheme, so all of that setter's side effects apply, and the value is cast without a
		/// range check.
		/// </summary>
		public int SelectedPageTheme
		{
			get { return (int)_pageTheme; }
			set { PageTheme = (WEB_THEME)value; }
		}

		public WEB_PAGE_ITEM_TYPE SelectedItemType
		{
			get { return _selectedItemType; }
			set
			{
				if (_selectedItemType != value)
				{
					_selectedItemType = value;
					RaisePropertyChanged("SelectedItemType");
				}
			}
		}

		/// <summary>
		/// Raises the change even when the value is unchanged, then asks WPF, on the UI thread, to
		/// requery commands, so the CanExecute of DeleteSelectedItemsCommand reflects the new
		/// value.
		/// </summary>
		public bool IsRemoveEnabled
		{
			get
			{
				return _isRemoveEnabled;
			}
			set
			{
				_isRemoveEnabled = value;
				base.RaisePropertyChanged("IsRemoveEnabled");
				WPFThreadingHelper.InvokeIfRequired(new Action(() =>
					{
					CommandManager.InvalidateRequerySuggested();
				}));
			}
		}

		/// <summary>
		/// Each Selected...VM property is set by onSelectionsChanged when exactly one item of that
		/// kind, or its label, is selected; onSelectionsChanged never resets them when the
		/// selection moves to another kind.
		/// </summary>
		public CommandControlPageItem_VM SelectedCommandControlPageItemVM
		{
			get { return _selectedCommandControlPageItemVM; }
			set
			{
				_selectedCommandControlPageItemVM = value;
				base.RaisePropertyChanged("SelectedCommandControlPageItemVM");
			}
		}

		public LevelControlPageItem_VM SelectedLevelControlPageItemVM
		{
			get { return _selectedLevelControlPageItemVM; }
			set
			{
				_selectedLevelControlPageItemVM = value;
				base.RaisePropertyChanged("SelectedLevelControlPageItemVM");
			}
		}

		public SelectorControlPageItem_VM SelectedSelectorControlPageItemVM
		{
			get { return _selectedSelectorControlPageItemVM; }
			set
			{
				_selectedSelectorControlPageItemVM = value;
				base.RaisePropertyChanged("SelectedSelectorControlPageItemVM");
			}
		}

		public ToggleControlPageItem_VM SelectedToggleControlPageItemVM
		{
			get { return _selectedToggleControlPageItemVM; }
			set
			{
				_selectedToggleControlPageItemVM = value;
				base.RaisePropertyChanged("SelectedToggleControlPageItemVM");
			}
		}

		public PageLinkPageItem_VM SelectedPageLinkPageItemVM
		{
			get { return _selectedPageLinkPageItemVM; }
			set
			{
				_selectedPageLinkPageItemVM = value;
				base.RaisePropertyChanged("SelectedPageLinkPageItemVM");
			}
		}

		public ImagePageItem_VM SelectedImagePageItemVM
		{
			get { return _selectedImagePageItemVM; }
			set
			{
				_selectedImagePageItemVM = value;
				base.RaisePropertyChanged("SelectedImagePageItemVM");
			}
		}

		public WorkspaceLabelPageItem_VM SelectedWorkspaceLabelPageItemVM
		{
			get { return _selectedWorkspaceLabelPageItemVM; }
			set
			{
				_selectedWorkspaceLabelPageItemVM = value;
				base.RaisePropertyChanged("SelectedWorkspaceLabelPageItemVM");
			}
		}

		public HorizontalSeparatorPageItem_VM SelectedHorizontalSeparatorPageItemVM
		{
			get { return _selectedHorizontalSeparatorPageItemVM; }
			set
			{
				_selectedHorizontalSeparatorPageItemVM = value;
				base.RaisePropertyChanged("SelectedHorizontalSeparatorPageItemVM");
			}
		}

		public VerticalSeparatorPageItem_VM SelectedVerticalSeparatorPageItemVM
		{
			get { return _selectedVerticalSeparatorPageItemVM; }
			set
			{
				_selectedVerticalSeparatorPageItemVM = value;
				base.RaisePropertyChanged("SelectedVerticalSeparatorPageItemVM");
			}
		}

		public ErrorTextPageItem_VM SelectedErrorTextPageItemVM
		{
			get { return _selectedErrorTextPageItemVM; }
			set
			{
				_selectedErrorTextPageItemVM = value;
				base.RaisePropertyChanged("SelectedErrorTextPageItemVM");
			}
		}

		public AccessCodeEntryPageItem_VM SelectedAccessCodeEntryPageItemVM
		{
			get { return _selectedAccessCodeEntryPageItemVM; }
			set
			{
				_selectedAccessCodeEntryPageItemVM = value;
				base.RaisePropertyChanged("SelectedAccessCodeEntryPageItemVM");
			}
		}

		public LoginButtonPageItem_VM SelectedLoginButtonPageItemVM
		{
			get { return _selectedLoginButtonPageItemVM; }
			set
			{
				_selectedLoginButtonPageItemVM = value;
				base.RaisePropertyChanged("SelectedLoginButtonPageItemVM");
			}
		}

		public LogoutButtonPageItem_VM SelectedLogoutButtonPageItemVM
		{
			get { return _selectedLogoutButtonPageItemVM; }
			set
			{
				_selectedLogoutButtonPageItemVM = value;
				base.RaisePropertyChanged("SelectedLogoutButtonPageItemVM");
			}
		}

		#endregion

		#region ViewModelBase Overrides

		/// <summary>
		/// Undoes every subscription made in the constructor, cleans up the child view models and
		/// then runs the base cleanup; it also runs when the model page reports deletion.
		/// </summary>
		public override void Cleanup()
		{
			// deregister events:
			if (_webPage != null)
				_webPage.OnObjectDeleted -= new Elsalix.ElsalixFrame.MVVM.ObservableObject.ObjectDeletedHandler(webPage_OnObjectDeleted);

			_observerFramework.UnregisterHandler(n => n.IsHostConnected)
				.UnregisterHandler(n => n.WebControlsPreferredHostAddress);
			_observerUserPrefs.UnregisterHandler(n => n.WebControlsPreferredLocalAddress);
			if (NameVM != null)
			{
				NameVM.PropertyChanged -= new PropertyChangedEventHandler(NameVM_PropertyChanged);
				NameVM.Cleanup();
				NameVM = null;
			}

			if (TitleNameVM != null)
			{
				TitleNameVM.PropertyChanged -= new PropertyChangedEventHandler(TitleNameVM_PropertyChanged);
				TitleNameVM.Cleanup();
				TitleNameVM = null;
			}

			if (_webElementList != null)
				_webElementList.CollectionChanged -= new NotifyCollectionChangedEventHandler(OnWebPageItemCollectionChangedHandler);
			// Each item view model is cleaned up before the collection is cleared, so each one
			// releases its own subscriptions.
			foreach (WebPageItem_VM item in WebPageItemCollectionVM)
				item.Cleanup();
			WebPageItemCollectionVM.Clear();
			SelectionManager.CurrentSelection.CollectionChanged -= new NotifyCollectionChangedEventHandler(onSelectionsChanged);
			SelectionManager.Cleanup();
			if (BackgroundWebColorVM != null)
			{
				BackgroundWebColorVM.Cleanup();
				BackgroundWebColorVM = null;
			}
			base.Cleanup();
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// Deletes the model page; if the model raises OnObjectDeleted, webPage_OnObjectDeleted
		/// then cleans this view model up.
		/// </summary>
		public void Delete()
		{
			_webPage.Delete();
		}

		public void DeleteSelectedItems()
		{
			// All deletions run with the generator off and under a busy cursor, and the generator
			// is turned back on only after the last one.
			_webManager.GeneratorActive = false;

			PresentationHelper.ShowBusyCursor(() =>
			{
				// The selection is copied first: an item whose element leaves the model list
				// reaches the Remove branch of OnWebPageItemCollectionChangedHandler, which calls
				// RemoveFromSelection and would change CurrentSelection while it is being
				// enumerated.
				Collection<WebPageItem_VM> tempItemsToDelete = new Collection<WebPageItem_VM>();
				foreach (WebPageItem_VM webPageItemVM in SelectionManager.CurrentSelection)
					tempItemsToDelete.Add(webPageItemVM);
				foreach (WebPageItem_VM webPageItemVM in tempItemsToDelete)
					webPageItemVM.Delete();
				tempItemsToDelete.Clear();
			});

			_webManager.GeneratorActive = true;
		}

		/// <summary>
		/// Adds every entry in WebPageItemCollectionVM, control labels included, to the selection
		/// manager.
		/// </summary>
		public void SelectAllItems()
		{
			foreach (WebPageItem_VM webPageItemVM in WebPageItemCollectionVM)
			{
				SelectionManager.AddToSelection(webPageItemVM);
			}
		}

		/// <summary>
		/// Snaps each delta to a whole number of grid units and applies it to the view-model
		/// position of every selected item only; nothing reaches the model until
		/// MoveSelectedElementsCompleted.
		/// </summary>
		public void MoveSelectedElementsByDelta(double xDelta, double yDelta)
		{
			WorkspaceMoveInProgress = true;

			// A delta must exceed one grid unit to count, and the cast truncates toward zero: with
			// a grid unit of 10, a delta of 23 gives 20, -23 gives -20, and 10 or -7 give 0.
			double xMoveAmount = Math.Abs(xDelta) > _gridUnits_horz ? _gridUnits_horz * (int)(xDelta / _gridUnits_horz) : 0;
			double yMoveAmount = Math.Abs(yDelta) > _gridUnits_vert ? _gridUnits_vert * (int)(yDelta / _gridUnits_vert) : 0;

			// Each axis is checked on its own, so a drag can still move along one axis while the
			// other is blocked at the canvas edge.
			if (xMoveAmount != 0 && isValidMoveOperation(true, xMoveAmount))
			{
				foreach (WebPageItem_VM webPageItemVM in SelectionManager.CurrentSelection)
					webPageItemVM.PositionX += xMoveAmount;
				// The axis flags tell MoveSelectedElementsCompleted which coordinates to write to
				// the model.
				_itemsMovedX = true;
			}

			if (yMoveAmount != 0 && isValidMoveOperation(false, yMoveAmount))
			{
				foreach (WebPageItem_VM webPageItemVM in SelectionManager.CurrentSelection)
					webPageItemVM.PositionY += yMoveAmount;
				_itemsMovedY = true;
			}
		}

		public void MoveSelectedElementsCompleted()
		{
			WorkspaceMoveInProgress = false;

			// The moved coordinates of every selected item are written to the model in one batch
			// with the generator off, then PayloadSize is refreshed and the flags are cleared; if
			// nothing moved, only WorkspaceMoveInProgress is reset.
			if (_itemsMovedX || _itemsMovedY)
			{
				_webManager.GeneratorActive = false;

				PresentationHelper.ShowBusyCursor(() =>
				{
					foreach (WebPageItem_VM webPageItemVM in SelectionManager.CurrentSelection)
					{
						if (_itemsMovedX)
							webPageItemVM.SendPositionXToModel();
						if (_itemsMovedY)
							webPageItemVM.SendPositionYToModel();
					}
				});

				_webManager.GeneratorActive = true;

				updatePayloadSize();

				_itemsMovedX = false;
				_itemsMovedY = false;
			}
		}

		/// <summary>
		/// Left and right edges snap the x delta, and top and bottom the y delta, by the same rule
		/// as MoveSelectedElementsByDelta.
		/// </summary>
		public void SizeSelectedElementsByDelta(WEB_ELEMENT_EDGE edge, double xDelta, double yDelta)
		{
			double xMoveAmount = 0;
			double yMoveAmount = 0;
			if (edge == WEB_ELEMENT_EDGE.LEFT || edge == WEB_ELEMENT_EDGE.RIGHT)
			{
				xMoveAmount = Math.Abs(xDelta) > _gridUnits_horz ? _gridUnits_horz * (int)(xDelta / _gridUnits_horz) : 0;
				// The width or height flag is set on every call for that axis, even when the
				// snapped amount is 0, so SizeSelectedElementsCompleted sends that dimension for
				// all selected items.
				_itemsWidthChanged = true;
			}
			else
			{
				yMoveAmount = Math.Abs(yDelta) > _gridUnits_vert ? _gridUnits_vert * (int)(yDelta / _gridUnits_vert) : 0;
				_itemsHeightChanged = true;
			}

			if (isValidElementSizeOperation(edge, xMoveAmount, yMoveAmount))
			{
				foreach (WebPageItem_VM webPageItemVM in SelectionManager.CurrentSelection)
				{
					// Dragging the left or top edge moves the origin by the snapped amount and
					// shrinks the item by the same amount, keeping the opposite edge fixed: at x
					// 20 with width 40, an amount of 10 gives x 30 and width 30. The origin flags
					// make the Completed call send the position as well.
					if (edge == WEB_ELEMENT_EDGE.LEFT)
					{
						webPageItemVM.Width -= xMoveAmount;
						webPageItemVM.PositionX += xMoveAmount;
						_itemsMovedX = true;
					}
					else if (edge == WEB_ELEMENT_EDGE.TOP)
					{
						webPageItemVM.Height -= yMoveAmount;
						webPageItemVM.PositionY += yMoveAmount;
						_itemsMovedY = true;
					}
					else if (edge == WEB_ELEMENT_EDGE.RIGHT)
						webPageItemVM.Width += xMoveAmount;
					else if (edge == WEB_ELEMENT_EDGE.BOTTOM)
						webPageItemVM.Height += yMoveAmount;
				}
			}
		}

		/// <summary>
		/// Sends width, height and, after a left or top drag, position of each selected item to the
		/// model in one generator-off batch, then refreshes PayloadSize and resets all four flags.
		/// </summary>
		public void SizeSelectedElementsCompleted()
		{
			if (_itemsWidthChanged || _itemsHeightChanged)
			{
				_webManager.GeneratorActive = false;

				PresentationHelper.ShowBusyCursor(() =>
				{
					foreach (WebPageItem_VM webPageItemVM in SelectionManager.CurrentSelection)
					{
						if (_itemsWidthChanged)
							webPageItemVM.SendWidthToModel();
						if (_itemsHeightChanged)
							webPageItemVM.SendHeightToModel();
						if (_itemsMovedX)
							webPageItemVM.SendPositionXToModel();
						if (_itemsMovedY)
							webPageItemVM.SendPositionYToModel();
					}
				});

				_webManager.GeneratorActive = true;

				updatePayloadSize();

				_itemsWidthChanged = false;
				_itemsHeightChanged = false;
				_itemsMovedX = false;
				_itemsMovedY = false;
			}
		}

		/// <summary>
		/// True when every selected item other than ignoreItemVM can grow on the given edge; an
		/// empty selection, or one holding only ignoreItemVM, gives true, and the first item that
		/// cannot grow ends the loop.
		/// </summary>
		public bool CanOtherSelectedItemsSizeUp(WEB_ELEMENT_EDGE edge, WebPageItem_VM ignoreItemVM)
		{
			bool retVal = true;
			foreach (WebPageItem_VM webPageItemVM in SelectionManager.CurrentSelection)
			{
				if (!webPageItemVM.IsMatch(ignoreItemVM))
				{
					if (!webPageItemVM.Edges[edge].CanSizeUp())
					{
						retVal = false;
						break;
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Same rule as CanOtherSelectedItemsSizeUp, applied to shrinking.
		/// </summary>
		public bool CanOtherSelectedItemsSizeDown(WEB_ELEMENT_EDGE edge, WebPageItem_VM ignoreItemVM)
		{
			bool retVal = true;
			foreach (WebPageItem_VM webPageItemVM in SelectionManager.CurrentSelection)
			{
				if (!webPageItemVM.IsMatch(ignoreItemVM))
				{
					if (!webPageItemVM.Edges[edge].CanSizeDown())
					{
						retVal = false;
						break;
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Public entry to modifyLabelCollection, used to show or hide a control's label entry in
		/// the item list.
		/// </summary>
		public void ModifyLabelCollection(bool addToCollection, ControlLabelPageItem_VM controlLabelPageItemVM, ControlPageItem_VM parentPageItemVM)
		{
			modifyLabelCollection(addToCollection, controlLabelPageItemVM, parentPageItemVM);
		}

		#endregion

		#region IMatchable Implementation

		/// <summary>
		/// Matches by reference against the wrapped model page, so callers pass the model object,
		/// not a view model.
		/// </summary>
		public bool IsMatch(object webPage)
		{
			return _webPage == webPage;
		}

		/// <summary>
		/// Matches by reference against another view model.
		/// </summary>
		public bool IsMatchingVM(WebPage_VM webPageVM)
		{
			return this == webPageVM;
		}

		#endregion

		#region Commands

		public ICommand DeleteSelectedItemsCommand
		{
			get
			{
				// The command is created on first access and then reused; its CanExecute returns
				// IsRemoveEnabled.
				if (deleteSelectedItemsCommand == null)
				{
					deleteSelectedItemsCommand = new RelayCommand(doDeleteSelectedItemsCommand, canDeleteSelectedItems);
				}
				return deleteSelectedItemsCommand;
			}
		}

		private void doDeleteSelectedItemsCommand()
{
	DeleteSelectedItems();
}

private bool canDeleteSelectedItems()
{
	bool retVal = IsRemoveEnabled;
			return retVal;
		}

		public ICommand SelectAllCommand
		{
			get
			{
				if (selectAllCommand == null)
				{
					// Select all is always available.
					selectAllCommand = new RelayCommand(doSelectAllCommand, canSelectAll);
				}
				return selectAllCommand;
			}
		}

		private void doSelectAllCommand()
		{
			SelectAllItems();
		}

		private bool canSelectAll()
		{
			bool retVal = true;
			return retVal;
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Deleting the model page tears this view model down, including its subscription to the
		/// page itself.
		/// </summary>
		private void webPage_OnObjectDeleted(object sender)
		{
			Cleanup();
		}

		void NameVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			updatePageURL();
		}

		/// <summary>
		/// Copies the title view model's name into the model title on any property change of
		/// TitleNameVM.
		/// </summary>
		void TitleNameVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			_webPage.Title.Name = TitleNameVM.Name;
		}

		private void onSelectionsChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// InvokeIfRequired runs the recomputation on the UI thread when the event arrives on
			// another thread.
			WPFThreadingHelper.InvokeIfRequired(new Action(() =>
			{
				updateCommandAvailability();
			}));


			// Only a single selected item picks a specific item type, and zero or several selected
			// items show the page's own properties; the type tests run in order and the first
			// match wins.
			if (SelectionManager.CurrentSelection.Count == 1)
			{
				WebPageItem_VM selItemVM = SelectionManager.CurrentSelection[0];
				if (selItemVM is CommandControlPageItem_VM)
				{
					SelectedItemType = WEB_PAGE_ITEM_TYPE.COMMAND_CONTROL;
					SelectedCommandControlPageItemVM = selItemVM as CommandControlPageItem_VM;
				}
				else if (selItemVM is LevelControlPageItem_VM)
				{
					SelectedItemType = WEB_PAGE_ITEM_TYPE.LEVEL_CONTROL;
					SelectedLevelControlPageItemVM = selItemVM as LevelControlPageItem_VM;
				}
				else if (selItemVM is LevelLabelPageItem_VM)
				{
					// A selected level label maps to its parent level control, so the control's
					// properties are shown instead of the label's; selector and toggle labels are
					// handled the same way below.
					SelectedItemType = WEB_PAGE_ITEM_TYPE.LEVEL_CONTROL;
					SelectedLevelControlPageItemVM = (selItemVM as LevelLabelPageItem_VM).ParentLevelControlPageItemVM;
				}
				else if (selItemVM is SelectorControlPageItem_VM)
				{
					SelectedItemType = WEB_PAGE_ITEM_TYPE.SELECTOR_CONTROL;
					SelectedSelectorControlPageItemVM = selItemVM as SelectorControlPageItem_VM;
				}
				else if (selItemVM is SelectorLabelPageItem_VM)
				{
					SelectedItemType = WEB_PAGE_ITEM_TYPE.SELECTOR_CONTROL;
					SelectedSelectorControlPageItemVM = (selItemVM as SelectorLabelPageItem_VM).ParentSelectorControlPageItemVM;
				}
				else if (selItemVM is ToggleControlPageItem_VM)
				{
					SelectedItemType = WEB_PAGE_ITEM_TYPE.TOGGLE_CONTROL;
					SelectedToggleControlPageItemVM = selItemVM as ToggleControlPageItem_VM;
				}
				else if (selItemVM is ToggleLabelPageItem_VM)
				{
					SelectedItemType = WEB_PAGE_ITEM_TYPE.TOGGLE_CONTROL;
					SelectedToggleControlPageItemVM = (selItemVM as ToggleLabelPageItem_VM).ParentToggleControlPageItemVM;
				}
				else if (selItemVM is ImagePageItem_VM)
				{
					SelectedItemType = WEB_PAGE_ITEM_TYPE.IMAGE_WEB_ELEMENT;
					SelectedImagePageItemVM = selItemVM as ImagePageItem_VM;
				}
				else if (selItemVM is PageLinkPageItem_VM)
				{
					SelectedItemType = WEB_PAGE_ITEM_TYPE.PAGE_LINK;
					SelectedPageLinkPageItemVM = selItemVM as PageLinkPageItem_VM;
				}
				else if (selItemVM is WorkspaceLabelPageItem_VM)
				{
					SelectedItemType = WEB_PAGE_ITEM_TYPE.WORKSPACELABEL_WEB_ELEMENT;
					SelectedWorkspaceLabelPageItemVM = selItemVM as WorkspaceLabelPageItem_VM;
				}
				else if (selItemVM is HorizontalSeparatorPageItem_VM)
				{
					SelectedItemType = WEB_PAGE_ITEM_TYPE.HORIZONTAL_SEPARATOR_WEB_ELEMENT;
					SelectedHorizontalSeparatorPageItemVM = selItemVM as HorizontalSeparatorPageItem_VM;
				}
				else if (selItemVM is VerticalSeparatorPageItem_VM)
				{
					SelectedItemType = WEB_PAGE_ITEM_TYPE.VERTICAL_SEPARATOR_WEB_ELEMENT;
					SelectedVerticalSeparatorPageItemVM = selItemVM as VerticalSeparatorPageItem_VM;
				}
				else if (selItemVM is ErrorTextPageItem_VM)
				{
					SelectedItemType = WEB_PAGE_ITEM_TYPE.ERROR_TEXT;
					SelectedErrorTextPageItemVM = selItemVM as ErrorTextPageItem_VM;
				}
				else if (selItemVM is LoginButtonPageItem_VM)
				{
					SelectedItemType = WEB_PAGE_ITEM_TYPE.LOGIN_BUTTON;
					SelectedLoginButtonPageItemVM = selItemVM as LoginButtonPageItem_VM;
				}
				else if (selItemVM is LogoutButtonPageItem_VM)
				{
					SelectedItemType = WEB_PAGE_ITEM_TYPE.LOGOUT_BUTTON_WEB_ELEMENT;
					SelectedLogoutButtonPageItemVM = selItemVM as LogoutButtonPageItem_VM;
				}
				else if (selItemVM is AccessCodeEntryPageItem_VM)
				{
					SelectedItemType = WEB_PAGE_ITEM_TYPE.ACCESS_CODE_ENTRY;
					SelectedAccessCodeEntryPageItemVM = selItemVM as AccessCodeEntryPageItem_VM;
				}
				else
				{
					// Any other single item type falls back to the page.
					SelectedItemType = WEB_PAGE_ITEM_TYPE.WEB_PAGE;
				}
			}
			else
			{
				SelectedItemType = WEB_PAGE_ITEM_TYPE.WEB_PAGE;
			}

			// update items that could be affected
			foreach (WebPageItem_VM webPageItemVM in WebPageItemCollectionVM)
			{
				// Sizing availability depends on the whole selection (see
				// CanOtherSelectedItemsSizeUp), so every item is refreshed, not only those whose
				// selection changed.
				webPageItemVM.UpdateSizingAvailablity();
			}
		}

		/// <summary>
		/// Mirrors changes to the model element list into WebPageItemCollectionVM. The view-model
		/// list holds extra entries for visible control labels, each placed directly after its
		/// control, so model and view-model indices differ and the Add, Remove and Move branches
		/// all account for those labels.
		/// </summary>
		public void OnWebPageItemCollectionChangedHandler(object sender, NotifyCollectionChangedEventArgs e)
		{
			// A reset clears the view-model list without rebuilding it from the model.
			if (e.Action == NotifyCollectionChangedAction.Reset)
			{
				WebPageItemCollectionVM.Clear();
				return;
			}

			if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
			{
				// Newly added elements replace the current selection: everything is deselected,
				// then each new item is selected as it is added.
				SelectionManager.DeselectAll();
				foreach (object addItemVM in e.NewItems)
				{
					WebPageItem_VM newItemVM;
					newItemVM = createWebPageItemVM(addItemVM as WebElement);

					// always add the new webpage item
					WebPageItemCollectionVM.Add(newItemVM);

					// select it
					SelectionManager.AddToSelection(newItemVM);

					// some webpage items require adding embedded pages to the collection
					if (newItemVM is LevelControlPageItem_VM)
					{
						LevelControlPageItem_VM sControlPage = newItemVM as LevelControlPageItem_VM;
						if (sControlPage.IsLabelVisible)
							WebPageItemCollectionVM.Add(sControlPage.LevelLabelPageItemVM);
					}
					else if (newItemVM is SelectorControlPageItem_VM)
					{
						SelectorControlPageItem_VM sControlPage = newItemVM as SelectorControlPageItem_VM;
						if (sControlPage.IsLabelVisible)
							WebPageItemCollectionVM.Add(sControlPage.SelectorLabelPageItemVM);
					}
					else if (newItemVM is ToggleControlPageItem_VM)
					{
						ToggleControlPageItem_VM tControlPage = newItemVM as ToggleControlPageItem_VM;
						// A toggle of CHECK type never gets a separate label entry, even with its
						// label visible; populateWebPageItems uses the same rule.
						if (tControlPage.IsLabelVisible && tControlPage.ToggleType != TOGGLE_CONTROL_TYPE.CHECK)
							WebPageItemCollectionVM.Add(tControlPage.ToggleLabelPageItemVM);
					}
				}

				updatePayloadSize();
			}

			if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
			{
				foreach (object removeItemVM in e.OldItems)
				{
					foreach (WebPageItem_VM pageItemVM in WebPageItemCollectionVM)
					{
						if (pageItemVM.IsMatch(removeItemVM))
						{
							// The control's label, if it has one, is taken out of the selection
							// and the collection before the control, and the control is then
							// cleaned up; removing a label that is not in the list does nothing.
							WebPageItem_VM removeLabelPageItemVM = null;
							if (pageItemVM is LevelControlPageItem_VM)
								removeLabelPageItemVM = (pageItemVM as LevelControlPageItem_VM).LevelLabelPageItemVM;
							else if (pageItemVM is SelectorControlPageItem_VM)
								removeLabelPageItemVM = (pageItemVM as SelectorControlPageItem_VM).SelectorLabelPageItemVM;
							else if (pageItemVM is ToggleControlPageItem_VM)
								removeLabelPageItemVM = (pageItemVM as ToggleControlPageItem_VM).ToggleLabelPageItemVM;

							// remove the label first
							if (removeLabelPageItemVM != null)
							{
								SelectionManager.RemoveFromSelection(removeLabelPageItemVM);
								WebPageItemCollectionVM.Remove(removeLabelPageItemVM);
							}

							// now remove this item
							SelectionManager.RemoveFromSelection(pageItemVM);
							WebPageItemCollectionVM.Remove(pageItemVM);
							pageItemVM.Cleanup();
							// Leaving the loop here is needed because WebPageItemCollectionVM was
							// just changed, and continuing the foreach over it would throw
							// InvalidOperationException.
							break;
						}
					}
				}

				updatePayloadSize();
			}

			if (e.Action == NotifyCollectionChangedAction.Move && e.NewItems != null)
			{
				// The model move spans endPoint - startPoint positions. Starting from the item's
				// current view-model index, the walk steps once per model position and one step
				// further each time it lands on a control label, since labels have no model
				// counterpart.
				int startPoint = e.OldStartingIndex;
				int endPoint = e.NewStartingIndex;

				foreach (object modelVM in e.NewItems)
				{
					// retrieve the two points
					int oldLocation = -1;
					int newLocation = -1;
					for (int index = 0; index < WebPageItemCollectionVM.Count; index++)
					{
						WebPageItem_VM pageItemVM = WebPageItemCollectionVM[index];
						if (pageItemVM.IsMatch(modelVM))
						{
							oldLocation = index;
							break;
						}
					}

					newLocation = oldLocation;

					int sign = startPoint < endPoint ? 1 : -1;
					for (int i = 0; i < sign * (endPoint - startPoint); i++)
					{
						newLocation += sign;
						if (WebPageItemCollectionVM[newLocation].IsControlLabel)
							newLocation += sign;
					}

					// When moving down, a label right after the landing spot belongs to the
					// control being passed, so the item lands after that label.
					if (sign > 0 && newLocation + 1 < WebPageItemCollectionVM.Count && WebPageItemCollectionVM[newLocation + 1].IsControlLabel)
						newLocation += sign;

					// The move is skipped if the model item was not found, leaving oldLocation at
					// -1, or if the walk went past either end.
					if (oldLocation >= 0 && oldLocation < WebPageItemCollectionVM.Count && newLocation >= 0 && newLocation < WebPageItemCollectionVM.Count)
					{
						// Upward example: view models [A, B, Bl, C] with model [A, B, C], and B
						// moved from 1 to 0. The walk gives newLocation 0, and Move(1, 0) yields
						// [B, A, Bl, C].
						WebPageItemCollectionVM.Move(oldLocation, newLocation);

						// After an upward move, every entry between the two indices shifted down
						// by one, so both indices are raised: oldLocation then points at the
						// item's left-behind label, and newLocation at the slot right after the
						// item.
						if (sign < 0)
						{
							newLocation++;
							oldLocation++;
						}

						// Downward example: B moved from 1 to 2 in [A, B, Bl, C]. The walk skips
						// Bl and reaches 3, Move(1, 3) gives [A, Bl, C, B], Bl is now at 1, and
						// Move(1, 3) gives [A, C, B, Bl]; in the upward example Move(2, 1) gives
						// [B, Bl, A, C].
						if (oldLocation < WebPageItemCollectionVM.Count && oldLocation >= 0 && WebPageItemCollectionVM[oldLocation].IsControlLabel
							&& newLocation >= 0 && newLocation < WebPageItemCollectionVM.Count)
						{
							WebPageItemCollectionVM.Move(oldLocation, newLocation);
						}
					}
				}
			}
		}

		public void OnUseThemeChanged(bool useTheme)
		{
			// Called by BackgroundWebColorVM; writes the flag straight into the page background
			// model.
			_webPage.Background.UseTheme = useTheme;
		}

		public void OnCustomColorChanged(Color color)
		{
			// The colour is converted to the model's string form before it is stored.
			_webPage.Background.Color = color.WebElementColor_ToModelColorString();
		}

		#endregion

		#region Private functions

		/// <summary>
		/// Removal is allowed only when every selected element's model reports CanDelete, and the
		/// loop stops at the first that does not; an empty selection leaves it enabled.
		/// </summary>
		private void updateCommandAvailability()
		{
			bool removeEnabled = true;

			foreach (WebPageItem_VM webPageItemVM in SelectionManager.CurrentSelection)
			{
				if (webPageItemVM.WebElement.CanDelete == false)
				{
					removeEnabled = false;
					break;
				}
			}

			IsRemoveEnabled = removeEnabled;
		}

		private void updatePageURL()
		{
			if (NameVM != null)
			{
				if (VMLocator.MainStatic.IsHostConnected)
				{
					string format = "http://{0}/{1}.html";
					URL = String.Format(format, VMLocator.MainStatic.WebControlsPreferredHostAddress, NameVM.Name);
				}
				else
				{
					string format = "http://{0}:8880/{1}.html";
					URL = String.Format(format, VMLocator.UserPrefsStatic.WebControlsPreferredLocalAddress, NameVM.Name);
				}
			}
		}

		/// <summary>
		/// Checks the shifted rectangle of every selected item: the far edge may not pass
		/// MAX_WEB_CONTROLS_CANVAS_X (or _Y), within 0.001 to absorb floating-point error, and the
		/// start may not go below 0. The first failing item ends the check.
		/// </summary>
		private bool isValidMoveOperation(bool horz, double movement)
		{
			bool isValidMoveOp = true;
			foreach (WebPageItem_VM webPageItemVM in SelectionManager.CurrentSelection)
			{
				// ItemSize is a Rect value, so Offset changes only this local copy.
				Rect currentPosition = webPageItemVM.ItemSize;

				double start = -1;
				if (horz)
				{
					currentPosition.Offset(movement, 0);
					start = currentPosition.X;
					double end = start + currentPosition.Width;
					double xDelta = WebControlsUtil.MAX_WEB_CONTROLS_CANVAS_X - end;
					// With a canvas limit of 600, an item at x 550 with width 40 moved by 20 ends
					// at 610, so xDelta is -10 and the move is refused; moved by 10 it ends
					// exactly at 600 and is allowed.
					isValidMoveOp = (Math.Abs(xDelta) < 0.001 || xDelta >= 0);
				}
				else
				{
					currentPosition.Offset(0, movement);
					start = currentPosition.Y;
					double end = start + currentPosition.Height;
					double yDelta = WebControlsUtil.MAX_WEB_CONTROLS_CANVAS_Y - end;
					isValidMoveOp = (Math.Abs(yDelta) < 0.001 || yDelta >= 0);
				}

				if (start < 0)
					isValidMoveOp = false;
				if ((isValidMoveOp == false))
					break;
			}

			return isValidMoveOp;
		}

		private bool isValidElementSizeOperation(WEB_ELEMENT_EDGE edge, double xMovement, double yMovement)
		{
			// Zero snapped movement on the dragged axis is refused up front, so drags shorter than
			// a grid unit change nothing.
			if ((((edge == WEB_ELEMENT_EDGE.LEFT || edge == WEB_ELEMENT_EDGE.RIGHT) && xMovement == 0) ||
					((edge == WEB_ELEMENT_EDGE.TOP || edge == WEB_ELEMENT_EDGE.BOTTOM) && yMovement == 0)))
				return false;

			bool isValidMoveOp = true;
			foreach (WebPageItem_VM webPageItemVM in SelectionManager.CurrentSelection)
			{
				Rect currentPosition = webPageItemVM.ItemSize;

				if (edge == WEB_ELEMENT_EDGE.LEFT)
				{
					double start = currentPosition.X + xMovement;
					// A left-edge drag may not push the origin below 0 or past the right edge
					// minus two grid units plus 1. At x 20 with width 40 and grid 10 the limit is
					// 41, so moving by 20, leaving width 20, passes, and moving by 30 fails.
					double end = webPageItemVM.ItemSize.X + webPageItemVM.ItemSize.Width + 1 - 2 * _gridUnits_horz;
					if ((start >= 0 && start <= end) == true)
					{
						currentPosition.X = start;
						currentPosition.Width = currentPosition.Width - xMovement;
					}
					else
					{
						isValidMoveOp = false;
					}

				}
				else if (edge == WEB_ELEMENT_EDGE.TOP)
				{
					double start = currentPosition.Y + yMovement;
					// The top edge uses the same limit vertically.
					double end = webPageItemVM.ItemSize.Y + webPageItemVM.ItemSize.Height + 1 - 2 * _gridUnits_vert;
					if ((start >= 0 && start <= end) == true)
					{
						currentPosition.Y = start;
						currentPosition.Height = currentPosition.Height - yMovement;
					}
					else
					{
						isValidMoveOp = false;
					}
				}
				else if (edge == WEB_ELEMENT_EDGE.RIGHT)
				{
					// A right-edge drag is valid only if the new width exceeds one grid unit and
					// the new right edge stays within MAX_WEB_CONTROLS_CANVAS_X. A valid item goes
					// on to the next one, and any other falls through to false and ends the loop:
					// width 40 with a movement of -30 leaves 10, which is not more than a grid
					// unit of 10.
					double moveAmount = currentPosition.Width + xMovement;
					double end = currentPosition.X + moveAmount;
					double xDelta = WebControlsUtil.MAX_WEB_CONTROLS_CANVAS_X - end;
					isValidMoveOp = (Math.Abs(xDelta) < 0.001 || xDelta >= 0);
					if (moveAmount > _gridUnits_horz)
					{
						if (Math.Abs(xDelta) < 0.001 || xDelta >= 0)
						{
							currentPosition.Width = moveAmount;
							continue;
						}
					}
					isValidMoveOp = false;
				}


				else if (edge == WEB_ELEMENT_EDGE.BOTTOM)
				{
					// The bottom edge applies the same rules with height and
					// MAX_WEB_CONTROLS_CANVAS_Y.
					double moveAmount = currentPosition.Height + yMovement;
					double end = currentPosition.Y + moveAmount;
					double yDelta = WebControlsUtil.MAX_WEB_CONTROLS_CANVAS_Y - end;
					isValidMoveOp = (Math.Abs(yDelta) < 0.001 || yDelta >= 0);
					if (moveAmount > _gridUnits_vert)
					{
						if (Math.Abs(yDelta) < 0.001 || yDelta >= 0)
						{
							currentPosition.Height = moveAmount;
							continue;
						}
					}
					isValidMoveOp = false;

				}

				if ((isValidMoveOp == false))
					break;
			}

			return isValidMoveOp;
		}

		private void updatePayloadSize()
		{
			// Takes the largest right and bottom edge over all entries, labels included, measured
			// from the canvas origin, and an empty page gives 0 x 0: items at x 10 width 50 and x
			// 100 width 20 give a width of 120.
			System.Windows.Size tempSize = new System.Windows.Size(0, 0);

			foreach (WebPageItem_VM webPageItemVM in WebPageItemCollectionVM)
			{
				if (webPageItemVM.PositionX + webPageItemVM.Width > tempSize.Width)
					tempSize.Width = webPageItemVM.PositionX + webPageItemVM.Width;

				if (webPageItemVM.PositionY + webPageItemVM.Height > tempSize.Height)
					tempSize.Height = webPageItemVM.PositionY + webPageItemVM.Height;
			}

			PayloadSize = tempSize;
		}

		private void updateFromModel_PageTheme(Theme mTheme)
		{
			// Sets the backing field instead of going through PageTheme, so loading from the model
			// neither writes the theme back, nor runs OnPageThemeChanged, nor toggles the
			// generator.
			_pageTheme = mTheme.WebTheme_FromModelWebTheme();
			RaisePropertyChanged("PageTheme");
			RaisePropertyChanged("SelectedPageTheme");
		}

		/// <summary>
		/// Builds the initial list with the same label rule as the Add branch of
		/// OnWebPageItemCollectionChangedHandler: a visible label follows its control, except for
		/// CHECK toggles.
		/// </summary>
		private void populateWebPageItems()
		{
			WebPageItem_VM webPageItemVM;

			foreach (WebElement webElement in WebPage.WebElements)
			{
				webPageItemVM = createWebPageItemVM(webElement);
				WebPageItemCollectionVM.Add(webPageItemVM);

				if (webPageItemVM is LevelControlPageItem_VM)
				{
					LevelControlPageItem_VM sControlPage = webPageItemVM as LevelControlPageItem_VM;
					if (sControlPage.IsLabelVisible)
						WebPageItemCollectionVM.Add(sControlPage.LevelLabelPageItemVM);
				}
				else if (webPageItemVM is SelectorControlPageItem_VM)
				{
					SelectorControlPageItem_VM sControlPage = webPageItemVM as SelectorControlPageItem_VM;
					if (sControlPage.IsLabelVisible)
						WebPageItemCollectionVM.Add(sControlPage.SelectorLabelPageItemVM);
				}
				else if (webPageItemVM is ToggleControlPageItem_VM)
				{
					ToggleControlPageItem_VM tControlPage = webPageItemVM as ToggleControlPageItem_VM;
					if (tControlPage.IsLabelVisible && tControlPage.ToggleType != TOGGLE_CONTROL_TYPE.CHECK)
						WebPageItemCollectionVM.Add(tControlPage.ToggleLabelPageItemVM);
				}
			}
		}

		/// <summary>
		/// WebControl is tested first and split by the control type derived from its ControlTypeID.
		/// An unrecognised control type still gets a plain WebPageItem_VM, while a model object
		/// matching none of the listed types returns null.
		/// </summary>
		private WebPageItem_VM createWebPageItemVM(object modelObject)
		{
			WebPageItem_VM newItemVM = null;

			//sort by whatever type
			if (modelObject is WebControl)
			{
				WebControl webControl = modelObject as WebControl;
				CONTROL_TYPE controlType = webControl.Control.ControlTypeID.GetControlTypeFromControlTypeId();
				switch (controlType)
				{
					case CONTROL_TYPE.LEVEL: newItemVM = new LevelControlPageItem_VM(modelObject as WebLevelControl, this); break;
					case CONTROL_TYPE.BOOLEAN: newItemVM = new ToggleControlPageItem_VM(modelObject as WebToggleControl, this); break;
					case CONTROL_TYPE.SELECTOR: newItemVM = new SelectorControlPageItem_VM(modelObject as WebSelectorControl, this); break;
					case CONTROL_TYPE.COMMAND: newItemVM = new CommandControlPageItem_VM(modelObject as WebCommandControl, this); break;
					default: newItemVM = new WebPageItem_VM(modelObject as WebControl, this); break;
				}
			}
			else if (modelObject is WebImage)
				newItemVM = new ImagePageItem_VM(modelObject as WebImage, this);
			else if (modelObject is WebLink)
				newItemVM = new PageLinkPageItem_VM(modelObject as WebLink, this);
			else if (modelObject is WebLabel)
				newItemVM = new WorkspaceLabelPageItem_VM(modelObject as WebLabel, this);
			else if (modelObject is WebHorizontalSeparator)
				newItemVM = new HorizontalSeparatorPageItem_VM(modelObject as WebHorizontalSeparator, this);
			else if (modelObject is WebVerticalSeparator)
				newItemVM = new VerticalSeparatorPageItem_VM(modelObject as WebVerticalSeparator, this);
			else if (modelObject is WebLoginButton)
				newItemVM = new LoginButtonPageItem_VM(modelObject as WebLoginButton, this);
			else if (modelObject is WebLogoutButton)
				newItemVM = new LogoutButtonPageItem_VM(modelObject as WebLogoutButton, this);
			else if (modelObject is WebAccessCodeEntry)
				newItemVM = new AccessCodeEntryPageItem_VM(modelObject as WebAccessCodeEntry, this);
			else if (modelObject is WebErrorText)
				newItemVM = new ErrorTextPageItem_VM(modelObject as WebErrorText, this);

			return newItemVM;
		}

		private void modifyLabelCollection(bool addToCollection, WebPageItem_VM labelPageItemVM, WebPageItem_VM controlPageItemVM)
		{
			// Adding inserts the label right after its control, keeping the label-after-control
			// order the Move branch relies on, and does nothing if the label is already present.
			// If the control is not in the list, IndexOf gives -1 and the label goes to index 0.
			// Removing an absent label does nothing.
			if (addToCollection)
			{
				int index = WebPageItemCollectionVM.IndexOf(labelPageItemVM);
				if (index == -1)
				{
					int controlIndex = WebPageItemCollectionVM.IndexOf(controlPageItemVM);
					WebPageItemCollectionVM.Insert(controlIndex + 1, labelPageItemVM);
				}
			}
			else
			{
				WebPageItemCollectionVM.Remove(labelPageItemVM);
			}
		}

		#endregion

		#region Member variables

		WebPage _webPage;
		string _url;
		WEB_THEME _pageTheme;
		WEB_PAGE_ITEM_TYPE _selectedItemType;
		bool _isRemoveEnabled;
		WebElementList _webElementList;
		WebManager _webManager;
		CommandControlPageItem_VM _selectedCommandControlPageItemVM;
		LevelControlPageItem_VM _selectedLevelControlPageItemVM;
		SelectorControlPageItem_VM _selectedSelectorControlPageItemVM;
		ToggleControlPageItem_VM _selectedToggleControlPageItemVM;
		PageLinkPageItem_VM _selectedPageLinkPageItemVM;
		ImagePageItem_VM _selectedImagePageItemVM;
		WorkspaceLabelPageItem_VM _selectedWorkspaceLabelPageItemVM;
		HorizontalSeparatorPageItem_VM _selectedHorizontalSeparatorPageItemVM;
		VerticalSeparatorPageItem_VM _selectedVerticalSeparatorPageItemVM;
		ErrorTextPageItem_VM _selectedErrorTextPageItemVM;
		AccessCodeEntryPageItem_VM _selectedAccessCodeEntryPageItemVM;
		LoginButtonPageItem_VM _selectedLoginButtonPageItemVM;
		LogoutButtonPageItem_VM _selectedLogoutButtonPageItemVM;
		/// <summary>
		/// Grid step sizes are read once when the object is created; all snapping and minimum-size
		/// checks use them.
		/// </summary>
		double _gridUnits_horz = WebControlsUtil.GridUnits_Horz;
		double _gridUnits_vert = WebControlsUtil.GridUnits_Vert;
		/// <summary>
		/// These four flags are set by the ByDelta methods and read and reset by the Completed
		/// methods, so a drag must end with its Completed call for the model to be updated.
		/// </summary>
		bool _itemsMovedX = false;
		bool _itemsMovedY = false;
		bool _itemsWidthChanged = false;
		bool _itemsHeightChanged = false;

		// Observers
		readonly PropertyObserver<Framework_VM> _observerFramework;
		readonly PropertyObserver<UserPreferences_VM> _observerUserPrefs;

		#region Events

		internal delegate void PageThemeChangeHandler(WEB_THEME PageTheme);
		/// <summary>
		/// Raised only from the PageTheme setter, with the generator off and the new theme already
		/// stored in the model.
		/// </summary>
		internal event PageThemeChangeHandler OnPageThemeChanged;

		#endregion

		#region Commands

		/// <summary>
		/// Created lazily by the matching command properties.
		/// </summary>
		private RelayCommand deleteSelectedItemsCommand;
		private RelayCommand selectAllCommand;

		#endregion

		#endregion
	}
}
