/*
 * Builds the HAL control from its markup, on top of BaseHALControl, and gives the
 * _imagebuttonProperties element a click-hand cursor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.BridaNix.Utilities;
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.View.Managers;
namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// Interaction logic for HAL1Control.xaml
    /// </summary>
    public partial class Hal1Control : BaseHALControl
    {

        #region Constructor
        public Hal1Control() 
        {
            InitializeComponent();
            // This runs after InitializeComponent, so the markup has been loaded before the cursor
            // is set on the element.
            CursorHelper.SetOnElement(ElsalixCursorType.ClickHand, _imagebuttonProperties);
        }
        #endregion
    }
}
