/*
 * Presents a level control placed on a web page and keeps it in two-way step with its model
 * object. It has an orientation and three independently visible parts: value, slider and up/down
 * buttons. The constructor copies the model's state into backing fields without writing back, then
 * sets the initial size from that state. After that, each setter raises its related notifications,
 * resets the size and writes the change to the model. The default width and height are summed from
 * per-part constants in WebControlsUtil, depending on size and orientation. The view model also
 * owns its colour view models and a companion label item, mirrors its selection onto that label,
 * and cleans itself up when the model object is deleted.
 */
using System.Windows.Media;

using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
	#region LevelControlPageItem_VM
	/// <summary>ViewModel for a WebLevelPageItem displayed in a WebPage_V</summary>
	public class LevelControlPageItem_VM : ControlPageItem_VM
	{
		#region Constructor
		/// <summary>
		/// ViewModel for a WebLevelControl within a WebPage
		/// - constructor
		/// </summary>
		/// <param name="webLevelControl">model object WebLevelControl</param>
		/// <param name="webPageVM">WebPage_VM</param>
		public LevelControlPageItem_VM(WebLevelControl webLevelControl, WebPage_VM webPageVM)
			: base(webLevelControl, webPageVM)
		{
			// These must be set before the updateFromModel calls below read the model.
			_webLevelControl = webLevelControl;
			_webPageVM = webPageVM;

			// The updateFromModel helpers write the backing fields directly, so loading does not
			// trigger the setters' size reset or write the values back to the model.
			updateFromModel_Orientation(_webLevelControl.orientation);
			updateFromModel_IsValueVisible(_webLevelControl.ShowValue);
			updateFromModel_IsSliderVisible(_webLevelControl.ShowSlider);
			updateFromModel_AreUpDownButtonsVisible(_webLevelControl.ShowUpDownButtons);

			// Each colour view model reports changes through the callbacks below, which write
			// theme use or a converted colour string to the model.
			BackgroundWebColorVM = new WebColor_VM(_webLevelControl.BackgroundColorUseTheme,
				Model_ParamConverters.WebElementColor_FromModelColorString(_webLevelControl.BackgroundColor),
				WEB_ELEMENT_COLOR_ID.PANEL_BACK, _webPageVM, OnBackgroundUseThemeChanged, OnBackgroundCustomColorChanged);
			ValueTextWebColorVM = new WebColor_VM(_webLevelControl.ValueTextColorUseTheme,
				Model_ParamConverters.WebElementColor_FromModelColorString(_webLevelControl.ValueTextColor),
				WEB_ELEMENT_COLOR_ID.CONTROL_TEXT, _webPageVM, OnValueTextUseThemeChanged, OnValueTextCustomColorChanged);

			// SET BASE WIDTH AND HEIGHT
			SetSizeFromModel(getDefaultControlWidth(), getDefaultControlHeight());

			WebPageItemType = WEB_PAGE_ITEM_TYPE.LEVEL_CONTROL;

			// The label item is given this instance, so it can refer back to the control it
			// labels.
			LevelLabelPageItemVM = new LevelLabelPageItem_VM(webLevelControl, webPageVM, this);

			// Cleanup removes this subscription again.
			webLevelControl.OnObjectDeleted += new ElsalixFrame.MVVM.ObservableObject.ObjectDeletedHandler(webLevelControl_OnObjectDeleted);
		}
		#endregion

		#region Properties
		public LevelLabelPageItem_VM LevelLabelPageItemVM { get; private set; }

		public WebColor_VM BackgroundWebColorVM { get; private set; }
		public WebColor_VM ValueTextWebColorVM { get; private set; }

		/// <summary>
		/// Setting this also updates the companion label and then asks WebControlsPropertyVM to
		/// refresh its selection state.
		/// </summary>
		public override UI_SELECTION_STATE UISelectionState
		{
			get { return _uiSelectionState; }
			set
			{
				_uiSelectionState = value;
				RaisePropertyChanged("UISelectionState");
				RaisePropertyChanged("IsSelected");

				// CHANGE LABEL PAGE ITEM'S UI STATE SO IT MATCHES WHAT THE SLIDER'S WAS
				if (LevelLabelPageItemVM != null)
				{
					// Primary selection of the control marks a normal label as secondary.
					// Deselecting clears only a secondary mark, so a label that is itself primary
					// selected is left alone.
					if (_uiSelectionState == UI_SELECTION_STATE.SELECTED_PRIMARY && LevelLabelPageItemVM.UISelectionState == UI_SELECTION_STATE.NORMAL)
					{
						LevelLabelPageItemVM.UISelectionState = UI_SELECTION_STATE.SELECTED_SECONDARY;
					}
					else if (_uiSelectionState == UI_SELECTION_STATE.NORMAL && LevelLabelPageItemVM.UISelectionState == UI_SELECTION_STATE.SELECTED_SECONDARY)
					{
						LevelLabelPageItemVM.UISelectionState = UI_SELECTION_STATE.NORMAL;
					}
				}

				WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.UpdateControlItemIsSelected();
			}
		}

		#region Orientation
		private LEVEL_CONTROL_ORIENTATION _orientation;
		public LEVEL_CONTROL_ORIENTATION Orientation
		{
			get { return _orientation; }
			set
			{
				// Only a real change resets the size and updates the model. Setting the current
				// value does nothing.
				if (value != _orientation)
				{
					_orientation = value;

					RaisePropertyChanged("Orientation");
					RaisePropertyChanged("SelectedOrientation");

					// RESET WIDTH AND HEIGHT
					ResetControlWidthHeight();

					// UPDATE MODEL - CONVERT TO MODEL-PARAMS
					_webLevelControl.orientation = Model_ParamConverters.WebElementOrientation_ToModelOrientation(_orientation);
				}
			}
		}
		/// <summary>
		/// Integer view of the enum. The setter goes through Orientation, so it brings the same
		/// size reset and model update.
		/// </summary>
		public int SelectedOrientation
		{
			get { return (int)_orientation; }
			set { Orientation = (LEVEL_CONTROL_ORIENTATION)value; }
		}
		#endregion

		/// <summary>
		/// After the base flag changes, the page view model is told to add or remove this control's
		/// label item.
		/// </summary>
		public override bool IsLabelVisible
		{
			get
			{
				return base.IsLabelVisible;
			}
			set
			{
				base.IsLabelVisible = value;
				_webPageVM.ModifyLabelCollection(base.IsLabelVisible, LevelLabelPageItemVM, this);
			}
		}

		#region IsValueVisible
		/// <summary>
		/// The three visibility setters share one pattern: they act only on change, raise all three
		/// CanChange flags because each flag depends on two of the parts, resize, then write the
		/// model.
		/// </summary>
		private bool _isValueVisible;
		public bool IsValueVisible
		{
			get { return _isValueVisible; }
			set
			{
				if (value != _isValueVisible)
				{
					_isValueVisible = value;

					RaisePropertyChanged("IsValueVisible");
					RaisePropertyChanged("CanChangeValueState");
					RaisePropertyChanged("CanChangeSliderState");
					RaisePropertyChanged("CanChangeUpDownButtonState");

					// RESET WIDTH AND HEIGHT
					ResetControlWidthHeight();

					// UPDATE MODEL
					_webLevelControl.ShowValue = value;
				}
			}
		}
		#endregion

		#region IsSliderVisible
		private bool _isSliderVisible;
		public bool IsSliderVisible
		{
			get { return _isSliderVisible; }
			set
			{
				if (value != _isSliderVisible)
				{
					_isSliderVisible = value;

					RaisePropertyChanged("IsSliderVisible");
					RaisePropertyChanged("CanChangeValueState");
					RaisePropertyChanged("CanChangeSliderState");
					RaisePropertyChanged("CanChangeUpDownButtonState");

					// RESET WIDTH AND HEIGHT
					ResetControlWidthHeight();

					// UPDATE MODEL
					_webLevelControl.ShowSlider = value;
				}
			}
		}
		#endregion

		#region AreUpDownButtonsVisible
		private bool _areUpDownButtonsVisible;
		public bool AreUpDownButtonsVisible
		{
			get { return _areUpDownButtonsVisible; }
			set
			{
				if (value != _areUpDownButtonsVisible)
				{
					_areUpDownButtonsVisible = value;

					RaisePropertyChanged("AreUpDownButtonsVisible");
					RaisePropertyChanged("CanChangeValueState");
					RaisePropertyChanged("CanChangeSliderState");
					RaisePropertyChanged("CanChangeUpDownButtonState");

					// RESET WIDTH AND HEIGHT
					ResetControlWidthHeight();

					// UPDATE MODEL
					_webLevelControl.ShowUpDownButtons = value;
				}
			}
		}
		#endregion

		/// <summary>
		/// Each part can be toggled only while at least one of the other two is visible, so the UI
		/// cannot hide all three. For example, with only the value shown, CanChangeValueState is
		/// false while the other two flags are true.
		/// </summary>
		public bool CanChangeValueState
		{
			get { return (_isSliderVisible || _areUpDownButtonsVisible); }
		}
		public bool CanChangeSliderState
		{
			get { return (_isValueVisible || _areUpDownButtonsVisible); }
		}
		public bool CanChangeUpDownButtonState
		{
			get { return (_isValueVisible || _isSliderVisible); }
		}

		/// <summary>
		/// Event handler for a when the underlying model object is marked for deleting.
		/// Should be used to remove references.
		/// </summary>
		void webLevelControl_OnObjectDeleted(object sender)
		{
			// Cleanup unsubscribes this handler, so a deleted model reaches it only once.
			Cleanup();
		}

		#region WebColor Events
		/// <summary>
		/// Callbacks passed to the WebColor_VMs in the constructor; custom colours go into the
		/// model as strings made by Model_ParamConverters.
		/// </summary>
		public void OnBackgroundUseThemeChanged(bool useTheme)
		{
			_webLevelControl.BackgroundColorUseTheme = useTheme;
		}
		public void OnBackgroundCustomColorChanged(Color color)
		{
			_webLevelControl.BackgroundColor = Model_ParamConverters.WebElementColor_ToModelColorString(color);
		}
		public void OnValueTextUseThemeChanged(bool useTheme)
		{
			_webLevelControl.ValueTextColorUseTheme = useTheme;
		}
		public void OnValueTextCustomColorChanged(Color color)
		{
			_webLevelControl.ValueTextColor = Model_ParamConverters.WebElementColor_ToModelColorString(color);
		}
		#endregion
		#endregion

		#region Cleanup
		/// <summary>VMCleanup - Cleanup the ViewModel</summary>
		public override void Cleanup()
		{
			// The null checks and nulled references let Cleanup run more than once, for example
			// from the delete handler and then from an owner.
			if (_webLevelControl != null)
				_webLevelControl.OnObjectDeleted -= webLevelControl_OnObjectDeleted;

			if (BackgroundWebColorVM != null)
			{
				BackgroundWebColorVM.Cleanup();
				BackgroundWebColorVM = null;
			}
			if (ValueTextWebColorVM != null)
			{
				ValueTextWebColorVM.Cleanup();
				ValueTextWebColorVM = null;
			}

			// The label item is owned here, so it is cleaned up together with the control.
			if (LevelLabelPageItemVM != null)
			{
				LevelLabelPageItemVM.Cleanup();
				LevelLabelPageItemVM = null;
			}

			base.Cleanup();
		}
		#endregion

		#region Size methods
		/// <summary>
		/// Calculates the default width of the control based on its Size, IsValueVisible, IsSliderVisible, AreUpDownButtonsVisible, and Orientation
		/// </summary>
		protected override double GetDefaultControlWidth()
		{
			// CALCULATE DEFAULT WIDTH
			return getDefaultControlWidth();
		}

		/// <summary>
		/// Calculates the default height of the control based on its Size, IsValueVisible, IsSliderVisible, AreUpDownButtonsVisible, and Orientation
		/// </summary>
		protected override double GetDefaultControlHeight()
		{
			// CALCULATE DEFAULT HEIGHT
			return getDefaultControlHeight();
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Converts the model's orientation into the view-model enum and sets the field without
		/// going through the Orientation setter.
		/// </summary>
		private void updateFromModel_Orientation(common.messages.model.interfaces.Orientation mOrientation)
		{
			_orientation = Model_ParamConverters.WebElementOrientation_FromModelOrientation(mOrientation);
			RaisePropertyChanged("Orientation");
			RaisePropertyChanged("SelectedOrientation");
		}

		/// <summary>
		/// These loaders mirror the setters' notifications but skip the size reset and the model
		/// write, since the value came from the model.
		/// </summary>
		private void updateFromModel_IsValueVisible(bool mShowValue)
		{
			_isValueVisible = mShowValue;
			RaisePropertyChanged("IsValueVisible");
			RaisePropertyChanged("CanChangeValueState");
			RaisePropertyChanged("CanChangeSliderState");
			RaisePropertyChanged("CanChangeUpDownButtonState");
		}

		private void updateFromModel_IsSliderVisible(bool mShowSlider)
		{
			_isSliderVisible = mShowSlider;
			RaisePropertyChanged("IsSliderVisible");
			RaisePropertyChanged("CanChangeValueState");
			RaisePropertyChanged("CanChangeSliderState");
			RaisePropertyChanged("CanChangeUpDownButtonState");
		}

		private void updateFromModel_AreUpDownButtonsVisible(bool mShowUpDownButtons)
		{
			_areUpDownButtonsVisible = mShowUpDownButtons;
			RaisePropertyChanged("AreUpDownButtonsVisible");
			RaisePropertyChanged("CanChangeValueState");
			RaisePropertyChanged("CanChangeSliderState");
			RaisePropertyChanged("CanChangeUpDownButtonState");
		}
		#endregion

		#region Private Size methods
		/// <summary>
		/// Calculates the default width of the control based on its Size, IsValueVisible, IsSliderVisible, AreUpDownButtonsVisible, and Orientation
		/// </summary>
		private double getDefaultControlWidth()
		{
			// The width is fixed for vertical orientation and summed from the visible parts for
			// horizontal. A size or orientation outside the handled cases leaves it at 0.
			double defaultWidth = 0;
			switch (Size)
			{
				case WEB_ELEMENT_SIZE.NORMAL:
				{
					switch (Orientation)
					{
						case LEVEL_CONTROL_ORIENTATION.VERTICAL:
						{
							defaultWidth = WebControlsUtil.NormalLevelControl_Vertical_Width;
							break;
						}
						case LEVEL_CONTROL_ORIENTATION.HORIZONTAL:
						{
							if (AreUpDownButtonsVisible)
							{
								// Both buttons count together under the one flag. For example, a
								// normal horizontal control with value and slider shown and
								// buttons hidden is Value_Width + Slider_Width + 20.
								defaultWidth = defaultWidth + WebControlsUtil.NormalLevelControl_Horizontal_UpButton_Width;
								defaultWidth = defaultWidth + WebControlsUtil.NormalLevelControl_Horizontal_DownButton_Width;
							}
							if (IsValueVisible)
							{
								defaultWidth = defaultWidth + WebControlsUtil.NormalLevelControl_Horizontal_Value_Width;
							}
							if (IsSliderVisible)
							{
								defaultWidth = defaultWidth + WebControlsUtil.NormalLevelControl_Horizontal_Slider_Width;
							}
							// The 20 is added even when no part is visible, so a horizontal
							// control with all parts hidden is 20 wide.
							defaultWidth = defaultWidth + 20;		// Buffer
							break;
						}
					}
					break;
				}
				// The large branch repeats the normal one with the LargeLevelControl constants.
				case WEB_ELEMENT_SIZE.LARGE:
				{
					switch (Orientation)
					{
						case LEVEL_CONTROL_ORIENTATION.VERTICAL:
						{
							defaultWidth = WebControlsUtil.LargeLevelControl_Vertical_Width;
							break;
						}
						case LEVEL_CONTROL_ORIENTATION.HORIZONTAL:
						{
							if (AreUpDownButtonsVisible)
							{
								defaultWidth = defaultWidth + WebControlsUtil.LargeLevelControl_Horizontal_UpButton_Width;
								defaultWidth = defaultWidth + WebControlsUtil.LargeLevelControl_Horizontal_DownButton_Width;
							}
							if (IsValueVisible)
							{
								defaultWidth = defaultWidth + WebControlsUtil.LargeLevelControl_Horizontal_Value_Width;
							}
							if (IsSliderVisible)
							{
								defaultWidth = defaultWidth + WebControlsUtil.LargeLevelControl_Horizontal_Slider_Width;
							}
							defaultWidth = defaultWidth + 20;		// Buffer
							break;
						}
					}
					break;
				}
			}
			return defaultWidth;
		}

		/// <summary>
		/// Calculates the default height of the control based on its Size, IsValueVisible, IsSliderVisible, or AreUpDownButtonsVisible
		/// </summary>
		private double getDefaultControlHeight()
		{
			// Mirror of the width method: vertical orientation sums the visible parts plus 20,
			// horizontal uses one fixed height, and unhandled cases give 0.
			double defaultHeight = 0;
			switch (Size)
			{
				case WEB_ELEMENT_SIZE.NORMAL:
				{
					switch (Orientation)
					{
						case LEVEL_CONTROL_ORIENTATION.VERTICAL:
						{
							if (AreUpDownButtonsVisible)
							{
								defaultHeight = defaultHeight + WebControlsUtil.NormalLevelControl_Vertical_UpButton_Height;
								defaultHeight = defaultHeight + WebControlsUtil.NormalLevelControl_Vertical_DownButton_Height;
							}
							if (IsValueVisible)
							{
								defaultHeight = defaultHeight + WebControlsUtil.NormalLevelControl_Vertical_Value_Height;
							}
							if (IsSliderVisible)
							{
								defaultHeight = defaultHeight + WebControlsUtil.NormalLevelControl_Vertical_Slider_Height;
							}
							defaultHeight = defaultHeight + 20;		// Buffer
							break;
						}
						case LEVEL_CONTROL_ORIENTATION.HORIZONTAL:
						{
							// A horizontal control's height does not depend on which parts are
							// visible.
							defaultHeight = WebControlsUtil.NormalLevelControl_Horizontal_Height;
							break;
						}
					}
					break;
				}
				case WEB_ELEMENT_SIZE.LARGE:
				{
					switch (Orientation)
					{
						case LEVEL_CONTROL_ORIENTATION.VERTICAL:
						{
							if (AreUpDownButtonsVisible)
							{
								defaultHeight = defaultHeight + WebControlsUtil.LargeLevelControl_Vertical_UpButton_Height;
								defaultHeight = defaultHeight + WebControlsUtil.LargeLevelControl_Vertical_DownButton_Height;
							}
							if (IsValueVisible)
							{
								defaultHeight = defaultHeight + WebControlsUtil.LargeLevelControl_Vertical_Value_Height;
							}
							if (IsSliderVisible)
							{
								defaultHeight = defaultHeight + WebControlsUtil.LargeLevelControl_Vertical_Slider_Height;
							}
							defaultHeight = defaultHeight + 20;		// Buffer
							break;
						}
						case LEVEL_CONTROL_ORIENTATION.HORIZONTAL:
						{
							defaultHeight = WebControlsUtil.LargeLevelControl_Horizontal_Height;
							break;
						}
					}
					break;
				}
			}
			return defaultHeight;
		}
		#endregion

		#region Members
		/// <summary>
		/// The model object that every setter and colour callback writes to.
		/// </summary>
		private WebLevelControl _webLevelControl;
		private WebPage_VM _webPageVM;
		#endregion
	}
	#endregion
}
