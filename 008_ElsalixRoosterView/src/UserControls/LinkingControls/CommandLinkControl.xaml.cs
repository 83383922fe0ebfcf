/*
 * Code-behind for a user control showing command participants in a list view; selecting a
 * participant scrolls it into view, and resizing the list view refits its name column.
 */
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.LinkingControls
{
    /// <summary>
    /// User Control to set Command link properties
    /// </summary>
    public partial class CommandLinkControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CommandLinkControl()
        {
            InitializeComponent();
        }

        private void _listviewCommandParticipants_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                var participant = e.AddedItems[0] as Participant_VM;
                _listviewCommandParticipants.ScrollIntoView(participant);
            }
        }

        private void _listviewCommandParticipants_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // The width comes from ControlHelper.ResizeListView, given the list view, its name
            // column and the value 30; it is recomputed on every size change.
            _listviewColumnName.Width = BridaNix.Utilities.ControlHelper.ResizeListView(_listviewCommandParticipants, _listviewColumnName, 30);
        }
    }
}
