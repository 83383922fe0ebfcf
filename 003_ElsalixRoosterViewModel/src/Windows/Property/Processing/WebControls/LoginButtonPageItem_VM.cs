using System;
using System.Collections.ObjectModel;
using Elsalix.Rooster.Model;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
	/// <summary>
	/// View Model class specifically for the LoginButton control on the Web Page.  
	/// It has no control like attributes, and the Control element is contained within 
	/// this class.
	/// </summary>
	public class LoginButtonPageItem_VM : WebPageItem_VM
	{
		#region Member Variables

		private WebLoginButton _webLoginButton;
		private WebPage_VM _webPageVM;

		private WEB_ELEMENT_SIZE _size;
		private String _labelText;

		#endregion // Member Variables

		#region Construction

		public LoginButtonPageItem_VM(WebLoginButton webLoginButton, WebPage_VM webPageVM) :
			base(webLoginButton, webPageVM)
		{
			_webLoginButton = webLoginButton;
			_webPageVM = webPageVM;

			// Position 0 is Normal and 1 is Large; SelectedSize relies on this matching the enum
			// integers.
			AvailableSizes = new ObservableCollection<string>();
			AvailableSizes.Add("Normal");
			AvailableSizes.Add("Large");

			// The separator limits cap how far the button can be resized in each direction.
			MaxHeight = WebControlsUtil.MaxSeparatorUnits_Vert;
			MaxWidth = WebControlsUtil.MaxSeparatorUnits_Horz;

			// Size must be loaded before the height default is read in SetSizeFromModel below.
			updateFromModel_Size(_webLoginButton.Size);
			LabelTextWebColorVM =
				new WebColor_VM(
					_webLoginButton.TextColorUseTheme,
					Model_ParamConverters.WebElementColor_FromModelColorString(_webLoginButton.TextColor),
					WEB_ELEMENT_COLOR_ID.CONTROL_LABEL_TEXT,
					_webPageVM,
					new WebColor_VM.UseThemeChangedDelegate(OnUseThemeChanged),
					new WebColor_VM.CustomColorChangedDelegate(OnCustomColorChanged));
			updateFromModel_LabelText(_webLoginButton.Text);

			LeftEdge.IsEnabled = true;
			RightEdge.IsEnabled = true;

			SetPositionFromModel(_webLoginButton.X, _webLoginButton.Y);
			// Width comes from the model, but height comes from the size default because the model
			// holds no height.
			SetSizeFromModel(_webLoginButton.Width, getDefaultControlHeight());

			// The login button stays on the page; it cannot be deleted.
			IsDeleteEnabled = false;

			WebPageItemType = WEB_PAGE_ITEM_TYPE.LOGIN_BUTTON;

			webLoginButton.OnObjectDeleted += new ObservableObject.ObjectDeletedHandler(webLoginButton_OnObjectDeleted);
		}

		#endregion // Construction

		#region LoginButtonPageItem_VM Properties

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
					// The reset reads this.Size, so the field is updated first.
					ResetControlWidthHeight();
					RaisePropertyChanged("Size");
					RaisePropertyChanged("SelectedSize");

					// Send to Model
					_webLoginButton.Size = Model_ParamConverters.WebElementSize_ToModelSize(_size);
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
				// An integer with no enum member falls to the zero defaults in the width and
				// height helpers.
				Size = (WEB_ELEMENT_SIZE)value;
			}
		}

		public String LabelText
		{
			get { return _labelText; }
			set
			{
				// The text is compared by value, so setting the same string does not write to the
				// model.
				if (value != _labelText)
				{
					_labelText = value;
					RaisePropertyChanged("LabelText");

					// Send to model
					_webLoginButton.Text = _labelText;
				}
			}
		}

		#endregion // LoginButtonPageItem_VM Properties

		#region LoginButtonPageItem_VM Methods

		/// <summary>
		/// Cleanup the links to the Hardware Model objects that this ViewModel is associated with.
		/// </summary>
		public override void Cleanup()
		{
			if (_webLoginButton != null)
			{
				_webLoginButton.OnObjectDeleted -= new ObservableObject.ObjectDeletedHandler(webLoginButton_OnObjectDeleted);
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
			if (_webLoginButton != null && this.PositionX != _webLoginButton.X)
			{
				_webLoginButton.X = this.PositionX;
			}
		}

		public override void SendPositionYToModel()
		{
			if (_webLoginButton != null && this.PositionY != _webLoginButton.Y)
			{
				_webLoginButton.Y = this.PositionY;
			}
		}

		public override void SendWidthToModel()
		{
			if (_webLoginButton != null && (Int32)this.Width != _webLoginButton.Width)
			{
				_webLoginButton.Width = (Int32)this.Width;
			}
		}

		public override void SendToBack()
		{
			// The call names are crossed: SendToBack moves the model to the top.
			_webLoginButton.MoveToTop();
		}

		public override void BringToFront()
		{
			_webLoginButton.MoveToBottom();
		}

		#endregion // LoginButtonPageItem_VM Methods

		#region Notification event handlers

		/// <summary>
		/// Called when the Model of this ViewModel is deleted.  (Prevents memory leaks.)
		/// </summary>
		/// <param name="sender">The Model object that is being deleted.</param>
		private void webLoginButton_OnObjectDeleted(object sender)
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
			_webLoginButton.TextColorUseTheme = useTheme;
		}

		/// <summary>
		/// Update the Model to be the specified color setting.
		/// </summary>
		/// <param name="color">The custom color the Element should be.</param>
		public void OnCustomColorChanged(System.Windows.Media.Color color)
		{
			// Update the Model
			_webLoginButton.TextColor =
				Model_ParamConverters.WebElementColor_ToModelColorString(color);
		}

		#endregion // Color Notification Processing

		#region PRIVATE UTILITY METHODS

		private void updateFromModel_Size(Size mSize)
		{
			_size = Model_ParamConverters.WebElementSize_FromModelSize(mSize);
			RaisePropertyChanged("Size");
			RaisePropertyChanged("SelectedSize");
		}

		/// <summary>
		/// The field is set directly so that loading does not write the text back to the model.
		/// </summary>
		private void updateFromModel_LabelText(String mText)
		{
			_labelText = mText;
			RaisePropertyChanged("LabelText");
		}

		private Double getDefaultControlWidth()
		{
			Double dWidth = 0.0;
			// Any size other than Normal or Large gives a width of 0.
			switch (this.Size)
			{
				case WEB_ELEMENT_SIZE.NORMAL:
					dWidth = WebControlsUtil.NormalLoginControlWidth;
					break;
				case WEB_ELEMENT_SIZE.LARGE:
					dWidth = WebControlsUtil.LargeLoginControlWidth;
					break;
			}
			return dWidth;
		}

		private Double getDefaultControlHeight()
		{
			Double dHeight = 0.0;
			// Any size other than Normal or Large gives a height of 0.
			switch (this.Size)
			{
				case WEB_ELEMENT_SIZE.NORMAL:
					dHeight = WebControlsUtil.NormalLoginControlHeight;
					break;
				case WEB_ELEMENT_SIZE.LARGE:
					dHeight = WebControlsUtil.LargeLoginControlHeight;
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
			// Height and width are replaced by the size defaults, so any width the user set by
			// hand is lost.
			Height = getDefaultControlHeight();
			Width = getDefaultControlWidth();
			// Reassigning the positions lets the base clamp them against the new size before they
			// are sent.
			PositionX = PositionX;
			PositionY = PositionY;
			SendPositionXToModel();
			SendPositionYToModel();
			SendWidthToModel();
		}

		#endregion // PRIVATE UTILITY METHODS
	}
}
