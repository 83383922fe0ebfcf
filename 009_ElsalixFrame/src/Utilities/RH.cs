using System.Windows;

namespace Elsalix.ElsalixFrame.Utilities
{
    /// <summary>
    /// Resource helper: the application's resources (brushes, styles, images, strings) by key.
    /// </summary>
    public static class RH
    {
        /// <summary>
        /// The resource under key in the running application's resources (App.xaml and the
        /// dictionaries it merges); null when there is no application or no such resource.
        /// </summary>
        public static object Get(string key)
        {
            Application application = Application.Current;
            return application == null ? null : application.TryFindResource(key);
        }
    }
}
