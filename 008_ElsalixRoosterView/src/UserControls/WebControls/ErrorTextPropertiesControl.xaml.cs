using System.Windows.Controls;


namespace Elsalix.Rooster.View.UserControls.WebControls
{
    /// <summary>
    /// INTERACTION LOGIC FOR ErrorTextPropertiesControl.xaml
    /// MAIN USERCONTROL VIEW USED TO SET THE PROPERTIES OF AN ERROR TEXT ELEMENT
    /// </summary>
    public partial class ErrorTextPropertiesControl : UserControl
    {
        #region CONSTRUCTORS
        /// <summary>
        /// The constructor only loads the XAML; this properties view for error text holds no other
        /// logic.
        /// </summary>
        public ErrorTextPropertiesControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
