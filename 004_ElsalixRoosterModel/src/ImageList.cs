using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The images of the web pages.
    /// </summary>
    public class ImageList : ElsalixObservableCollection<Image>
    {
    }
}
