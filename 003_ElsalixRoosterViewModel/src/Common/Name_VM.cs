/*
 * Holds an editable display name for a renamable model object and checks whether a proposed name
 * fits on a device's small display. A name committed through Name is trimmed and written back to
 * the model, and a PropertyObserver copies renames made on the model back into both Name and
 * ProposedName. Each change to ProposedName first runs the model's own NameIsValid check and, only
 * if that passes, measures the text against the limits of the assigned RAD26 or DR device. Device
 * supplies the font family and size, DisplayItemType loads the matching fonts and turns width
 * checking on, and Cleanup detaches every observer.
 */
using System.Text;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using RAD26 = Elsalix.Rooster.Model.RAD26;

namespace Elsalix.Rooster.ViewModel.Common
{
    public class Name_VM : ViewModelBase
    {
        #region Event Handlers
        /// <summary>
        /// Watches the wrapped model's Name so that renames made elsewhere reach this view model;
        /// it stays null when the instance was built from a static name or from an object that is
        /// not an ObservableRenamable.
        /// </summary>
        private PropertyObserver<ObservableRenamable> _observer;

        #endregion

        #region Fields
        /// <summary>
        /// Null for a static name or a non-renamable object; IsRenamable, IsMatch, ProposedName
        /// validation and the revert command all work through this reference.
        /// </summary>
        private readonly ObservableRenamable _renamableObject;
        private string _name = string.Empty;
        private string _proposedName = string.Empty;
        private bool _isRenamable = true;
        
        /// <summary>
        /// These fonts are static, so each is created once, the first time any instance sets a
        /// DisplayItemType that needs it, and is then shared by all instances; while one is still
        /// null, the width check that would use it is skipped.
        /// </summary>
        private static DeviceFont _deviceFontTimesNewRoman15;
        private static DeviceFont _deviceFontTimesNewRomanBold15;
        private static DeviceFont _deviceFontTimesNewRomanBold19;

        private static DeviceFont _deviceFontArial15;
        private static DeviceFont _deviceFontArialBold15;
        private static DeviceFont _deviceFontArialBold16;

        private static DeviceFont _deviceFontArialNarrowBold16;
        private static DeviceFont _deviceFontArialNarrowBold18;
        private static DeviceFont _deviceFontArialNarrowBold20;

        /// <summary>
        /// Keep FontFamily or FontSize in step with the assigned device model while it changes.
        /// </summary>
        private PropertyObserver<DR> _observerDRDevice;
        private PropertyObserver<RAD26> _observerRAD26Device;

        private NAME_VALIDATION_STATUS _nameValidationStatus;
        private FONT_FAMILY _fontFamily;
        private DISPLAY_FONT_SIZE _fontSize;

        /// <summary>
        /// Copied from the model's MaxNameLength and stays 0 when there is no renamable object.
        /// </summary>
        private readonly int _maxLength;
        private bool _isValidatingLCDLength;
        /// <summary>
        /// Width last measured by validateLCDLength for a RAD26 name, in whatever units
        /// GetStringWidth returns; the DR checks never write it.
        /// </summary>
        private uint _calculatedLabelLength;
        private DISPLAY_ITEM_TYPE _displayItemType;

        private Device _device;
        #endregion

        #region Constructor
        /// <summary>
        /// A read-only name: with no model attached, IsRenamable is false, no observer is created
        /// and ProposedName edits are never validated.
        /// </summary>
        public Name_VM(string staticName)
        {
            _name = staticName;
            _proposedName = _name;
            _isRenamable = false;
        }

        /// <summary>
        /// Device is assigned last so its font settings apply, but DisplayItemType is not set yet,
        /// so IsValidatingLCDLength is still false and any validation triggered by the FontFamily
        /// or FontSize setters returns OK.
        /// </summary>
        public Name_VM(object namedObject, Device_VM deviceVM = null)
        {
            if (namedObject != null)
            {
                _renamableObject = namedObject as ObservableRenamable;
                if (_renamableObject != null)
                {
                    _name = _renamableObject.Name;
                    _proposedName = _name;

                    // A rename on the model calls nameChanged, which overwrites both Name and
                    // ProposedName and so discards any pending edit.
                    _observer = new PropertyObserver<ObservableRenamable>(_renamableObject).RegisterHandler(n => n.Name, n => nameChanged(n.Name));

                    _maxLength = _renamableObject.MaxNameLength;
                }
            }

            if (deviceVM != null)
            {
                Device = deviceVM.Device;
            }
        }
        #endregion

        #region Public Interfaces
        public string Name
        {
            get { return _name; }
            set
            {
                // Null or empty input becomes an empty string and other text is trimmed, so "
                // Hall A " is stored as "Hall A"; an assignment that trims to the current value
                // raises nothing.
                string t = string.Empty;
                if (!string.IsNullOrEmpty(value))
                {
                    t = value.Trim();
                }

                if (t != _name)
                {
                    _name = t;
                    RaisePropertyChanged("Name");
                    RaisePropertyChanged("LCDCharLimitedName");
                    // _name is updated before the model is written, so when the model's
                    // notification calls nameChanged with the same text, the Name assignment there
                    // changes nothing if the model keeps the text as given; that call does still
                    // set ProposedName to the committed name.
                    if (_renamableObject != null && _renamableObject.Name != t)
                    {
                        _renamableObject.Name = t;
                    }
                }
            }
        }

        public string ProposedName
        {
            get { return _proposedName; }
            set
            {
                // The proposed text is stored untrimmed and validated exactly as typed; with no
                // model object, NameValidationStatus keeps its previous value.
                if (value != _proposedName)
                {
                    _proposedName = value;

                    if (_renamableObject != null)
                    {
                        // The model's rules come first and only a name they accept is measured
                        // against the display, so a name with bad characters reports that fault
                        // even if it would also be too wide; a result matched by no case leaves
                        // the status as it was.
                        switch ( _renamableObject.NameIsValid(_proposedName) )
                        {
                            case ElsalixFrame.Enums.NameValidation.Ok:
                                NameValidationStatus = validateLCDLength(_proposedName);
                                break;

                            case ElsalixFrame.Enums.NameValidation.NotAllowedCharacters:
                                NameValidationStatus = NAME_VALIDATION_STATUS.NAME_CONTAINS_BAD_CHARACTERS;
                                break;

                            case ElsalixFrame.Enums.NameValidation.NameNotUnique:
                                NameValidationStatus = NAME_VALIDATION_STATUS.NAME_NOT_UNIQUE;
                                break;

                            case ElsalixFrame.Enums.NameValidation.LengthMaximumExceeded:
                                NameValidationStatus = NAME_VALIDATION_STATUS.NAME_TOO_LONG;
                                break;

                            case ElsalixFrame.Enums.NameValidation.LengthMinimumViolated:
                                NameValidationStatus = NAME_VALIDATION_STATUS.NAME_TOO_SHORT;
                                break;

                            case ElsalixFrame.Enums.NameValidation.NameNotAllowed:
                                NameValidationStatus = NAME_VALIDATION_STATUS.NAME_NOT_ALLOWED;
                                break;
                        }
                    }

                    RaisePropertyChanged("ProposedName");
                }
            }
        }

        /// <summary>
        /// Name cut to the device's character limit, computed on each read by lcdCharLimitedName.
        /// </summary>
        public string LCDCharLimitedName
        {
            get { return lcdCharLimitedName(_name); }
        }

        public NAME_VALIDATION_STATUS NameValidationStatus
        {
            get { return _nameValidationStatus; }
            // Raises a notification even when the value is unchanged, so every revalidation
            // refreshes the bindings.
            set
            {
                _nameValidationStatus = value;
                RaisePropertyChanged("NameValidationStatus");
            }
        }

        public bool IsRenamable
        {
            // Setting the flag to true is not enough; without a model object this always returns
            // false.
            get { return _renamableObject != null && _isRenamable; }
            set
            {
                _isRenamable = value;
                RaisePropertyChanged("IsRenamable");
            }
        }

        public FONT_FAMILY FontFamily
        {
            get => _fontFamily;
            set
            {
                if (value != _fontFamily)
                {
                    _fontFamily = value;
                    RaisePropertyChanged("FontFamily");
                    // Both this setter and FontSize recheck ProposedName, because the measured
                    // width depends on the font in use.
                    NameValidationStatus = validateLCDLength(_proposedName);
                }
            }
        }

        public DISPLAY_FONT_SIZE FontSize
        {
            get => _fontSize;
            set
            {
                if (value != _fontSize)
                {
                    _fontSize = value;
                    RaisePropertyChanged("FontSize");
                    NameValidationStatus = validateLCDLength(_proposedName);
                }
            }
        }

        public int MaxLength => _maxLength;

        public bool IsValidatingLCDLength
        {
            get => _isValidatingLCDLength;
            set
            {
                // Each assignment revalidates, even with the same value, but no change
                // notification is raised for this property itself.
                _isValidatingLCDLength = value;
                NameValidationStatus = validateLCDLength(_proposedName);
            }
        }

        public uint CalculatedLabelLength
        {
            get => _calculatedLabelLength;
            // Plain storage with no notification; validateLCDLength writes it as a side effect of
            // measuring.
            set => _calculatedLabelLength = value;
        }

        public DISPLAY_ITEM_TYPE DisplayItemType
        {
            get => _displayItemType;
            set
            {
                // Loads, when not already loaded, the static fonts each item type measures with,
                // before the validation below reads them: DR label and list types get Times and
                // Arial fonts, the three RAD26 types get the Arial Narrow set.
                _displayItemType = value;
                switch (_displayItemType)
                {
                    case DISPLAY_ITEM_TYPE.DR_DISPLAY_LABEL:
                        if (_deviceFontTimesNewRomanBold19 is null)
                        {
                            _deviceFontTimesNewRomanBold19 = new DeviceFont(DeviceFontType.TimesNewRomanBold19);
                        }
                        if (_deviceFontArialBold16 is null)
                        {
                            _deviceFontArialBold16 = new DeviceFont(DeviceFontType.ArialBold16);
                        }
                        break;

                    case DISPLAY_ITEM_TYPE.DR_LIST_ITEM:
                    case DISPLAY_ITEM_TYPE.PAGER1_LIST_ITEM:
                        if (_deviceFontTimesNewRoman15 is null)
                        {
                            _deviceFontTimesNewRoman15 = new DeviceFont(DeviceFontType.TimesNewRoman15);
                        }
                        if (_deviceFontTimesNewRomanBold15 is null)
                        {
                            _deviceFontTimesNewRomanBold15 = new DeviceFont(DeviceFontType.TimesNewRomanBold15);
                        }
                        if (_deviceFontArial15 is null)
                        {
                            _deviceFontArial15 = new DeviceFont(DeviceFontType.Arial15);
                        }
                        if (_deviceFontArialBold15 is null)
                        {
                            _deviceFontArialBold15 = new DeviceFont(DeviceFontType.ArialBold15);
                        }
                        break;

                    case DISPLAY_ITEM_TYPE.RAD26_HEADER:
                    case DISPLAY_ITEM_TYPE.RAD26_ITEM:
                    case DISPLAY_ITEM_TYPE.RAD26_LABEL_ITEM:
                        if (_deviceFontArialNarrowBold16 is null)
                        {
                            _deviceFontArialNarrowBold16 = new DeviceFont(DeviceFontType.ArialNarrow16);
                        }
                        if (_deviceFontArialNarrowBold18 is null)
                        {
                            _deviceFontArialNarrowBold18 = new DeviceFont(DeviceFontType.ArialNarrow18);
                        }
                        if (_deviceFontArialNarrowBold20 is null)
                        {
                            _deviceFontArialNarrowBold20 = new DeviceFont(DeviceFontType.ArialNarrow20);
                        }
                        break;
                }

                // Width checking turns on only for these six device display types; any other item
                // type turns it off, so validateLCDLength then returns OK.
                IsValidatingLCDLength = (DisplayItemType == DISPLAY_ITEM_TYPE.DR_DISPLAY_LABEL || DisplayItemType == DISPLAY_ITEM_TYPE.DR_LIST_ITEM || DisplayItemType == DISPLAY_ITEM_TYPE.PAGER1_LIST_ITEM || DisplayItemType == DISPLAY_ITEM_TYPE.RAD26_HEADER || DisplayItemType == DISPLAY_ITEM_TYPE.RAD26_ITEM || DisplayItemType == DISPLAY_ITEM_TYPE.RAD26_LABEL_ITEM);

                NameValidationStatus = validateLCDLength(_proposedName);
            }
        }

        public Device Device
        {
            get => _device;
            set
            {
                // The DR observer is detached before the new device is examined, so a replaced DR
                // no longer pushes its font family into this instance.
                _device = value;

                _observerDRDevice?.UnregisterHandler(n => n.FontFamily);

                // A RAD26 always uses the Arial family and follows the model's FontSize through
                // its own observer.
                if (_device is Model.RAD26)
                {
                    var rad26 = _device as Model.RAD26;
                    if (rad26 != null)
                    {
                        FontFamily = FONT_FAMILY.ARIAL;
                        FontSize = Model_ParamConverters.DisplayFontSize_FromModelDisplayFontSize(rad26.FontSize);

                        _observerRAD26Device =
                            new PropertyObserver<RAD26>(rad26).RegisterHandler(n => n.FontSize, n => { FontSize = Model_ParamConverters.DisplayFontSize_FromModelDisplayFontSize(n.FontSize); });
                    }
                }
                else if (_device is DR)
                {
                    var dr = _device as DR;
                    // A DR whose FontFamily equals DR.FT_NonDriver keeps the current FontFamily
                    // and gets no observer.
                    if (dr != null && dr.FontFamily != DR.FT_NonDriver)
                    {
                        FontFamily = Model_ParamConverters.ModelFontFamily_ToFontFamily(dr.FontFamily);
                        _observerDRDevice = new PropertyObserver<DR>(dr).RegisterHandler(n => n.FontFamily, n => { FontFamily = Model_ParamConverters.ModelFontFamily_ToFontFamily(n.FontFamily); });
                    }
                }
            }
        }
        #endregion

        #region Matching
        /// <summary>
        /// True only when the given object is the one wrapped here, compared with the != operator;
        /// an instance built from a static name holds null, so it matches a null argument.
        /// </summary>
        public bool IsMatch(ObservableRenamable renamableObject)
        {
            if (_renamableObject != renamableObject)
                return false;
            return true;
        }

        #endregion

        #region MVVM OVERRIDES
        public override void Cleanup()
        {
            // Unregistering all three observers stops the model objects from calling back into
            // this instance after it is discarded.
            _observer?.UnregisterHandler(n => n.Name);
            _observerDRDevice?.UnregisterHandler(n => n.FontFamily);
            _observerRAD26Device?.UnregisterHandler(n => n.FontSize);
            base.Cleanup();
        }
        #endregion

        #region COMMANDS

        private RelayCommand revertNameCommand;
        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public ICommand RevertNameCommand
        {
            get
            {
                if (revertNameCommand == null)
                    revertNameCommand = new RelayCommand(doRevertNameCommand);

                return revertNameCommand;
            }
        }
        
        private void doRevertNameCommand()
        {
            // Throws if no renamable object was given. Once Name is set back, ProposedName is reset
            // to it as well.
            Name = _renamableObject.Name;
            ProposedName = _name;
        }

        #endregion


        /// <summary>
        /// Called by the Name observer; Name trims the text, while ProposedName takes it as given
        /// and runs validation on it.
        /// </summary>
        private void nameChanged(string name)
        {
            Name = name;
            ProposedName = name;
        }

        /// <summary>
        /// Truncation counts UTF-16 characters: a 35-character name returns its first 30 on a RAD26
        /// and its first 24 on a DR, and any other device, or none, leaves it whole.
        /// </summary>
        private string lcdCharLimitedName(string name)
        {
            var renamableName = name;
            if (Device is RAD26)
            {
                if (name.Length > 30)
                {
                    renamableName = name.Substring(0, 30);
                }
            }
            else if (Device is DR)
            {
                if (name.Length > 24)
                {
                    renamableName = name.Substring(0, 24);
                }
            }

            return renamableName;
        }

        /// <summary>
        /// Returns OK unless checking is enabled and a device is assigned; a device that is neither
        /// RAD26 nor DR is never checked.
        /// </summary>
        private NAME_VALIDATION_STATUS validateLCDLength(string name)
        {
            var nameValidationStatus = NAME_VALIDATION_STATUS.OK;

            if (IsValidatingLCDLength && Device != null)
            {
                if (Device is RAD26)
                {
                    // The limit depends on item type and then gets a margin of 2, so RAD26_ITEM
                    // allows 198; an item type that is not a RAD26 type leaves 0, giving a limit
                    // of 2.
                    uint maxWidth = 0;
                    switch (DisplayItemType)
                    {
                        case DISPLAY_ITEM_TYPE.RAD26_HEADER:
                            maxWidth = 240;
                            break;

                        case DISPLAY_ITEM_TYPE.RAD26_ITEM:
                            maxWidth = 196;
                            break;

                        case DISPLAY_ITEM_TYPE.RAD26_LABEL_ITEM:
                            maxWidth = 226;
                            break;
                    }
                    maxWidth += 2;

                    DeviceFont displayFont = null;
                    // The RAD26 font is chosen by FontSize alone; an unmatched size or a font not
                    // yet loaded leaves displayFont null, and the name then counts as OK.
                    switch (FontSize)
                    {
                        case DISPLAY_FONT_SIZE.SMALL:
                            displayFont = _deviceFontArialNarrowBold16;
                            break;

                        case DISPLAY_FONT_SIZE.MEDIUM:
                            displayFont = _deviceFontArialNarrowBold18;
                            break;

                        case DISPLAY_FONT_SIZE.LARGE:
                            displayFont = _deviceFontArialNarrowBold20;
                            break;
                    }

                    if (displayFont != null)
                    {
                        // Only the first 30 characters are measured, converted to UTF-8 bytes, and
                        // the width is kept in CalculatedLabelLength.
                        var utf8Bytes = _utf8.GetBytes(lcdCharLimitedName(name));
  
                        CalculatedLabelLength = displayFont.GetStringWidth(utf8Bytes);
                        // Length over 30 characters is tested before width: a 31-character item or
                        // label item gives NAME_EXCEEDS_DEVICE_LENGTH_WILLSCROLL_FIRST30, while a
                        // header gives NAME_EXCEEDS_DEVICE_LENGTH.
                        if (name.Length > 30)
                        {
                            if (DisplayItemType == DISPLAY_ITEM_TYPE.RAD26_ITEM || DisplayItemType == DISPLAY_ITEM_TYPE.RAD26_LABEL_ITEM)
                            {
                                nameValidationStatus = NAME_VALIDATION_STATUS.NAME_EXCEEDS_DEVICE_LENGTH_WILLSCROLL_FIRST30;
                            }
                            else
                            {
                                nameValidationStatus = NAME_VALIDATION_STATUS.NAME_EXCEEDS_DEVICE_LENGTH;
                            }
                        }
                        else if (CalculatedLabelLength > maxWidth)
                        {
                            if (DisplayItemType == DISPLAY_ITEM_TYPE.RAD26_ITEM || DisplayItemType == DISPLAY_ITEM_TYPE.RAD26_LABEL_ITEM)
                            {
                                nameValidationStatus = NAME_VALIDATION_STATUS.NAME_EXCEEDS_DEVICE_LENGTH_WILLSCROLL_ALL;
                            }
                            else
                            {
                                nameValidationStatus = NAME_VALIDATION_STATUS.NAME_EXCEEDS_DEVICE_LENGTH;
                            }
                        }
                    }
                }
                else if (Device is DR)
                {
                    // The DR limit counts UTF-8 bytes, not characters: "é" takes two bytes, so a
                    // name of 13 of them is 26 bytes and fails the 24-byte limit.
                    var utf8Bytes = _utf8.GetBytes(name);
                    if (utf8Bytes.Length > 24)
                    {
                        nameValidationStatus = NAME_VALIDATION_STATUS.NAME_EXCEEDS_DEVICE_LENGTH;
                    }
                    else
                    {
                        // Within 24 bytes, the width limit depends on item type: 100 for the
                        // display label, 72 for a DR list item and 90 for a pager list item; any
                        // other item type passes.
                        switch (DisplayItemType)
                        {
                            case DISPLAY_ITEM_TYPE.DR_DISPLAY_LABEL:
                            {
                                DeviceFont displayFont = null;
                                switch (FontFamily)
                                {
                                    case FONT_FAMILY.TIMES:
                                        displayFont = _deviceFontTimesNewRomanBold19;
                                        break;

                                    case FONT_FAMILY.ARIAL:
                                        displayFont = _deviceFontArialBold16;
                                        break;
                                }

                                // A null font, which a FontFamily other than TIMES or ARIAL
                                // produces, skips the width check.
                                if (displayFont != null && displayFont.GetStringWidth(utf8Bytes) > 100)
                                {
                                    nameValidationStatus = NAME_VALIDATION_STATUS.NAME_EXCEEDS_DEVICE_LENGTH;
                                }
                                break;
                            }

                            case DISPLAY_ITEM_TYPE.DR_LIST_ITEM:
                            {
                                DeviceFont displayFont = null;
                                DeviceFont displayFontBold = null;
                                switch (FontFamily)
                                {
                                    case FONT_FAMILY.TIMES:
                                        displayFont = _deviceFontTimesNewRoman15;
                                        displayFontBold = _deviceFontTimesNewRomanBold15;
                                        break;

                                    case FONT_FAMILY.ARIAL:
                                        displayFont = _deviceFontArial15;
                                        displayFontBold = _deviceFontArialBold15;
                                        break;
                                }

                                // List rows are measured in both regular and bold weights, and a
                                // width over the limit in either one fails the name.
                                if ((displayFont != null && displayFont.GetStringWidth(utf8Bytes) > 72) || (displayFontBold != null && displayFontBold.GetStringWidth(utf8Bytes) > 72))
                                {
                                    nameValidationStatus = NAME_VALIDATION_STATUS.NAME_EXCEEDS_DEVICE_LENGTH;
                                }
                                break;
                            }

                            case DISPLAY_ITEM_TYPE.PAGER1_LIST_ITEM:
                            {
                                DeviceFont displayFont = null;
                                DeviceFont displayFontBold = null;
                                switch (FontFamily)
                                {
                                    case FONT_FAMILY.TIMES:
                                        displayFont = _deviceFontTimesNewRoman15;
                                        displayFontBold = _deviceFontTimesNewRomanBold15;
                                        break;

                                    case FONT_FAMILY.ARIAL:
                                        displayFont = _deviceFontArial15;
                                        displayFontBold = _deviceFontArialBold15;
                                        break;
                                }

                                // Same two-weight check as the DR list item, with the wider limit
                                // of 90.
                                if ((displayFont != null && displayFont.GetStringWidth(utf8Bytes) > 90) || (displayFontBold != null && displayFontBold.GetStringWidth(utf8Bytes) > 90))
                                {
                                    nameValidationStatus = NAME_VALIDATION_STATUS.NAME_EXCEEDS_DEVICE_LENGTH;
                                }
                                break;
                            }
                        }
                    }
                }
            }

            return nameValidationStatus;
        }

        /// <summary>
        /// One UTF-8 encoding shared by all instances for the byte conversions in
        /// validateLCDLength.
        /// </summary>
        static private readonly Encoding _utf8 = Encoding.UTF8;
    }
}
