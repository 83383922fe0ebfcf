using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The IP addresses of this computer, as text.
    /// </summary>
    public class AddressList : ElsalixObservableCollection<string>
    {
    }
}
