/*
 * View model for the text label attached to a control item on a web page layout; most of its state
 * mirrors its parent ControlPageItem_VM. Two PropertyObservers copy the parent's Size,
 * IsLabelVisible and label text colour into this item. A change of Size recomputes the label's
 * dimensions and then its position relative to the parent. Selecting the label marks the parent as
 * secondarily selected, and deleting the label deletes the parent. Cleanup, which also runs when
 * the model control is deleted, unregisters the observers and the deletion handler.
 */
using System.Windows;
using System.Windows.Media;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls {
  public class ControlLabelPageItem_VM : WebPageItem_VM {
    private PropertyObserver<ControlPageItem_VM> _observerControlPageItemVM;
    private PropertyObserver<WebColor_VM> _observerLabelTextWebColorVM;
    private WebControl _webControl;
    private WebPage_VM _webPageVM;
    private WEB_ELEMENT_SIZE _size;
    private bool _isLabelVisible;
    private Color _labelTextColor;
    private Brush _labelTextBrush;

    public ControlLabelPageItem_VM(WebControl webControl, WebPage_VM webPageVM, ControlPageItem_VM parentControlPageItemVM) :
      base(webControl, webPageVM) {
      _webControl = webControl;
      _webPageVM = webPageVM;
      ParentControlPageItemVM = parentControlPageItemVM;
      ControlItemVM = new ControlItem_VM(webControl.Control, null, false);
      // Copies the parent's size straight into the field and skips the setter, so the two reset
      // calls below run exactly once. Dimensions are set before position so that the position
      // clamping works with the label's final width and height.
      _size = parentControlPageItemVM.Size;
      RaisePropertyChanged("Size");
      resetLabelWidthHeight();
      resetLabelPosition();
      // The initial values are copied from the parent here; the observers registered below keep
      // them in step afterwards.
      LabelTextColor = parentControlPageItemVM.LabelTextWebColorVM.WebColor;
      IsLabelVisible = parentControlPageItemVM.IsLabelVisible;
      IsControlLabel = true;
      _observerControlPageItemVM = new PropertyObserver<ControlPageItem_VM>(parentControlPageItemVM)
        .RegisterHandler(n => n.Size, n => {
          Size = n.Size;
        })
        .RegisterHandler(n => n.IsLabelVisible, n => {
          IsLabelVisible = n.IsLabelVisible;
        });
      _observerLabelTextWebColorVM = new PropertyObserver<WebColor_VM>(parentControlPageItemVM.LabelTextWebColorVM)
        .RegisterHandler(n => n.WebColor, n => {
          LabelTextColor = n.WebColor;
        });
      _webControl.OnObjectDeleted += webControl_OnObjectDeleted;
    }

    public ControlItem_VM ControlItemVM { get; private set; }
    public ControlPageItem_VM ParentControlPageItemVM { get; private set; }

    /// <summary>
    /// Unlike the base setter, this one also updates the parent. A primary selection of the label
    /// turns a NORMAL parent into SELECTED_SECONDARY, and returning the label to NORMAL returns a
    /// SELECTED_SECONDARY parent to NORMAL. A parent in any other state, such as SELECTED_PRIMARY,
    /// is left as it is. The value is stored and notified even when it is unchanged.
    /// </summary>
    public override UI_SELECTION_STATE UISelectionState {
      get { return _uiSelectionState; }
      set {
        _uiSelectionState = value;
        RaisePropertyChanged("UISelectionState");
        RaisePropertyChanged("IsSelected");
        if ((_uiSelectionState == UI_SELECTION_STATE.SELECTED_PRIMARY) && (ParentControlPageItemVM.UISelectionState == UI_SELECTION_STATE.NORMAL)) {
          ParentControlPageItemVM.UISelectionState = UI_SELECTION_STATE.SELECTED_SECONDARY;
        }
        else if ((_uiSelectionState == UI_SELECTION_STATE.NORMAL) && (ParentControlPageItemVM.UISelectionState == UI_SELECTION_STATE.SELECTED_SECONDARY)) {
          ParentControlPageItemVM.UISelectionState = UI_SELECTION_STATE.NORMAL;
        }
      }
    }

    public virtual bool IsLabelVisible {
      get { return _isLabelVisible; }
      set {
        if (value != _isLabelVisible) {
          _isLabelVisible = value;
          RaisePropertyChanged("IsLabelVisible");
        }
      }
    }

    public WEB_ELEMENT_SIZE Size {
      get { return _size; }
      set {
        if (value != _size) {
          _size = value;
          RaisePropertyChanged("Size");
          resetLabelWidthHeight();
          resetLabelPosition();
        }
      }
    }

    /// <summary>
    /// Each new colour builds a new SolidColorBrush and freezes it, which makes the brush
    /// unmodifiable and usable from any thread; an equal colour creates no brush.
    /// </summary>
    public Color LabelTextColor {
      get { return _labelTextColor; }
      set {
        if (value != _labelTextColor) {
          _labelTextColor = value;
          LabelTextBrush = new SolidColorBrush(_labelTextColor);
          LabelTextBrush.Freeze();
          RaisePropertyChanged("LabelTextColor");
        };
      }
    }

    public Brush LabelTextBrush {
      get { return _labelTextBrush; }
      set {
        if (value != _labelTextBrush) {
          _labelTextBrush = value;
          RaisePropertyChanged("LabelTextBrush");
        }
      }
    }

    #region webControl events
    private void webControl_OnObjectDeleted(object sender) {
      Cleanup();
    }
    #endregion webControl events

    /// <summary>
    /// Unregisters the same property expressions that the constructor registered, then cleans up
    /// ControlItemVM; the null checks let a repeated call skip whatever is already released.
    /// </summary>
    public override void Cleanup() {
      if (_webControl != null) {
        _webControl.OnObjectDeleted -= webControl_OnObjectDeleted;
      }
      if (_observerControlPageItemVM != null) {
        _observerControlPageItemVM.UnregisterHandler(n => n.Size);
        _observerControlPageItemVM.UnregisterHandler(n => n.IsLabelVisible);
        _observerControlPageItemVM = null;
      }
      if (_observerLabelTextWebColorVM != null) {
        _observerLabelTextWebColorVM.UnregisterHandler(n => n.WebColor);
        _observerLabelTextWebColorVM = null;
      }
      if (ControlItemVM != null) {
        ControlItemVM.Cleanup();
        ControlItemVM = null;
      }
      base.Cleanup();
    }

    /// <summary>
    /// Deleting the label deletes its parent control item, not just the label's own model element.
    /// </summary>
    public override void Delete() {
      ParentControlPageItemVM.Delete();
    }

    #region height, width
    /// <summary>
    /// Height and width come from WebControlsUtil, based on the parent's item type and Size;
    /// reassigning the positions afterwards re-applies the canvas clamping for the new dimensions.
    /// </summary>
    private void resetLabelWidthHeight() {
      Height = WebControlsUtil.getDefaultLabelHeight(ParentControlPageItemVM.WebPageItemType, Size);
      Width = WebControlsUtil.getDefaultLabelWidth(ParentControlPageItemVM.WebPageItemType, Size);
      PositionX = PositionX; // reset these to make sure they are still inside the desktop size
      PositionY = PositionY;
      SendPositionXToModel();
      SendPositionYToModel();
      SendWidthToModel();
    }
    #endregion height, width

    #region labelPosition
    /// <summary>
    /// Places the label from the parent's current position, item type and Size; the point goes
    /// through the PositionX and PositionY setters, so it is clamped to the canvas.
    /// </summary>
    private void resetLabelPosition() {
      Point position = WebControlsUtil.getDefaultLabelPosition(ParentControlPageItemVM.WebPageItemType, Size,
        ParentControlPageItemVM.PositionX, ParentControlPageItemVM.PositionY);
      PositionX = position.X;
      PositionY = position.Y;
      SendPositionXToModel();
      SendPositionYToModel();
    }
    #endregion labelPosition
  }
}
