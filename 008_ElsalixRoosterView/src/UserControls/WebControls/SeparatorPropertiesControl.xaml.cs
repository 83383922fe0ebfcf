/*
 * Code-behind for the separator properties panel. It pushes the orientation picked with the radio
 * buttons onto the bound separator view model. Both handlers look up the DataContext each time and
 * do nothing unless it is a SeparatorPageItem_VM.
 */
namespace Elsalix.Rooster.View.UserControls.WebControls
{
    using System.Windows;
    using System.Windows.Controls;


    using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;



    /// <summary>
    /// Interaction logic for SeparatorPropertiesControl.xaml
    /// </summary>
    public partial class SeparatorPropertiesControl : UserControl
    {



        #region [Construction Destruction]

        public SeparatorPropertiesControl() { InitializeComponent(); }

        #endregion [Construction Destruction]



        #region [Event Handlers - User Controls xaml]

        /// <summary>
        /// Sets only IsOrientationHorizontal to true. The vertical flag is never assigned false
        /// here.
        /// </summary>
        private void radioButton_Horiz_Update(object sender, RoutedEventArgs e)
        {
            // The DataContext is read on every click, not cached, so the handler always acts on
            // whichever separator is currently bound.
            SeparatorPageItem_VM separatorContext = this.DataContext as SeparatorPageItem_VM;
            
            if (separatorContext != null)
            {
                separatorContext.IsOrientationHorizontal = true;
            }
        } 

        /// <summary>
        /// This is the counterpart of the horizontal handler: it sets only IsOrientationVertical,
        /// and it is skipped when the DataContext is null or of another type.
        /// </summary>
        private void radioButton_Vert_Update(object sender, RoutedEventArgs e)
        {
            SeparatorPageItem_VM separatorContext = this.DataContext as SeparatorPageItem_VM;

            if (separatorContext != null)
            {
                separatorContext.IsOrientationVertical = true;
            }
        } 

        #endregion [Event Handlers - User Controls xaml]



        #region [Event Handlers - UserControl]


        #endregion [Event Handlers - UserControl]
    }
}
