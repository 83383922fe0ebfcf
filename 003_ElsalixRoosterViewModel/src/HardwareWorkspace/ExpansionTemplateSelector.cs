using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// Picks the template whose resource key is the name of the configured device's model, such as
    /// EXP0.
    /// </summary>
    public class ExpansionTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            ContentPresenter presenter = container as ContentPresenter;

            // to set the data template, we want to use the model string type
            DataTemplate template = null;
            if (item != null)
            {
                // A null result when no resource has that key: FindResource throws instead of
                // returning null.
                template = presenter.FindResource(((item as Port_VM).ConfiguredDeviceVM as Device_VM).Model.ToString()) as DataTemplate;
            }

            return template;
        }
    }
}
