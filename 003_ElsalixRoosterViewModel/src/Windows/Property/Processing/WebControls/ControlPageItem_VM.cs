using System;
using Elsalix.Rooster.Model;
using Elsalix.ElsalixFrame.MVVM;
using System.Collections.ObjectModel;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
	/// <summary>
	/// View Model base class for all WebPage Control Items that can be dragged and
	/// dropped into a Control Frame.  The actual ControlItem_VM is contained within
	/// this class.
	/// </summary>
	public class ControlPageItem_VM : WebPageItem_VM
	{
		#region Member Variables

		private WebControl _webControl;

		private bool _isLabelVisible;
		private WEB_ELEMENT_SIZE _size;

		#endregion // Member Variables

		#region Construction

		public ControlPageItem_VM(WebControl webControl, WebPage_VM webPageVM) :
			base(webControl, webPageVM)
		{
			_webControl = webControl;
			WebPageVM = webPageVM;

			// The control view model is built with a null second argument and false, so it is not
			// tied to any parent container here.
			ControlItemVM = new ControlItem_VM(webControl.Control, null, false);

			// Index order matters: SelectedSize casts the size enum to an integer, so list
			// positions are expected to match the enum values.
			AvailableSizes = new ObservableCollection<string>();
			AvailableSizes.Add("Normal");
			AvailableSizes.Add("Large");

			// Size is read before any code that depends on it; the model value goes straight into
			// the field, so nothing is reset or written back during construction.
			updateFromModel_Size(webControl.Size);
			updateFromModel_IsLabelVisible(webControl.ShowLabel);

			LabelTextWebColorVM =
				new WebColor_VM(
					webControl.LabelTextColorUseTheme,
					Model_ParamConverters.WebElementColor_FromModelColorString(webControl.LabelTextColor),
					WEB_ELEMENT_COLOR_ID.CONTROL_LABEL_TEXT,
					webPageVM,
					new WebColor_VM.UseThemeChangedDelegate(OnUseThemeChanged),
					new WebColor_VM.CustomColorChangedDelegate(OnCustomColorChanged));

			// Position is set last, after size and label state are loaded from the model.
			SetPositionFromModel(webControl.X, webControl.Y);

			// This subscription is removed in Cleanup; a deleted model then triggers Cleanup
			// through the handler below.
			webControl.OnObjectDeleted += new ObservableObject.ObjectDeletedHandler(webControl_OnObjectDeleted);
		}

		#endregion // Construction

		#region ControlPageItem_VM Properties

		/// <summary>
		/// ViewModel for the ControlItem_VM being displayed.
		/// </summary>
		public ControlItem_VM ControlItemVM
		{
			get;
			private set;
		}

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

		public WebPage_VM WebPageVM
		{
			get;
			private set;
		}

		public virtual bool IsLabelVisible
		{
			get { return _isLabelVisible; }
			set
			{
				// Only a real change writes to the model, so rebinding the same value does not
				// mark the page design as changed.
				if (value != _isLabelVisible)
				{
					_isLabelVisible = value;
					RaisePropertyChanged("IsLabelVisible");

					// Send to Model
					_webControl.ShowLabel = value;
				}
			}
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
				// The equality check stops radio-button round trips from resetting the width and
				// height a second time.
				if (value != _size)
				{
					_size = value;
					// Size is assigned before the reset because the default width and height
					// overrides may read the new size.
					ResetControlWidthHeight();
					RaisePropertyChanged("Size");
					// Both names are raised because SelectedSize is an integer view of the same
					// field.
					RaisePropertyChanged("SelectedSize");

					// Send to Model
					_webControl.Size = Model_ParamConverters.WebElementSize_ToModelMessageSize(_size);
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
				// No range check is done; an integer with no matching enum member still becomes
				// the stored size.
				Size = (WEB_ELEMENT_SIZE)value;
			}
		}

        public override UI_SELECTION_STATE UISelectionState
        {
            get
            {
                return _uiSelectionState;
            }
            set
            {
                // Unlike the other setters this raises on every assignment, and it also refreshes
                // the selection state shown in the controls property panel.
                _uiSelectionState = value;
                RaisePropertyChanged("UISelectionState");
                RaisePropertyChanged("IsSelected");
                // WebPageVM must still be set here; a selection change after Cleanup depends on
                // the base keeping it.
                WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.UpdateControlItemIsSelected();
            }
        }

		#endregion // ControlPageItem_VM Properties

		#region ControlPageItem_VM Methods

		/// <summary>
		/// Cleanup the links to the Hardware Model objects that this ViewModel is associated with.
		/// </summary>
		public override void Cleanup()
		{
			// Each step checks for null so that Cleanup can run more than once, for example after
			// a delete event followed by an explicit call.
			if (_webControl != null)
			{
				// A new delegate with the same target and method removes the subscription, because
				// delegates compare by target and method.
				_webControl.OnObjectDeleted -= new ObservableObject.ObjectDeletedHandler(webControl_OnObjectDeleted);
			}
			if (LabelTextWebColorVM != null)
			{
				LabelTextWebColorVM.Cleanup();
				LabelTextWebColorVM = null;
			}
			if (ControlItemVM != null)
			{
				ControlItemVM.Cleanup();
				ControlItemVM = null;
			}

			// The base cleanup runs last so that this class releases its own links first.
			base.Cleanup();
		}

		public override void SendPositionXToModel()
		{
			if (_webControl != null && this.PositionX != _webControl.X)
			{
				_webControl.X = this.PositionX;
			}
		}

		public override void SendPositionYToModel()
		{
			if (_webControl != null && this.PositionY != _webControl.Y)
			{
				_webControl.Y = this.PositionY;
			}
		}

		public override void SendWidthToModel()
		{
			// Width is a double, and the cast truncates it: 120.7 is stored as 120.
			if (_webControl != null && (Int32)this.Width != _webControl.Width)
			{
				_webControl.Width = (Int32)this.Width;
			}
		}

		public override void SendToBack()
		{
			// The names are crossed on purpose in effect: SendToBack calls MoveToTop, so model
			// order runs opposite to the visual order.
			_webControl.MoveToTop();
		}

		public override void BringToFront()
		{
			_webControl.MoveToBottom();
		}

		public override void Delete()
		{
			// Panel state is refreshed only after the base has removed the item.
			base.Delete();

			// Notify and update the Design-Time DragDrog and Selection of control items
			WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.UpdateControlItemWebPageState();
			WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.UpdateControlItemIsSelected();
		}

		#region Defaults

		/// <summary>
		/// Control types derived from this class (and override this method) will
		/// specify an appropriate Sub-class default width.
		/// </summary>
		/// <returns></returns>
		protected virtual double GetDefaultControlWidth()
		{
			// The base returns zero; a subclass that does not override this gets a zero width
			// whenever the size changes.
			return 0.0;
		}

		/// <summary>
		/// Control types derived from this class (and override this method) will
		/// specify an appropriate Sub-class default height.
		/// </summary>
		/// <returns></returns>
		protected virtual double GetDefaultControlHeight()
		{
			return 0.0;
		}

		/// <summary>
		/// This method resets control height, width, and position of the control item.  It also
		/// causes the control position to be sent to the model.  It is generally only called due
		/// to a Size_Changed event of the parent control.  The implementation relies on the
		/// parent control setting the widths and heights appropriately.
		/// </summary>
		protected void ResetControlWidthHeight()
		{
			// Height goes first and width second, then positions are reassigned so the base can
			// re-apply its bounds for the new size.
			Height = GetDefaultControlHeight();
			Width = GetDefaultControlWidth();
			// The self-assignment runs the PositionX setter again; with the new width it may clamp
			// the position.
			PositionX = PositionX;
			PositionY = PositionY;
			// Only position and width are sent; height is not stored in the model for controls.
			SendPositionXToModel();
			SendPositionYToModel();
			SendWidthToModel();
		}

		#endregion // Defaults

		#endregion // ControlPageItem_VM Methods

		#region Notification event handlers

		/// <summary>
		/// Called when the Model of this ViewModel is deleted.  (Prevents memory leaks.)
		/// </summary>
		/// <param name="sender">The Model object that is being deleted.</param>
		void webControl_OnObjectDeleted(object sender)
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
			_webControl.LabelTextColorUseTheme = useTheme;
		}

		/// <summary>
		/// Update the Model to be the specified color setting.
		/// </summary>
		/// <param name="color">The custom color the Element should be.</param>
		public void OnCustomColorChanged(System.Windows.Media.Color color)
		{
			// Update the Model
			_webControl.LabelTextColor =
				Model_ParamConverters.WebElementColor_ToModelColorString(color);
		}

		#endregion // Color Notification Processing

		#region PRIVATE UTILITY METHODS

		private void updateFromModel_IsLabelVisible(Boolean mShowLabel)
		{
			// The field is set directly so that loading from the model does not write the same
			// value back.
			_isLabelVisible = mShowLabel;
			RaisePropertyChanged("IsLabelVisible");
		}

		private void updateFromModel_Size(common.messages.model.interfaces.Size mSize)
		{
			// The field is set directly, which skips ResetControlWidthHeight and keeps the stored
			// width.
			_size = Model_ParamConverters.WebElementSize_FromModelSize(mSize);
			RaisePropertyChanged("Size");
			RaisePropertyChanged("SelectedSize");
		}

		#endregion // PRIVATE UTILITY METHODS
	}
}
