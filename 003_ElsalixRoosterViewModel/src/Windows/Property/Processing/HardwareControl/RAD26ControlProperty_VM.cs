/*
 * Backs the property panel for a RAD26 device's display: it mirrors the device model's header,
 * level, snapping, line-count, theme, font-size and color settings into bindable properties and
 * writes user edits back to the model. The constructor takes the display, logic-in, logic-in plug
 * and logic-out item collections from RADVM, then registers a PropertyObserver so that model
 * changes flow back in. Each two-way setter writes the model only when the model value differs,
 * which stops the two directions from echoing each other. Per-group selection indices drive the
 * commands that add, move and baseline-update control items, and the display list also feeds the
 * level-layout evaluation and the all-enabled aggregate. Cleanup undoes the event hooks and
 * observer handlers, and runs when the model reports its deletion; the class also acts as a drag
 * source that announces drag start and end over the UI messenger.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using System.Windows.Media;
using GalaSoft.MvvmLight.CommandWpf;

using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.BridaNix.DnD;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// View model for the RAD26 display-control property window, layered on
    /// BaseDRControlProperty_VM, which supplies RADVM, DeviceVM and the shared ControlItemVM editor
    /// target; it is also the drag source for copying the current group's controls.
    /// </summary>
    public class RAD26ControlProperty_VM : BaseDRControlProperty_VM, IDragSource, IDragDropBehavior
    {
        /// <summary>
        /// Signature of the theme-change notification; the handler receives the new theme after the
        /// model has already been given that theme's colors.
        /// </summary>
        public delegate void PageThemeChangeHandler(PAGE_THEME PageTheme);
        /// <summary>
        /// Raised from the PageTheme setter inside a busy cursor, so subscribers can restyle their
        /// views while the wait cursor shows.
        /// </summary>
        public event PageThemeChangeHandler OnPageThemeChanged;

        #region Model Observer

        // Model Observer
        private PropertyObserver<RAD26> _observerRAD26Device;

        #endregion                                                                                                                                                                          

        #region Property Members


        // Data Member: ColorIDs used to tell the model which parameter to change when the color IDs change.
        public PAGE_ITEM_COLOR_ID ColorID_LCD_Background;
        /// <summary>
        /// These IDs are looked up against the current theme in convertThemeColorIDToColorString;
        /// ColorID_LCD_Background has no initializer, so it keeps the enum's default value.
        /// </summary>
        public PAGE_ITEM_COLOR_ID ColorID_LCD_HeaderForeground = PAGE_ITEM_COLOR_ID.WORK_LABEL_TEXT;
        public PAGE_ITEM_COLOR_ID ColorID_LCD_HeaderBackground = PAGE_ITEM_COLOR_ID.WORK_LABEL_BACK;
        public PAGE_ITEM_COLOR_ID ColorID_LCD_ControlItemForeground = PAGE_ITEM_COLOR_ID.CONTROL_TEXT;
        public PAGE_ITEM_COLOR_ID ColorID_LCD_SelectorItemForeground = PAGE_ITEM_COLOR_ID.CONTROL_TEXT;

        /// <summary>
        /// The first enabled LEVEL item in the display list, or null; only evaluateLevelStates
        /// assigns it, and only when IsLevelAtTopVisible is set.
        /// </summary>
        private RAD26DisplayControlItem_VM _topLevelControlItemVM;
        /// <summary>
        /// AuxInControlItemVM and HeadphoneControlItemVM are read from positions 0 and 1 of the
        /// logic-in plug list, so that list is expected to hold at least two PinControlItem_VM
        /// entries.
        /// </summary>
        private PinControlItem_VM _auxInControlItemVM;
        private PinControlItem_VM _headphoneControlItemVM;

        private bool _isHeaderVisible;
        private bool _isLevelAtTopVisible;
        /// <summary>
        /// Derived flag: the user asked for a level at the top and an enabled level item exists to
        /// fill it; _isLevelAtTopVisible holds only the user's request.
        /// </summary>
        private bool _isLevelAtTopActuallyVisible;
        private bool _isShowingLevelsInList;
        /// <summary>
        /// Aggregate of the display items' enable switches; true only when the list is non-empty
        /// and no item is disabled.
        /// </summary>
        private bool _areAllControlsEnabled;

        /// <summary>
        /// The initial true is overwritten in the constructor from the model's SnapLevel.
        /// </summary>
        private bool _isLevelSnapping = true;

        private bool _isPresetDragInProgress = false;

        /// <summary>
        /// Starts true and is recomputed from the background color in the constructor, on theme
        /// changes and on custom background edits.
        /// </summary>
        private bool _isDisplayControlColorDark = true;

        /// <summary>
        /// Re-entrancy guard shared by AreAllControlsEnabled, ResetEnableOnAllControls and
        /// ReevaluateControlEnableAll; while set, the aggregate is neither pushed out to the items
        /// nor recomputed from them.
        /// </summary>
        private bool _controlEnableIgnore;

 
        /// <summary>
        /// Kept as strings because they are shown as text; they are filled from the model's integer
        /// counts with ToString.
        /// </summary>
        private string _lineCount = string.Empty;
        private string _maxLineCount = string.Empty;

        /// <summary>
        /// Chooses which list the add, move and drag operations act on; starts on the LCD display
        /// list.
        /// </summary>
        private DEVICE_CONTROL_GROUP _selectedControlGroup = DEVICE_CONTROL_GROUP.LCD_CONTROLS;

        /// <summary>
        /// An index of -1 means nothing is selected in that group; the Selected...Item getters
        /// return null for it.
        /// </summary>
        private int _selectedDisplayControlIndex = -1;
        private int _selectedLogicInIndex = -1;
        private int _selectedLogicOutIndex = -1;

        /// <summary>
        /// Written directly by updateFromModel_PageTheme during construction so that the initial
        /// load does not run the PageTheme setter's SetTheme call.
        /// </summary>
        private PAGE_THEME _pageTheme;
        private DISPLAY_FONT_SIZE _fontSize;


        /// <summary>
        /// Only read and written through AddToPresetCursorType; StartDrag sets its own cursor on
        /// the drag info and does not use this field.
        /// </summary>
        private ElsalixCursorType _addToPresetCursorType = ElsalixCursorType.Load;

        #endregion

        /// <summary>
        /// Wires the view model to the device: the collection lookups, item back-links and change
        /// subscriptions need RADVM, while every RAD26Device read below runs in both branches.
        /// </summary>
        public RAD26ControlProperty_VM( Device_VM deviceVM )
            : base( deviceVM )
        {
            // When RADVM is null the four collection properties stay null and no collection events
            // are hooked.
            if( RADVM != null )
            {
                // Each group's items come from a fixed slot of RADVM.ControlItemList given by its
                // index property; the slot must hold a DRControlGroup_VM, otherwise the as-cast
                // yields null and the member access throws.
                DisplayControlVMs = ( RADVM.ControlItemList[RADVM.ControlItemListIndex_DisplayControls] as DRControlGroup_VM ).ControlItemList;
                LogicInControlVMs = ( RADVM.ControlItemList[RADVM.ControlItemListIndex_LogicIn] as DRControlGroup_VM ).ControlItemList;
                LogicInPlugControlVMs = ( RADVM.ControlItemList[RADVM.ControlItemListIndex_LogicIn_Plug] as DRControlGroup_VM ).ControlItemList;
                LogicOutControlVMs = ( RADVM.ControlItemList[RADVM.ControlItemListIndex_LogicOut] as DRControlGroup_VM ).ControlItemList;

                // Gives each display item a back-reference to this window view model; the cast
                // requires every display item to be a RAD26DisplayControlItem_VM.
                foreach( ControlItem_VM ci in DisplayControlVMs )
                {
                    ( (RAD26DisplayControlItem_VM)ci ).RAD26ControlPropertyVM = this;
                }

                // The plug list is positional: slot 0 is the aux input and slot 1 the headphone
                // input; the same mapping is repeated in LogicInPlugControlVMs_CollectionChanged
                // when items are added.
                AuxInControlItemVM = (PinControlItem_VM)LogicInPlugControlVMs[0];
                HeadphoneControlItemVM = (PinControlItem_VM)LogicInPlugControlVMs[1];

                // Keeps the level layout and the all-enabled flag in step with insertions,
                // removals and moves in the display list.
                DisplayControlVMs.CollectionChanged += DisplayControlVMs_CollectionChanged;
                LogicInPlugControlVMs.CollectionChanged += LogicInPlugControlVMs_CollectionChanged;

                // Computes AreAllControlsEnabled and the level layout from the freshly attached
                // items before the window is shown.
                UpdateControlEnables();
            }

            // Seeds theme and font size through the helpers rather than the setters, so the model
            // does not get its theme reapplied while loading.
            updateFromModel_PageTheme( RAD26Device.Theme );
            updateFromModel_FontSize( RAD26Device.FontSize );

            // These setters compare against the model before writing; because the values come from
            // the model, the comparison matches and nothing is written back.
            IsHeaderVisible = RAD26Device.ShowHeader;
            IsLevelAtTopVisible = RAD26Device.ShowLevel;
            IsLevelSnapping = RAD26Device.SnapLevel;
            LineCount = RAD26Device.LineCount.ToString();
            MaxLineCount = RAD26Device.MaxLineCount.ToString();

            // Name_VM wraps the model's header object; it is cleaned up in Cleanup alongside the
            // color view models.
            HeaderNameVM = new Name_VM( RAD26Device.header, deviceVM );

            // BACKGROUND COLOR

            BackgroundColorVM = new DisplayControlColor_VM( RAD26Device.BackroundColorUseTheme,
                                                            Model_ParamConverters.ControlPageElementColor_FromModelColorString( RAD26Device.BackgroundColor ),
                                                            ColorID_LCD_Background,
                                                            this,
                                                            OnBackgroundUseThemeChanged, OnBackgroundCustomColorChanged );

            // Needs BackgroundColorVM to exist, which is why it follows the background
            // construction instead of the other two colors; ControlPagesColor is whatever the
            // color view model resolves from its use-theme flag and custom color.
            IsDisplayControlColorDark = determineIfDisplayControlColorIsDark( BackgroundColorVM.ControlPagesColor );

            // HEADER FOREGROUND COLOR
            HeaderForegroundColorVM = new DisplayControlColor_VM( RAD26Device.HeaderForeroundColorUseTheme,
                                                                  Model_ParamConverters.ControlPageElementColor_FromModelColorString( RAD26Device.HeaderFontColor ),
                                                                  ColorID_LCD_HeaderForeground,
                                                                  this,
                                                                  OnHeaderForegroundUseThemeChanged, OnHeaderForegroundCustomColorChanged );

            // HEADER BACKGROUND COLOR
            HeaderBackgroundColorVM = new DisplayControlColor_VM( RAD26Device.HeaderBackroundColorUseTheme,
                                                                  Model_ParamConverters.ControlPageElementColor_FromModelColorString( RAD26Device.HeaderBackgroundColor ),
                                                                  ColorID_LCD_HeaderBackground,
                                                                  this,
                                                                  OnHeaderBackgroundUseThemeChanged, OnHeaderBackgroundCustomColorChanged );

            // Model-to-view direction: each handler pushes a changed model value into the matching
            // property; Cleanup unregisters the same eight expressions.
            _observerRAD26Device = new PropertyObserver<RAD26>( this.RAD26Device ).
                RegisterHandler( n => n.ShowHeader, n =>
                 {
                     // Goes through the setter, which sees that the model already holds this value
                     // and so does not write it back, breaking the update loop.
                     this.IsHeaderVisible = n.ShowHeader;
                 } ).
                RegisterHandler( n => n.ShowLevel, n =>
                 {
                     // Through the setter this also reruns evaluateLevelStates, so the top-level
                     // slot is refilled or cleared as soon as the model's ShowLevel changes.
                     this.IsLevelAtTopVisible = n.ShowLevel;
                 } ).
                RegisterHandler( n => n.SnapLevel, n =>
                 {
                     this.IsLevelSnapping = n.SnapLevel;
                 } ).
                RegisterHandler( n => n.LineCount, n =>
                 {
                     // The integer is converted to text; LineCount only raises a change when the
                     // resulting string differs.
                     this.LineCount = n.LineCount.ToString();
                 } ).
                RegisterHandler( n => n.MaxLineCount, n =>
                  {
                      this.MaxLineCount = n.MaxLineCount.ToString();
                  } ).
                RegisterHandler( n => n.BackgroundColor, n =>
                 {
                     // Model color strings only update the custom color of the color view model;
                     // the use-theme flags have no handler here.
                     this.BackgroundColorVM.ControlPagesCustomColor = Model_ParamConverters.ControlPageElementColor_FromModelColorString( n.BackgroundColor );
                 } ).
                RegisterHandler( n => n.HeaderFontColor, n =>
                 {
                     this.HeaderForegroundColorVM.ControlPagesCustomColor = Model_ParamConverters.ControlPageElementColor_FromModelColorString( n.HeaderFontColor );
                 } ).
                RegisterHandler( n => n.HeaderBackgroundColor, n =>
                 {
                     this.HeaderBackgroundColorVM.ControlPagesCustomColor = Model_ParamConverters.ControlPageElementColor_FromModelColorString( n.HeaderBackgroundColor );
                 } );

            // Identifies the help page opened for this window; the value is passed on as is.
            HelpTopicID = 1427;

            // Hook up to death of the underlying object.
            RAD26Device.OnObjectDeleted += Device_OnObjectDeleted;
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////
        #region Clean up to this class.

        void Device_OnObjectDeleted( object sender )
        {
            // Deleting the model ends this view model's life, so the same teardown as an explicit
            // Cleanup call is run.
            Cleanup();
        }

        /// <summary>
        /// Tears down in reverse of the constructor: model event, collection events, child view
        /// models, then observer handlers, and finally the base class; the collection unhooks
        /// assume the collections were assigned.
        /// </summary>
        public override void Cleanup()
        {
            // Unhook from whichever object we are/were holding onto.
            RAD26Device.OnObjectDeleted -= Device_OnObjectDeleted;

            // Unhook LCD collection changed events.
            DisplayControlVMs.CollectionChanged -= DisplayControlVMs_CollectionChanged;
            LogicInPlugControlVMs.CollectionChanged -= LogicInPlugControlVMs_CollectionChanged;

            // Cleanup
            HeaderNameVM.Cleanup();
            BackgroundColorVM.Cleanup();
            HeaderForegroundColorVM.Cleanup();
            HeaderBackgroundColorVM.Cleanup();

            // The null check only guards the observer; the other unhooks above run without checks.
            if( _observerRAD26Device != null )
            {
                _observerRAD26Device.
                    UnregisterHandler( n => n.ShowHeader ).
                    UnregisterHandler( n => n.ShowLevel ).
                    UnregisterHandler( n => n.SnapLevel ).
                    UnregisterHandler( n => n.LineCount ).
                    UnregisterHandler( n => n.MaxLineCount ).
                    UnregisterHandler( n => n.BackgroundColor ).
                    UnregisterHandler( n => n.HeaderFontColor ).
                    UnregisterHandler( n => n.HeaderBackgroundColor );
            }

            // Called last so the base class still has its state while this class detaches.
            base.Cleanup();
        }

        #endregion
        ////////////////////////////////////////////////////////////////////////////////////////////////
        #region Helpers (subset-specific)

        public RAD26 RAD26Device { get { return DeviceVM.Device as RAD26; } }

        #endregion

        ////////////////////////////////////////////////////////////////////////////////////////////////
        #region Display Control Item VM

        public ObservableCollection<ControlItem_VM> DisplayControlVMs { get; private set; }
        /// <summary>
        /// These collections belong to RADVM's control groups; this class only reads and subscribes
        /// to them.
        /// </summary>
        public ObservableCollection<ControlItem_VM> LogicInControlVMs { get; private set; }
        public ObservableCollection<ControlItem_VM> LogicInPlugControlVMs { get; private set; }
        public ObservableCollection<ControlItem_VM> LogicOutControlVMs { get; private set; }

        #endregion

        ////////////////////////////////////////////////////////////////////////////////////////////////
        #region Top Row Items: Header Name

        public Name_VM HeaderNameVM { get; private set; }

        #endregion

        ////////////////////////////////////////////////////////////////////////////////////////////////
        #region Colors


        public DisplayControlColor_VM BackgroundColorVM { get; private set; }
        /// <summary>
        /// Each color view model reports edits through the use-theme and custom-color callbacks
        /// passed at construction, which write the model.
        /// </summary>
        public DisplayControlColor_VM HeaderForegroundColorVM { get; private set; }
        public DisplayControlColor_VM HeaderBackgroundColorVM { get; private set; }

        #endregion

        ////////////////////////////////////////////////////////////////////////////////////////////////
        #region Level Displays

        public RAD26DisplayControlItem_VM TopLevelControlItemVM
        {
            // Bound by the view to show one level item above the list; evaluateLevelStates may set
            // it to null.
            get { return _topLevelControlItemVM; }
            set
            {
                _topLevelControlItemVM = value;
                // Raises on every assignment, even when the same item is reassigned, because there
                // is no equality check.
                RaisePropertyChanged( "TopLevelControlItemVM" );
            }
        }

        #endregion

        ////////////////////////////////////////////////////////////////////////////////////////////////
        #region Logic In Plugs

        public PinControlItem_VM AuxInControlItemVM
        {
            // Reassigned whenever an item is added to the plug list, so the view rebinds to the
            // current slot-0 item.
            get { return _auxInControlItemVM; }
            set
            {
                _auxInControlItemVM = value;
                RaisePropertyChanged( "AuxInControlItemVM" );
            }
        }

        public PinControlItem_VM HeadphoneControlItemVM
        {
            // Slot 1 of the plug list, refreshed together with the aux input.
            get { return _headphoneControlItemVM; }
            set
            {
                _headphoneControlItemVM = value;
                RaisePropertyChanged( "HeadphoneControlItemVM" );
            }
        }

        #endregion

        ////////////////////////////////////////////////////////////////////////////////////////////////
        #region Properties

        public bool IsHeaderVisible
        {
            // View-to-model direction for the header: the value is written to ShowHeader only on a
            // real change that the model does not already hold.
            get { return _isHeaderVisible; }
            set
            {
                if( value != _isHeaderVisible )
                {
                    _isHeaderVisible = value;
                    RaisePropertyChanged( "IsHeaderVisible" );

                    if( _isHeaderVisible != RAD26Device.ShowHeader )
                    {
                        RAD26Device.ShowHeader = _isHeaderVisible;
                    }
                }
            }
        }

        public bool IsLevelAtTopVisible
        {
            // Changing this request reruns evaluateLevelStates before the model is written, so
            // TopLevelControlItemVM and the list flag are current when bindings refresh.
            get { return _isLevelAtTopVisible; }
            set
            {
                if( value != _isLevelAtTopVisible )
                {
                    _isLevelAtTopVisible = value;
                    RaisePropertyChanged( "IsLevelAtTopVisible" );

                    evaluateLevelStates();

                    if( _isLevelAtTopVisible != RAD26Device.ShowLevel )
                    {
                        RAD26Device.ShowLevel = _isLevelAtTopVisible;
                    }
                }
            }
        }

        public bool IsLevelAtTopActuallyVisible
        {
            // Set only by evaluateLevelStates; raising only on change avoids redundant view
            // refreshes on each evaluation.
            get { return _isLevelAtTopActuallyVisible; }
            set
            {
                if( value != _isLevelAtTopActuallyVisible )
                {
                    _isLevelAtTopActuallyVisible = value;
                    RaisePropertyChanged( "IsLevelAtTopActuallyVisible" );
                }
            }
        }

        public bool IsShowingLevelsInList
        {
            // True when level items should still appear in the list, after one may have been
            // lifted to the top slot.
            get { return _isShowingLevelsInList; }
            set
            {
                if( value != _isShowingLevelsInList )
                {
                    _isShowingLevelsInList = value;
                    RaisePropertyChanged( "IsShowingLevelsInList" );
                }
            }
        }

        public bool IsLevelSnapping
        {
            // Two-way with the model's SnapLevel, following the same compare-then-write pattern as
            // IsHeaderVisible.
            get { return _isLevelSnapping; }
            set
            {
                if( value != _isLevelSnapping )
                {
                    _isLevelSnapping = value;
                    RaisePropertyChanged( "IsLevelSnapping" );

                    if( _isLevelSnapping != RAD26Device.SnapLevel )
                    {
                        RAD26Device.SnapLevel = _isLevelSnapping;
                    }
                }
            }
        }

        public bool IsDisplayControlColorDark
        {
            // Result of determineIfDisplayControlColorIsDark for the current background, exposed
            // for the view to choose contrasting styling.
            get { return _isDisplayControlColorDark; }
            set
            {
                if( value != _isDisplayControlColorDark )
                {
                    _isDisplayControlColorDark = value;
                    RaisePropertyChanged( "IsDisplayControlColorDark" );
                }
            }
        }

        public string LineCount
        {
            // Display-only text; there is no path from this setter back to the model.
            get { return this._lineCount; }
            set
            {
                if( value != this._lineCount )
                {
                    this._lineCount = value;
                    base.RaisePropertyChanged( "LineCount" );                    
                }

            }
        }
        public string MaxLineCount
        {
            // Like LineCount, refreshed from the model's MaxLineCount by the constructor and
            // observer only.
            get { return this._maxLineCount; }
            set
            {
                if( value != this._maxLineCount )
                {
                    this._maxLineCount = value;
                    base.RaisePropertyChanged( "MaxLineCount" );
                }

            }
        }

        #endregion

        ////////////////////////////////////////////////////////////////////////////////////////////////
        #region Control Groups

        public DEVICE_CONTROL_GROUP SelectedControlGroup
        {
            // Changing the group does not reset the three selection indices; each group keeps its
            // own selection.
            get { return _selectedControlGroup; }
            set
            {
                if( value != _selectedControlGroup )
                {
                    _selectedControlGroup = value;
                    RaisePropertyChanged( "SelectedControlGroup" );
                }
            }
        }

        // Display Control

        public int SelectedDisplayControlIndex
        {
            // Setting an index also refreshes the derived SelectedDisplayControlItem binding and
            // points the base ControlItemVM editor at that row; an out-of-range index sets the
            // editor to null.
            get { return _selectedDisplayControlIndex; }
            set
            {
                if( value != _selectedDisplayControlIndex )
                {
                    _selectedDisplayControlIndex = value;
                    RaisePropertyChanged( "SelectedDisplayControlIndex" );
                    // SelectedDisplayControlItem has no backing field, so its change must be
                    // announced whenever the index changes.
                    RaisePropertyChanged( "SelectedDisplayControlItem" );
                    // The window's editors show the selected row.
                    ControlItemVM = SelectedDisplayControlItem;
                }
            }
        }

        /// <summary>
        /// Returns null for -1 or any index past the end, and also when the row is not a
        /// RAD26DisplayControlItem_VM.
        /// </summary>
        public RAD26DisplayControlItem_VM SelectedDisplayControlItem
        {
            get
            {
                if( _selectedDisplayControlIndex >= 0 && _selectedDisplayControlIndex < DisplayControlVMs.Count )
                {
                    return DisplayControlVMs[_selectedDisplayControlIndex] as RAD26DisplayControlItem_VM;
                }
                else
                {
                    return null;
                }
            }
        }

        // Logic In

        public int SelectedLogicInIndex
        {
            // Same pattern as the display index; since all three groups write the one
            // ControlItemVM, the editor shows whichever selection was set last.
            get { return _selectedLogicInIndex; }
            set
            {
                if( value != _selectedLogicInIndex )
                {
                    _selectedLogicInIndex = value;
                    RaisePropertyChanged( "SelectedLogicInIndex" );
                    RaisePropertyChanged( "SelectedLogicInItem" );
                    // The window's editors show the selected row.
                    ControlItemVM = SelectedLogicInItem;
                }
            }
        }

        public ControlItem_VM SelectedLogicInItem
        {
            get
            {
                // Bounds check against the live collection: an index left over after removals
                // yields null instead of throwing.
                if( _selectedLogicInIndex >= 0 && _selectedLogicInIndex < LogicInControlVMs.Count )
                {
                    return LogicInControlVMs[_selectedLogicInIndex];
                }
                else
                {
                    return null;
                }
            }
        }

        // Logic Out

        public int SelectedLogicOutIndex
        {
            // Logic-out selection; there is no add path for this group, but it can be moved and
            // dragged.
            get { return _selectedLogicOutIndex; }
            set
            {
                if( value != _selectedLogicOutIndex )
                {
                    _selectedLogicOutIndex = value;
                    RaisePropertyChanged( "SelectedLogicOutIndex" );
                    RaisePropertyChanged( "SelectedLogicOutItem" );
                    // The window's editors show the selected row.
                    ControlItemVM = SelectedLogicOutItem;
                }
            }
        }

        public ControlItem_VM SelectedLogicOutItem
        {
            get
            {
                // Out-of-range or -1 indices give null, which canMoveControlUp and
                // canMoveControlDown also rule out before a move runs.
                if( _selectedLogicOutIndex >= 0 && _selectedLogicOutIndex < LogicOutControlVMs.Count )
                {
                    return LogicOutControlVMs[_selectedLogicOutIndex];
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion

        ////////////////////////////////////////////////////////////////////////////////////////////////
        #region Control Overrides

        public bool AreAllControlsEnabled
        {
            // Two roles: a user change pushes the value to every display item, while
            // ReevaluateControlEnableAll sets it with _controlEnableIgnore raised so that its
            // derived value is not pushed back out.
            get { return _areAllControlsEnabled; }
            set
            {
                if( _areAllControlsEnabled != value )
                {
                    _areAllControlsEnabled = value;
                    RaisePropertyChanged( "AreAllControlsEnabled" );

                    // For example, with three display items of which one is disabled,
                    // ReevaluateControlEnableAll sets this to false under the guard, so the other
                    // two items stay enabled.
                    if( !_controlEnableIgnore )
                    {
                        ResetEnableOnAllControls();
                    }
                }
            }
        }

        public bool IsPresetDragInProgress
        {
            // Set true by StartDrag and false by EndDrag; it raises on every assignment.
            get { return _isPresetDragInProgress; }
            set
            {
                _isPresetDragInProgress = value;
                RaisePropertyChanged( "IsPresetDragInProgress" );
            }
        }

        public ElsalixCursorType AddToPresetCursorType
        {
            // Bindable cursor choice with no equality check; it starts as Load.
            get { return _addToPresetCursorType; }
            set
            {
                _addToPresetCursorType = value;
                RaisePropertyChanged( "AddToPresetCursorType" );
            }
        }

        #endregion

        ////////////////////////////////////////////////////////////////////////////////////////////////
        #region Page Theme & Font Size

        public bool IsThemeChanging
        {
            // True only for the duration of the PageTheme setter, letting code reached from
            // OnPageThemeChanged or the color view models tell a theme switch from a user edit.
            get; private set;
        }

        public PAGE_THEME PageTheme
        {
            get { return _pageTheme; }
            set
            {
                // Order matters: _pageTheme is assigned before SetTheme because
                // convertThemeColorIDToColorString reads _pageTheme, so the model receives the new
                // theme's colors, not the old ones.
                if( _pageTheme != value )
                {
                    IsThemeChanging = true;
                    _pageTheme = value;

                    RaisePropertyChanged( "PageTheme" );
                    RaisePropertyChanged( "SelectedPageTheme" );

                    // Sends the model the converted theme plus five color strings, one per color
                    // ID, each resolved for the new theme.
                    RAD26Device.SetTheme( Model_ParamConverters.ControlPageTheme_ToModelControlPageTheme( value ),
                                          convertThemeColorIDToColorString( ColorID_LCD_Background ),
                                          convertThemeColorIDToColorString( ColorID_LCD_HeaderForeground ),
                                          convertThemeColorIDToColorString( ColorID_LCD_HeaderBackground ),
                                          convertThemeColorIDToColorString( ColorID_LCD_ControlItemForeground ),
                                          convertThemeColorIDToColorString( ColorID_LCD_SelectorItemForeground ) );

                    // Subscribers may do heavy restyling, so they run under a busy cursor; with no
                    // subscribers nothing happens inside.
                    PresentationHelper.ShowBusyCursor( () =>
                    {
                        if( OnPageThemeChanged != null )
                        {
                            OnPageThemeChanged( _pageTheme );
                        }
                    } );

                    // Recomputed after the theme handlers, since the background color view model's
                    // resolved color can follow the theme.
                    IsDisplayControlColorDark = determineIfDisplayControlColorIsDark( BackgroundColorVM.ControlPagesColor );

                    IsThemeChanging = false;
                }
            }
        }

        public int SelectedPageTheme
        {
            // Integer view of the enum for index-based bindings such as a combo box; setting it
            // casts back and goes through the PageTheme setter.
            get { return (int)_pageTheme; }
            set { PageTheme = (PAGE_THEME)value; }
        }

        public DISPLAY_FONT_SIZE FontSize
        {
            get { return _fontSize; }
            set
            {
                // Font size has no observer handler, so this setter is the only path that writes
                // it to the model after construction.
                if( _fontSize != value )
                {
                    _fontSize = value;
                    RaisePropertyChanged( "FontSize" );
                    RaisePropertyChanged( "SelectedFontSize" );

                    RAD26Device.FontSize = Model_ParamConverters.DisplayFontSize_ToModelDisplayFontSize( value );
                }
            }
        }

        public int SelectedFontSize
        {
            // Integer facade over FontSize for index bindings; the cast is not range-checked.
            get { return (int)_fontSize; }
            set { FontSize = (DISPLAY_FONT_SIZE)value; }
        }

        public void OnBackgroundUseThemeChanged( bool useTheme )
        {
            // Callback handed to BackgroundColorVM; it stores the flag on the model and changes no
            // local state.
            RAD26Device.BackroundColorUseTheme = useTheme;
        }

        public void OnBackgroundCustomColorChanged( Color color )
        {
            // Darkness is computed from ControlPagesColor, the color view model's resolved color,
            // rather than from the color argument; the model then receives the argument as a
            // string.
            IsDisplayControlColorDark = determineIfDisplayControlColorIsDark( BackgroundColorVM.ControlPagesColor );
            RAD26Device.BackgroundColor = Model_ParamConverters.ControlPageElementColor_ToModelColorString( color );
        }

        public void OnHeaderForegroundUseThemeChanged( bool useTheme )
        {
            // Header text color use-theme flag, forwarded to the model.
            RAD26Device.HeaderForeroundColorUseTheme = useTheme;
        }

        public void OnHeaderForegroundCustomColorChanged( Color color )
        {
            // Converts the picked header text color to the model's string form.
            RAD26Device.HeaderFontColor = Model_ParamConverters.ControlPageElementColor_ToModelColorString( color );
        }

        public void OnHeaderBackgroundUseThemeChanged( bool useTheme )
        {
            RAD26Device.HeaderBackroundColorUseTheme = useTheme;
        }

        public void OnHeaderBackgroundCustomColorChanged( Color color )
        {
            // The model's HeaderBackgroundColor change comes back through the observer and sets
            // the same custom color on HeaderBackgroundColorVM.
            RAD26Device.HeaderBackgroundColor = Model_ParamConverters.ControlPageElementColor_ToModelColorString( color );
        }

        #endregion

        ////////////////////////////////////////////////////////////////////////////////////////////////
        #region Commands

        // Add Control

        private RelayCommand<CONTROL_TYPE> _addControlCommand;
        public ICommand AddControl
        {
            // Created once on first access and reused; the CONTROL_TYPE parameter comes from the
            // command binding.
            get { return _addControlCommand ?? ( _addControlCommand = new RelayCommand<CONTROL_TYPE>( doAddControl, canAddControl ) ); }
        }

        private void doAddControl( CONTROL_TYPE controlType )
        {
            // Only the LCD and logic-in groups can add; for any other group the method does
            // nothing, and canAddControl also reports false there.
            if( SelectedControlGroup == DEVICE_CONTROL_GROUP.LCD_CONTROLS )
            {
                ControlList controlList = ( RADVM.ControlItemList[RADVM.ControlItemListIndex_DisplayControls] as DRControlGroup_VM ).ControlList;
                // The control is added to the group's model ControlList, converting the view-model
                // type to the model's type ID first.
                controlList.AddControl( Model_IDConverters.GetControlTypeIdFromControlType( controlType ) );
                // Selects the new last row, for example a list of 4 becomes 5 and index 4 is
                // selected; this relies on the new control being appended and reflected at the
                // same position in DisplayControlVMs.
                SelectedDisplayControlIndex = controlList.Count - 1;
            }
            else if( SelectedControlGroup == DEVICE_CONTROL_GROUP.LOGIC_IN )
            {
                ControlList controlList = ( RADVM.ControlItemList[RADVM.ControlItemListIndex_LogicIn] as DRControlGroup_VM ).ControlList;
                controlList.AddControl( Model_IDConverters.GetControlTypeIdFromControlType( controlType ) );
                SelectedLogicInIndex = controlList.Count - 1;
            }
        }

        private bool canAddControl( CONTROL_TYPE controlType )
        {
            // Starts false, so a group other than LCD or logic-in, or any failure while reading,
            // leaves the command disabled.
            bool ok = false;

            if( SelectedControlGroup == DEVICE_CONTROL_GROUP.LCD_CONTROLS )
            {
                try
                {
                    // Any exception from the lookup or the as-cast is swallowed by the empty
                    // catch, which keeps the command disabled instead of failing the binding
                    // refresh.
                    ok = ( RADVM.ControlItemList[RADVM.ControlItemListIndex_DisplayControls] as DRControlGroup_VM ).ControlList.AddControlEnabled;
                }
                catch { }
            }
            else if( SelectedControlGroup == DEVICE_CONTROL_GROUP.LOGIC_IN )
            {
                try
                {
                    ok = ( RADVM.ControlItemList[RADVM.ControlItemListIndex_LogicIn] as DRControlGroup_VM ).ControlList.AddControlEnabled;
                }
                catch { }
            }

            return ok;
        }

        // Move Control Up

        private RelayCommand _moveControlUpCommand;
        public ICommand MoveControlUp
        {
            // Enabled state comes from canMoveControlUp, which is evaluated against the currently
            // selected group.
            get { return _moveControlUpCommand ?? ( _moveControlUpCommand = new RelayCommand( doMoveControlUp, canMoveControlUp ) ); }
        }

        private void doMoveControlUp()
        {
            try
            {
                switch( this.SelectedControlGroup )
                {
                    case DEVICE_CONTROL_GROUP.LCD_CONTROLS:
                        {
                            // The index is read before the move so that the selection can follow
                            // the item: moving the item at 3 leaves it at 2, and the index is then
                            // set to 2.
                            int dItem = SelectedDisplayControlIndex;
                            // The model control moves itself; the true argument is passed as is to
                            // MoveUp.
                            SelectedDisplayControlItem.Control.MoveUp( true );
                            SelectedDisplayControlIndex = dItem - 1;
                        }
                        break;

                    case DEVICE_CONTROL_GROUP.LOGIC_IN:
                        {
                            int dItem = SelectedLogicInIndex;
                            SelectedLogicInItem.Control.MoveUp( true );
                            SelectedLogicInIndex = dItem - 1;
                        }
                        break;

                    case DEVICE_CONTROL_GROUP.LOGIC_OUT:
                        {
                            int dItem = SelectedLogicOutIndex;
                            SelectedLogicOutItem.Control.MoveUp( true );
                            SelectedLogicOutIndex = dItem - 1;
                        }
                        break;
                }
            }
            catch( Exception ex )
            {
                // Any exception during the move, including a null selected item, is reported
                // through GH.Oops and the selection is left as it was at that point.
                Elsalix.ElsalixFrame.Utilities.GH.Oops( "ViewModel", "RAD26ControlProperty_VM", "doMoveControlUp", "", ex );
            }
        }

        private bool canMoveControlUp()
        {
            switch( this.SelectedControlGroup )
            {
                case DEVICE_CONTROL_GROUP.LCD_CONTROLS:
                    // Requires an index above zero, so the first row cannot move up and the new
                    // index is never below zero.
                    return ( SelectedDisplayControlIndex > 0 && SelectedDisplayControlIndex < DisplayControlVMs.Count );

                case DEVICE_CONTROL_GROUP.LOGIC_IN:
                    return ( SelectedLogicInIndex > 0 && SelectedLogicInIndex < LogicInControlVMs.Count );

                case DEVICE_CONTROL_GROUP.LOGIC_OUT:
                    return ( SelectedLogicOutIndex > 0 && SelectedLogicOutIndex < LogicOutControlVMs.Count );

                default:
                    return false;
            }
        }

        // Move Control Down

        private RelayCommand _moveControlDownCommand;
        public ICommand MoveControlDown
        {
            get { return _moveControlDownCommand ?? ( _moveControlDownCommand = new RelayCommand( doMoveControlDown, canMoveControlDown ) ); }
        }

        private void doMoveControlDown()
        {
            try
            {
                switch( this.SelectedControlGroup )
                {
                    case DEVICE_CONTROL_GROUP.LCD_CONTROLS:
                        {
                            // Mirror of the up case: an item at 2 moves to 3 and the selection
                            // follows to 3.
                            int dItem = SelectedDisplayControlIndex;
                            SelectedDisplayControlItem.Control.MoveDown( true );
                            SelectedDisplayControlIndex = dItem + 1;
                        }
                        break;

                    case DEVICE_CONTROL_GROUP.LOGIC_IN:
                        {
                            int dItem = SelectedLogicInIndex;
                            SelectedLogicInItem.Control.MoveDown( true );
                            SelectedLogicInIndex = dItem + 1;
                        }
                        break;

                    case DEVICE_CONTROL_GROUP.LOGIC_OUT:
                        {
                            int dItem = SelectedLogicOutIndex;
                            SelectedLogicOutItem.Control.MoveDown( true );
                            SelectedLogicOutIndex = dItem + 1;
                        }
                        break;
                }
            }
            catch( Exception ex )
            {
                // Failures are reported with this method's name so the log shows which direction
                // failed.
                Elsalix.ElsalixFrame.Utilities.GH.Oops( "ViewModel", "RAD26ControlProperty_VM", "doMoveControlDown", "", ex );
            }
        }

        private bool canMoveControlDown()
        {
            switch( this.SelectedControlGroup )
            {
                case DEVICE_CONTROL_GROUP.LCD_CONTROLS:
                    // Count - 1 excludes the last row; with an empty list Count - 1 is -1 and
                    // nothing qualifies.
                    return ( SelectedDisplayControlIndex >= 0 && SelectedDisplayControlIndex < DisplayControlVMs.Count - 1 );

                case DEVICE_CONTROL_GROUP.LOGIC_IN:
                    return ( SelectedLogicInIndex >= 0 && SelectedLogicInIndex < LogicInControlVMs.Count - 1 );

                case DEVICE_CONTROL_GROUP.LOGIC_OUT:
                    return ( SelectedLogicOutIndex >= 0 && SelectedLogicOutIndex < LogicOutControlVMs.Count - 1 );

                default:
                    return false;
            }
        }

        // Update All Controls In Baseline

        private RelayCommand _updateAllControlsInBaseline;
        public ICommand UpdateAllControlsInBaseline
        {
            // Always enabled; the per-item commands it runs are executed without checking their
            // own CanExecute.
            get { return _updateAllControlsInBaseline ?? ( _updateAllControlsInBaseline = new RelayCommand( doUpdateAllControlsInBaseline, canUpdateAllControlsInBaseline ) ); }
        }

        private void doUpdateAllControlsInBaseline()
        {
            // Display and logic-out items are updated; the logic-in list is not touched here.
            foreach( ControlItem_VM ci in DisplayControlVMs )
            {
                // Each item's own UpdateControlInBaseline command does the work, with a null
                // parameter.
                ci.UpdateControlInBaseline.Execute( null );
            }

            foreach( ControlItem_VM ci in LogicOutControlVMs )
            {
                ci.UpdateControlInBaseline.Execute( null );
            }
        }

        private bool canUpdateAllControlsInBaseline()
        {
            return true;
        }
        #endregion

        ////////////////////////////////////////////////////////////////////////////////////////////////
        #region Overrides

        public void ResetEnableOnAllControls()
        {
            // Runs under a busy cursor because each item assignment can trigger view updates.
            PresentationHelper.ShowBusyCursor( () =>
            {
                // Raising the guard makes ReevaluateControlEnableAll return at once if an item's
                // change calls back into it, so the aggregate is not recomputed halfway through
                // the loop.
                _controlEnableIgnore = true;
                foreach( ControlItem_VM ci in DisplayControlVMs )
                {
                    // Every display item takes the aggregate value, for example unchecking the
                    // master switch disables all of them.
                    ci.ControlEnableVM.Value = AreAllControlsEnabled;
                }
                _controlEnableIgnore = false;
            } );
        }

        public void ReevaluateControlEnableAll()
        {
            // Skipped while a bulk reset is running; the aggregate is already known in that case.
            if( _controlEnableIgnore )
            {
                return;
            }

            bool allControlsEnabled = true;

            // Stops at the first disabled item; items or enable view models that are null are
            // treated as enabled.
            if( DisplayControlVMs.Count > 0 )
            {
                foreach( ControlItem_VM ci in DisplayControlVMs )
                {
                    if( ci != null && ci.ControlEnableVM != null && !ci.ControlEnableVM.Value )
                    {
                        allControlsEnabled = false;
                        break;
                    }
                }
            }
            else
            {
                // An empty list counts as not all enabled, so the master switch shows off when
                // there are no controls.
                allControlsEnabled = false;
            }

            // The guard stops the AreAllControlsEnabled setter from calling
            // ResetEnableOnAllControls with this derived value.
            _controlEnableIgnore = true;
            AreAllControlsEnabled = allControlsEnabled;
            _controlEnableIgnore = false;
        }

        public override void UpdateControlEnables()
        {
            // Recomputes the aggregate first, then the level layout, both from the display items'
            // enable switches.
            ReevaluateControlEnableAll();
            evaluateLevelStates();
        }

        #endregion

        ////////////////////////////////////////////////////////////////////////////////////////////////
        #region Handlers

        private void DisplayControlVMs_CollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
        {
            // Any change to the display list can add, remove or reorder level items or disabled
            // items, so both derived states are recomputed.
            evaluateLevelStates();
            ReevaluateControlEnableAll();
        }

        private void LogicInPlugControlVMs_CollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
        {
            // Only additions refresh the two plug references; removals, moves and resets leave the
            // old references in place.
            if( e.Action == NotifyCollectionChangedAction.Add )
            {
                AuxInControlItemVM = (PinControlItem_VM)LogicInPlugControlVMs[0];
                HeadphoneControlItemVM = (PinControlItem_VM)LogicInPlugControlVMs[1];
            }
        }

        #endregion

        ////////////////////////////////////////////////////////////////////////////////////////////////
        #region Private Helpers

        private void updateFromModel_PageTheme( Theme mTheme )
        {
            // Sets the field and raises both property names directly, bypassing the PageTheme
            // setter and its SetTheme call on the model.
            _pageTheme = Model_ParamConverters.ControlPageTheme_FromModelControlPageTheme( mTheme );
            RaisePropertyChanged( "PageTheme" );
            RaisePropertyChanged( "SelectedPageTheme" );
        }

        private void updateFromModel_FontSize( RAD26.fontSize mFontSize )
        {
            // Same bypass for font size, so loading does not write the value back to the model.
            _fontSize = Model_ParamConverters.DisplayFontSize_FromModelDisplayFontSize( mFontSize );
            RaisePropertyChanged( "FontSize" );
            RaisePropertyChanged( "SelectedFontSize" );
        }

        private void evaluateLevelStates()
        {
            // Counts enabled LEVEL items and, when a top level is requested, picks the first one
            // in list order; TopLevelControlItemVM is cleared first so a removed or disabled item
            // does not linger.
            int levelCount = 0;
            TopLevelControlItemVM = null;

            // The explicit loop type casts each item, so every display item must be a
            // RAD26DisplayControlItem_VM.
            foreach( RAD26DisplayControlItem_VM ci in DisplayControlVMs )
            {
                if( ci.Type == CONTROL_TYPE.LEVEL && ci.ControlEnableVM.Value )
                {
                    levelCount++;

                    if( IsLevelAtTopVisible && TopLevelControlItemVM == null )
                    {
                        TopLevelControlItemVM = ci;
                    }
                }
            }

            // Example: ShowLevel on with three enabled level items gives a top item and a list
            // flag of true, since 3 > 1; with only one level item it goes to the top and the list
            // flag becomes false.
            IsLevelAtTopActuallyVisible = IsLevelAtTopVisible && TopLevelControlItemVM != null;

            if( IsLevelAtTopActuallyVisible )
            {
                IsShowingLevelsInList = ( levelCount > 1 );
            }
            else
            {
                // With no top slot, any enabled level item keeps the list flag true: ShowLevel off
                // and one level item gives true, no level items gives false.
                IsShowingLevelsInList = ( levelCount > 0 );
            }
        }

        private bool determineIfDisplayControlColorIsDark( Color backColor )
        {
            // Keeps only the top bits of each channel as the inline comments say, so the sum
            // ranges from 0 to 748.
            UInt16 R = (UInt16)( backColor.R & 0xF8 ); // Highest 5 bits
            UInt16 G = (UInt16)( backColor.G & 0xFC ); // Highest 6 bits
            UInt16 B = (UInt16)( backColor.B & 0xF8 ); // Highest 5 bits

            // Example: white gives 248 + 252 + 248 = 748, above 384, so true; black gives 0, so
            // false; a mid gray of 128 per channel gives 384, not above, so false.
            if( ( R + G + B ) > 384 )
            {
                return true;
            }
            return false;
        }

        private String convertThemeColorIDToColorString( PAGE_ITEM_COLOR_ID colorID )
        {
            // Reads the current _pageTheme, so the result depends on when it is called; the
            // PageTheme setter assigns the field first for that reason.
            return Model_ParamConverters.ControlPageElementColor_ToModelColorString( ControlPagesUtil.GetThemeColor( _pageTheme, colorID ) );
        }

        #endregion

        ///////////////////////////////////////////////////////////////////
        #region Drag Source

        public void StartDrag( DragSourceInfo dragSourceInfo )
        {
            // Drags are copies with the Load cursor and the name "Control"; the data is a fresh
            // ControlList, so the source lists are not changed by the drag.
            dragSourceInfo.Operation = DragDropOp.Copy;
            dragSourceInfo.CursorType = ElsalixCursorType.Load;
            dragSourceInfo.Name = "Control";

            // set the drag source information
            ControlList controlList = new ControlList( );
            // Only the LCD and logic-out groups contribute controls; with the logic-in group
            // selected an empty list is sent.
            if( SelectedControlGroup == DEVICE_CONTROL_GROUP.LCD_CONTROLS )
            {
                foreach( ControlItem_VM ci in DisplayControlVMs )
                {
                    // The model controls themselves are added, not copies, so receivers see the
                    // same objects the items hold.
                    controlList.Add( ci.Control );
                }
            }
            else if( SelectedControlGroup == DEVICE_CONTROL_GROUP.LOGIC_OUT )
            {
                foreach( ControlItem_VM ci in LogicOutControlVMs )
                {
                    controlList.Add( ci.Control );
                }
            }
            dragSourceInfo.Data = controlList;

            // Marks this view as the drag origin for highlighting; EndDrag returns it to NORMAL.
            DnDHighlightState = UI_DND_HIGHLIGHT_STATE.DRAG_SOURCE;

            IsPresetDragInProgress = true;

            // Other view models listening on this channel get the dragged list as the parameter.
            MessagingPayload payload = new MessagingPayload( );
            payload.Parameter = controlList;
            VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>( payload, "Drag Drop State Change" );
        }

        /// <summary>
        /// Sending a null parameter on the same message channel signals that the drag has ended.
        /// The highlight set in StartDrag is returned here to its initial state.
        /// </summary>
        public void EndDrag( DragSourceInfo dragSourceInfo )
        {
            DnDHighlightState = UI_DND_HIGHLIGHT_STATE.NORMAL;
            IsPresetDragInProgress = false;
            MessagingPayload payload = new MessagingPayload( );
            payload.Parameter = null;
            VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>( payload, "Drag Drop State Change" );
        }
        #endregion

        /// <summary>
        /// Highlight state of this view during drag and drop; StartDrag and EndDrag are the only
        /// writers here.
        /// </summary>
        private UI_DND_HIGHLIGHT_STATE _dndHighlightState;
        public UI_DND_HIGHLIGHT_STATE DnDHighlightState
        {
            get { return _dndHighlightState; }
            set
            {
                // Raises only on an actual change, so repeated EndDrag calls do not cause extra
                // view refreshes.
                if( value != _dndHighlightState )
                {
                    _dndHighlightState = value;
                    this.RaisePropertyChanged( "DnDHighlightState" );
                }
            }
        }
    }
}
