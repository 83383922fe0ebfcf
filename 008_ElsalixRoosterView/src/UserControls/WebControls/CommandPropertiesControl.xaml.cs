/*
 * Code-behind for the command properties control, whose constructor only loads the XAML layout.
 */
using System.Windows.Controls;



namespace Elsalix.Rooster.View.UserControls.WebControls
{
    /// <summary>
    /// INTERACTION LOGIC FOR CommandPropertiesControl.xaml
    /// </summary>
    public partial class CommandPropertiesControl : UserControl
    {
        #region CONSTRUCTORS
        public CommandPropertiesControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
