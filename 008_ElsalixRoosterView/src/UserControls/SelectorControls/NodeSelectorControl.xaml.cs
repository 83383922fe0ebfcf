using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.SelectorControls
{
    /// <summary>
    /// Root Controls of Devices, Participants Node Tabs
    /// </summary>
    public partial class NodeSelectorControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public NodeSelectorControl()
        {
            InitializeComponent();
            // Shares this control's name scope with _linkPanel, so that names declared in this
            // control can be resolved from inside the panel.
            NameScope.SetNameScope(_linkPanel, NameScope.GetNameScope(this));
        }
    }
}
