/*
 * Keeps the label of a toggle control on a web page in step with its WebToggleControl model. The
 * constructor reads the label's X, Y and width from the model, and takes its height from a default
 * chosen by the toggle-control item type and Size. The overridden Send methods write moved or
 * resized values back to the model's label fields. When the model is deleted, Cleanup runs and
 * unhooks the handler before the base cleanup.
 */
using System;
using Elsalix.Rooster.Model;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
	public class ToggleLabelPageItem_VM : ControlLabelPageItem_VM
	{
		#region Member Variables

		private WebToggleControl _webToggleControl;
		private WebPage_VM _webPageVM;

		#endregion // Member Variables

		#region Construction

		public ToggleLabelPageItem_VM(WebToggleControl webToggleControl, WebPage_VM webPageVM, ToggleControlPageItem_VM parentControlPageItemVM) :
			base(webToggleControl, webPageVM, parentControlPageItemVM)
		{
			_webToggleControl = webToggleControl;
			_webPageVM = webPageVM;

			ParentToggleControlPageItemVM = parentControlPageItemVM;

			SetPositionFromModel(_webToggleControl.LabelX, _webToggleControl.LabelY);
			// Height is not read from the model; it is the default label height for a toggle
			// control at the current Size.
			SetSizeFromModel(_webToggleControl.LabelWidth, WebControlsUtil.getDefaultLabelHeight(
				Enums.WEB_PAGE_ITEM_TYPE.TOGGLE_CONTROL, Size));

			// Only the horizontal edges are enabled here, so user resizing is meant to change
			// width.
			LeftEdge.IsEnabled = true;
			RightEdge.IsEnabled = true;

			// Cleanup removes this subscription so the model no longer holds a reference to this
			// view model.
			webToggleControl.OnObjectDeleted += new ObservableObject.ObjectDeletedHandler(webToggleControl_OnObjectDeleted);
		}

		#endregion // Construction

		#region ToggleLabelPageItem_VM Properties

		public ToggleControlPageItem_VM ParentToggleControlPageItemVM
		{
			get;
			private set;
		}

		#endregion // ToggleLabelPageItem_VM Properties

		#region ToggleLabelPageItem_VM Methods

		/// <summary>
		/// Called when the Model of this ViewModel is deleted.  (Prevents memory leaks.)
		/// </summary>
		/// <param name="sender">The Model object that is being deleted.</param>
		void webToggleControl_OnObjectDeleted(object sender)
		{
			Cleanup();
		}

		/// <summary>
		/// Cleanup the links to the Hardware Model objects that this ViewModel is associated with.
		/// </summary>
		public override void Cleanup()
		{
			if (_webToggleControl != null)
			{
				_webToggleControl.OnObjectDeleted -= new ObservableObject.ObjectDeletedHandler(webToggleControl_OnObjectDeleted);
			}

			base.Cleanup();
		}

		public override void SendPositionXToModel()
		{
			// Comparing first means an unchanged position causes no write to the model.
			if (_webToggleControl != null && this.PositionX != _webToggleControl.LabelX)
			{
				_webToggleControl.LabelX = this.PositionX;
			}
		}

		public override void SendPositionYToModel()
		{
			if (_webToggleControl != null && this.PositionY != _webToggleControl.LabelY)
			{
				_webToggleControl.LabelY = this.PositionY;
			}
		}

		public override void SendWidthToModel()
		{
			// The cast truncates, so a width of 120.7 is stored as 120, and 120.2 compares equal
			// to a stored 120 and is not sent.
			if (_webToggleControl != null && (Int32)this.Width != _webToggleControl.LabelWidth)
			{
				_webToggleControl.LabelWidth = (Int32)this.Width;
			}
		}

		#endregion // ToggleLabelPageItem_VM Methods
	}
}
