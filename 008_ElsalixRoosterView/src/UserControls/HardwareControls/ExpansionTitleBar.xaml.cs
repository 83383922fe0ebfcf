/*
 * Code-behind for an expansion title bar that shows the model name and opens the device properties
 * window. The window opens on a double-click when the data context is an expansion with a model
 * other than DEFAULT, or through the properties click handler. Before running ShowModelProperties,
 * the bar stores a screen position just below itself.
 */
#region Using

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Elsalix.Rooster.View.Managers;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using ViewModel = Elsalix.Rooster.ViewModel;

#endregion //using

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class ExpansionTitleBar : UserControl
    {
        #region DP HardwareModel

        public static readonly DependencyProperty HardwareModelProperty =
            DependencyProperty.Register("HardwareModel", typeof(ViewModel.Enums.DEVICE_MODEL),
                typeof(ExpansionTitleBar), new FrameworkPropertyMetadata(ViewModel.Enums.DEVICE_MODEL.DEFAULT, OnHardwareModelChanged));

        public ViewModel.Enums.DEVICE_MODEL HardwareModel
        {
            get { return (ViewModel.Enums.DEVICE_MODEL)GetValue(HardwareModelProperty); }
            set { SetValue(HardwareModelProperty, value); }
        }

        private static void OnHardwareModelChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // A boxed enum value is never null, so the text always becomes the member name.
            if(e.NewValue!=null)
            {
                (source as ExpansionTitleBar).txtModelName.Text = e.NewValue.ToString();
            }
        }

        #endregion  //DP HardwareModel


        #region Ctor

        public ExpansionTitleBar()
        {
            InitializeComponent();

            // The double-click is subscribed here in code rather than in markup.
            this.MouseDoubleClick += TypeTitleBarControl_MouseDoubleClick;
            // Sets the pointer cursor on the properties image button created by
            // InitializeComponent.
            BridaNix.Utilities.CursorHelper.SetOnElement(BridaNix.Utilities.ElsalixCursorType.POINTER, _imagebuttonProperties);
        }

        #endregion  //Ctor


        #region Misc

        private void TypeTitleBarControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ViewModel.HardwareWorkspace.ExpansionBase_VM deviceBase = DataContext as ViewModel.HardwareWorkspace.ExpansionBase_VM;
            // The double-click is ignored when the model is DEFAULT or the context is not an
            // ExpansionBase_VM.
            if ((deviceBase != null) && (deviceBase.Model != ViewModel.Enums.DEVICE_MODEL.DEFAULT))
            {
                showDeviceProperties();
            }
        }

        private void Properties_Click(object sender, RoutedEventArgs e)
        {
            showDeviceProperties();
        }

        private void showDeviceProperties()
        {
            // Offset from this bar's top-left corner: one grid unit to the right and half a unit
            // below its bottom edge, converted to screen coordinates.
            System.Windows.Point pointProperties = this.PointToScreen(
                    new Point(ProcessingUtil.GetGridUnits(), ProcessingUtil.GetGridUnits_Half() + this.ActualHeight));

            // The position is stored before the command executes, so the properties window opened
            // by ShowModelProperties can be placed there.
            PropertyWinMessageManager.SetNextWindowPosition(pointProperties);


            // Null when DataContext is not a Device_VM; the value is passed to the command
            // unchanged.
            Device_VM device = DataContext as Device_VM;
            Elsalix.Rooster.ViewModel.VMLocator.MainStatic.ConfigurationVM.HardwareWorkspaceVM.ShowModelProperties.Execute(device);
        }

        #endregion   //Misc
    }
}
