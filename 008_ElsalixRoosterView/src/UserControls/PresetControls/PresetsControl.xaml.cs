using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.PresetControls
{
    /// <summary>
    /// The presets window: the presets listed, added and deleted, and the selected one's panel.
    /// </summary>
    public partial class PresetsControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PresetsControl()
        {
            InitializeComponent();
        }
    }
}
