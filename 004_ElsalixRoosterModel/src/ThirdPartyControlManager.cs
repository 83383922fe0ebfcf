using System.Collections.Generic;
using System.Linq;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The configuration's third-party controls (those a control system or the web pages drive),
    /// one list per control type. They are stored on the HAL's third-party device control, and
    /// sorted into the lists as the configuration is opened.
    /// </summary>
    public class ThirdPartyControlManager
    {
        private const uint CAPACITY = 1000;

        private readonly ConfigManager _configMgr;

        internal ThirdPartyControlManager(ConfigManager configMgr)
        {
            _configMgr = configMgr;
            DeviceControl deviceControl = configMgr.ConfiguredHost.getThirdPartyDeviceControl();
            Levels = createList(deviceControl, ControlType.Level);
            Toggles = createList(deviceControl, ControlType.Toggle);
            Selectors = createList(deviceControl, ControlType.Selector);
            Commands = createList(deviceControl, ControlType.Command);
            foreach (Control control in deviceControl.Controls[0])
            {
                ControlList list = new[] { Levels, Toggles, Selectors, Commands }.FirstOrDefault(l => l.DefaultControlType == control.ControlTypeID);
                if (list != null)
                {
                    list.LoadThirdPartyControl(control);
                }
            }
        }

        public ControlList Levels { get; private set; }
        public ControlList Toggles { get; private set; }
        public ControlList Selectors { get; private set; }
        public ControlList Commands { get; private set; }

        /// <summary>
        /// A control may be added while the lists hold fewer than the third-party device
        /// control's capacity together.
        /// </summary>
        public bool CanAdd
        {
            get { return new[] { Levels, Toggles, Selectors, Commands }.Sum(list => list.Count) < CAPACITY; }
        }

        private ControlList createList(DeviceControl deviceControl, ControlType type)
        {
            return new ControlList(_configMgr, _configMgr.ConfiguredHost, deviceControl, type, new List<ControlType> { type }, 0, false, CAPACITY);
        }
    }
}
