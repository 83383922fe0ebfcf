/*
 * Holds the shared HAL device behaviour and six HAL model subclasses. A HAL keeps a list of
 * control pages. A handler on that list keeps each ControlPage's device list in step and triggers
 * a web.config update when an affected page is assigned to a user. The port and message
 * constructors register the device in ConfigManager.Devices and in the user-access list of control
 * page devices. The copy and deserialisation constructors do not. HAL1 writes fixed routing and
 * clock parameters into peripherals 1 and 2, HAL2 fixes its first expansion route table ID, and
 * HAL3s tracks and toggles a RAD port swap in the route table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

using Elsalix.ElsalixFrame.Utilities;

using Elsalix.common.messages;
using Elsalix.common.messages.model;
using Elsalix.Rooster.Comm;

namespace Elsalix.Rooster.Model {
    /// <summary>
    /// Common HAL Functionality 
    /// </summary>
    [Serializable]
    public class HAL : Device, IControlPageDevice, ISerializable {
        private const string CLASSNAME = "HAL";

        /// <summary>
        /// Control pages showing this device. Changes go through _pages_CollectionChanged, which
        /// mirrors them onto each page's own Devices list.
        /// </summary>
        private ControlPageList _pages;
        public ControlPageList Pages {
            get { return _pages; }
        }

        /// <summary>
        /// Registers the new HAL in both ConfigManager lists. Pages added later reach
        /// ControlPage.Devices only through the handler attached here.
        /// </summary>
        internal HAL(ConfigManager configMgr, DevicePort ParentPort, uint model)
            : base(configMgr, ParentPort, model) {
            _pages = new ControlPageList(_configMgr);

            // a new HAL is getting added to ConfigManager
            _configMgr.Devices.Add(this);

            // The handler is attached after _pages is created and empty, so nothing raises it
            // during construction.
            _pages.CollectionChanged += _pages_CollectionChanged;
			
            // a new HAL is getting added, it may be a control page device
            // so add it to all control page devices
            _configMgr.UserAccessManager.AllControlPageDevices.Add(this);
        }

        /// <summary>
        /// Same registration as the port constructor, for a HAL rebuilt from a model message.
        /// </summary>
        internal HAL(ConfigManager configMgr, Elsalix.common.messages.model.Device DeviceMessage)
            : base(configMgr, DeviceMessage) {
            _pages = new ControlPageList(_configMgr);

            _configMgr.Devices.Add(this);

            _pages.CollectionChanged += _pages_CollectionChanged;
			
            // HAL so add it to all control page devices
            _configMgr.UserAccessManager.AllControlPageDevices.Add(this);
        }

        /// <summary>
        /// The copy constructor creates _pages and attaches the handler, but does not register the device.
        /// </summary>
        internal HAL(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep) {
            _pages = new ControlPageList(_configMgr);
            _pages.CollectionChanged += _pages_CollectionChanged;
        }

        /// <summary>
        /// Only runs the base deserialisation and logs at Debug level. It does not create _pages,
        /// attach the handler or register the device.
        /// </summary>
        public HAL(SerializationInfo info, StreamingContext context) : base(info, context) {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME,
                MethodBase.GetCurrentMethod().Name, "Configured Device Operation", "paste");
        }

        /// <summary>
        /// Adds this device to each new page's Devices only if it is missing, so re-adding a page
        /// never lists the device twice. It then checks whether web.config needs rewriting.
        /// </summary>
        private void addPages(System.Collections.IList pages) {
            foreach (ControlPage cp in pages) {
                if (!cp.Devices.Contains(this)) {
                    cp.Devices.Add(this);
                }
            }

            updateWebConfig(pages);
        }
        /// <summary>
        /// Mirror of addPages. The Contains check makes removing a page that never listed this
        /// device harmless.
        /// </summary>
        private void removePages(System.Collections.IList pages) {
            foreach (ControlPage cp in pages) {
                if (cp.Devices.Contains(this)) {
                    cp.Devices.Remove(this);
                }
            }

            updateWebConfig(pages);
        }

        // update web.config if need be
        private void updateWebConfig(System.Collections.IList pages)
        {
            // update turns true if any of the pages is in any user's Pages. The break leaves only
            // the user loop, but the result is the same, and UpdateWebConfig runs at most once per
            // call. Pages that no user holds cause no rewrite.
            bool update = false;
            foreach (ControlPage cp in pages)
            {
                foreach (User u in _configMgr.UserAccessManager.AllUsers)
                {
                    if (u.Pages.Contains(cp))
                    {
                        update = true;
                        break;
                    }
                }
            }

            if (update)
            {
                _configMgr.ControlPageManager.UpdateWebConfig(true);
            }
        }

        /// <summary>
        /// Only Add and Remove are handled. Replace, Move and Reset change _pages without updating
        /// the pages' Devices lists or web.config.
        /// </summary>
        void _pages_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            // The flag from StartMessage goes back to SendMessage, so the page work is enclosed
            // between the two calls. Any messages queued by the page updates are handled at that
            // point.
            bool send = MessageBuilder.StartMessage();

            switch (e.Action) {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    addPages(e.NewItems);
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    removePages(e.OldItems);
                    break;
            }

            MessageBuilder.SendMessage(_configMgr, send);
        }
    }

    /// <summary>
    /// HAL1 Device
    /// </summary>
    [Serializable]
    public class HAL1 : HAL, ISerializable {
        private const string CLASSNAME = "HAL1";

        /// <summary>
        /// Route and clock parameters that setUpParameters reads from peripherals 1 and 2 and sets
        /// once.
        /// </summary>
        private PeripheralParameter _transmitChannelDice1;
        private PeripheralParameter _transmitChannelDice2;
        private PeripheralParameter _receiveChannel1Dice1;
        private PeripheralParameter _audioClockSourceDice1;
        private PeripheralParameter _audioClockSourceDice2;

        /// <summary>
        /// Both constructors for a new HAL1 apply the fixed parameter values. The copy constructor
        /// below does not call setUpParameters.
        /// </summary>
        internal HAL1(ConfigManager configMgr, DevicePort ParentPort, uint model) : base(configMgr, ParentPort, model) {
            setUpParameters();
        }

        internal HAL1(ConfigManager configMgr, Elsalix.common.messages.model.Device DeviceMessage) : base(configMgr, DeviceMessage) {
            setUpParameters();
        }

        internal HAL1(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep) {
        }

        public HAL1(SerializationInfo info, StreamingContext context) : base(info, context) {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME,
                MethodBase.GetCurrentMethod().Name, "Configured Device Operation", "paste");
        }

        /// <summary>
        /// Assumes _peripherals has entries 1 and 2 and that each holds every key used here. The
        /// transmit, receive and clock keys get the values 0 to 5, 2 and 66 as written.
        /// </summary>
        private void setUpParameters() {
            // Route tab
            _transmitChannelDice1 = _peripherals[1].PeripheralParameters[340736];
            _transmitChannelDice1.setValue(0, false, false, true);
            _transmitChannelDice2 = _peripherals[2].PeripheralParameters[340736];
            _transmitChannelDice2.setValue(1, false, false, true);

            _receiveChannel1Dice1 = _peripherals[1].PeripheralParameters[341248];
            _receiveChannel1Dice1.setValue(2, false, false, true);
            // The same field is reused for four parameters. Each setValue acts on the object just
            // fetched, so all four are written, but afterwards the field refers only to the last
            // one.
            _receiveChannel1Dice1 = _peripherals[1].PeripheralParameters[341504];
            _receiveChannel1Dice1.setValue(3, false, false, true);
            _receiveChannel1Dice1 = _peripherals[2].PeripheralParameters[341248];
            _receiveChannel1Dice1.setValue(4, false, false, true);
            _receiveChannel1Dice1 = _peripherals[2].PeripheralParameters[341504];
            _receiveChannel1Dice1.setValue(5, false, false, true);

            _audioClockSourceDice1 = _peripherals[1].PeripheralParameters[340480];
            _audioClockSourceDice1.setValue(2, false, false, true);
            _audioClockSourceDice2 = _peripherals[2].PeripheralParameters[340480];
            _audioClockSourceDice2.setValue(66, false, false, true);

            // Keys step by 256 from 327680 + 55 × 256. For example, i = 0 gives 341760 with value
            // 176, and i = 15 gives 345600 with value 191. Both peripherals receive identical
            // values.
            for (uint i = 0; i < 16; i++) {
                uint key = 327680 + (55 + i) * 256;
                _peripherals[1].PeripheralParameters[key].setValue(176 + i, false, false, true, true);
                _peripherals[2].PeripheralParameters[key].setValue(176 + i, false, false, true, true);
            }
            // Same pattern from a base of 331776: i = 0 gives key 345856 with value 192, and i =
            // 15 gives 349696 with value 207.
            for (uint i = 0; i < 16; i++) {
                uint key = 331776 + (55 + i) * 256;
                _peripherals[1].PeripheralParameters[key].setValue(192 + i, false, false, true, true);
                _peripherals[2].PeripheralParameters[key].setValue(192 + i, false, false, true, true);
            }
        }
    }

    /// <summary>
    /// HAL2 Device
    /// </summary>
    [Serializable]
    public class HAL2 : HAL, ISerializable {
        private const string CLASSNAME = "HAL2";

        /// <summary>
        /// HAL2 sets _firstExpOutARouteTableId to 280 in all four constructors, including the
        /// deserialisation one, so the value holds however the object is created.
        /// </summary>
        internal HAL2(ConfigManager configMgr, DevicePort ParentPort, uint model) : base(configMgr, ParentPort, model) {
            _firstExpOutARouteTableId = 280;
        }

        internal HAL2(ConfigManager configMgr, Elsalix.common.messages.model.Device DeviceMessage)
            : base(configMgr, DeviceMessage) {
            _firstExpOutARouteTableId = 280;
        }

        internal HAL2(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep) {
            _firstExpOutARouteTableId = 280;
        }

        public HAL2(SerializationInfo info, StreamingContext context) : base(info, context) {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME,
                MethodBase.GetCurrentMethod().Name, "Configured Device Operation", "paste");
            _firstExpOutARouteTableId = 280;
        }
    }

    /// <summary>
    /// HAL3 Device
    /// </summary>
    [Serializable]
    public class HAL3 : HAL, ISerializable {
        private const string CLASSNAME = "HAL3";

        internal HAL3(ConfigManager configMgr, DevicePort ParentPort, uint model) : base(configMgr, ParentPort, model) {
        }

        internal HAL3(ConfigManager configMgr, Elsalix.common.messages.model.Device DeviceMessage) : base(configMgr, DeviceMessage) {
        }

        internal HAL3(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep) {
        }

        public HAL3(SerializationInfo info, StreamingContext context) : base(info, context) {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME,
                MethodBase.GetCurrentMethod().Name, "Configured Device Operation", "paste");
        }
    }

    /// <summary>
    /// HAL4 Device
    /// </summary>
    [Serializable]
    public class HAL4 : HAL, ISerializable {
        private const string CLASSNAME = "HAL4";

        internal HAL4(ConfigManager configMgr, DevicePort ParentPort, uint model)
            : base(configMgr, ParentPort, model) {
        }

        internal HAL4(ConfigManager configMgr, Elsalix.common.messages.model.Device DeviceMessage)
            : base(configMgr, DeviceMessage) {
        }

        internal HAL4(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep) {
        }

        public HAL4(SerializationInfo info, StreamingContext context)
            : base(info, context) {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME,
                MethodBase.GetCurrentMethod().Name, "Configured Device Operation", "paste");
        }
    }

    /// <summary>
    /// HAL1x Device - HAL with EXP3x plugged into RAD Port A Direct
    /// </summary>
    [Serializable]
    public class HAL1x : HAL, ISerializable {
        private const string CLASSNAME = "HAL1x";

        internal HAL1x(ConfigManager configMgr, DevicePort ParentPort, uint model)
            : base(configMgr, ParentPort, model) {
        }

        internal HAL1x(ConfigManager configMgr, Elsalix.common.messages.model.Device DeviceMessage)
            : base(configMgr, DeviceMessage) {
        }

        internal HAL1x(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep) {
        }

        public HAL1x(SerializationInfo info, StreamingContext context) : base(info, context) {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME,
                MethodBase.GetCurrentMethod().Name, "Configured Device Operation", "paste");
        }
    }

    /// <summary>
    /// HAL3s Device - HAL with D-Sub connector replacing the RAD A/B diffs
    /// </summary>
    [Serializable]
    public class HAL3s : HAL, ISerializable {
        private const string CLASSNAME = "HAL3s";

        internal HAL3s(ConfigManager configMgr, DevicePort ParentPort, uint model)
            : base(configMgr, ParentPort, model) {
        }

        internal HAL3s(ConfigManager configMgr, Elsalix.common.messages.model.Device DeviceMessage)
            : base(configMgr, DeviceMessage) {
        }

        internal HAL3s(ConfigManager configMgr, Device deviceToCopy, bool deep)
            : base(configMgr, deviceToCopy, deep) {
        }

        public HAL3s(SerializationInfo info, StreamingContext context) : base(info, context) {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME,
                MethodBase.GetCurrentMethod().Name, "Configured Device Operation", "paste");
        }

        /// <summary>
        /// Whether the RAD ports are currently swapped. It starts false and is not part of the
        /// serialised data.
        /// </summary>
        private bool _radPortsSwapped;
        /// <summary>
        /// Toggles the swap. Swapping writes route table entry 0 with 2, and unswapping writes 0
        /// with 0. Both branches then call sendRouteUpdate, so the route change is sent right after
        /// the database is written.
        /// </summary>
        internal void SwapRADPorts() {
            if (_radPortsSwapped) {
                _radPortsSwapped = false;
                _configMgr.dbManager.UpdateRouteTable(0, 0);
                _configMgr.XBusManager.sendRouteUpdate();
            } else {
                _radPortsSwapped = true;
                _configMgr.dbManager.UpdateRouteTable(0, 2);
                _configMgr.XBusManager.sendRouteUpdate();
            }
        }
        /// <summary>
        /// Clears only the flag. It neither rewrites the route table nor sends a route update, so
        /// it matches the stored routes only if those are already unswapped.
        /// </summary>
        internal void ResetRADPorts() {
            _radPortsSwapped = false;
        }
    }
}
