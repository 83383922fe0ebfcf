using System;
using Elsalix.Rooster.Model;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
	/// <summary>
	/// View Model class specifically for the Selector Label on the Web Page.  
	/// It has no control like attributes, and the Label element is contained within 
	/// this class.
	/// </summary>
	public class SelectorLabelPageItem_VM : ControlLabelPageItem_VM
	{
		#region Member Variables

		private WebSelectorControl _webSelectorControl;
		private WebPage_VM _webPageVM;

		#endregion // Member Variables

		#region Construction

		/// <summary>
		/// This label reuses the selector's model object and stores its own LabelX, LabelY and
		/// LabelWidth.
		/// </summary>
		public SelectorLabelPageItem_VM(WebSelectorControl webSelectorControl, WebPage_VM webPageVM, SelectorControlPageItem_VM parentControlPageItemVM) :
			base(webSelectorControl, webPageVM, parentControlPageItemVM)
		{
			_webSelectorControl = webSelectorControl;
			_webPageVM = webPageVM;

			ParentSelectorControlPageItemVM = parentControlPageItemVM;

			SetPositionFromModel(_webSelectorControl.LabelX, _webSelectorControl.LabelY);
			// Label height is a default based on the selector type and the current Size, so it is
			// not kept in the model.
			SetSizeFromModel(_webSelectorControl.LabelWidth, WebControlsUtil.getDefaultLabelHeight(
				Enums.WEB_PAGE_ITEM_TYPE.SELECTOR_CONTROL, Size));

			// Only width can be resized, since that is the one label size stored.
			LeftEdge.IsEnabled = true;
			RightEdge.IsEnabled = true;

			webSelectorControl.OnObjectDeleted += new ObservableObject.ObjectDeletedHandler(webSelectorControl_OnObjectDeleted);
		}

		#endregion // Construction

		#region SelectorLabelPageItem_VM Properties

		public SelectorControlPageItem_VM ParentSelectorControlPageItemVM
		{
			get;
			private set;
		}

		#endregion // SelectorLabelPageItem_VM Properties

		#region SelectorLabelPageItem_VM Methods

		/// <summary>
		/// Called when the Model of this ViewModel is deleted.  (Prevents memory leaks.)
		/// </summary>
		/// <param name="sender">The Model object that is being deleted.</param>
		void webSelectorControl_OnObjectDeleted(object sender)
		{
			Cleanup();
		}

		/// <summary>
		/// Cleanup the links to the Hardware Model objects that this ViewModel is associated with.
		/// </summary>
		public override void Cleanup()
		{
			if (_webSelectorControl != null)
			{
				// Removes only this class's handler; base.Cleanup handles the rest.
				_webSelectorControl.OnObjectDeleted -= new ObservableObject.ObjectDeletedHandler(webSelectorControl_OnObjectDeleted);
			}

			base.Cleanup();
		}

		public override void SendPositionXToModel()
		{
			if (_webSelectorControl != null && this.PositionX != _webSelectorControl.LabelX)
			{
				_webSelectorControl.LabelX = this.PositionX;
			}
		}

		public override void SendPositionYToModel()
		{
			if (_webSelectorControl != null && this.PositionY != _webSelectorControl.LabelY)
			{
				_webSelectorControl.LabelY = this.PositionY;
			}
		}

		public override void SendWidthToModel()
		{
			// The width is truncated before storing, so 99.6 is stored as 99.
			if (_webSelectorControl != null && (Int32)this.Width != _webSelectorControl.LabelWidth)
			{
				_webSelectorControl.LabelWidth = (Int32)this.Width;
			}
		}

		#endregion // SelectorLabelPageItem_VM Methods
	}
}
