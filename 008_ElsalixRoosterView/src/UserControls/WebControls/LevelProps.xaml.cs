/*
 * Code-behind whose constructor only loads the level properties markup and adds no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.WebControls
{
    // class for Level Properties Window
    public partial class LevelPropertiesControl : UserControl
    {
        public LevelPropertiesControl()
        {
            InitializeComponent();
        }
    }
}
