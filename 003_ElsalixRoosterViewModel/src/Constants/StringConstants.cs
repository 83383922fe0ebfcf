
/*
 * Collects fixed text used across the view models: storage folder names, default file names and
 * their extensions, channel and filter label patterns, the choices shown for control page size,
 * theme, text size and display option, and the names of the target files and the per-user
 * application data folder.
 */
namespace Elsalix.Rooster.ViewModel.Constants
{
    public static class StringConstants
    {
        public const string CONFIG_STORAGE_FOLDER = "Halogen Configs";

        public const string LABEL_STORAGE_FOLDER = "Halogen Labels";
        public const string LABEL_DEFAULT_NAME = "DeviceLabels";
        /// <summary>
        /// Extensions carry no leading dot, so a file name built from LABEL_DEFAULT_NAME and this
        /// value needs one added to become "DeviceLabels.pdf".
        /// </summary>
        public const string DEVICE_LABELS_EXT = "pdf";

        public const string HARDWARE_LIST_STORAGE_FOLDER = "Halogen HW List";
        public const string HARDWARE_LIST_DEFAULT_NAME = "HardwareList";
        public const string HARDWARE_LIST_EXT = "xls";

        public const string FIRFILTER_STORAGE_FOLDER = "Halogen FIR Taps";
        public const string FIRFILTER_DEFAULT_NAME = "FIRTaps";
        public const string FIRFILTER_EXT = "txt";

        public const string LOGFILEZIP_DEFAULT_NAME = "Halogen_LogFiles";
        public const string LOGFILEZIP_EXT = "zip";

        public const string NETWORKINFOZIP_DEFAULT_NAME = "NetworkTroubleshootingInfo";
        public const string NETWORKINFOZIP_EXT = "zip";

        /// <summary>
        /// Composite format string with two placeholders, so string.Format with "Mic" and "1" gives
        /// "Mic: 1".
        /// </summary>
        public const string CHANNEL_LABEL_FORMAT = "{0}: {1}";
        public const string CHANNEL_LABEL_MIC = "Mic";
        public const string CHANNEL_LABEL_LINE = "Line";
        public const string CHANNEL_LABEL_AUXLINE = "Aux Line";
        public const string CHANNEL_LABEL_MICLINE = "Mic/Line";
        public const string CHANNEL_LABEL_LINE_PLUS = "Line-Plus";
        public const string CHANNEL_LABEL_MICLINEPLUS = "Mic/Line+";
        public const string CHANNEL_LABEL_AES3 = "AES3";
        public const string CHANNEL_LABEL_AUX = "Aux";
        public const string CHANNEL_LABEL_USB = "USB";
        public const string CHANNEL_LABEL_AMP = "Amplifier";
        public const string CHANNEL_LABEL_HEAD = "Headphone";

        /// <summary>
        /// Both numbered filter names take one argument and give the same text, so string.Format
        /// with 3 yields "Filter 3" for either.
        /// </summary>
        public const string FILTER_PEQ_NAME = "Filter {0}";
        public const string FILTER_FEEDBACK_SUP_NAME = "Filter {0}";
        public const string FILTER_CUT_LOW_NAME = "Low-cut";
        public const string FILTER_CUT_HIGH_NAME = "High-cut";

        /// <summary>
        /// Page sizes and text sizes share display text such as "Small" and "Extra Large", so the
        /// text alone does not tell which list a value came from.
        /// </summary>
        public const string CONTROL_PAGES_SIZE_SMALL = "Small";
        public const string CONTROL_PAGES_SIZE_MEDIUM = "Medium";
        public const string CONTROL_PAGES_SIZE_LARGE = "Large";
        public const string CONTROL_PAGES_SIZE_EXTRALARGE = "Extra Large";

        public const string CONTROL_PAGES_PAGE_THEME_LIGHT = "Light";
        public const string CONTROL_PAGES_PAGE_THEME_DARK = "Dark";
        public const string CONTROL_PAGES_PAGE_THEME_BLUE = "Blue";
        public const string CONTROL_PAGES_PAGE_THEME_GREEN = "Green";
        public const string CONTROL_PAGES_PAGE_THEME_RED = "Red";
        /// <summary>
        /// The YELLOW theme is shown to the user as "Gold".
        /// </summary>
        public const string CONTROL_PAGES_PAGE_THEME_YELLOW = "Gold";

        public const string CONTROL_PAGES_TEXT_SIZE_EXTRA_SMALL = "Extra Small";
        public const string CONTROL_PAGES_TEXT_SIZE_SMALL = "Small";
        public const string CONTROL_PAGES_TEXT_SIZE_MEDIUM = "Medium";
        public const string CONTROL_PAGES_TEXT_SIZE_LARGE = "Large";
        public const string CONTROL_PAGES_TEXT_SIZE_EXTRA_LARGE = "Extra Large";
        public const string CONTROL_PAGES_TEXT_SIZE_HUGE = "Huge";
        public const string CONTROL_PAGES_TEXT_SIZE_EXTRA_HUGE = "Extra Huge";

        public const string CONTROL_PAGES_DISPLAY_OPTION_ALLCONTROLS = "All Controls";
        public const string CONTROL_PAGES_DISPLAY_OPTION_UNUSEDCONTROLS = "Unused on Page";
        public const string CONTROL_PAGES_DISPLAY_OPTION_CONTROLSINUSE = "In Use on Page";

        public const string QR_PDF_EXT = "pdf";
        public const string QR_IMAGE_EXT = "png";
        public const string QR_STORAGE_FOLDER = "Halogen QR Codes";

        public const string PREDEFINED_TARGETS_FILENAME = "targets_predefined.xml";

        public const string CUSTOM_TARGETS_FILENAME = "targets_custom.xml";

        /// <summary>
        /// Starts and ends with a backslash, so it can sit between a base folder path and a file
        /// name such as PREDEFINED_TARGETS_FILENAME without extra separators.
        /// </summary>
        public const string USER_APPDATA_DIRECTORY = "\\Elsalix Corporation\\Halogen\\";

        /// <summary>
        /// Base web address ending in a slash, so relative paths can be appended directly.
        /// </summary>
        public const string ELSALIX_HAL_WEB_URI = "http://manufacturer.example/hal/";
    }
}
