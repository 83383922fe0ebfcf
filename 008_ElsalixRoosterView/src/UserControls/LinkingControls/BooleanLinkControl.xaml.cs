/*
 * Code-behind for a user control whose list view of participants keeps the newly selected entry
 * visible and refits its name column whenever the list view is resized.
 */
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.LinkingControls
{
    /// <summary>
    /// User Control to set Boolean link properties
    /// </summary>
    public partial class BooleanLinkControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public BooleanLinkControl()
        {
            InitializeComponent();
        }

        private void _listviewBooleanParticipants_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Selection events that only remove items, such as clearing the selection, have no
            // added item, so this guard keeps the index below in range.
            if (e.AddedItems.Count > 0)
            {
                var participant = e.AddedItems[0] as Participant_VM;
                _listviewBooleanParticipants.ScrollIntoView(participant);
            }
        }

        private void _listviewBooleanParticipants_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _listviewColumnName.Width = BridaNix.Utilities.ControlHelper.ResizeListView(_listviewBooleanParticipants, _listviewColumnName, 30);
        }
    }
}
