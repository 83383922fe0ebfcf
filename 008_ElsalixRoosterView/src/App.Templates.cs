using System;
using System.Windows;

namespace Elsalix.Rooster.View
{
    public partial class App
    {
        /// <summary>
        /// The templates that the hardware workspace's template selectors look up by model.
        /// </summary>
        partial void mergeTemplates()
        {
            Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/src/Resources/Templates.xaml", UriKind.Relative) });
        }
    }
}
