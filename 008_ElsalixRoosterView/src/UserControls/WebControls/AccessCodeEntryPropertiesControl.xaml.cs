/*
 * Code-behind for the access code entry properties control, which only loads its XAML layout.
 */
using System.Windows.Controls;



namespace Elsalix.Rooster.View.UserControls.WebControls
{
    /// <summary>
    /// INTERACTION LOGIC FOR AccessCodeEntryPropertiesControl.xaml
    /// </summary>
    public partial class AccessCodeEntryPropertiesControl : UserControl
    {
        #region CONSTRUCTORS
        public AccessCodeEntryPropertiesControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
