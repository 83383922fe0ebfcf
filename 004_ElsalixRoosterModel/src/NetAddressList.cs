using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A HAL's gateways or name servers, in priority order.
    /// </summary>
    public class NetAddressList : ElsalixObservableCollection<NetAddress>
    {
    }
}
