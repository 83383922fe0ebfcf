/*
 * Holds one display color that either comes from the display's page theme or is a custom color,
 * and keeps the shown color equal to whichever is in use. The constructor reads the theme color
 * from the RAD26 panel and subscribes to its theme changes, which Cleanup undoes. Changes the user
 * makes to the theme flag or the custom color go to the owner's delegates. Changes that come from
 * the theme itself do not.
 */
using System.Windows.Media;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// One color of a device's display that either follows the display's theme or is a custom
    /// choice, keeping ControlPagesColor in step with whichever is active (as WebColor_VM does
    /// for a web page).
    /// </summary>
    public class DisplayControlColor_VM : ViewModelBase
    {
        public delegate void UseThemeChangedDelegate(bool useTheme);
        public delegate void CustomColorChangedDelegate(Color customColor);

        private readonly PAGE_ITEM_COLOR_ID _themeColorID;
        private readonly RAD26ControlProperty_VM _displayVM;
        private readonly UseThemeChangedDelegate _useThemeChanged;
        private readonly CustomColorChangedDelegate _customColorChanged;
        private bool _useTheme;
        private Color _color;
        private Color _customColor;
        private Color _themeColor;

        /// <summary>
        /// The delegates tell the owner of changes, so that it stores them.
        /// </summary>
        public DisplayControlColor_VM(bool useTheme, Color customColor, PAGE_ITEM_COLOR_ID themeColorID, RAD26ControlProperty_VM displayVM,
            UseThemeChangedDelegate useThemeChanged, CustomColorChangedDelegate customColorChanged)
        {
            _themeColorID = themeColorID;
            _displayVM = displayVM;
            _useThemeChanged = useThemeChanged;
            _customColorChanged = customColorChanged;
            _useTheme = useTheme;
            _customColor = customColor;
            _themeColor = ControlPagesUtil.GetThemeColor(displayVM.PageTheme, themeColorID);
            // The shown color starts as the theme color or the custom one, matching the flag.
            _color = useTheme ? _themeColor : customColor;
            displayVM.OnPageThemeChanged += onPageThemeChanged;
        }

        public bool ControlPagesUseTheme
        {
            get { return _useTheme; }
            set
            {
                if (value != _useTheme)
                {
                    // The flag is stored before the shown color is chosen from it. Turning the
                    // theme off therefore shows the stored custom color, and turning it on shows
                    // the latest theme color.
                    _useTheme = value;
                    RaisePropertyChanged("ControlPagesUseTheme");
                    if (_useThemeChanged != null)
                    {
                        _useThemeChanged(value);
                    }
                    ControlPagesColor = _useTheme ? _themeColor : _customColor;
                }
            }
        }

        /// <summary>
        /// The color shown.
        /// </summary>
        public Color ControlPagesColor
        {
            get { return _color; }
            private set
            {
                _color = value;
                RaisePropertyChanged("ControlPagesColor");
            }
        }

        /// <summary>
        /// The custom color; choosing one leaves the theme, except while the theme itself is
        /// being changed.
        /// </summary>
        public Color ControlPagesCustomColor
        {
            get { return _customColor; }
            set
            {
                if (value != _customColor)
                {
                    _customColor = value;
                    RaisePropertyChanged("ControlPagesCustomColor");
                    // While the panel changes its theme, the new custom color is stored and
                    // announced but goes no further. The owner is not told, the theme flag is not
                    // touched, and the shown color is left to the theme handler.
                    if (_displayVM.IsThemeChanging)
                    {
                        return;
                    }
                    if (_customColorChanged != null)
                    {
                        _customColorChanged(value);
                    }
                    // Example: with the theme in use, choosing red stores red and tells the owner
                    // red. It then turns the theme off, which tells the owner false and shows red.
                    // Without the theme, red is shown directly.
                    if (_useTheme)
                    {
                        ControlPagesUseTheme = false;
                    }
                    else
                    {
                        ControlPagesColor = value;
                    }
                }
            }
        }

        public override void Cleanup()
        {
            _displayVM.OnPageThemeChanged -= onPageThemeChanged;
            base.Cleanup();
        }

        private void onPageThemeChanged(PAGE_THEME pageTheme)
        {
            _themeColor = ControlPagesUtil.GetThemeColor(pageTheme, _themeColorID);
            if (_useTheme)
            {
                // While the theme is in use, the custom color follows the theme color. It is
                // written to the field rather than through the setter, so the owner's custom color
                // delegate is not called and the theme stays on.
                _customColor = _themeColor;
                RaisePropertyChanged("ControlPagesCustomColor");
                ControlPagesColor = _themeColor;
            }
        }
    }
}
