using System;
using System.ComponentModel;

using MsgDevice = Elsalix.common.messages.model.Device;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A digital remote with a display (DR1, DR2, DR3): the font family its display draws in,
    /// kept as a peripheral parameter of the remote.
    /// </summary>
    [Serializable]
    public abstract class DR : Device
    {
        /// <summary>
        /// The peripheral parameter key of the display's font family (this slice's own key: the
        /// HAL's numbering of it is not in the slice).
        /// </summary>
        internal const uint FONT_FAMILY_KEY = 335361;

        /// <summary>
        /// The font family of a remote whose display is not driven: no font.
        /// </summary>
        public const FontFamily FT_NonDriver = FontFamily.Unspecified;

        private PeripheralParameter _fontFamilyPP;

        internal DR(ConfigManager configMgr, DevicePort parentPort, uint model)
            : base(configMgr, parentPort, model)
        {
        }

        internal DR(ConfigManager configMgr, MsgDevice deviceMessage)
            : base(configMgr, deviceMessage)
        {
        }

        internal DR(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep)
        {
        }

        internal DR(ConfigManager configMgr, DevicePort parentPort, MsgDevice deviceMessage, bool paste)
            : base(configMgr, parentPort, deviceMessage, paste)
        {
        }

        /// <summary>
        /// The font family of the remote's display; Times until one is set.
        /// </summary>
        public FontFamily FontFamily
        {
            get { return (FontFamily)fontFamilyPP.IntegerValue; }
            set { fontFamilyPP.setValue((int)value); }
        }

        private PeripheralParameter fontFamilyPP
        {
            get
            {
                if (_fontFamilyPP == null)
                {
                    _fontFamilyPP = _peripherals[0].PeripheralParameters[FONT_FAMILY_KEY];
                    _fontFamilyPP.PropertyChanged += onFontFamilyChanged;
                }
                return _fontFamilyPP;
            }
        }

        private void onFontFamilyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged("FontFamily");
        }
    }
}
