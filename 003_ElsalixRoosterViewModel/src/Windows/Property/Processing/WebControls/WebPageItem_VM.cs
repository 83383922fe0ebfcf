/*
 * Base view model for an item placed on a web page layout canvas, holding its position, size,
 * selection state, four edge view models and the delete and z-order commands. The PositionX,
 * PositionY, Height and Width setters keep the item inside the canvas and within MaxHeight and
 * MaxWidth, and each of them refreshes ItemSize. SetPositionFromModel and SetSizeFromModel load
 * model values without those checks. Subclasses connect to their model by overriding the
 * Send*ToModel, SendToBack, BringToFront and Delete methods, which are empty or minimal here.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls {
  public class WebPageItem_VM : ViewModelBase, IMatchable {
    private WebElement _webElement;
    private bool _isDeleteEnabled = true;
    /// <summary>
    /// Set by every assignment to PositionX or PositionY, including re-clamping assignments, but
    /// not by SetPositionFromModel; nothing in this class clears them.
    /// </summary>
    protected bool _itemMoved_X, _itemMoved_Y;
    private double _positionX, _positionY, _height, _width;
    protected UI_SELECTION_STATE _uiSelectionState = UI_SELECTION_STATE.NORMAL;
    protected bool _isLongSelectionGripper = true;
    private Color _layoutBorderColor;
    private Brush _layoutBorderBrush;
    private Color _layoutBackgroundColor;
    private Brush _layoutBackgroundBrush;

    /// <summary>
    /// MaxHeight and MaxWidth are set before any size so that later Height and Width assignments
    /// are clamped to them; a subclass may replace these limits afterwards, which does not re-clamp
    /// values already stored.
    /// </summary>
    public WebPageItem_VM(WebElement webElement, WebPage_VM webPageVM) {
      WebElement = webElement;
      MaxHeight = WebControlsUtil.MaxControlUnits_Vert;
      MaxWidth = WebControlsUtil.MaxControlUnits_Horz;
      // NameVM is built from the field assigned just above, so WebElement must be set first.
      NameVM = new Name_VM(_webElement);
      WebPageVM = webPageVM;
      Edges = new WebPageItemEdgeCollection();
      Edges.Add(new WebPageItemEdge_VM(WEB_ELEMENT_EDGE.LEFT, this));
      Edges.Add(new WebPageItemEdge_VM(WEB_ELEMENT_EDGE.TOP, this));
      Edges.Add(new WebPageItemEdge_VM(WEB_ELEMENT_EDGE.RIGHT, this));
      Edges.Add(new WebPageItemEdge_VM(WEB_ELEMENT_EDGE.BOTTOM, this));
      IsControlLabel = false;
    }

    /// <summary>
    /// Rectangle made of position and size, rebuilt by updateItemSize; it raises no change
    /// notification.
    /// </summary>
    public Rect ItemSize { get; private set; }
    public Name_VM NameVM { get; private set; }
    public WebPage_VM WebPageVM { get; private set; }
    public WebPageItemEdgeCollection Edges { get; private set; }

    public WebElement WebElement {
      get { return _webElement; }
      private set {
        _webElement = value;
      }
    }

    /// <summary>
    /// Each returns the edge of that kind that was added in the constructor.
    /// </summary>
    public WebPageItemEdge_VM LeftEdge { get { return Edges[WEB_ELEMENT_EDGE.LEFT]; } }
    public WebPageItemEdge_VM TopEdge { get { return Edges[WEB_ELEMENT_EDGE.TOP]; } }
    public WebPageItemEdge_VM RightEdge { get { return Edges[WEB_ELEMENT_EDGE.RIGHT]; } }
    public WebPageItemEdge_VM BottomEdge { get { return Edges[WEB_ELEMENT_EDGE.BOTTOM]; } }

    public bool IsSelected { get { return _uiSelectionState == UI_SELECTION_STATE.SELECTED_PRIMARY; } }
    public double MaxHeight { get; set; }
    public double MaxWidth { get; set; }
    public bool IsControlLabel { get; protected set; }

    public WEB_PAGE_ITEM_TYPE WebPageItemType { get; protected set; }

    public double PositionX {
      get { return _positionX; }
      // A right edge past the canvas snaps the item back to the nearest horizontal grid line that
      // fits; a negative result is then raised to 0, so an item wider than the canvas sits at 0;
      // also marks the item as moved horizontally.
      set {
        if ((value + Width) > WebControlsUtil.MAX_WEB_CONTROLS_CANVAS_X)
          value = WebControlsUtil.RoundToClosestGridBoundry_Horz(WebControlsUtil.MAX_WEB_CONTROLS_CANVAS_X - Width);
        if (value < 0)
          value = 0;
        _positionX = value;
        RaisePropertyChanged("PositionX");
        updateItemSize();
        _itemMoved_X = true;
      }
    }

    /// <summary>
    /// Uses the same clamping as PositionX, applied vertically. For example, with Height 30 and a
    /// canvas limit of 100, a value of 80 is replaced by the grid line closest to 70, and a result
    /// that is still negative becomes 0.
    /// </summary>
    public double PositionY {
      get { return _positionY; }
      set {
        if ((value + Height) > WebControlsUtil.MAX_WEB_CONTROLS_CANVAS_Y)
          value = WebControlsUtil.RoundToClosestGridBoundry_Vert(WebControlsUtil.MAX_WEB_CONTROLS_CANVAS_Y - Height);
        if (value < 0)
          value = 0;
        _positionY = value;
        RaisePropertyChanged("PositionY");
        updateItemSize();
        _itemMoved_Y = true;
      }
    }

    /// <summary>
    /// Clamped to the range 0 to MaxHeight, so -5 becomes 0; changing the height does not re-clamp
    /// PositionY, so callers reassign it when needed.
    /// </summary>
    public double Height {
      get { return _height; }
      set {
        if (value < 0)
          value = 0;
        if (value > MaxHeight)
          value = MaxHeight;
        _height = value;
        RaisePropertyChanged("Height");
        updateItemSize();
      }
    }

    /// <summary>
    /// Same range rule against MaxWidth; PositionX is not re-clamped here either.
    /// </summary>
    public double Width {
      get { return _width; }
      set {
        if (value < 0)
          value = 0;
        if (value > MaxWidth)
          value = MaxWidth;
        _width = value;
        RaisePropertyChanged("Width");
        updateItemSize();
      }
    }

    /// <summary>
    /// Virtual so that a label can pass its selection on to its parent; IsSelected is notified as
    /// well because it is derived from this state.
    /// </summary>
    public virtual UI_SELECTION_STATE UISelectionState {
      get { return _uiSelectionState; }
      set {
        _uiSelectionState = value;
        RaisePropertyChanged("UISelectionState");
        RaisePropertyChanged("IsSelected");
      }
    }

    public bool IsLongSelectionGripper {
      get { return _isLongSelectionGripper; }
      set {
        _isLongSelectionGripper = value;
        RaisePropertyChanged("IsLongSelectionGripper");
      }
    }

    /// <summary>
    /// RelayCommand ties CanExecute to CommandManager.RequerySuggested, so invalidating it makes
    /// WPF call canDelete again and enable or disable DeleteCommand for the new value.
    /// </summary>
    public bool IsDeleteEnabled {
      get { return _isDeleteEnabled; }
      set {
        _isDeleteEnabled = value;
        RaisePropertyChanged("IsDeleteEnabled");
        WPFThreadingHelper.InvokeIfRequired(() => {
          CommandManager.InvalidateRequerySuggested();
        });
      }
    }

    public override void Cleanup() {
      if (NameVM != null) {
        NameVM.Cleanup();
        NameVM = null;
      }
      base.Cleanup();
    }
    
    /// <summary>
    /// Deletes the model element; an override may redirect this, as the control label does to its
    /// parent.
    /// </summary>
    public virtual void Delete() {
      if (_webElement != null) {
        _webElement.Delete();
      }
    }

    public void UpdateSizingAvailablity() {
      LeftEdge.UpdateSizingAvailablity();
      TopEdge.UpdateSizingAvailablity();
      RightEdge.UpdateSizingAvailablity();
      BottomEdge.UpdateSizingAvailablity();
    }

    /// <summary>
    /// Empty hooks for subclasses that have a model to update; an item that does not override them
    /// leaves the model unchanged.
    /// </summary>
    public virtual void SendToBack() {
    }

    public virtual void BringToFront() {
    }

    public virtual void SendPositionXToModel() {
    }

    public virtual void SendPositionYToModel() {
    }

    public virtual void SendHeightToModel() {
    }

    public virtual void SendWidthToModel() {
    }

    /// <summary>
    /// Stores the model values straight into the fields, bypassing canvas clamping, the moved flags
    /// and any write back to the model.
    /// </summary>
    public void SetPositionFromModel(double x, double y) {
      _positionX = x;
      _positionY = y;
      RaisePropertyChanged("PositionX");
      RaisePropertyChanged("PositionY");
      updateItemSize();
    }

    /// <summary>
    /// Likewise bypasses the 0 to Max limits, so a model width or height outside them is kept
    /// exactly as given.
    /// </summary>
    public void SetSizeFromModel(double width, double height) {
      _width = width;
      _height = height;
      RaisePropertyChanged("Width");
      RaisePropertyChanged("Height");
      updateItemSize();
    }
    
    /// <summary>
    /// Compares with == against the model element, so callers can find the item view model that
    /// belongs to a given element.
    /// </summary>
    public bool IsMatch(object webElement) {
      return _webElement == webElement;
    }

    public bool IsMatchingVM(WebPageItem_VM webPageItemVM) {
      return this == webPageItemVM;
    }

    #region commands
    private RelayCommand deleteCommand;
    /// <summary>
    /// Created on first access and reused afterwards; its enabled state follows IsDeleteEnabled
    /// through canDelete.
    /// </summary>
    public ICommand DeleteCommand {
      get {
        if (deleteCommand == null) {
          deleteCommand = new RelayCommand(doDeleteCommand, canDelete);
        }
        return deleteCommand;
      }
    }

    private void doDeleteCommand() {
      Delete();
    }

    private bool canDelete() {
      bool returnValue = IsDeleteEnabled;
      return returnValue;
    }

    private RelayCommand bringToFrontCommand;
    /// <summary>
    /// Bring-to-front and send-to-back are always enabled; what they actually do depends on the
    /// subclass override.
    /// </summary>
    public ICommand BringToFrontCommand {
      get {
        if (bringToFrontCommand == null) {
          bringToFrontCommand = new RelayCommand(doBringToFrontCommand, canBringToFront);
        }
        return bringToFrontCommand;
      }
    }

    private void doBringToFrontCommand() {
      BringToFront();
    }

    private bool canBringToFront() {
      bool returnValue = true;
      return returnValue;
    }

    private RelayCommand sendToBackCommand;
    public ICommand SendToBackCommand {
      get {
        if (sendToBackCommand == null) {
          sendToBackCommand = new RelayCommand(doSendToBackCommand, canSendToBack);
        }
        return sendToBackCommand;
      }
    }

    private void doSendToBackCommand() {
      SendToBack();
    }

    private bool canSendToBack() {
      bool returnValue = true;
      return returnValue;
    }
    #endregion commands

    /// <summary>
    /// The Rect constructor throws on a negative width or height, which the Height and Width
    /// setters prevent but SetSizeFromModel does not; in that case the exception is reported as
    /// suppressed and ItemSize keeps its previous value.
    /// </summary>
    private void updateItemSize() {
      try {
        ItemSize = new Rect(PositionX, PositionY, Width, Height);
      }
      catch (Exception ex) {
        GH.Oops("ViewModel", "WebPageItem_VM", "updateItemSize", "", ex, OOPS.CAUGHT_SUPPRESSED);
      }
    }
  }
}
