using System.Collections.Specialized;
using System.Linq;

using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The RAD26's display settings: its theme and colors, its header and what the display
    /// shows, kept as peripheral parameters of the device (under keys of this slice's own), and
    /// how many lines its controls take of those the font size leaves.
    /// </summary>
    public partial class RAD26
    {
        internal const uint THEME_KEY = 335364;
        internal const uint SHOW_HEADER_KEY = 335365;
        internal const uint SHOW_LEVEL_KEY = 335366;
        internal const uint SNAP_LEVEL_KEY = 335367;
        internal const uint HEADER_KEY = 335368;
        internal const uint BACKGROUND_COLOR_KEY = 335369;
        internal const uint HEADER_FONT_COLOR_KEY = 335370;
        internal const uint HEADER_BACKGROUND_COLOR_KEY = 335371;
        internal const uint BACKGROUND_USE_THEME_KEY = 335372;
        internal const uint HEADER_FOREGROUND_USE_THEME_KEY = 335373;
        internal const uint HEADER_BACKGROUND_USE_THEME_KEY = 335374;
        internal const uint CONTROL_ITEM_COLOR_KEY = 335375;
        internal const uint SELECTOR_ITEM_COLOR_KEY = 335376;

        private DisplayHeader _header;
        private bool _watchingLines;

        public Theme Theme
        {
            get { return (Theme)parameter(THEME_KEY, "Theme").IntegerValue; }
            set { parameter(THEME_KEY, "Theme").setValue((int)value); }
        }

        /// <summary>
        /// Whether the display shows its header line (on until turned off).
        /// </summary>
        public bool ShowHeader
        {
            get { return flag(SHOW_HEADER_KEY, "ShowHeader", true); }
            set { parameter(SHOW_HEADER_KEY, "ShowHeader").setValue(value ? 1 : 0); }
        }

        /// <summary>
        /// Whether the display shows the first level at its top.
        /// </summary>
        public bool ShowLevel
        {
            get { return flag(SHOW_LEVEL_KEY, "ShowLevel", false); }
            set { parameter(SHOW_LEVEL_KEY, "ShowLevel").setValue(value ? 1 : 0); }
        }

        /// <summary>
        /// Whether levels move in steps on the display (on until turned off).
        /// </summary>
        public bool SnapLevel
        {
            get { return flag(SNAP_LEVEL_KEY, "SnapLevel", true); }
            set { parameter(SNAP_LEVEL_KEY, "SnapLevel").setValue(value ? 1 : 0); }
        }

        /// <summary>
        /// The text of the display's header line.
        /// </summary>
        public DisplayHeader header
        {
            get
            {
                if (_header == null)
                {
                    _header = new DisplayHeader(parameter(HEADER_KEY, "header"));
                }
                return _header;
            }
        }

        public string BackgroundColor
        {
            get { return parameter(BACKGROUND_COLOR_KEY, "BackgroundColor").Value; }
            set { parameter(BACKGROUND_COLOR_KEY, "BackgroundColor").setValue(value); }
        }

        public string HeaderFontColor
        {
            get { return parameter(HEADER_FONT_COLOR_KEY, "HeaderFontColor").Value; }
            set { parameter(HEADER_FONT_COLOR_KEY, "HeaderFontColor").setValue(value); }
        }

        public string HeaderBackgroundColor
        {
            get { return parameter(HEADER_BACKGROUND_COLOR_KEY, "HeaderBackgroundColor").Value; }
            set { parameter(HEADER_BACKGROUND_COLOR_KEY, "HeaderBackgroundColor").setValue(value); }
        }

        /// <summary>
        /// The colors of the display's controls and selections.
        /// </summary>
        public string ControlItemColor
        {
            get { return parameter(CONTROL_ITEM_COLOR_KEY, "ControlItemColor").Value; }
        }

        public string SelectorItemColor
        {
            get { return parameter(SELECTOR_ITEM_COLOR_KEY, "SelectorItemColor").Value; }
        }

        /// <summary>
        /// Whether each color follows the theme (it does until a color of its own is chosen).
        /// </summary>
        public bool BackroundColorUseTheme
        {
            get { return flag(BACKGROUND_USE_THEME_KEY, "BackroundColorUseTheme", true); }
            set { parameter(BACKGROUND_USE_THEME_KEY, "BackroundColorUseTheme").setValue(value ? 1 : 0); }
        }

        public bool HeaderForeroundColorUseTheme
        {
            get { return flag(HEADER_FOREGROUND_USE_THEME_KEY, "HeaderForeroundColorUseTheme", true); }
            set { parameter(HEADER_FOREGROUND_USE_THEME_KEY, "HeaderForeroundColorUseTheme").setValue(value ? 1 : 0); }
        }

        public bool HeaderBackroundColorUseTheme
        {
            get { return flag(HEADER_BACKGROUND_USE_THEME_KEY, "HeaderBackroundColorUseTheme", true); }
            set { parameter(HEADER_BACKGROUND_USE_THEME_KEY, "HeaderBackroundColorUseTheme").setValue(value ? 1 : 0); }
        }

        /// <summary>
        /// The lines the display's controls take: one each, and the header's.
        /// </summary>
        public int LineCount
        {
            get
            {
                watchLines();
                DeviceControlList display;
                int controls = DeviceControls.TryGetValue(DeviceControl.RAD26_DISPLAY, out display)
                    ? display.Sum(dc => dc.Controls.Values.Sum(list => list.Count)) : 0;
                return controls + (ShowHeader ? 1 : 0);
            }
        }

        /// <summary>
        /// The lines the display holds at its font size.
        /// </summary>
        public int MaxLineCount
        {
            get
            {
                switch (FontSize)
                {
                    case fontSize.Small: return 8;
                    case fontSize.Medium: return 6;
                    default: return 4;
                }
            }
        }

        /// <summary>
        /// Takes a theme: it and the colors of the theme for the parts whose color follows it.
        /// </summary>
        public void SetTheme(Theme theme, string backgroundColor, string headerFontColor, string headerBackgroundColor, string controlItemColor,
            string selectorItemColor)
        {
            Theme = theme;
            if (BackroundColorUseTheme)
            {
                BackgroundColor = backgroundColor;
            }
            if (HeaderForeroundColorUseTheme)
            {
                HeaderFontColor = headerFontColor;
            }
            if (HeaderBackroundColorUseTheme)
            {
                HeaderBackgroundColor = headerBackgroundColor;
            }
            parameter(CONTROL_ITEM_COLOR_KEY, "ControlItemColor").setValue(controlItemColor);
            parameter(SELECTOR_ITEM_COLOR_KEY, "SelectorItemColor").setValue(selectorItemColor);
        }

        private bool flag(uint key, string propertyName, bool unset)
        {
            PeripheralParameter pp = parameter(key, propertyName);
            return pp.Value == null ? unset : pp.IntegerValue != 0;
        }

        /// <summary>
        /// The line counts are told again as the display's controls, the header or the font size
        /// change.
        /// </summary>
        private void watchLines()
        {
            DeviceControlList display;
            if (_watchingLines || !DeviceControls.TryGetValue(DeviceControl.RAD26_DISPLAY, out display))
            {
                return;
            }
            _watchingLines = true;
            NotifyCollectionChangedEventHandler linesChanged = (sender, e) => RaisePropertyChanged("LineCount");
            foreach (DeviceControl dc in display)
            {
                foreach (ControlList list in dc.Controls.Values)
                {
                    list.CollectionChanged += linesChanged;
                }
            }
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "ShowHeader")
                {
                    RaisePropertyChanged("LineCount");
                }
                else if (e.PropertyName == "FontSize")
                {
                    RaisePropertyChanged("MaxLineCount");
                }
            };
        }
    }

    /// <summary>
    /// The header line of a device's display: its text, renamed as a name is.
    /// </summary>
    public class DisplayHeader : ObservableRenamable
    {
        private readonly PeripheralParameter _text;

        internal DisplayHeader(PeripheralParameter text) : base(true)
        {
            _text = text;
            text.PropertyChanged += (sender, e) => RaisePropertyChanged("Name");
        }

        public override string Name
        {
            get { return _text.Value ?? string.Empty; }
            set { _text.setValue(value); }
        }

        public override int MaxNameLength
        {
            get { return 24; }
        }

        public override int MinNameLength
        {
            get { return 0; }
        }
    }
}
