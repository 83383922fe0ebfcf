using System.Collections.Generic;
using System.Linq;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The configuration's third-party controls (those a control system or the web pages drive),
    /// one list per control type, on the HAL's third-party device control.
    /// </summary>
    public class ThirdPartyControlManager
    {
        private const uint CAPACITY = 1000;

        private readonly ConfigManager _configMgr;

        internal ThirdPartyControlManager(ConfigManager configMgr)
        {
            _configMgr = configMgr;
            DeviceControl deviceControl = CDeviceControl.createThirdParty(configMgr, 0);
            Levels = createList(deviceControl, ControlType.Level);
            Toggles = createList(deviceControl, ControlType.Toggle);
            Selectors = createList(deviceControl, ControlType.Selector);
            Commands = createList(deviceControl, ControlType.Command);
        }

        public ControlList Levels { get; private set; }
        public ControlList Toggles { get; private set; }
        public ControlList Selectors { get; private set; }
        public ControlList Commands { get; private set; }

        /// <summary>
        /// A control may be added while a HAL is configured and the lists hold fewer than the
        /// third-party device control's capacity together.
        /// </summary>
        public bool CanAdd
        {
            get
            {
                return _configMgr.ConfiguredHost != null &&
                    new[] { Levels, Toggles, Selectors, Commands }.Sum(list => list.Count) < CAPACITY;
            }
        }

        private ControlList createList(DeviceControl deviceControl, ControlType type)
        {
            return new ControlList(_configMgr, _configMgr.ConfiguredHost, deviceControl, type, new List<ControlType> { type }, 0, false, CAPACITY);
        }
    }
}
