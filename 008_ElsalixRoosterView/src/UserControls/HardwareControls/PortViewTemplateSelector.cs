using System.Windows;
using System.Windows.Controls;

using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// Picks the template of a port in a port view: the workspace's or the bird's-eye view's
    /// DataTemplate for the configured device's model (keys "Workspace.MODEL" and "BirdsEye.MODEL"),
    /// else the port's own template ("Workspace.Port", "BirdsEye.Port").
    /// </summary>
    public class PortViewTemplateSelector : DataTemplateSelector
    {
        #region Properties

        public bool IsBirdsEyeView { get; set; }

        #endregion Properties

        #region Methods

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            Port_VM port = item as Port_VM;
            if (element == null || port == null)
            {
                return null;
            }

            string view = IsBirdsEyeView ? "BirdsEye." : "Workspace.";
            Device_VM device = port.ConfiguredDeviceVM as Device_VM;
            DataTemplate template = device == null ? null : element.TryFindResource(view + device.Model) as DataTemplate;
            return template ?? element.TryFindResource(view + "Port") as DataTemplate;
        }

        #endregion Methods
    }
}
