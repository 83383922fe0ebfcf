using System;
using Elsalix.Rooster.Model;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
	/// <summary>
	/// View Model class specifically for the ErrorText control on the Web Page.  
	/// It has no control like attributes, and the Control element is contained within 
	/// this class.
	/// </summary>
	public class ErrorTextPageItem_VM : WebPageItem_VM
	{
		#region Member Variables

		private WebErrorText _webErrorText;
		private WebPage_VM _webPageVM;

		#endregion // Member Variables

		#region Construction

		public ErrorTextPageItem_VM(WebErrorText webErrorText, WebPage_VM webPageVM) :
			base(webErrorText, webPageVM)
		{
			_webErrorText = webErrorText;
			_webPageVM = webPageVM;

			// The error text shares the control-label colour slot for its text colour.
			TextWebColorVM =
				new WebColor_VM(
					_webErrorText.TextColorUseTheme,
					Model_ParamConverters.WebElementColor_FromModelColorString(_webErrorText.TextColor),
					WEB_ELEMENT_COLOR_ID.CONTROL_LABEL_TEXT,
					_webPageVM,
					new WebColor_VM.UseThemeChangedDelegate(OnUseThemeChanged),
					new WebColor_VM.CustomColorChangedDelegate(OnCustomColorChanged));

			// All four edges can be resized, so both width and height are stored for this item.
			LeftEdge.IsEnabled = true;
			RightEdge.IsEnabled = true;
			TopEdge.IsEnabled = true;
			BottomEdge.IsEnabled = true;

			SetPositionFromModel(_webErrorText.X, _webErrorText.Y);
			// Size is taken from the model as stored, not from defaults.
			SetSizeFromModel(_webErrorText.Width, _webErrorText.Height);

			// The error text is fixed on the page and cannot be deleted.
			IsDeleteEnabled = false;

			WebPageItemType = WEB_PAGE_ITEM_TYPE.ERROR_TEXT;

			webErrorText.OnObjectDeleted += new ObservableObject.ObjectDeletedHandler(webErrorText_OnObjectDeleted);
		}

		#endregion // Construction

		#region ErrorTextPageItem_VM Properties

		/// <summary>
		/// ViewModel for all the common color settings for this Web Element.
		/// </summary>
		public WebColor_VM TextWebColorVM
		{
			get;
			private set;
		}

		#endregion // ErrorTextPageItem_VM Properties

		#region ErrorTextPageItem_VM Methods

		#region One-Time ErrorText_VM Method

		/// <summary>
		/// Cleanup the links to the Hardware Model objects that this ViewModel is associated with.
		/// </summary>
		public override void Cleanup()
		{
			if (_webErrorText != null)
			{
				// Unsubscribing here stops a deleted model from keeping this view model alive.
				_webErrorText.OnObjectDeleted -= new ObservableObject.ObjectDeletedHandler(webErrorText_OnObjectDeleted);
			}
			if (TextWebColorVM != null)
			{
				TextWebColorVM.Cleanup();
				TextWebColorVM = null;
			}

			base.Cleanup();
		}

		#endregion // One-Time ErrorText_VM Method

		public override void SendPositionXToModel()
		{
			if (_webErrorText != null && this.PositionX != _webErrorText.X)
			{
				_webErrorText.X = this.PositionX;
			}
		}

		public override void SendPositionYToModel()
		{
			if (_webErrorText != null && this.PositionY != _webErrorText.Y)
			{
				_webErrorText.Y = this.PositionY;
			}
		}

		public override void SendWidthToModel()
		{
			// The fractional part is dropped, so 80.9 is stored as 80; height below works the same
			// way.
			if (_webErrorText != null && (Int32)this.Width != _webErrorText.Width)
			{
				_webErrorText.Width = (Int32)this.Width;
			}
		}

		public override void SendHeightToModel()
		{
			if (_webErrorText != null && (Int32)this.Height != _webErrorText.Height)
			{
				_webErrorText.Height = (Int32)this.Height;
			}
		}

		public override void SendToBack()
		{
			// The calls are crossed: SendToBack moves the model to the top of its list, and
			// BringToFront moves it to the bottom.
			_webErrorText.MoveToTop();
		}

		public override void BringToFront()
		{
			_webErrorText.MoveToBottom();
		}

		#endregion // ErrorTextPageItem_VM Methods

		#region Notification event handlers

		/// <summary>
		/// Called when the Model of this ViewModel is deleted.  (Prevents memory leaks.)
		/// </summary>
		/// <param name="sender">The Model object that is being deleted.</param>
		void webErrorText_OnObjectDeleted(object sender)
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
			_webErrorText.TextColorUseTheme = useTheme;
		}

		/// <summary>
		/// Update the Model to be the specified color setting.
		/// </summary>
		/// <param name="color">The custom color the Element should be.</param>
		public void OnCustomColorChanged(System.Windows.Media.Color color)
		{
			// The colour is stored as a model colour string, and the constructor reads it back
			// with the matching converter.
			_webErrorText.TextColor =
				Model_ParamConverters.WebElementColor_ToModelColorString(
					color);
		}

		#endregion // Color Notification Processing
	}
}
