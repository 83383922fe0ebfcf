/*
 * Keeps a host's reported name: the Name setter checks a new name and passes it to the owning
 * Host, and receiveHostname is the only place that writes _name and tells listeners.
 */
using System.Reflection;
using Elsalix.ElsalixFrame.Enums;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A HAL's host name on the network. As with Host.Name, setting it only sends it; the name
    /// changes when the HAL reports it back.
    /// </summary>
    public class Hostname : ObservableRenamable
    {
        private const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "Hostname";

        private readonly Host _host;
        private string _name = "";

        internal Hostname(Host host)
            : base(true)
        {
            _host = host;
        }

        public override string Name
        {
            get { return _name; }
            set
            {
                // A value equal to the last reported name is neither checked nor sent, but a
                // second set of a name not yet reported is sent again.
                if (_name != value)
                {
                    // A name that fails the check throws a Warning before anything is sent.
                    if (NameIsValid(value) != NameValidation.Valid)
                        throw new ElsalixException(ElsalixException.Severity.Warning, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                            "Invalid host name: " + value);
                    _host.sendHostname(value);
                }
            }
        }

        internal void receiveHostname(string name)
        {
            // A report of the unchanged name raises no change notification.
            if (_name != name)
            {
                _name = name;
                RaisePropertyChanged("Name", false);
            }
        }
    }
}
