/*
 * Wraps one model Channel for the hardware views, together with its direction, connector type and
 * label, and builds a Name_VM over the same channel. IsChannelVisible is the only member that
 * raises a change notification, so the view can hide or show the channel at run time. Rad_VM uses
 * it to show one output only in low amp mode.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    public class AudioChannel_VM : BaseDevice_VM
    {
        private Channel _channel;
        private bool _isChannelVisible = true;

        public AudioChannel_VM(Channel channel, CHANNEL_DIRECTION channelDirection, 
                    CONNECTOR_TYPE connectorType, string label)
        {
            _channel = channel;

            this.Direction = channelDirection;
            this.Connector = connectorType;
            this.Label = label;

            NameVM = new Common.Name_VM((object)_channel);

        }

        public override void Cleanup()
        {
            base.Cleanup();
        }


        /// <summary>
        /// Direction, Connector and Label are set once by the constructor and raise no change
        /// notification, so later assignments do not reach a bound view.
        /// </summary>
        public CHANNEL_DIRECTION Direction
        {
            get;
            set;
        }


        public CONNECTOR_TYPE Connector
        {
            get;
            set;
        }

        public string Label
        {
            get;
            set; 
        }

        public Channel Channel
        {
            get { return _channel; }
        }

        public Common.Name_VM NameVM { get; set; }


        public bool IsChannelVisible
        {
            get
            {
                return _isChannelVisible;
            }
            set
            {
                _isChannelVisible = value;
                RaisePropertyChanged("IsChannelVisible");
            }
        }


    }
}
