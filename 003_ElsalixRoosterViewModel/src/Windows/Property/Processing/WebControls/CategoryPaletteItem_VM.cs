/*
 * Builds the view model behind one palette category and fills it according to the category passed
 * to the constructor. Control-type categories get four fixed items, image and page categories get
 * collections mirrored from the WebManager's Images and WebPages, and web-element categories get a
 * fixed element list. For web elements, a property observer on the WebManager's
 * AccessControlEnabled adds or removes the logout-button entry as that flag changes. The commands
 * either build a new WebPage directly or ask a browse window, through the messenger, for an image
 * path that is checked before it is added. Cleanup tears down whichever collections the chosen
 * category created and unregisters the observer.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

using GalaSoft.MvvmLight.CommandWpf;

using System.IO;

using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Utility;

using Elsalix.Rooster.Model;

using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
	#region CategoryPaletteItem_VM
	/// <summary>ViewModel for a palette item within the WebControlsPalette_VM</summary>
	public class CategoryPaletteItem_VM : WebControlsPaletteItem_VM
	{
		#region Constructor
		/// <summary>
		/// ViewModel for a Category palette item within the WebControlsPalette_VM
		/// - constructor
		/// </summary>
		/// <param name="webManager">model object WebManager</param>
		/// <param name="thirdPartyControlManager">model object ThirdPartyControlManager</param>
		/// <param name="category">WEB_CONTROLS_ITEM_CATEGORY</param>
		public CategoryPaletteItem_VM(WebManager webManager, ThirdPartyControlManager thirdPartyControlManager, WEB_CONTROLS_ITEM_CATEGORY category,
			WebControlsProperty_VM webControlsPropertyVM)
			: base(webControlsPropertyVM)
		{
			// An empty name makes the Name getter build its localized text lazily on first read.
			_name = String.Empty;

			_webManager = webManager;
			_tpControlManager = thirdPartyControlManager;
			_category = category;
			_webControlsPropertyVM = webControlsPropertyVM;

			// Only the branch for the given category runs, so the other collections and
			// control-type properties stay null; Cleanup and the other members check for that.
			switch (category)
			{
				case WEB_CONTROLS_ITEM_CATEGORY.CONTROLS:
				{
					ControlTypePaletteItemCollectionVM = new ObservableCollection<ControlTypePaletteItem_VM>();

					LevelControlType = new ControlTypePaletteItem_VM(thirdPartyControlManager, CONTROL_TYPE.LEVEL, webControlsPropertyVM);
					ControlTypePaletteItemCollectionVM.Add(LevelControlType);
					
					SelectorControlType = new ControlTypePaletteItem_VM(thirdPartyControlManager, CONTROL_TYPE.SELECTOR, webControlsPropertyVM);
					ControlTypePaletteItemCollectionVM.Add(SelectorControlType);

					ToggleControlType = new ControlTypePaletteItem_VM(thirdPartyControlManager, CONTROL_TYPE.BOOLEAN, webControlsPropertyVM);
					ControlTypePaletteItemCollectionVM.Add(ToggleControlType);

					CommandControlType = new ControlTypePaletteItem_VM(thirdPartyControlManager, CONTROL_TYPE.COMMAND, webControlsPropertyVM);
					ControlTypePaletteItemCollectionVM.Add(CommandControlType);

					break;
				}
				case WEB_CONTROLS_ITEM_CATEGORY.IMAGES:
				{
					// Collection_VM is given the model's Images collection and the factory below,
					// which wraps each model object in a palette item.
					ImagePaletteItemCollectionVM = new Collection_VM<Image>(_webManager.Images, createImagePaletteItemVM);
					break;
				}
				case WEB_CONTROLS_ITEM_CATEGORY.PAGES:
				{
					// Pages use the same pattern as images, with createPageLinkPaletteItemVM as
					// the factory.
					WebPagePaletteItemCollectionVM = new Collection_VM<WebPage>(_webManager.WebPages, createPageLinkPaletteItemVM);
					break;
				}
				case WEB_CONTROLS_ITEM_CATEGORY.WEB_ELEMENTS:
				{
					WebElementPaletteItemCollectionVM = new ObservableCollection<WebControlsPaletteItem_VM>();

					WebElementPaletteItemCollectionVM.Add(new WebElementPaletteItem_VM(WEB_ELEMENT_TYPE.WORKSPACELABEL, webControlsPropertyVM));
					WebElementPaletteItemCollectionVM.Add(new WebElementPaletteItem_VM(WEB_ELEMENT_TYPE.HORIZONTAL_SEPARATOR, webControlsPropertyVM));
					WebElementPaletteItemCollectionVM.Add(new WebElementPaletteItem_VM(WEB_ELEMENT_TYPE.VERTICAL_SEPARATOR, webControlsPropertyVM));

					// This covers only the flag's value at construction; the observer registered
					// next keeps the logout entry in step with later changes, and
					// updateAccessControlWebElements avoids adding a second one.
					if (webManager.AccessControlEnabled)
						WebElementPaletteItemCollectionVM.Add(new WebElementPaletteItem_VM(WEB_ELEMENT_TYPE.LOGOUT_BUTTON, webControlsPropertyVM));

					// REGISTER HANDLER TO CHANGE WHETHER LOGOUT ITEM VISIBLE OR NOT
					_observerWebManager = new ElsalixFrame.MVVM.PropertyObserver<WebManager>(webManager)
						.RegisterHandler(n => n.AccessControlEnabled, n => updateAccessControlWebElements(n.AccessControlEnabled));

					break;
				}
			}
		}
		#endregion

		#region createVmPaletteItem methods
		/// <summary>
		/// The `as` cast yields null for anything that is not a WebPage, and that null is passed to
		/// the item constructor as is.
		/// </summary>
		private IMatchable createPageLinkPaletteItemVM(object modelObject)
		{
			return new PageLinkPaletteItem_VM(modelObject as WebPage, WebControlsPropertyVM);
		}
		private IMatchable createImagePaletteItemVM(object modelObject)
		{
			return new ImagePaletteItem_VM(modelObject as Image, WebControlsPropertyVM);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Exactly one of these four collections is set, matching the category given to the
		/// constructor.
		/// </summary>
		public ObservableCollection<ControlTypePaletteItem_VM> ControlTypePaletteItemCollectionVM { get; private set; }
		public Collection_VM<Image> ImagePaletteItemCollectionVM { get; private set; }
		public Collection_VM<WebPage> WebPagePaletteItemCollectionVM { get; private set; }
		public ObservableCollection<WebControlsPaletteItem_VM> WebElementPaletteItemCollectionVM { get; private set; }

		/// <summary>
		/// These hold the same four instances that sit in ControlTypePaletteItemCollectionVM, so
		/// Cleanup can reach each of them directly.
		/// </summary>
		public ControlTypePaletteItem_VM LevelControlType { get; private set; }
		public ControlTypePaletteItem_VM ToggleControlType { get; private set; }
		public ControlTypePaletteItem_VM SelectorControlType { get; private set; }
		public ControlTypePaletteItem_VM CommandControlType { get; private set; }

		private WEB_CONTROLS_ITEM_CATEGORY _category;

		/// <summary>WEB_CONTROLS_ITEM_CATEGORY</summary>
		public WEB_CONTROLS_ITEM_CATEGORY Category
		{
			get { return _category; }
			set
			{
				_category = value;
				RaisePropertyChanged("Category");
			}
		}

		private string _name;
		public string Name
		{
			get
			{
				if (String.IsNullOrEmpty(_name))
				{
					// The format string is filled with the enum name, and that result is passed
					// through SH.Get again. Setting Name to null or empty makes the next read
					// rebuild it.
					_name = SH.Get(SH.Format(SH.Get("String.WebControls.Palette_Name_Format"), Category.ToString()));
				}
				return _name;
			}
			set
			{
				_name = value;
				RaisePropertyChanged("Name");
			}
		}
		#endregion

		#region Cleanup
		/// <summary>VMCleanup - Cleanup the ViewModel</summary>
		public override void Cleanup()
		{
			// Child items are cleaned before the collections are cleared, so none of them is
			// dropped without its own Cleanup.
			if (LevelControlType != null)
				LevelControlType.Cleanup();
			if (ToggleControlType != null)
				ToggleControlType.Cleanup();
			if (SelectorControlType != null)
				SelectorControlType.Cleanup();
			if (CommandControlType != null)
				CommandControlType.Cleanup();

			if (ControlTypePaletteItemCollectionVM != null)
				ControlTypePaletteItemCollectionVM.Clear();

			if (ImagePaletteItemCollectionVM != null)
				ImagePaletteItemCollectionVM.Cleanup();

			if (WebPagePaletteItemCollectionVM != null)
				WebPagePaletteItemCollectionVM.Cleanup();

			if (WebElementPaletteItemCollectionVM != null)
				WebElementPaletteItemCollectionVM.Clear();

			// CLEAN UP OBSERVERS
			if (_observerWebManager != null)
			{
				// The observer exists only for the web-elements category; nulling it makes a
				// second Cleanup call skip this block.
				_observerWebManager.UnregisterHandler(n => n.AccessControlEnabled);
				_observerWebManager = null;
			}

			base.Cleanup();
		}
		#endregion

		#region Command methods
		public void AddWebPage()
		{
			try
			{
				// Only the constructor is called; this view model keeps no reference to the new
				// page.
				new WebPage(VMLocator.ConfigurationStatic.ConfigManager);
			}
			catch (Exception ex)
			{
				ElsalixFrame.Utilities.GH.Oops("ViewModel", "CategoryPaletteItem_VM", "AddWebPage", "", ex, ElsalixFrame.Utilities.OOPS.YOUR_CODE);
			}
		}

		/// <summary>
		/// A path that passes CheckImageFile is added with a content type taken from its extension.
		/// Any other result is wrapped in a WebFileError and sent on the "WebFileOpenFailed"
		/// message.
		/// </summary>
		public void AddWebImageFile(string imageFilePath)
		{
			try
			{
				WEB_FILE_ERROR fileCheckResult = WebControlsUtil.CheckImageFile(imageFilePath, _webManager);

				if (fileCheckResult == WEB_FILE_ERROR.FILE_OK)
				{
					// ADD THE IMAGE
					string ext = Path.GetExtension(imageFilePath);
					WebContentType webContentType = Image.getTypeFromExtension(ext);
					
					// The busy cursor starts only on the success path, just before the possibly
					// slow AddImage call.
					WPFThreadingHelper.InvokeIfRequired(() => Elsalix.BridaNix.Utilities.CursorHelper.StartBusy(false));

					_webManager.AddImage(imageFilePath, webContentType);
				}
				else
				{
					// The check result goes into the error object, so the receiver of the message
					// knows why the file was refused.
					WebFileError error = new ViewModel.Utility.WebFileError(imageFilePath, fileCheckResult);
						
					MessagingPayload payload = new MessagingPayload { Parameter = error };
					VMLocator.MainStatic.PromptWinMessenger.Send(payload, "WebFileOpenFailed");
				}
			}
			catch (Exception ex)
			{
				ElsalixFrame.Utilities.GH.Oops("ViewModel", "CategoryPaletteItem_VM", "AddWebImageFile", "", ex, ElsalixFrame.Utilities.OOPS.YOUR_CODE);
			}

			// This sits outside the try block, so it runs after success, after a rejected file and
			// after an exception alike.
			WPFThreadingHelper.InvokeIfRequired(() => Elsalix.BridaNix.Utilities.CursorHelper.StopBusy());
		}
		#endregion

		#region Command methods
		/// <summary>
		/// The command is created on first read and reused afterwards.
		/// </summary>
		public ICommand AddWebPageCommand
		{
			get
			{
				if (addWebPageCommand == null)
				{
					addWebPageCommand = new RelayCommand(doAddWebPageCommand, canAddWebPage);
				}
				return addWebPageCommand;
			}
		}

		void doAddWebPageCommand()
		{
			AddWebPage();
		}

		/// <summary>
		/// This always returns true, so the command is always enabled.
		/// </summary>
		bool canAddWebPage()
		{
			bool bRes = true;
			return bRes;
		}

		private RelayCommand addWebPageCommand;

		
		// ******************
		// ADD WEB IMAGE FILE
		// ******************

		public ICommand AddWebImageCommand
		{
			get
			{
				// Same lazy pattern as AddWebPageCommand, written with the null-coalescing
				// operator.
				return _addWebImageCommand ??
					(_addWebImageCommand = new RelayCommand(doAddWebImageCommand, canAddWebImage));
			}
		}

		void doAddWebImageCommand()
		{
			browseForImageFile();
		}

		bool canAddWebImage()
		{
			return true;
		}
		private RelayCommand _addWebImageCommand;

		/// <summary>
		/// The last image directory from user preferences is sent as the starting folder. The
		/// selected path comes back through the callback, so the add happens whenever the browse
		/// window invokes it.
		/// </summary>
		public void browseForImageFile()
		{
			MessagingPayload payload = new MessagingPayload
			{
				Parameter = VMLocator.UserPrefsStatic.WebControlsLastImageFileDirectory,
				Callback = obj =>
				{
					// A non-string result becomes null and is still handed to AddWebImageFile and
					// its file check.
					string file = obj as string;
					AddWebImageFile(file);
				}
			};
			VMLocator.MainStatic.CommonWinMessenger.Send(payload, "Browse for Image File Window");
		}
		#endregion



		#region AccessControl
		/// <summary>
		/// Runs only from the observer, which exists only for the web-elements category, so the
		/// collection is non-null here. It finds any existing logout entry first so that the list
		/// holds at most one.
		/// </summary>
		private void updateAccessControlWebElements(bool isAccessControlEnabled)
		{
			WebElementPaletteItem_VM logoutButtonElement = null;
			foreach (WebElementPaletteItem_VM element in WebElementPaletteItemCollectionVM)
			{
				if (element.Type == WEB_ELEMENT_TYPE.LOGOUT_BUTTON)
				{
					logoutButtonElement = element;
					break;
				}
			}

			// Enabling adds the entry only when it is missing, and disabling removes it only when
			// present, so a repeated value changes nothing.
			if (isAccessControlEnabled)
			{
				if (logoutButtonElement == null)
					WebElementPaletteItemCollectionVM.Add(new WebElementPaletteItem_VM(WEB_ELEMENT_TYPE.LOGOUT_BUTTON, _webControlsPropertyVM));
			}
			else
			{
				if (logoutButtonElement != null)
					WebElementPaletteItemCollectionVM.Remove(logoutButtonElement);
			}
		}
		#endregion

		#region Members
		private WebManager _webManager;
		private ThirdPartyControlManager _tpControlManager;
		/// <summary>
		/// Kept so that Cleanup can unregister the AccessControlEnabled handler.
		/// </summary>
		private ElsalixFrame.MVVM.PropertyObserver<WebManager> _observerWebManager;
		private WebControlsProperty_VM _webControlsPropertyVM;
		#endregion
	}
	#endregion
}
