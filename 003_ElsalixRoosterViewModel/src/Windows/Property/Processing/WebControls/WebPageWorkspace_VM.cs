/*
 * View model for the editing canvas of one web page. It tracks the zoom level and accepts
 * drag-and-drop from four palettes. The constructor builds one preview drop target per item type
 * and starts at zoom 1.0. DragOver chooses the preview for the dragged item, snaps it to the grid
 * and checks that it fits inside the canvas. Drop reads the validity flag that the last DragOver
 * left, hides the preview and builds a model element at the snapped point, coloured from the page
 * theme. The zoom, fit and reset commands all end by setting ScaleFactor, and fit and reset then
 * invoke ResetWorkspaceHandler.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.BridaNix.DnD;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
  /// <summary>
  /// Serves as an IMatchable, so it can be found by its WebPage or by reference, and as the
  /// IDropTarget of the page canvas.
  /// </summary>
  public class WebPageWorkspace_VM : GalaSoft.MvvmLight.ViewModelBase, IMatchable, IDropTarget
  {
    #region Data

    /// <summary>
    /// Model page that IsMatch compares against; it is also passed to every element that Drop
    /// constructs.
    /// </summary>
    WebPage _webPage;
    ConfigManager _configManager;
    /// <summary>
    /// Holds one preview per droppable item type, ten in all, filled in the constructor. DragOver
    /// looks up the dragged item's type here, so a type with no entry makes the dictionary indexer
    /// throw KeyNotFoundException.
    /// </summary>
    Dictionary<WEB_PAGE_ITEM_TYPE, WebControlsDropTarget_VM> _dropTargetCollection;
    /// <summary>
    /// Preview that DragOver moves and flags, and that Drop and DragLeave hide; it stays assigned
    /// after a drag ends.
    /// </summary>
    WebControlsDropTarget_VM _currentDropTargetVM;
    /// <summary>
    /// Invoked after fitWorkspace and resetWorkspace change the scale. The constructor's own reset
    /// runs before any caller can assign it, so that first reset only sets ScaleFactor.
    /// </summary>
    public ResetWorkspaceDelegate ResetWorkspaceHandler;
    public delegate void ResetWorkspaceDelegate();

    #endregion


    #region Construction

    /// <summary>
    /// Fields are assigned before WebPage_VM is created because that view model receives this
    /// workspace.
    /// </summary>
    public WebPageWorkspace_VM(ConfigManager configManager, WebPage webPage, WebControlsProperty_VM webControlsPropertyVM)
    {
      _webPage = webPage;
      _configManager = configManager;
      WebControlsPropertyVM = webControlsPropertyVM;
      WebPageVM = new WebPage_VM(webPage, this);

      _dropTargetCollection = new Dictionary<WEB_PAGE_ITEM_TYPE, WebControlsDropTarget_VM>();
      _dropTargetCollection.Add(WEB_PAGE_ITEM_TYPE.COMMAND_CONTROL, new WebControlsDropTarget_VM(WEB_PAGE_ITEM_TYPE.COMMAND_CONTROL));
      _dropTargetCollection.Add(WEB_PAGE_ITEM_TYPE.LEVEL_CONTROL, new WebControlsDropTarget_VM(WEB_PAGE_ITEM_TYPE.LEVEL_CONTROL));
      _dropTargetCollection.Add(WEB_PAGE_ITEM_TYPE.SELECTOR_CONTROL, new WebControlsDropTarget_VM(WEB_PAGE_ITEM_TYPE.SELECTOR_CONTROL));
      _dropTargetCollection.Add(WEB_PAGE_ITEM_TYPE.TOGGLE_CONTROL, new WebControlsDropTarget_VM(WEB_PAGE_ITEM_TYPE.TOGGLE_CONTROL));
      _dropTargetCollection.Add(WEB_PAGE_ITEM_TYPE.IMAGE_WEB_ELEMENT, new WebControlsDropTarget_VM(WEB_PAGE_ITEM_TYPE.IMAGE_WEB_ELEMENT));
      _dropTargetCollection.Add(WEB_PAGE_ITEM_TYPE.PAGE_LINK, new WebControlsDropTarget_VM(WEB_PAGE_ITEM_TYPE.PAGE_LINK));
      _dropTargetCollection.Add(WEB_PAGE_ITEM_TYPE.WORKSPACELABEL_WEB_ELEMENT, new WebControlsDropTarget_VM(WEB_PAGE_ITEM_TYPE.WORKSPACELABEL_WEB_ELEMENT));
      _dropTargetCollection.Add(WEB_PAGE_ITEM_TYPE.HORIZONTAL_SEPARATOR_WEB_ELEMENT, new WebControlsDropTarget_VM(WEB_PAGE_ITEM_TYPE.HORIZONTAL_SEPARATOR_WEB_ELEMENT));
      _dropTargetCollection.Add(WEB_PAGE_ITEM_TYPE.VERTICAL_SEPARATOR_WEB_ELEMENT, new WebControlsDropTarget_VM(WEB_PAGE_ITEM_TYPE.VERTICAL_SEPARATOR_WEB_ELEMENT));
      _dropTargetCollection.Add(WEB_PAGE_ITEM_TYPE.LOGOUT_BUTTON_WEB_ELEMENT, new WebControlsDropTarget_VM(WEB_PAGE_ITEM_TYPE.LOGOUT_BUTTON_WEB_ELEMENT));

      // PAGE_LINK is the starting preview; DragOver replaces it as soon as a palette item is
      // dragged over the canvas.
      CurrentDropTargetVM = _dropTargetCollection[WEB_PAGE_ITEM_TYPE.PAGE_LINK];
      // Sets ScaleFactor to 1.0, which also pushes the scaled grid units to ProcessingUtil before
      // the view first binds.
      resetWorkspace();
    }

    #endregion


    #region Properties

    public WebPage_VM WebPageVM
    {
      get;
      private set;
    }

    public WebControlsProperty_VM WebControlsPropertyVM
    {
      get;
      private set;
    }
    double _scaleFactor;
    /// <summary>
    /// Zoom multiplier for the canvas. zoomWorkspace and fitWorkspace keep it between 0.2 and 2.0,
    /// and resetWorkspace sets it to 1.0.
    /// </summary>
    public double ScaleFactor
    {
      get
      {
        return _scaleFactor;
      }

      // There is no equality check, so every assignment, even of the same value, raises the change
      // and updates the shared grid units in ProcessingUtil.
      set
      {
        _scaleFactor = value;
        updateNavigation();
        RaisePropertyChanged("ScaleFactor");
        ProcessingUtil.UpdateScaledGridUnits(_scaleFactor);
      }
    }


    /// <summary>
    /// Preview currently shown under the pointer; the setter is private because only the
    /// constructor and DragOver select it.
    /// </summary>
    public WebControlsDropTarget_VM CurrentDropTargetVM
    {
      get
      {
        return _currentDropTargetVM;
      }

      private set
      {
        // DragOver assigns this on every pointer move, so the check keeps a notification from
        // firing unless the preview instance actually changes.
        if (_currentDropTargetVM != value)
        {
          _currentDropTargetVM = value;
          RaisePropertyChanged("CurrentDropTargetVM");
        }
      }
    }

    #endregion


    #region Cleanup

    /// <summary>
    /// Cleans up the child page view model first, then the base view model.
    /// </summary>
    public override void Cleanup()
    {
      WebPageVM.Cleanup();
      base.Cleanup();
    }


    public void Delete()
    {
      WebPageVM.Delete();
    }

    #endregion


    #region Matching

    /// <summary>
    /// The parameter is typed object, so == compares references: only the exact WebPage instance
    /// given to the constructor matches.
    /// </summary>
    public bool IsMatch(object webPage)
    {
      return _webPage == webPage;
    }


    /// <summary>
    /// Reference equality as well; two workspaces over the same page are still different view
    /// models.
    /// </summary>
    public bool IsMatchingVM(WebPageWorkspace_VM webPageWorkspaceVM)
    {
      return this == webPageWorkspaceVM;
    }

    #endregion

    #region Public Commands

    /// <summary>
    /// Gets the zoom workspace Command.
    /// </summary>
    public ICommand ZoomWorkspaceCommand
    {
      get
      {
        if (zoomWorkspaceCommand == null)
        {
          // Built lazily on first get and then reused, so bindings always see the same command
          // instance.
          zoomWorkspaceCommand = new RelayCommand<ZOOM_DIRECTION>(
            (p) => doZoomWorkspace(p));
        }

        return zoomWorkspaceCommand;
      }
    }
    RelayCommand<ZOOM_DIRECTION> zoomWorkspaceCommand;
    private void doZoomWorkspace(ZOOM_DIRECTION zoomDirection)
    {
      zoomWorkspace(zoomDirection);
    }


    /// <summary>
    /// Gets the fit workspace Command.
    /// </summary>
    public ICommand FitWorkspaceCommand
    {
      get
      {
        if (fitWorkspaceCommand == null)
        {
          fitWorkspaceCommand = new RelayCommand(
            () => doFitWorkspaceCommand());
        }

        return fitWorkspaceCommand;
      }
    }
    RelayCommand fitWorkspaceCommand;
    private void doFitWorkspaceCommand()
    {

      fitWorkspace();
    }


    /// <summary>
    /// Gets the reset workspace Command.
    /// </summary>
    public ICommand ResetWorkspaceCommand
    {
      get
      {
        if (resetWorkspaceCommand == null)
        {
          resetWorkspaceCommand = new RelayCommand(
            () => doResetWorkspaceCommand());
        }

        return resetWorkspaceCommand;
      }
    }
    RelayCommand resetWorkspaceCommand;
    private void doResetWorkspaceCommand()
    {
      resetWorkspace();
    }

    #endregion

    #region DnD

    /// <summary>
    /// Executes while a dragged item is over the drop target.
    /// </summary>
    /// <param name="dropInfo">The drop info.</param>
    public virtual void DragOver(DropTargetInfo dropInfo)
    {
      // Without source info no operation is set and the preview is left unchanged.
      if (dropInfo.DragSourceInfo == null)
      {
        return;
      }

      // Only drags whose source name matches one of the four palette names are accepted. Any other
      // source leaves DEFAULT and falls through to DragDropOp.None. Drop repeats this mapping, so
      // the two lists must stay in step.
      WEB_CONTROLS_ITEM_CATEGORY itemCategory = WEB_CONTROLS_ITEM_CATEGORY.DEFAULT;
      if (string.Compare(dropInfo.DragSourceInfo.Name, "WebControls_PAGELINK_Palette") == 0)
      {
        itemCategory = WEB_CONTROLS_ITEM_CATEGORY.PAGES;
      }
      else if (string.Compare(dropInfo.DragSourceInfo.Name, "WebControls_CONTROL_Palette") == 0)
      {
        itemCategory = WEB_CONTROLS_ITEM_CATEGORY.CONTROLS;
      }
      else if (string.Compare(dropInfo.DragSourceInfo.Name, "WebControls_WEBELEMENT_Palette") == 0)
      {
        itemCategory = WEB_CONTROLS_ITEM_CATEGORY.WEB_ELEMENTS;
      }
      else if (string.Compare(dropInfo.DragSourceInfo.Name, "WebControls_IMAGE_Palette") == 0)
      {
        itemCategory = WEB_CONTROLS_ITEM_CATEGORY.IMAGES;
      }
      if (itemCategory != WEB_CONTROLS_ITEM_CATEGORY.DEFAULT)
      {
        // If the data is not a palette item, the preview chosen by an earlier move stays in use.
        WebControlsPaletteItem_VM paletteVM = dropInfo.DragSourceInfo.Data as WebControlsPaletteItem_VM;

        if (paletteVM != null)
        {
          // Picks the preview for the dragged item's type; the type must be one of the ten
          // registered in the constructor.
          CurrentDropTargetVM = _dropTargetCollection[paletteVM.ItemType];

          if (paletteVM.ItemType == WEB_PAGE_ITEM_TYPE.IMAGE_WEB_ELEMENT)
          {
            ImagePaletteItem_VM imagePaletteVM = paletteVM as ImagePaletteItem_VM;
            if (imagePaletteVM != null)
            {
              // Image previews take the image's own size. Every other preview keeps the size it
              // already has, and that size drives the bounds check below and the size of the
              // element Drop creates.
              CurrentDropTargetVM.Height = imagePaletteVM.ImageHeight;
              CurrentDropTargetVM.Width =  imagePaletteVM.ImageWidth;
            }
          }
        }

        // The pointer position is taken relative to the visual target and snapped to the nearest
        // grid boundary on each axis separately.
        Point position = dropInfo.DragEventArgs.GetPosition(dropInfo.VisualTarget);
        Point roundedPosition = new Point(WebControlsUtil.RoundToClosestGridBoundry_Horz(position.X), WebControlsUtil.RoundToClosestGridBoundry_Vert(position.Y));

        double maxX = WebControlsUtil.MAX_WEB_CONTROLS_CANVAS_X;
        double maxY = WebControlsUtil.MAX_WEB_CONTROLS_CANVAS_Y;
        // These hold the space left between the preview's far edge and the canvas maximum. If the
        // maximum were 1000 and a preview 200 wide snapped to x=800, diffX would be 0 and the drop
        // allowed; at x=810 it would be -10 and refused.
        double diffX = maxX - (roundedPosition.X + CurrentDropTargetVM.Width);
        double diffY = maxY - (roundedPosition.Y + CurrentDropTargetVM.Height);

        // The preview must start at a non-negative position and end inside the canvas on both
        // axes. The 0.001 tolerance accepts a far edge that floating-point rounding puts a hair
        // past the limit.
        bool isValidDropPosition =  (roundedPosition.X >= 0 && roundedPosition.Y >= 0) && ((Math.Abs(diffX) < 0.001) || (diffX >= 0)) && ((Math.Abs(diffY) < 0.001) || diffY >= 0);

        if (isValidDropPosition)
        {
          dropInfo.DragSourceInfo.Operation = DragDropOp.Move;
          // The preview moves only to valid positions, so while the pointer is over an invalid
          // spot the preview stays at the last valid one.
          CurrentDropTargetVM.UpdatePosition(roundedPosition.X, roundedPosition.Y);
        }
        else
        {
          dropInfo.DragSourceInfo.Operation = DragDropOp.None;
        }

        // Drop reads this flag to decide whether to create anything, so it must reflect the most
        // recent DragOver.
        CurrentDropTargetVM.IsValidDropLocation = isValidDropPosition;
      }
      else
      {
       dropInfo.DragSourceInfo.Operation = DragDropOp.None;
      }
    }


    /// <summary>
    /// Drops the the specified drop info.
    /// </summary>
    /// <param name="dropInfo">The drop info.</param>
    public virtual void Drop(DropTargetInfo dropInfo)
    {
      // Without source info nothing is created and the preview is not hidden.
      if (dropInfo.DragSourceInfo == null)
      {
        return;
      }

      WEB_CONTROLS_ITEM_CATEGORY itemCategory = WEB_CONTROLS_ITEM_CATEGORY.DEFAULT;
      if (string.Compare(dropInfo.DragSourceInfo.Name, "WebControls_PAGELINK_Palette") == 0)
      {
        itemCategory = WEB_CONTROLS_ITEM_CATEGORY.PAGES;
      }
      else if (string.Compare(dropInfo.DragSourceInfo.Name, "WebControls_CONTROL_Palette") == 0)
      {
        itemCategory = WEB_CONTROLS_ITEM_CATEGORY.CONTROLS;
      }
      else if (string.Compare(dropInfo.DragSourceInfo.Name, "WebControls_WEBELEMENT_Palette") == 0)
      {
        itemCategory = WEB_CONTROLS_ITEM_CATEGORY.WEB_ELEMENTS;
      }
      else if (string.Compare(dropInfo.DragSourceInfo.Name, "WebControls_IMAGE_Palette") == 0)
      {
        itemCategory = WEB_CONTROLS_ITEM_CATEGORY.IMAGES;
      }

      // Nothing is created unless the last DragOver marked the preview's position valid.
      if (itemCategory != WEB_CONTROLS_ITEM_CATEGORY.DEFAULT && CurrentDropTargetVM != null && CurrentDropTargetVM.IsValidDropLocation)
      {
        CurrentDropTargetVM.Hide();

        // The position is recomputed with the same rounding as DragOver, so it matches the
        // preview's last position when the pointer has not moved since.
        Point position = dropInfo.DragEventArgs.GetPosition(dropInfo.VisualTarget);
        Point newPosition = new Point(WebControlsUtil.RoundToClosestGridBoundry_Horz(position.X), WebControlsUtil.RoundToClosestGridBoundry_Vert(position.Y));

        // The casts truncate, so a preview width of 150.7 becomes 150 in the new element.
        int height = (int)CurrentDropTargetVM.Height;
        int width = (int)CurrentDropTargetVM.Width;

        switch(itemCategory)
        {
          case WEB_CONTROLS_ITEM_CATEGORY.CONTROLS:
            // The control is read from dropInfo.Data here, while DragOver used DragSourceInfo.Data
            // to choose the preview.
            ControlPaletteItem_VM controlPaletteItemVM = dropInfo.Data as ControlPaletteItem_VM;
            if (controlPaletteItemVM != null)
            {
              WEB_PAGE_ITEM_TYPE controlPaletteItemType = controlPaletteItemVM.ItemType;
              switch (controlPaletteItemType)
              {
                case WEB_PAGE_ITEM_TYPE.COMMAND_CONTROL:
                {
                  // Theme colours come from the page's current theme and are converted to the
                  // model's colour string format before being handed to the element.
                  string commandControlTextColor = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.CONTROL_LABEL_TEXT));
                  new WebCommandControl(_configManager, _webPage, controlPaletteItemVM.ControlItemVM.Control, newPosition, width, commandControlTextColor);
                }
                break;
                case WEB_PAGE_ITEM_TYPE.LEVEL_CONTROL:
                {
                  // New level controls start at NORMAL size; the default label position and width
                  // are derived from the item type, that size and the drop point.
                  WEB_ELEMENT_SIZE levelControlSize = WEB_ELEMENT_SIZE.NORMAL;
                  Point levelControlLabelPosition = WebControlsUtil.getDefaultLabelPosition(controlPaletteItemType, levelControlSize, newPosition.X, newPosition.Y);
                  int levelLabelWidth = (int)WebControlsUtil.getDefaultLabelWidth(controlPaletteItemType, levelControlSize);
                  string levelControlLabelTextColor = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.CONTROL_LABEL_TEXT));
                  string levelControlLabelBackColor = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.PANEL_BACK));
                  string levelControlLabelBackBorderColor = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.CONTROL_TEXT));
                  new WebLevelControl(_configManager, _webPage, controlPaletteItemVM.ControlItemVM.Control, newPosition, width, levelLabelWidth, (int)levelControlLabelPosition.X, (int)levelControlLabelPosition.Y, levelControlLabelTextColor, levelControlLabelBackColor, levelControlLabelBackBorderColor);
                }
                break;
                case WEB_PAGE_ITEM_TYPE.SELECTOR_CONTROL:
                {
                  WEB_ELEMENT_SIZE selectorControlSize = WEB_ELEMENT_SIZE.NORMAL;
                  Point selectorControlLabelPosition = WebControlsUtil.getDefaultLabelPosition(controlPaletteItemType, selectorControlSize, newPosition.X, newPosition.Y);
                  int selectorLabelWidth = (int)WebControlsUtil.getDefaultLabelWidth(controlPaletteItemType, selectorControlSize);
                  string selectorControlLabelTextColor = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.CONTROL_LABEL_TEXT));
                  string selectorControlLabelBackColor = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.PANEL_BACK));
                  string ledControlTextColor = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.CONTROL_LED_ON));
                  string ledControlBorderColor = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.CONTROL_LED_OFF));
                  string selectorControlTextColor = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.CONTROL_TEXT));
                  new WebSelectorControl(_configManager, _webPage, controlPaletteItemVM.ControlItemVM.Control, newPosition, width, selectorLabelWidth, (int)selectorControlLabelPosition.X, (int)selectorControlLabelPosition.Y, selectorControlLabelTextColor, selectorControlLabelBackColor, ledControlTextColor, ledControlBorderColor, selectorControlTextColor);
                }
                break;
                case WEB_PAGE_ITEM_TYPE.TOGGLE_CONTROL:
                {
                  WEB_ELEMENT_SIZE toggleControlSize = WEB_ELEMENT_SIZE.NORMAL;
                  Point toggleControlLabelPosition = WebControlsUtil.getDefaultLabelPosition(controlPaletteItemType, toggleControlSize, newPosition.X, newPosition.Y);
                  int toggleLabelWidth = (int)WebControlsUtil.getDefaultLabelWidth(controlPaletteItemType, toggleControlSize);
                  string toggleControlLabelTextColor = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.CONTROL_LABEL_TEXT));
                  string toggleControlTextColorOn = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.CONTROL_LED_ON));
                  string toggleControlLabelBackColor = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.CONTROL_TEXT_ON));
                  string toggleControlTextColorOff = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.CONTROL_LED_OFF));
                  string toggleControlLabelBackBorderColor = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.CONTROL_TEXT_OFF));
                  new WebToggleControl(_configManager, _webPage, controlPaletteItemVM.ControlItemVM.Control, newPosition, width, toggleLabelWidth, (int)toggleControlLabelPosition.X, (int)toggleControlLabelPosition.Y, toggleControlLabelTextColor, toggleControlTextColorOn, toggleControlLabelBackColor, toggleControlTextColorOff, toggleControlLabelBackBorderColor);
                }
                break;
                // Any other control type creates nothing.
                default:
                  break;
              }
            }
            // Runs for every drop from the control palette, even when the cast failed or the type
            // was not handled.
            WebControlsPropertyVM.UpdateControlItemWebPageState();
            break;

          case WEB_CONTROLS_ITEM_CATEGORY.IMAGES:
            ImagePaletteItem_VM imagePaletteItemVM = dropInfo.Data as ImagePaletteItem_VM;
            if (imagePaletteItemVM != null)
            {
              // Aspect ratio passed to the image so it can keep its proportions; a 300 by 150
              // image gives 2.
              double scalar = imagePaletteItemVM.ImageWidth / imagePaletteItemVM.ImageHeight;
              new WebImage(_configManager, _webPage, newPosition, height, width, imagePaletteItemVM.Image, scalar);
            }
            break;

          case WEB_CONTROLS_ITEM_CATEGORY.PAGES:
            PageLinkPaletteItem_VM pageLinkPaletteItemVM = dropInfo.Data as PageLinkPaletteItem_VM;
            if (pageLinkPaletteItemVM != null)
            {
              string color = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.CONTROL_LABEL_TEXT));
              // The link element is given the palette item's target page as well as the page it is
              // placed on.
              new WebLink(_configManager, _webPage, pageLinkPaletteItemVM.WebPage, newPosition, height, width, color);
            }
            break;

          case WEB_CONTROLS_ITEM_CATEGORY.WEB_ELEMENTS:
            WebElementPaletteItem_VM webElementPaletteItemVM = dropInfo.Data as WebElementPaletteItem_VM;
            if (webElementPaletteItemVM != null)
            {
              // Four element types are handled; any other type is dropped without creating
              // anything.
              if (webElementPaletteItemVM.Type == WEB_ELEMENT_TYPE.WORKSPACELABEL)
              {
                string labelColor = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.WORK_LABEL_TEXT));
                string labelBackColor = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.WORK_LABEL_BACK));
                string labelBorderColor = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.WORK_LABEL_BORDER_BASE));
                
                new WebLabel(_configManager, _webPage, newPosition, height, width, labelColor, labelBackColor, labelBorderColor);
              }
              else if (webElementPaletteItemVM.Type == WEB_ELEMENT_TYPE.HORIZONTAL_SEPARATOR)
              {
                string separatorBorderColor = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.SEPARATOR_BASE));
                
                // A horizontal separator takes only the width, and a vertical one only the height.
                new WebHorizontalSeparator(_configManager, _webPage, newPosition, width, separatorBorderColor);
              }
              else if (webElementPaletteItemVM.Type == WEB_ELEMENT_TYPE.VERTICAL_SEPARATOR)
              {
                string separatorBorderColor = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.SEPARATOR_BASE));
                new WebVerticalSeparator(_configManager, _webPage, newPosition, height, separatorBorderColor);
              }
              else if (webElementPaletteItemVM.Type == WEB_ELEMENT_TYPE.LOGOUT_BUTTON)
              {
                string labelColor = Model_ParamConverters.WebElementColor_ToModelColorString(WebControlsUtil.GetThemeColor(WebPageVM.PageTheme, WEB_ELEMENT_COLOR_ID.CONTROL_LABEL_TEXT));

                new WebLogoutButton(_configManager, _webPage, newPosition, width, labelColor);
              }
            }
            break;          
        }
      }
    }


    /// <summary>
    /// Begins execution after a drag-and-drop loses focus.
    /// </summary>
    /// <param name="dropInfo">The drop info.</param>
    public virtual void DragLeave(DropTargetInfo dropInfo)
    {
      // Hides the preview but keeps it selected, so the next DragOver can reuse it.
      if (CurrentDropTargetVM != null)
      {
        CurrentDropTargetVM.Hide();
      }
    }

    #endregion


    #region Private Methods

    /// <summary>
    /// Steps the zoom by 0.2 from the nearest 0.2 step, clamped to 0.2 through 2.0.
    /// </summary>
    private void zoomWorkspace(ZOOM_DIRECTION zoomDirection)
    {
      double newZoom = 0.2;

      if (zoomDirection == ZOOM_DIRECTION.OUT)
      {
        newZoom *= -1;
      }

      double currentScaleFactor = Math.Round(ScaleFactor, 2);
      double diff = 0.05;
      double startZoom = 0.0;
      // Runs at least once and stops at the first multiple of 0.2 that is no less than the current
      // scale minus 0.15. From 1.0 it stops at 1.0, so zooming in gives 1.2. From a fitted 0.73 it
      // stops at 0.6, so zooming in gives 0.8 and zooming out gives 0.4.
      do
      {
        startZoom += 0.2;
      } while (currentScaleFactor - startZoom > (0.2 - diff));

      startZoom += newZoom;

      if (startZoom > 2.0)
      {
        startZoom = 2.0;
      }
      else if (startZoom < 0.2)
      {
        startZoom = 0.2;
      }

      // Repeated additions of 0.2 are not exact in floating point, so rounding to one decimal
      // keeps the scale on clean steps.
      startZoom = Math.Round(startZoom, 1);
      ScaleFactor = startZoom;
    }


    private void updateNavigation()
    {
    }


    /// <summary>
    /// Scales the page payload to fit the container with a 20-unit margin on each axis.
    /// </summary>
    private void fitWorkspace()
    {
      double scaleFactorWidth = (WebControlsPropertyVM.Container.Width - 20) / WebPageVM.PayloadSize.Width;
      double scaleFactorHeight = (WebControlsPropertyVM.Container.Height - 20) / WebPageVM.PayloadSize.Height;

      // The smaller ratio is used so that both dimensions fit. A container of 820 by 620 with an
      // 800 by 400 payload gives 1.0 and 1.5, so the scale becomes 1.0.
      double minScaleFactor = scaleFactorWidth < scaleFactorHeight ? scaleFactorWidth : scaleFactorHeight;
      if (minScaleFactor > 2.0)
      {
        minScaleFactor = 2.0;
      }
      else if (minScaleFactor < 0.2)
      {
        minScaleFactor = 0.2;
      }

      // The fitted scale is not rounded to a 0.2 step; the next zoom snaps it as shown in
      // zoomWorkspace.
      ScaleFactor = minScaleFactor;

      if (this.ResetWorkspaceHandler != null)
      {
        this.ResetWorkspaceHandler();
      }
    }


    /// <summary>
    /// Returns to 1:1 scale and notifies the handler, if one is set, so the view can reset its
    /// position.
    /// </summary>
    private void resetWorkspace()
    {
      ScaleFactor = 1.0;

      if (this.ResetWorkspaceHandler != null)
      {
        this.ResetWorkspaceHandler();
      }
    }

    #endregion
  }
}
