/*
 * Code-behind for a user control listing level participants; it scrolls each new selection into
 * view and recomputes the name column width whenever the list view changes size.
 */
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.LinkingControls
{
    /// <summary>
    /// User Control to set Level link properties
    /// </summary>
    public partial class LevelLinkControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public LevelLinkControl()
        {
            InitializeComponent();
        }

        private void _listviewLevelParticipants_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                // Only the first added item is scrolled to when several arrive in one event; the
                // as-cast yields null for any item that is not a Participant_VM.
                var participant = e.AddedItems[0] as Participant_VM;
                _listviewLevelParticipants.ScrollIntoView(participant);
            }
        }

        private void _listviewLevelParticipants_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _listviewColumnName.Width = BridaNix.Utilities.ControlHelper.ResizeListView(_listviewLevelParticipants, _listviewColumnName, 30);
        }
    }
}
