using System;
using Elsalix.Rooster.Model;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
	/// <summary>
	/// View Model class specifically for the Level Label on the Web Page.  
	/// It has no control like attributes, and the Label element is contained within 
	/// this class.
	/// </summary>
	public class LevelLabelPageItem_VM : ControlLabelPageItem_VM
	{
		#region Member Variables

		private WebLevelControl _webLevelControl;
		private WebPage_VM _webPageVM;

		#endregion // Member Variables

		#region Construction

		/// <summary>
		/// The label shares its model object with its level control and stores its own LabelX,
		/// LabelY and LabelWidth fields.
		/// </summary>
		public LevelLabelPageItem_VM(WebLevelControl webLevelControl, WebPage_VM webPageVM, LevelControlPageItem_VM parentControlPageItemVM) :
			base(webLevelControl, webPageVM, parentControlPageItemVM)
		{
			_webLevelControl = webLevelControl;
			_webPageVM = webPageVM;

			ParentLevelControlPageItemVM = parentControlPageItemVM;

			SetPositionFromModel(_webLevelControl.LabelX, _webLevelControl.LabelY);
			// Label height comes from a default for the level-control type and the Size property
			// the base has already loaded; it is not stored.
			SetSizeFromModel(_webLevelControl.LabelWidth, WebControlsUtil.getDefaultLabelHeight(
				Enums.WEB_PAGE_ITEM_TYPE.LEVEL_CONTROL, Size));

			// Only the horizontal edges can be resized, to match the label, which stores a width
			// but no height.
			LeftEdge.IsEnabled = true;
			RightEdge.IsEnabled = true;

			// This handler is separate from any the parent or base class attaches to the same
			// model.
			webLevelControl.OnObjectDeleted += new ObservableObject.ObjectDeletedHandler(webLevelControl_OnObjectDeleted);
		}

		#endregion // Construction

		#region LevelLabelPageItem_VM Properties

		public LevelControlPageItem_VM ParentLevelControlPageItemVM
		{
			get;
			private set;
		}

		#endregion // LevelLabelPageItem_VM Properties

		#region LevelLabelPageItem_VM Methods

		/// <summary>
		/// Called when the Model of this ViewModel is deleted.  (Prevents memory leaks.)
		/// </summary>
		/// <param name="sender">The Model object that is being deleted.</param>
		void webLevelControl_OnObjectDeleted(object sender)
		{
			Cleanup();
		}

		/// <summary>
		/// Cleanup the links to the Hardware Model objects that this ViewModel is associated with.
		/// </summary>
		public override void Cleanup()
		{
			if (_webLevelControl != null)
			{
				// Only this class's handler is removed here; the base releases its own links.
				_webLevelControl.OnObjectDeleted -= new ObservableObject.ObjectDeletedHandler(webLevelControl_OnObjectDeleted);
			}

			base.Cleanup();
		}

		public override void SendPositionXToModel()
		{
			if (_webLevelControl != null && this.PositionX != _webLevelControl.LabelX)
			{
				_webLevelControl.LabelX = this.PositionX;
			}
		}

		public override void SendPositionYToModel()
		{
			if (_webLevelControl != null && this.PositionY != _webLevelControl.LabelY)
			{
				_webLevelControl.LabelY = this.PositionY;
			}
		}

		public override void SendWidthToModel()
		{
			// The width is truncated to an integer, so 64.5 is stored as 64.
			if (_webLevelControl != null && (Int32)this.Width != _webLevelControl.LabelWidth)
			{
				_webLevelControl.LabelWidth = (Int32)this.Width;
			}
		}

		#endregion // LevelLabelPageItem_VM Methods
	}
}
