/*
 * Backs one control-page editing surface: it holds the page being edited, its zoom level, and one
 * preview drop target per palette item type, and turns palette drags into new page items. During a
 * drag, DragOver picks the preview for the dragged item, snaps the pointer to the grid, checks
 * that the item fits on the canvas and records the result on that preview. Drop then reads the
 * same preview's size and validity flag to build the model object, and DragLeave hides it.
 * FitWorkspace, the zoom command and the reset command all write the zoom through ScaleFactor, and
 * each write also pushes the new scale to ProcessingUtil. ResetWorkspaceHandler is invoked after a
 * fit and after a reset so a listener can react to the new scale.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.BridaNix.DnD;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.ControlPages
{
    /// <summary>
    /// Matches its page by reference through IsMatch and takes drag-and-drop callbacks through the
    /// IDropTarget members below.
    /// </summary>
    public class ControlPageWorkspace_VM : ViewModelBase, IMatchable, IDropTarget
    {
        /// <summary>
        /// The page being edited; it is passed to every page item constructor in Drop and compared
        /// by reference in IsMatch.
        /// </summary>
        private ControlPage _controlPage = null;
        /// <summary>
        /// Passed unchanged to every page item constructor in Drop.
        /// </summary>
        private ConfigManager _configManager = null;
        /// <summary>
        /// Holds one preview target per item type, so DragOver can look up the preview for the
        /// dragged item. The indexer throws KeyNotFoundException for any type not added in the
        /// constructor.
        /// </summary>
        private Dictionary<CONTROL_PAGE_ITEM_TYPE, ControlPageDropTarget_VM> _dropTargetCollection = null;
        /// <summary>
        /// The preview last chosen by DragOver. Drop reads its size and IsValidDropLocation, so it
        /// must reflect the most recent drag-over.
        /// </summary>
        private ControlPageDropTarget_VM _currentDropTargetVM = null;
        /// <summary>
        /// Current zoom; it is written only through ScaleFactor so that the side effects in its
        /// setter run.
        /// </summary>
        private double _scaleFactor;

        public delegate void ResetWorkspaceDelegate();

        /// <summary>
        /// Called with no arguments after FitWorkspace and after each reset. It is a public field
        /// that the constructor leaves null, so the reset done during construction never reaches
        /// it.
        /// </summary>
        public ResetWorkspaceDelegate ResetWorkspaceHandler = null;

        public ControlPageWorkspace_VM( ConfigManager configManager, ControlPage controlPage, ControlPagesProperty_VM controlPagesPropertyVM )
        {
            _controlPage = controlPage;
            _configManager = configManager;
            ControlPagesPropertyVM = controlPagesPropertyVM;

            // ControlPage_VM receives this partly built instance: the drop targets and the scale
            // are not yet set when it is created.
            ControlPageVM = new ControlPage_VM( controlPage, this );

            _dropTargetCollection = new Dictionary<CONTROL_PAGE_ITEM_TYPE, ControlPageDropTarget_VM>();
            // All twelve previews share the property view model; each is built once here and
            // reused for every later drag of that item type.
            _dropTargetCollection.Add( CONTROL_PAGE_ITEM_TYPE.COMMAND_CONTROL, new ControlPageDropTarget_VM( CONTROL_PAGE_ITEM_TYPE.COMMAND_CONTROL, controlPagesPropertyVM ) );
            _dropTargetCollection.Add( CONTROL_PAGE_ITEM_TYPE.LEVEL_CONTROL, new ControlPageDropTarget_VM( CONTROL_PAGE_ITEM_TYPE.LEVEL_CONTROL, controlPagesPropertyVM ) );
            _dropTargetCollection.Add( CONTROL_PAGE_ITEM_TYPE.SELECTOR_CONTROL, new ControlPageDropTarget_VM( CONTROL_PAGE_ITEM_TYPE.SELECTOR_CONTROL, controlPagesPropertyVM ) );
            _dropTargetCollection.Add( CONTROL_PAGE_ITEM_TYPE.TOGGLE_CONTROL, new ControlPageDropTarget_VM( CONTROL_PAGE_ITEM_TYPE.TOGGLE_CONTROL, controlPagesPropertyVM ) );

            _dropTargetCollection.Add( CONTROL_PAGE_ITEM_TYPE.IMAGE_ELEMENT, new ControlPageDropTarget_VM( CONTROL_PAGE_ITEM_TYPE.IMAGE_ELEMENT, controlPagesPropertyVM ) );
            _dropTargetCollection.Add( CONTROL_PAGE_ITEM_TYPE.PAGE_LINK, new ControlPageDropTarget_VM( CONTROL_PAGE_ITEM_TYPE.PAGE_LINK, controlPagesPropertyVM ) );
            _dropTargetCollection.Add( CONTROL_PAGE_ITEM_TYPE.WORKSPACELABEL_ELEMENT, new ControlPageDropTarget_VM( CONTROL_PAGE_ITEM_TYPE.WORKSPACELABEL_ELEMENT, controlPagesPropertyVM ) );
            _dropTargetCollection.Add( CONTROL_PAGE_ITEM_TYPE.HORIZONTAL_SEPARATOR_ELEMENT, new ControlPageDropTarget_VM( CONTROL_PAGE_ITEM_TYPE.HORIZONTAL_SEPARATOR_ELEMENT, controlPagesPropertyVM ) );
            _dropTargetCollection.Add( CONTROL_PAGE_ITEM_TYPE.VERTICAL_SEPARATOR_ELEMENT, new ControlPageDropTarget_VM( CONTROL_PAGE_ITEM_TYPE.VERTICAL_SEPARATOR_ELEMENT, controlPagesPropertyVM ) );
            _dropTargetCollection.Add( CONTROL_PAGE_ITEM_TYPE.NAVIGATION_PANEL_ELEMENT, new ControlPageDropTarget_VM( CONTROL_PAGE_ITEM_TYPE.NAVIGATION_PANEL_ELEMENT, controlPagesPropertyVM ) );

            _dropTargetCollection.Add( CONTROL_PAGE_ITEM_TYPE.LOGOUT_BUTTON_ELEMENT, new ControlPageDropTarget_VM( CONTROL_PAGE_ITEM_TYPE.LOGOUT_BUTTON_ELEMENT, controlPagesPropertyVM ) );
            _dropTargetCollection.Add( CONTROL_PAGE_ITEM_TYPE.LOGIN_PAGE_BUTTON_ELEMENT, new ControlPageDropTarget_VM( CONTROL_PAGE_ITEM_TYPE.LOGIN_PAGE_BUTTON_ELEMENT, controlPagesPropertyVM ) );

            // Starting on the page-link preview means CurrentDropTargetVM is never null. DragOver
            // reads its Width and Height even when the dragged data is not a palette item and no
            // new preview is chosen.
            CurrentDropTargetVM = _dropTargetCollection[CONTROL_PAGE_ITEM_TYPE.PAGE_LINK];

            // Sets the initial zoom to 1.0. Because this runs inside the constructor,
            // ResetWorkspaceHandler is still null and is not called.
            resetWorkspace();
        }

        /// <summary>
        /// Created in the constructor and cleaned up or deleted together with this workspace.
        /// </summary>
        public ControlPage_VM ControlPageVM { get; private set; }
        public ControlPagesProperty_VM ControlPagesPropertyVM { get; private set; }
        public ObservableCollection<DR6ControlPage_VM> PageMenuControlPageCollectionVM { get; private set; }
        public DR6ControlPage_VM SelectedControlPageMenuVM { get; set; }

        /// <summary>
        /// FitWorkspace keeps this within 0.2 to 2.0, and zoomWorkspace snaps it to steps of 0.2 in
        /// that range; the setter itself accepts any value.
        /// </summary>
        public double ScaleFactor
        {
            get { return _scaleFactor; }
            set
            {
                // There is no equality check, so assigning the same value still raises the change
                // notification and re-runs the grid-unit update.
                _scaleFactor = value;

                updateNavigation();

                RaisePropertyChanged( "ScaleFactor" );

                // Because this follows RaisePropertyChanged, code reacting to the notification
                // runs before ProcessingUtil receives the new scale.
                ProcessingUtil.UpdateScaledGridUnits( _scaleFactor );
            }
        }

        public ControlPageDropTarget_VM CurrentDropTargetVM
        {
            get { return _currentDropTargetVM; }
            // The setter is private, so only the constructor and DragOver choose the preview, and
            // always one taken from _dropTargetCollection.
            private set
            {
                // Notifies only when a different preview is chosen, so repeated drag-over events
                // for the same item type raise nothing.
                if( _currentDropTargetVM != value )
                {
                    _currentDropTargetVM = value;

                    RaisePropertyChanged( "CurrentDropTargetVM" );
                }
            }
        }

        public override void Cleanup()
        {
            // The page view model is cleaned up before MvvmLight's base cleanup unregisters this
            // instance from its messenger.
            ControlPageVM.Cleanup();

            base.Cleanup();
        }

        public void Delete()
        {
            // Deletion is handed entirely to the page view model; this workspace changes none of
            // its own state.
            ControlPageVM.Delete();
        }

        /// <summary>
        /// Chooses a zoom so the page payload fits the container with a 20-unit margin per axis,
        /// clamped to 0.2 to 2.0. When the device outline is shown, the payload is first widened to
        /// that outline. Example: an 800 x 600 payload in a 1020 x 520 container gives zoomX 1000 /
        /// 800 = 1.25 and zoomY 500 / 600 ≈ 0.83, so the smaller 0.83 is used.
        /// </summary>
        public void FitWorkspace()
        {
            TargetDevice_VM targetVM = ControlPagesPropertyVM.SelectedTargetDeviceVM;
            // System.Windows.Size is a struct, so enlarging payloadSize below changes only this
            // local copy, not ControlPageVM.PayloadSize.
            System.Windows.Size payloadSize = this.ControlPageVM.PayloadSize;
            if ( ( targetVM != null ) && ( targetVM.IsOutlineVisible ) )
            {
                // Starts from the device's width and height as given; only predefined and custom
                // targets are swapped for landscape.
                System.Windows.Size targetSize = new System.Windows.Size( 0.0, 0.0 );

                targetSize.Width = targetVM.Width;
                targetSize.Height = targetVM.Height;

                if ( ( targetVM.TargetType == TARGET_DEVICE_TYPE.PREDEFINED ) ||
                     ( targetVM.TargetType == TARGET_DEVICE_TYPE.CUSTOM ) )
                {
                    // Landscape swaps the two dimensions: a 480 x 800 target becomes 800 x 480.
                    if ( VMLocator.UserPrefsStatic.TargetOrientation == TARGET_ORIENTATION.LAYOUT_LANDSCAPE )
                    {
                        targetSize.Width = targetVM.Height;
                        targetSize.Height = targetVM.Width;
                    }
                }

                // Adds 20 to each dimension, so an 800 x 480 outline needs 820 x 500 of payload
                // space.
                targetSize.Width += 20.0;
                targetSize.Height += 20.0;

                // Each axis is widened on its own, taking the larger of payload and outline: an
                // 820 x 500 outline against a 700 x 600 payload gives 820 x 600.
                if ( targetSize.Width > payloadSize.Width ) { payloadSize.Width = targetSize.Width; }
                if ( targetSize.Height > payloadSize.Height ) { payloadSize.Height = targetSize.Height; }
            }
            // The container loses 20 per axis before dividing. A zero payload dimension gives an
            // infinite ratio for that axis, so the other axis or the 2.0 cap decides.
            double zoomX = ( ControlPagesPropertyVM.Container.Width - 20 ) / payloadSize.Width;
            double zoomY = ( ControlPagesPropertyVM.Container.Height - 20 ) / payloadSize.Height;
            // The smaller ratio wins so that both axes fit.
            double zoom = ( zoomX < zoomY ) ? zoomX : zoomY;

            // Clamps to the same 0.2 to 2.0 range that zoomWorkspace uses.
            if ( zoom > 2.0 ) { zoom = 2.0; }
            else if ( zoom < 0.2 ) { zoom = 0.2; }

            ScaleFactor = zoom;

            // The listener is called only after ScaleFactor, and with it the grid units, has been
            // updated.
            if ( ResetWorkspaceHandler != null ) { ResetWorkspaceHandler(); }
        }

        public bool IsMatch( object controlPage )
        {
            // The parameter is typed object, so == here compares identity. Only the exact
            // ControlPage instance given to the constructor matches, not an equal copy.
            return _controlPage == controlPage;
        }

        public bool IsMatchingVM( ControlPageWorkspace_VM controlPageWorkspaceVM )
        {
            // This class declares no == operator, so this is a reference check on the workspace
            // itself.
            return this == controlPageWorkspaceVM;
        }

        /// <summary>
        /// Each command is created on the first read of its property and then reused, so bindings
        /// always get the same instance.
        /// </summary>
        private RelayCommand<ZOOM_DIRECTION> zoomWorkspaceCommand = null;

        public ICommand ZoomWorkspaceCommand
        {
            get
            {
                if ( zoomWorkspaceCommand == null )
                {
                    // The command parameter arrives as a ZOOM_DIRECTION; only OUT reduces the
                    // zoom, and every other value increases it.
                    zoomWorkspaceCommand = new RelayCommand<ZOOM_DIRECTION>( doZoomWorkspace );
                }

                return zoomWorkspaceCommand;
            }
        }

        private void doZoomWorkspace( ZOOM_DIRECTION zoomDirection )
        {
            zoomWorkspace( zoomDirection );
        }

        private RelayCommand fitWorkspaceCommand = null;

        public ICommand FitWorkspaceCommand
        {
            get
            {
                if( fitWorkspaceCommand == null )
                {
                    // Runs FitWorkspace, which also invokes ResetWorkspaceHandler.
                    fitWorkspaceCommand = new RelayCommand( doFitWorkspaceCommand );
                }

                return fitWorkspaceCommand;
            }
        }

        private void doFitWorkspaceCommand()
        {
            FitWorkspace();
        }

        private RelayCommand resetWorkspaceCommand = null;

        public ICommand ResetWorkspaceCommand
        {
            get
            {
                if( resetWorkspaceCommand == null )
                {
                    // Sets the zoom back to 1.0 and then calls ResetWorkspaceHandler if one has
                    // been assigned, unlike the reset inside the constructor.
                    resetWorkspaceCommand = new RelayCommand( doResetWorkspaceCommand );
                }

                return resetWorkspaceCommand;
            }
        }

        private void doResetWorkspaceCommand()
        {
            resetWorkspace();
        }

        /// <summary>
        /// Called repeatedly while a drag moves over the workspace. It updates the preview and
        /// tells the drag source whether a drop here is allowed.
        /// </summary>
        public virtual void DragOver( DropTargetInfo dropInfo )
        {
            // Without source info there is nothing to classify: the operation is left unchanged
            // and the preview stays as it was.
            if( dropInfo.DragSourceInfo == null ) { return; }

            // The drag source's name decides the category, and only the three named palettes are
            // accepted; any other source leaves DEFAULT and disables dropping below. Drop repeats
            // this same mapping, so a name change must be made in both places.
            CONTROL_PAGE_TOP_LEVEL_CATEGORY itemTooLevelCategory = CONTROL_PAGE_TOP_LEVEL_CATEGORY.DEFAULT;
            if( string.Compare( dropInfo.DragSourceInfo.Name, "ControlPageDesigner_PAGELINK_Palette" ) == 0 )
            { itemTooLevelCategory = CONTROL_PAGE_TOP_LEVEL_CATEGORY.PAGES; }
            else if( string.Compare( dropInfo.DragSourceInfo.Name, "ControlPageDesigner_CONTROLS_Palette" ) == 0 )
            { itemTooLevelCategory = CONTROL_PAGE_TOP_LEVEL_CATEGORY.CONTROLS; }
            else if( string.Compare( dropInfo.DragSourceInfo.Name, "ControlPageDesigner_ELEMENTS_Palette" ) == 0 )
            { itemTooLevelCategory = CONTROL_PAGE_TOP_LEVEL_CATEGORY.ELEMENTS; }

            if( itemTooLevelCategory != CONTROL_PAGE_TOP_LEVEL_CATEGORY.DEFAULT )
            {
                // Data here comes from DragSourceInfo, while Drop reads dropInfo.Data.
                ControlPagePaletteItem_VM itemVM = dropInfo.DragSourceInfo.Data as ControlPagePaletteItem_VM;
                if( itemVM != null )
                {
                    // Picks the preview for the dragged item type. If the data is not a palette
                    // item, the previously chosen preview is kept and used for the size check.
                    CurrentDropTargetVM = _dropTargetCollection[itemVM.ItemType];

                    // Image previews take the image's own size, which Drop later reads back as the
                    // new image's width and height.
                    if( itemVM.ItemType == CONTROL_PAGE_ITEM_TYPE.IMAGE_ELEMENT )
                    {
                        ImageElementPaletteItem_VM imageItemVM = itemVM as ImageElementPaletteItem_VM;
                        if( imageItemVM != null )
                        {
                            CurrentDropTargetVM.Height = imageItemVM.ImageHeight;
                            CurrentDropTargetVM.Width = imageItemVM.ImageWidth;
                        }
                    }
                }

                // The position is taken relative to the visual target and snapped to the grid
                // before any check. This way the preview and the item created by Drop share the
                // same snapped origin.
                Point dragPosition = dropInfo.DragEventArgs.GetPosition( dropInfo.VisualTarget );
                Point correctedDragPosition = new Point( ControlPagesUtil.RoundToClosestGridBoundry_Horz( dragPosition.X ),
                                                         ControlPagesUtil.RoundToClosestGridBoundry_Vert( dragPosition.Y ) );

                // Space left between the item's far edges and the canvas limits; a negative value
                // means the item would overflow.
                double remainderX = ControlPagesUtil.MAX_CONTROL_PAGE_CANVAS_X - ( correctedDragPosition.X + CurrentDropTargetVM.Width );
                double remainderY = ControlPagesUtil.MAX_CONTROL_PAGE_CANVAS_Y - ( correctedDragPosition.Y + CurrentDropTargetVM.Height );

                // Valid when the snapped origin is not negative and both remainders are not
                // negative, with 0.001 of tolerance for rounding: a remainder of -0.0005 still
                // passes, while -0.01 does not.
                bool isValidDropLocation = ( ( correctedDragPosition.X >= 0 ) && ( correctedDragPosition.Y >= 0 ) &&
                                             ( ( ( System.Math.Abs( remainderX ) < 0.001 ) || ( remainderX >= 0 ) ) &&
                                               ( ( System.Math.Abs( remainderY ) < 0.001 ) || ( remainderY >= 0 ) ) ) );
                if( isValidDropLocation )
                {
                    // Allows copy and move as a combined flag. Only a valid location repositions
                    // the preview, so an invalid one leaves the position from the last
                    // UpdatePosition call.
                    dropInfo.DragSourceInfo.Operation = ( DragDropOp.Copy | DragDropOp.Move );
                    CurrentDropTargetVM.UpdatePosition( correctedDragPosition.X, correctedDragPosition.Y );
                }
                else
                {
                    dropInfo.DragSourceInfo.Operation = DragDropOp.None;
                }
                // Stored on the preview so that Drop can refuse a drop the last drag-over
                // rejected.
                CurrentDropTargetVM.IsValidDropLocation = isValidDropLocation;
            }
            else
            {
                // Sources outside the three palettes are refused, and the preview's validity flag
                // is left untouched.
                dropInfo.DragSourceInfo.Operation = DragDropOp.None;
            }
        }

        /// <summary>
        /// Creates the model item for the dropped palette entry at the snapped drop point. It uses
        /// the size of the preview DragOver last chose and colors from the page theme.
        /// </summary>
        public virtual void Drop( DropTargetInfo dropInfo )
        {
            if( dropInfo.DragSourceInfo == null ) { return; }

            CONTROL_PAGE_TOP_LEVEL_CATEGORY itemTooLevelCategory = CONTROL_PAGE_TOP_LEVEL_CATEGORY.DEFAULT;
            if( string.Compare( dropInfo.DragSourceInfo.Name, "ControlPageDesigner_PAGELINK_Palette" ) == 0 )
            { itemTooLevelCategory = CONTROL_PAGE_TOP_LEVEL_CATEGORY.PAGES; }
            else if( string.Compare( dropInfo.DragSourceInfo.Name, "ControlPageDesigner_CONTROLS_Palette" ) == 0 )
            { itemTooLevelCategory = CONTROL_PAGE_TOP_LEVEL_CATEGORY.CONTROLS; }
            else if( string.Compare( dropInfo.DragSourceInfo.Name, "ControlPageDesigner_ELEMENTS_Palette" ) == 0 )
            { itemTooLevelCategory = CONTROL_PAGE_TOP_LEVEL_CATEGORY.ELEMENTS; }

            // Requires an accepted palette and a valid location as recorded by the last DragOver.
            // Otherwise nothing is created and the preview is not hidden here.
            if( ( itemTooLevelCategory != CONTROL_PAGE_TOP_LEVEL_CATEGORY.DEFAULT ) && ( CurrentDropTargetVM != null ) && CurrentDropTargetVM.IsValidDropLocation )
            {
                CurrentDropTargetVM.Hide();

                Point dragPosition = dropInfo.DragEventArgs.GetPosition( dropInfo.VisualTarget );
                Point correctedDragPosition = new Point( ControlPagesUtil.RoundToClosestGridBoundry_Horz( dragPosition.X ),
                                                         ControlPagesUtil.RoundToClosestGridBoundry_Vert( dragPosition.Y ) );

                // Sizes are truncated to whole units: a preview 47.9 high gives 47.
                int controlHeight = (int)CurrentDropTargetVM.Height;
                int controlWidth = (int)CurrentDropTargetVM.Width;

                // The default size setting is read once and passed, in model form, to every item
                // built below; the label layout helpers take the unconverted value.
                PAGE_ITEM_SIZE defaultSize = ControlPagesPropertyVM.DefaultSize;
                Elsalix.Rooster.Model.Size defaultModelSize = Model_ParamConverters.ControlPageElementSize_ToModelSize( defaultSize );

                switch( itemTooLevelCategory )
                {
                    case CONTROL_PAGE_TOP_LEVEL_CATEGORY.CONTROLS:
                    {
                        ControlPaletteItem_VM itemVM = dropInfo.Data as ControlPaletteItem_VM;
                        CONTROL_PAGE_ITEM_TYPE itemType = itemVM.ItemType;
                        if( itemVM != null )
                        {
                            // An item type not listed creates nothing, but the control state
                            // refresh below still runs.
                            switch( itemType )
                            {
                                case CONTROL_PAGE_ITEM_TYPE.COMMAND_CONTROL:
                                    {
                                        // Each theme color is looked up by id and converted to the
                                        // model's color string before being passed to a
                                        // constructor.
                                        string textColor = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.CONTROL_LABEL_TEXT ) );

                                        PageCommandControl pageCommandControl = new PageCommandControl( _configManager, _controlPage, itemVM.ControlItemVM.Control, correctedDragPosition, controlWidth, controlHeight, textColor, defaultModelSize );
                                    }
                                    break;
                                case CONTROL_PAGE_ITEM_TYPE.LEVEL_CONTROL:
                                    {
                                        // Level, selector and toggle controls carry a label. Its
                                        // size and position come from defaults for the item type
                                        // and default size, placed relative to the drop point and
                                        // the control width.
                                        int strHeight = (int)ControlPagesUtil.getDefaultLabelHeight( itemType, defaultSize );
                                        Point strPosition = ControlPagesUtil.getDefaultLabelPosition( itemType, defaultSize, correctedDragPosition.X, correctedDragPosition.Y, controlWidth );
                                        int strWidth = (int)ControlPagesUtil.getDefaultLabelWidth( itemType, defaultSize );

                                        string textColor = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.CONTROL_LABEL_TEXT ) );
                                        string panelBackColor = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.PANEL_BACK ) );
                                        string panelForeColor = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.CONTROL_TEXT ) );

                                        PageLevelControl pageLevelControl = new PageLevelControl( _configManager, _controlPage, itemVM.ControlItemVM.Control,
                                                                                                  correctedDragPosition, controlWidth, controlHeight,
                                                                                                  strWidth, strHeight, (int)strPosition.X, (int)strPosition.Y,
                                                                                                  textColor, panelBackColor, panelForeColor, defaultModelSize );
                                    }
                                    break;
                                case CONTROL_PAGE_ITEM_TYPE.SELECTOR_CONTROL:
                                    {
                                        Point strPosition = ControlPagesUtil.getDefaultLabelPosition( itemType, defaultSize, correctedDragPosition.X, correctedDragPosition.Y, controlWidth );
                                        int strWidth = (int)ControlPagesUtil.getDefaultLabelWidth( itemType, defaultSize );
                                        int strHeight = (int)ControlPagesUtil.getDefaultLabelHeight( itemType, defaultSize );

                                        string textColor = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.CONTROL_LABEL_TEXT ) );
                                        string panelBackColor = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.PANEL_BACK ) );
                                        string colorOn = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.CONTROL_LED_ON ) );
                                        string colorOff = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.CONTROL_LED_OFF ) );
                                        string panelForeColor = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.CONTROL_TEXT ) );

                                        // The selector constructor takes the control width but no
                                        // control height.
                                        PageSelectorControl pageSelectorControl = new PageSelectorControl( _configManager, _controlPage, itemVM.ControlItemVM.Control,
                                                                                                           correctedDragPosition, controlWidth,
                                                                                                           strWidth, strHeight, (int)strPosition.X, (int)strPosition.Y,
                                                                                                           textColor, panelBackColor, colorOn, colorOff, panelForeColor, defaultModelSize );
                                    }
                                    break;
                                case CONTROL_PAGE_ITEM_TYPE.TOGGLE_CONTROL:
                                    {
                                        Point strPosition = ControlPagesUtil.getDefaultLabelPosition( itemType, defaultSize, correctedDragPosition.X, correctedDragPosition.Y, controlWidth );
                                        int strWidth = (int)ControlPagesUtil.getDefaultLabelWidth( itemType, defaultSize );
                                        int strHeight = (int)ControlPagesUtil.getDefaultLabelHeight( itemType, defaultSize );

                                        string textColor = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.CONTROL_LABEL_TEXT ) );
                                        string colorOn = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.CONTROL_LED_ON ) );
                                        string panelForeColorOn = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.CONTROL_TEXT_ON ) );
                                        string colorOff = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.CONTROL_LED_OFF ) );
                                        string panelForeColorOff = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.CONTROL_TEXT_OFF ) );

                                        PageToggleControl pageToggleControl = new PageToggleControl( _configManager, _controlPage, itemVM.ControlItemVM.Control,
                                                                                                     correctedDragPosition, controlWidth, controlHeight,
                                                                                                     strWidth, strHeight, (int)strPosition.X, (int)strPosition.Y,
                                                                                                     textColor, colorOn, panelForeColorOn, colorOff, panelForeColorOff, defaultModelSize );
                                    }
                                    break;
                            }
                        }

                        // Refreshes the property view model's control state after any control
                        // drop.
                        ControlPagesPropertyVM.UpdateControlItemPageState();
                    }
                    break;
                    case CONTROL_PAGE_TOP_LEVEL_CATEGORY.PAGES:
                    {
                        PageLinkPaletteItem_VM pageLinkItemVM = dropInfo.Data as PageLinkPaletteItem_VM;
                        if( pageLinkItemVM != null )
                        {
                            string strColor = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.CONTROL_LABEL_TEXT ) );

                            // The page link carries the target page from the palette entry. This
                            // constructor takes height before width, unlike the control
                            // constructors.
                            PageLink pageLink = new PageLink( _configManager, _controlPage, pageLinkItemVM.ControlPage, correctedDragPosition, controlHeight, controlWidth, strColor, defaultModelSize );
                        }
                    }
                    break;
                    case CONTROL_PAGE_TOP_LEVEL_CATEGORY.ELEMENTS:
                    {
                        // The three element checks are separate ifs, each testing its own palette
                        // item type.
                        if( dropInfo.Data is ImageElementPaletteItem_VM )
                        {
                            ImageElementPaletteItem_VM imageItemVM = dropInfo.Data as ImageElementPaletteItem_VM;
                            // Only IMAGE items create an image. It gets its size from the preview,
                            // which DragOver set from the image dimensions.
                            if( imageItemVM.Type == ELEMENT_TYPE.IMAGE )
                            {
                                PageImage pageImage = new PageImage( _configManager, _controlPage, correctedDragPosition, controlHeight, controlWidth, imageItemVM.Image );
                            }
                        }

                        if( dropInfo.Data is LayoutElementPaletteItem_VM )
                        {
                            LayoutElementPaletteItem_VM layoutElementPaletteItem_VM = dropInfo.Data as LayoutElementPaletteItem_VM;
                            // Layout elements are split by ELEMENT_TYPE; a type not listed creates
                            // nothing but still triggers the element state refresh below.
                            if( layoutElementPaletteItem_VM.Type == ELEMENT_TYPE.LABEL )
                            {
                                string colorStrText = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.WORK_LABEL_TEXT ) );
                                string colorStrBack = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.WORK_LABEL_BACK ) );
                                string colorStrEdge = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.WORK_LABEL_BORDER_EDGE ) );

                                PageLabel pageLabel = new PageLabel( _configManager, _controlPage, correctedDragPosition, controlHeight, controlWidth, colorStrText, colorStrBack, colorStrEdge, defaultModelSize );
                            }
                            else if( layoutElementPaletteItem_VM.Type == ELEMENT_TYPE.HORIZONTAL_SEPARATOR )
                            {
                                string colorStr = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.SEPARATOR_BASE ) );

                                // Separators take a single length: the horizontal one its width
                                // and the vertical one its height.
                                PageHorizontalSeparator pageHorizontalSeparator = new PageHorizontalSeparator( _configManager, _controlPage, correctedDragPosition, controlWidth, colorStr, defaultModelSize );
                            }
                            else if( layoutElementPaletteItem_VM.Type == ELEMENT_TYPE.VERTICAL_SEPARATOR )
                            {
                                string colorStr = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.SEPARATOR_BASE ) );

                                PageVerticalSeparator pageVerticalSeparator = new PageVerticalSeparator( _configManager, _controlPage, correctedDragPosition, controlHeight, colorStr, defaultModelSize );
                            }
                            else if( layoutElementPaletteItem_VM.Type == ELEMENT_TYPE.NAVIGATION_PANEL )
                            {
                                string colorStrText = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.CONTROL_TEXT ) );
                                string colorStrBack = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.PANEL_BACK ) );
                                string colorStrEdge = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.PANEL_BORDER_BASE ) );
                                string colorSelectedDot = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.CONTROL_LED_ON ) );

                                PageNavPanel pageNavPanel = new PageNavPanel( _configManager, _controlPage, correctedDragPosition, controlHeight, controlWidth, colorStrText, colorStrBack, colorStrEdge, defaultModelSize, colorSelectedDot );
                            }

                            // Runs for layout elements only; image and user-access drops do not
                            // refresh element state here.
                            ControlPagesPropertyVM.UpdateElementItemPageState();
                        }

                        if( dropInfo.Data is UserAccessElementPaletteItem_VM )
                        {
                            UserAccessElementPaletteItem_VM userAccessElementPaletteItem_VM = dropInfo.Data as UserAccessElementPaletteItem_VM;
                            // Logout and login-page buttons take width before height and use the
                            // control label text color.
                            if( userAccessElementPaletteItem_VM.Type == ELEMENT_TYPE.LOGOUT_BUTTON )
                            {
                                string colorStr = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.CONTROL_LABEL_TEXT ) );

                                PageLogoutButton pageLogoutButton = new PageLogoutButton( _configManager, _controlPage, correctedDragPosition, controlWidth, controlHeight, colorStr, defaultModelSize );
                            }
                            else if( userAccessElementPaletteItem_VM.Type == ELEMENT_TYPE.LOGIN_PAGE_BUTTON )
                            {
                                string colorStr = Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( ControlPageVM.PageTheme, PAGE_ITEM_COLOR_ID.CONTROL_LABEL_TEXT ) );

                                PageLoginPageButton pageLoginPageButton = new PageLoginPageButton( _configManager, _controlPage, correctedDragPosition, controlWidth, controlHeight, colorStr, defaultModelSize );
                            }
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Hides the preview when the pointer leaves. The chosen preview is kept and reused by the
        /// next DragOver until a different item type is dragged.
        /// </summary>
        public virtual void DragLeave( DropTargetInfo dropInfo )
        {
            if( CurrentDropTargetVM != null )
            {
                CurrentDropTargetVM.Hide();
            }
        }

        /// <summary>
        /// Steps the zoom by 0.2 on a grid of multiples of 0.2, first snapping the current value
        /// down to a grid step within a 0.05 margin. Example: 0.83 counts up 0.2, 0.4, 0.6, 0.8 and
        /// stops because 0.83 − 0.8 = 0.03 is not above 0.15; zooming in then gives 1.0, and
        /// zooming out gives 0.6.
        /// </summary>
        private void zoomWorkspace( ZOOM_DIRECTION zoomDirection )
        {
            double scaleFactorModifier = 0.2;
            if( zoomDirection == ZOOM_DIRECTION.OUT ) { scaleFactorModifier *= -1; }

            // Rounding to two places keeps tiny float errors in the stored scale from shifting the
            // chosen step.
            double curScale = System.Math.Round( ScaleFactor, 2 );
            double curScaleMargin = 0.05;
            double baseScale = 0;
            // The loop runs at least once, so the base is never below 0.2. At 1.0 it stops on the
            // step equal to the current scale, and zooming in gives 1.2.
            do { baseScale += 0.2; } while( ( curScale - baseScale ) > ( 0.2 - curScaleMargin ) );
            baseScale += scaleFactorModifier;
            // Clamps to 0.2 to 2.0: at 0.2, zooming out computes 0.0, which is raised back to 0.2.
            if( baseScale > 2.0 ) { baseScale = 2.0; }
            else if( baseScale < 0.2 ) { baseScale = 0.2; }

            // Removes the error built up by repeatedly adding 0.2, so 0.6000000000000001 becomes
            // 0.6.
            baseScale = System.Math.Round( baseScale, 1 );

            ScaleFactor = baseScale;
        }

        private void updateNavigation()
        {
        }

        private void resetWorkspace()
        {
            // Goes through the ScaleFactor setter so that the notification and the grid update
            // both run.
            ScaleFactor = 1.0;

            if ( ResetWorkspaceHandler != null ) { ResetWorkspaceHandler(); }
        }
    }
}
