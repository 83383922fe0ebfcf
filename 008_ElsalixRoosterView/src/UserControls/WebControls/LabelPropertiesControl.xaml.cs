/*
 * Code-behind for the label properties panel. It turns clicks on the orientation radio buttons
 * into orientation flags on the bound label view model. Each handler acts only when the
 * DataContext is a LabelPageItem_VM.
 */
namespace Elsalix.Rooster.View.UserControls.WebControls
{
    using System.Windows;
    using System.Windows.Controls;


    using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;



    /// <summary>
    /// Interaction logic for LabelPropertiesControl.xaml
    /// </summary>
    public partial class LabelPropertiesControl : UserControl
    {



        #region [Construction Destruction]

        public LabelPropertiesControl() { InitializeComponent(); }

        #endregion [Construction Destruction]



        #region [Event Handlers - User Controls xaml]
        /// <summary>
        /// Sets only IsOrientationHorizontal to true. This handler never touches
        /// IsOrientationVertical.
        /// </summary>
        private void radioButton_Horiz_Update(object sender, RoutedEventArgs e)
        {
            // The as-cast gives null when the DataContext is unset or is some other type, and in
            // that case the click does nothing.
            LabelPageItem_VM labelContext = this.DataContext as LabelPageItem_VM;
            
            if (labelContext != null)
            {
                labelContext.IsOrientationHorizontal = true;
            }
        } 
        /// <summary>
        /// This mirrors the horizontal handler: it sets only IsOrientationVertical to true and
        /// ignores any DataContext that is not a LabelPageItem_VM.
        /// </summary>
        private void radioButton_Vert_Update(object sender, RoutedEventArgs e)
        {
            LabelPageItem_VM labelContext = this.DataContext as LabelPageItem_VM;

            if (labelContext != null)
            {
                labelContext.IsOrientationVertical = true;
            }
        } 
        #endregion [Event Handlers - User Controls xaml]



        #region [Event Handlers - UserControl]


        #endregion [Event Handlers - UserControl]
    }
}
