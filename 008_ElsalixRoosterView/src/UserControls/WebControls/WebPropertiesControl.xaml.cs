namespace Elsalix.Rooster.View.UserControls.WebControls
{
    using System.Windows.Controls;


    /// <summary>
    /// Interaction logic for WebPropertiesControl.xaml
    /// </summary>
    public partial class WebPropertiesControl : UserControl
    {
        /// <summary>
        /// Hosts the web properties panel declared in its XAML.
        /// </summary>
        public WebPropertiesControl()
        {
            InitializeComponent();
        } // WebPropertiesControl Contructor

    } // WebPropertiesControl class

} // namespace
