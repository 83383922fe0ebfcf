using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// An address of a HAL's network settings (a gateway, a name server) and where it came from.
    /// </summary>
    public class NetAddress : ObservableObject
    {
        private string _address;
        private NetAddress_Source _source;

        public NetAddress(string address, NetAddress_Source source)
            : base(true)
        {
            _address = address;
            _source = source;
        }

        public string Address
        {
            get { return _address; }
            set
            {
                if (_address != value)
                {
                    _address = value;
                    RaisePropertyChanged("Address", false);
                }
            }
        }

        public NetAddress_Source Source
        {
            get { return _source; }
        }
    }
}
