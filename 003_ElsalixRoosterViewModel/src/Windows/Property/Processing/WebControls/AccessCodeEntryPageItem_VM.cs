/*
 * View model for the fixed access-code entry on a web page layout, which the user can move, widen
 * and switch between Normal and Large size but cannot delete. It loads position, width and size
 * from the model WebAccessCodeEntry and writes later changes back through the Send*ToModel
 * overrides and the Size setter. The text colour is wrapped in a WebColor_VM whose callbacks write
 * the theme flag and colour straight to the model. In this class the height is never read from the
 * model; it is always taken from getDefaultControlHeight for the current Size. When the model
 * entry reports its deletion, the view model cleans itself up and detaches from it.
 */
using System.Collections.ObjectModel;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls {
  public class AccessCodeEntryPageItem_VM : WebPageItem_VM {
    private WebAccessCodeEntry _webAccessCodeEntry;
    private WebPage_VM _webPageVM;
    private WEB_ELEMENT_SIZE _size;
    
    public AccessCodeEntryPageItem_VM(WebAccessCodeEntry webAccessCodeEntry, WebPage_VM webPageVM) : base(webAccessCodeEntry, webPageVM) {
      _webAccessCodeEntry = webAccessCodeEntry;
      _webPageVM = webPageVM;
      AvailableSizes = new ObservableCollection<string>();
      AvailableSizes.Add("Normal");
      AvailableSizes.Add("Large");
      // Replaces the control limits set by the base constructor with separator limits before any
      // size is applied, so the Height and Width setters clamp against these.
      MaxHeight = WebControlsUtil.MaxSeparatorUnits_Vert;
      MaxWidth = WebControlsUtil.MaxSeparatorUnits_Horz;
      // Sets _size without going through the Size setter, so there is no model write and no
      // dimension reset; it must run before SetSizeFromModel below, which reads Size to choose the
      // default height.
      updateFromModel_Size(_webAccessCodeEntry.Size);
      TextWebColorVM = new WebColor_VM(_webAccessCodeEntry.TextColorUseTheme, 
        Model_ParamConverters.WebElementColor_FromModelColorString(_webAccessCodeEntry.TextColor), WEB_ELEMENT_COLOR_ID.WORK_LABEL_TEXT, _webPageVM,
        OnUseThemeChanged, OnCustomColorChanged);
      LeftEdge.IsEnabled = true;
      RightEdge.IsEnabled = true;
      // These store the model values without canvas clamping and without marking the item as
      // moved, and nothing is written back to the model.
      SetPositionFromModel(_webAccessCodeEntry.X, _webAccessCodeEntry.Y);
      SetSizeFromModel(_webAccessCodeEntry.Width, getDefaultControlHeight());
      IsDeleteEnabled = false; // do not allow itself to be deleted
      WebPageItemType = WEB_PAGE_ITEM_TYPE.ACCESS_CODE_ENTRY;
      _webAccessCodeEntry.OnObjectDeleted += webAccessCodeEntry_OnObjectDeleted;
    }

    public ObservableCollection<string> AvailableSizes { get; private set; }
    public WebColor_VM TextWebColorVM { get; private set; }

    /// <summary>
    /// A new value resizes the item and re-clamps its position first, then stores the converted
    /// size on the model; assigning the current value does nothing.
    /// </summary>
    public WEB_ELEMENT_SIZE Size {
      get { return _size; }
      set {
        if (value != _size) {
          _size = value;
          ResetControlWidthHeight();
          RaisePropertyChanged("Size");
          RaisePropertyChanged("SelectedSize");
          _webAccessCodeEntry.Size = Model_ParamConverters.WebElementSize_ToModelMessageSize(_size);
        }
      }
    }

    /// <summary>
    /// Numeric view of Size for binding; the cast does no range check, and for a value that is
    /// neither NORMAL nor LARGE the default dimension lookups return 0.
    /// </summary>
    public int SelectedSize {
      get { return (int)_size; }
      set { Size = (WEB_ELEMENT_SIZE)value; }
    }

    /// <summary>
    /// The null checks let a second call, such as one after a deletion has already triggered
    /// cleanup, skip the colour view model that was already released.
    /// </summary>
    public override void Cleanup() {
      if (TextWebColorVM != null) {
        TextWebColorVM.Cleanup();
        TextWebColorVM = null;
      }
      if (_webAccessCodeEntry != null) {
        _webAccessCodeEntry.OnObjectDeleted -= webAccessCodeEntry_OnObjectDeleted;
      }
      base.Cleanup();
    }

    /// <summary>
    /// Writes only when the value differs from the model's, which avoids redundant model updates; Y
    /// and width below follow the same pattern.
    /// </summary>
    public override void SendPositionXToModel() {
      if (_webAccessCodeEntry != null) {
        if (PositionX != _webAccessCodeEntry.X) {
          _webAccessCodeEntry.X = PositionX;
        }
      }
    }

    public override void SendPositionYToModel() {
      if (_webAccessCodeEntry != null) {
        if (PositionY != _webAccessCodeEntry.Y) {
          _webAccessCodeEntry.Y = PositionY;
        }
      }
    }

    public override void SendWidthToModel() {
      if (_webAccessCodeEntry != null) {
        // The model keeps an int, so the width is truncated, e.g. 120.7 is stored as 120.
        if ((int)Width != _webAccessCodeEntry.Width) {
          _webAccessCodeEntry.Width = (int)Width;
        }
      }
    }

    public override void SendToBack() {
      _webAccessCodeEntry.MoveToTop();
    }

    public override void BringToFront() {
      _webAccessCodeEntry.MoveToBottom();
    }

    #region webElement events
    /// <summary>
    /// Raised by the model entry when it is deleted, so this view model releases its colour view
    /// model and its event subscription.
    /// </summary>
    private void webAccessCodeEntry_OnObjectDeleted(object sender) {
      Cleanup();
    }
    #endregion webElement events

    /// <summary>
    /// This and OnCustomColorChanged are the callbacks handed to TextWebColorVM in the constructor;
    /// the colour is converted to the model's string form before it is stored.
    /// </summary>
    public void OnUseThemeChanged(bool useTheme) {
      _webAccessCodeEntry.TextColorUseTheme = useTheme;
    }

    public void OnCustomColorChanged(System.Windows.Media.Color color) {
      _webAccessCodeEntry.TextColor =
        Model_ParamConverters.WebElementColor_ToModelColorString(color);
    }

    private void updateFromModel_Size(common.messages.model.interfaces.Size mSize) {
      _size = Model_ParamConverters.WebElementSize_FromModelSize(mSize);
      RaisePropertyChanged("Size");
      RaisePropertyChanged("SelectedSize");
    }

    #region widht, height
    /// <summary>
    /// Any size other than NORMAL or LARGE gives 0, which the Width setter keeps as is.
    /// </summary>
    private double getDefaultControlWidth() {
      double controlWidth = 0;
      switch (Size) {
        case WEB_ELEMENT_SIZE.NORMAL:
          controlWidth = WebControlsUtil.NormalAccessCodeControlWidth;
          break;
        case WEB_ELEMENT_SIZE.LARGE:
          controlWidth = WebControlsUtil.LargeAccessCodeControlWidth;
          break;
      }
      return controlWidth;
    }

    private double getDefaultControlHeight() {
      double controlHeight = 0;
      switch (Size) {
        case WEB_ELEMENT_SIZE.NORMAL:
          controlHeight = WebControlsUtil.NormalAccessCodeControlHeight;
          break;
        case WEB_ELEMENT_SIZE.LARGE:
          controlHeight = WebControlsUtil.LargeAccessCodeControlHeight;
          break;
      }
      return controlHeight;
    }

    /// <summary>
    /// Runs on each Size change. Height and Width are set first so that reassigning PositionX and
    /// PositionY re-runs their setters' canvas clamping against the new dimensions; e.g. a switch
    /// to Large widens the item, and an item near the right edge is pulled back to the left. Only
    /// position and width go to the model, because height is derived from Size.
    /// </summary>
    private void ResetControlWidthHeight() {
      Height = getDefaultControlHeight();
      Width = getDefaultControlWidth();
      PositionX = PositionX; // reset these to make sure they are still inside the desktop size
      PositionY = PositionY;
      SendPositionXToModel();
      SendPositionYToModel();
      SendWidthToModel();
    }
    #endregion widht, height
  }
}
