/*
 * Keeps a web element's color either following the page theme or set to a custom value. It holds
 * three colors: the theme color looked up from the page theme and a color ID, the custom color,
 * and the effective WebColor picked by WebColorUseTheme; the effective and theme colors each
 * rebuild a frozen brush when they change. Changes to the theme flag and the custom color are
 * passed to the owner's delegates, which write them to its model. The page's theme-changed event
 * is subscribed in the constructor and removed by Cleanup.
 */
namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
public class WebColor_VM : GalaSoft.MvvmLight.ViewModelBase
{
    public delegate void UseThemeChangedDelegate(bool useTheme);
    public delegate void CustomColorChangedDelegate(System.Windows.Media.Color customColor);

    #region Constructor

    public WebColor_VM(bool useTheme, System.Windows.Media.Color customColor,
        Rooster.ViewModel.Enums.WEB_ELEMENT_COLOR_ID themeColorID, WebPage_VM webPageVM,
        UseThemeChangedDelegate useThemeChangedDelegate, CustomColorChangedDelegate customColorChangedDelegate)
    {
        _webPageVM = webPageVM;
        _webThemeColorId = themeColorID;
        _useThemeChangedDelegate = useThemeChangedDelegate;
        _customColorChangedDelegate = customColorChangedDelegate;

        // Colors are set up without calling the delegates, so construction does not write back to
        // the model.
        initWebColors(useTheme, customColor);

        _webPageVM.OnPageThemeChanged += OnPageThemeChangedHandler;
    }

    #endregion

    #region Properties

    private UseThemeChangedDelegate _useThemeChangedDelegate;

    public bool WebColorUseTheme
    {
        get { return _webColorUseTheme; }
        set
        {
            if (value != _webColorUseTheme)
            {
                _webColorUseTheme = value;
                RaisePropertyChanged("WebColorUseTheme");

                if (_useThemeChangedDelegate != null)
                    _useThemeChangedDelegate(value);

                // Turning the flag on shows the theme color, turning it off shows the custom
                // color.
                WebColor = (_webColorUseTheme) ? WebThemeColor : WebCustomColor;
            }
        }
    }
    public System.Windows.Media.Color WebColor
    {
        get { return _webColor; }
        set
        {
            if (value != _webColor)
            {
                _webColor = value;

                WebBrush = new System.Windows.Media.SolidColorBrush(_webColor);
                // Freezing makes the brush immutable, which WPF requires before a brush can be
                // used from threads other than the one that made it.
                WebBrush.Freeze();

                RaisePropertyChanged("WebColor");
            }
        }
    }

    public System.Windows.Media.Brush WebBrush
    {
        get { return _webBrush; }
        set
        {
            if (value != _webBrush)
            {
                _webBrush = value;
                RaisePropertyChanged("WebBrush");
            }
        }
    }

    private CustomColorChangedDelegate _customColorChangedDelegate;

    public System.Windows.Media.Color WebCustomColor
    {
        get { return _webCustomColor; }
        set
        {
            if (value != _webCustomColor)
            {
                _webCustomColor = value;
                RaisePropertyChanged("WebCustomColor");

                if (_customColorChangedDelegate != null)
                    _customColorChangedDelegate(value);

                // Example: using the theme with theme red, picking custom blue calls the delegate
                // with blue, then turns WebColorUseTheme off, whose setter calls its delegate with
                // false and shows blue. While a theme change is in progress this step is skipped
                // so the flag stays on.
                if (!_themeChanging)
                {
                    if (!WebColorUseTheme)
                    {
                        WebColor = value;
                    }
                    else
                    {
                        WebColorUseTheme = false;
                    }
                }
            }
        }
    }

    public System.Windows.Media.Color WebThemeColor
    {
        get { return _webThemeColor; }
        set
        {
            if (value != _webThemeColor)
            {
                _webThemeColor = value;

                WebThemeBrush = new System.Windows.Media.SolidColorBrush(_webThemeColor);
                WebThemeBrush.Freeze();

                RaisePropertyChanged("WebThemeColor");
            }
        }
    }

    public System.Windows.Media.Brush WebThemeBrush
    {
        get { return _webThemeBrush; }
        set
        {
            if (value != _webThemeBrush)
            {
                _webThemeBrush = value;
                RaisePropertyChanged("WebThemeBrush");
            }
        }
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// When following the theme, both the effective and the custom color become the new theme
    /// color, and the custom-color delegate is told of it when it differs; the flag keeps the
    /// custom setter from switching the theme off. Otherwise only the theme color and its brush
    /// change.
    /// </summary>
    public void OnPageThemeChangedHandler(Rooster.ViewModel.Enums.WEB_THEME pageTheme)
    {
        WebThemeColor = Rooster.ViewModel.Utility.WebControlsUtil.GetThemeColor(pageTheme, _webThemeColorId);

        _themeChanging = true;

        if (WebColorUseTheme)
        {
            WebColor = WebThemeColor;
            WebCustomColor = WebThemeColor;
        }

        _themeChanging = false;
    }

    #endregion

    #region Public Commands

    public override void Cleanup()
    {
        _webPageVM.OnPageThemeChanged -= OnPageThemeChangedHandler;

        base.Cleanup();
    }

    /// <summary>
    /// Order matters: with the theme on, custom blue and theme red, setting custom to red first
    /// turns the theme off and shows red, then the second line turns it back on; the delegates thus
    /// see red, false and true. With the theme off, the first line already shows red.
    /// </summary>
    public void ResetWebColor()
    {
        WebCustomColor = WebThemeColor;
        WebColorUseTheme = true;
    }

    #endregion

    #region Relay Commands

    private GalaSoft.MvvmLight.CommandWpf.RelayCommand resetWebColorCommand;
    public System.Windows.Input.ICommand ResetWebColorCommand
    {
        get
        {
            if (resetWebColorCommand == null)
                resetWebColorCommand = new GalaSoft.MvvmLight.CommandWpf.RelayCommand(doResetWebColorCommand, canResetWebColor);
            return resetWebColorCommand;
        }
    }
    private void doResetWebColorCommand()
    {
        ResetWebColor();
    }
    /// <summary>
    /// The command is always enabled.
    /// </summary>
    private bool canResetWebColor()
    {
        return true;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Writes the flag and custom color to their fields and raises their changes by hand so the
    /// delegates are not called; the theme and effective colors go through their setters so their
    /// brushes are built.
    /// </summary>
    private void initWebColors(bool webColorUseTheme, System.Windows.Media.Color webCustomColor)
    {
        _webColorUseTheme = webColorUseTheme;
        RaisePropertyChanged("WebColorUseTheme");

        WebThemeColor = Rooster.ViewModel.Utility.WebControlsUtil.GetThemeColor(_webPageVM.PageTheme, _webThemeColorId);

        _webCustomColor = webCustomColor;
        RaisePropertyChanged("WebCustomColor");

        WebColor = (_webColorUseTheme) ? WebThemeColor : _webCustomColor;
    }

    #endregion

    #region Private Data

    private bool _webColorUseTheme = false;
    private System.Windows.Media.Color _webColor;
    private System.Windows.Media.Brush _webBrush;
    private System.Windows.Media.Color _webCustomColor;
    private System.Windows.Media.Color _webThemeColor;
    private System.Windows.Media.Brush _webThemeBrush;

    private Rooster.ViewModel.Enums.WEB_ELEMENT_COLOR_ID _webThemeColorId;
    private WebPage_VM _webPageVM;

    private bool _themeChanging = false;

    #endregion
}
}
