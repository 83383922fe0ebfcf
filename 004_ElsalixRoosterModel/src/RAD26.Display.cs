using System.Collections.Generic;
using System.ComponentModel;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The RAD26's display font size and amplifier mode, kept as peripheral parameters of the
    /// device, and whether the HAL runs it.
    /// </summary>
    public partial class RAD26
    {
        /// <summary>
        /// The sizes of the display's font.
        /// </summary>
        public enum fontSize
        {
            Small = 0,
            Medium,
            Large
        }

        /// <summary>
        /// The peripheral parameter keys of the display font size and the amplifier mode (this
        /// slice's own keys: the HAL's numbering of them is not in the slice).
        /// </summary>
        internal const uint FONT_SIZE_KEY = 335362;
        internal const uint AMP_MODE_KEY = 335363;

        private bool _deviceEnabled = true;
        private HashSet<uint> _watchedKeys = new HashSet<uint>();

        public fontSize FontSize
        {
            get { return (fontSize)parameter(FONT_SIZE_KEY, "FontSize").IntegerValue; }
            set { parameter(FONT_SIZE_KEY, "FontSize").setValue((int)value); }
        }

        public AmpMode AmpMode
        {
            get { return (AmpMode)parameter(AMP_MODE_KEY, "AmpMode").IntegerValue; }
            set { parameter(AMP_MODE_KEY, "AmpMode").setValue((int)value); }
        }

        /// <summary>
        /// False while the HAL leaves the device off, as when the configuration exceeds its
        /// resources.
        /// </summary>
        public bool DeviceEnabled
        {
            get { return _deviceEnabled; }
            internal set
            {
                _deviceEnabled = value;
                RaisePropertyChanged("DeviceEnabled");
            }
        }

        /// <summary>
        /// The peripheral parameter of the key; its changes are told under the property's name.
        /// </summary>
        private PeripheralParameter parameter(uint key, string propertyName)
        {
            PeripheralParameter pp = _peripherals[0].PeripheralParameters[key];
            if (_watchedKeys.Add(key))
            {
                pp.PropertyChanged += (object sender, PropertyChangedEventArgs e) => RaisePropertyChanged(propertyName);
            }
            return pp;
        }
    }

    /// <summary>
    /// The RAD26 amplifier's power mode.
    /// </summary>
    public enum AmpMode
    {
        High = 0,
        Low
    }

    public partial class DR6
    {
        private bool _deviceEnabled = true;

        /// <summary>
        /// False while the HAL leaves the device off, as when the configuration exceeds its
        /// resources.
        /// </summary>
        public bool DeviceEnabled
        {
            get { return _deviceEnabled; }
            internal set
            {
                _deviceEnabled = value;
                RaisePropertyChanged("DeviceEnabled");
            }
        }
    }
}
