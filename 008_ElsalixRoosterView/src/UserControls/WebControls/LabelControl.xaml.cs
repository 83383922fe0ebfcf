/*
 * Code-behind for the label control, whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;


namespace Elsalix.Rooster.View.UserControls.WebControls
{
    /// <summary>
    /// INTERACTION LOGIC FOR LabelControl.xaml
    /// </summary>
    public partial class LabelControl : UserControl
    {
        #region CONSTRUCTORS
        public LabelControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
