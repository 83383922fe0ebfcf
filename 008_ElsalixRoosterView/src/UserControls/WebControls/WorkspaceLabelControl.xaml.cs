namespace Elsalix.Rooster.View.UserControls.WebControls
{
    using System.Windows.Controls;


    /// <summary>
    /// Interaction logic for WorkspaceLabelControl.xaml
    /// </summary>
    public partial class WorkspaceLabelControl : UserControl
    {
        #region Constructor

        /// <summary>
        /// Hosts the workspace label view declared in its XAML.
        /// </summary>
        public WorkspaceLabelControl()
        {
            InitializeComponent();

        } // WorkspaceLabelControl() Constructor

        #endregion

    } // class WorkspaceLabelControl

} // namespace
