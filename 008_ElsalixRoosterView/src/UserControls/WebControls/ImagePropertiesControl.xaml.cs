using System.Windows.Controls;



namespace Elsalix.Rooster.View.UserControls.WebControls
{
    /// <summary>
    /// INTERACTION LOGIC FOR ImagePropertiesControl.xaml
    /// MAIN USERCONTROL VIEW OF A WEBIMAGEELEMENT USED TO SET THE PROPERTIES OF A WEBIMAGEELEMENT
    /// </summary>
    public partial class ImagePropertiesControl : UserControl
    {
        #region CONSTRUCTORS
        /// <summary>
        /// The constructor only loads the XAML; this properties view for an image element holds no
        /// other logic.
        /// </summary>
        public ImagePropertiesControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
