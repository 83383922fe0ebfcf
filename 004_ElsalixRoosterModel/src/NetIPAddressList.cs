using System.Linq;
using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A HAL's IP addresses: the link-local one first, then the DHCP one, then the static ones.
    /// </summary>
    public class NetIPAddressList : ElsalixObservableCollection<NetIPAddress>
    {
        public bool IsAddressInList(string address)
        {
            return this.Any(a => a.Address == address);
        }
    }
}
