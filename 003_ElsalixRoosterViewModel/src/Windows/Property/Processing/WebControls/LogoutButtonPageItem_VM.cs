using System;
using System.Collections.ObjectModel;
using Elsalix.Rooster.Model;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
	/// <summary>
	/// View Model class specifically for the LogoutButton control on the Web Page.  
	/// It has no control like attributes, and the Control element is contained within 
	/// this class.
	/// </summary>
	public class LogoutButtonPageItem_VM : WebPageItem_VM
	{
		#region Member Variables

		private WebLogoutButton _webLogoutButton;
		private WebPage_VM _webPageVM;

		private WEB_ELEMENT_SIZE _size;
		private String _labelText;

		#endregion // Member Variables

		#region Construction

		public LogoutButtonPageItem_VM(WebLogoutButton webLogoutButton, WebPage_VM webPageVM) :
			base(webLogoutButton, webPageVM)
		{
			_webLogoutButton = webLogoutButton;
			_webPageVM = webPageVM;

			// Position 0 is Normal and 1 is Large, which must match the enum integers used by
			// SelectedSize.
			AvailableSizes = new ObservableCollection<string>();
			AvailableSizes.Add("Normal");
			AvailableSizes.Add("Large");

			// The separator limits cap resizing of this button in each direction.
			MaxHeight = WebControlsUtil.MaxSeparatorUnits_Vert;
			MaxWidth = WebControlsUtil.MaxSeparatorUnits_Horz;

			// Size is loaded first because the default height in SetSizeFromModel depends on it.
			updateFromModel_Size(_webLogoutButton.Size);
			LabelTextWebColorVM =
				new WebColor_VM(
					_webLogoutButton.TextColorUseTheme,
					Model_ParamConverters.WebElementColor_FromModelColorString(_webLogoutButton.TextColor),
					WEB_ELEMENT_COLOR_ID.CONTROL_LABEL_TEXT,
					_webPageVM,
					new WebColor_VM.UseThemeChangedDelegate(OnUseThemeChanged),
					new WebColor_VM.CustomColorChangedDelegate(OnCustomColorChanged));
			updateFromModel_LabelText(_webLogoutButton.Text);

			LeftEdge.IsEnabled = true;
			RightEdge.IsEnabled = true;

			SetPositionFromModel(_webLogoutButton.X, _webLogoutButton.Y);
			// Height is never stored; it always comes from the size default.
			SetSizeFromModel(_webLogoutButton.Width, getDefaultControlHeight());

			// IsDeleteEnabled is left at its base value here, unlike the login button.
			WebPageItemType = WEB_PAGE_ITEM_TYPE.LOGOUT_BUTTON_WEB_ELEMENT;

			webLogoutButton.OnObjectDeleted += new ObservableObject.ObjectDeletedHandler(webLogoutButton_OnObjectDeleted);
		}

		#endregion // Construction

		#region LogoutButtonPageItem_VM Properties

		public ObservableCollection<string> AvailableSizes
		{
			get;
			private set;
		}

		/// <summary>
		/// ViewModel for all the common color settings for this Web Element.
		/// </summary>
		public WebColor_VM LabelTextWebColorVM
		{
			get;
			private set;
		}

		/// <summary>
		/// Setter should be not be called when this property is bound to radio buttons.  
		/// To avoid tripping the combination of setters and notification events use
		/// the SelectedSize property which handles numeric data and is not subject this 
		/// property not being changed due the corresponding radio button already having
		/// its state.
		/// </summary>
		public WEB_ELEMENT_SIZE Size
		{
			get { return _size; }
			set
			{
				if (value != _size)
				{
					_size = value;
					// The field is assigned before the reset, which reads this.Size for the new
					// defaults.
					ResetControlWidthHeight();
					RaisePropertyChanged("Size");
					RaisePropertyChanged("SelectedSize");

					// Send to Model
					_webLogoutButton.Size = Model_ParamConverters.WebElementSize_ToModelMessageSize(_size);
				}
			}
		}

		/// <summary>
		/// This property is used to expose the current selection") to the radio buttons.
		/// </summary>
		public Int32 SelectedSize
		{
			get { return (Int32)_size; }

			set
			{
				// An integer with no enum member leads to the zero defaults in the helpers below.
				Size = (WEB_ELEMENT_SIZE)value;
			}
		}

		public String LabelText
		{
			get { return _labelText; }
			set
			{
				if (value != _labelText)
				{
					_labelText = value;
					RaisePropertyChanged("LabelText");
					
					// Send to Model
					_webLogoutButton.Text = _labelText;
				}
			}
		}

		#endregion // LogoutButtonPageItem_VM Properties

		#region LogoutButtonPageItem_VM Methods

		/// <summary>
		/// Cleanup the links to the Hardware Model objects that this ViewModel is associated with.
		/// </summary>
		public override void Cleanup()
		{
			if (_webLogoutButton != null)
			{
				_webLogoutButton.OnObjectDeleted -= new ObservableObject.ObjectDeletedHandler(webLogoutButton_OnObjectDeleted);
			}
			if (LabelTextWebColorVM != null)
			{
				LabelTextWebColorVM.Cleanup();
				LabelTextWebColorVM = null;
			}

			base.Cleanup();
		}

		public override void SendPositionXToModel()
		{
			if (_webLogoutButton != null && this.PositionX != _webLogoutButton.X)
			{
				_webLogoutButton.X = this.PositionX;
			}
		}

		public override void SendPositionYToModel()
		{
			if (_webLogoutButton != null && this.PositionY != _webLogoutButton.Y)
			{
				_webLogoutButton.Y = this.PositionY;
			}
		}

		public override void SendWidthToModel()
		{
			if (_webLogoutButton != null && (Int32)this.Width != _webLogoutButton.Width)
			{
				_webLogoutButton.Width = (Int32)this.Width;
			}
		}

		public override void SendToBack()
		{
			// The calls are crossed: SendToBack moves the model to the top, and BringToFront moves
			// it to the bottom.
			_webLogoutButton.MoveToTop();
		}

		public override void BringToFront()
		{
			_webLogoutButton.MoveToBottom();
		}

		#endregion // LogoutButtonPageItem_VM Methods

		#region Notification event handlers

		/// <summary>
		/// Called when the Model of this ViewModel is deleted.  (Prevents memory leaks.)
		/// </summary>
		/// <param name="sender">The Model object that is being deleted.</param>
		void webLogoutButton_OnObjectDeleted(object sender)
		{
			Cleanup();
		}

		#endregion // Notification event handlers

		#region Color Notification Processing

		/// <summary>
		/// Update the Model to be the specified color setting.
		/// </summary>
		/// <param name="useTheme">True if the color should be based on the applied theme.</param>
		public void OnUseThemeChanged(bool useTheme)
		{
			// Update the Model
			_webLogoutButton.TextColorUseTheme = useTheme;
		}

		/// <summary>
		/// Update the Model to be the specified color setting.
		/// </summary>
		/// <param name="color">The custom color the Element should be.</param>
		public void OnCustomColorChanged(System.Windows.Media.Color color)
		{
			// Update the Model
			_webLogoutButton.TextColor =
				Model_ParamConverters.WebElementColor_ToModelColorString(color);
		}

		#endregion // Color Notification Processing

		#region PRIVATE UTILITY METHODS

		private void updateFromModel_Size(common.messages.model.interfaces.Size mSize)
		{
			_size = Model_ParamConverters.WebElementSize_FromModelSize(mSize);
			RaisePropertyChanged("Size");
			RaisePropertyChanged("SelectedSize");
		}

		/// <summary>
		/// The field is set directly so that loading the text does not write it back to the model.
		/// </summary>
		private void updateFromModel_LabelText(String mText)
		{
			_labelText = mText;
			RaisePropertyChanged("LabelText");
		}

		private Double getDefaultControlWidth()
		{
			Double dWidth = 0.0;
			// Unlisted sizes give a width of 0.
			switch (this.Size)
			{
				case WEB_ELEMENT_SIZE.NORMAL:
					dWidth = WebControlsUtil.NormalLogoutControlWidth;
					break;
				case WEB_ELEMENT_SIZE.LARGE:
					dWidth = WebControlsUtil.LargeLogoutControlWidth;
					break;
			}
			return dWidth;
		}

		private Double getDefaultControlHeight()
		{
			Double dHeight = 0.0;
			// Unlisted sizes give a height of 0.
			switch (this.Size)
			{
				case WEB_ELEMENT_SIZE.NORMAL:
					dHeight = WebControlsUtil.NormalLogoutControlHeight;
					break;
				case WEB_ELEMENT_SIZE.LARGE:
					dHeight = WebControlsUtil.LargeLogoutControlHeight;
					break;
			}
			return dHeight;
		}

		/// <summary>
		/// This method resets control height, width, and position of the control item.  It also
		/// causes the control position to be sent to the model.  It is generally only called due
		/// to a Size_Changed event of the parent control.  The implementation relies on the
		/// parent control setting the widths and heights appropriately.
		/// </summary>
		private void ResetControlWidthHeight()
		{
			// The user's width is replaced by the size default whenever the size changes.
			Height = getDefaultControlHeight();
			Width = getDefaultControlWidth();
			// The positions are reassigned so the base can clamp them to the new bounds.
			PositionX = PositionX;
			PositionY = PositionY;
			SendPositionXToModel();
			SendPositionYToModel();
			SendWidthToModel();
		}

		#endregion // PRIVATE UTILITY METHODS
	}
}
