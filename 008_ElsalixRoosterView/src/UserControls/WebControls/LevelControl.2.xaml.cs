using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.WebControls
{
    // class for Level WYSIWYG control
    public partial class LevelControl : UserControl
    {
        /// <summary>
        /// Design-surface view of a level item; it has no code behind.
        /// </summary>
        public LevelControl()
        {
            InitializeComponent();
        }
    }
}
