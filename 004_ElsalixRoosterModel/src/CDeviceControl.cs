/*
 * Builds and rebuilds the grouped ControlLists of a device control and ties each Control's
 * parameters to peripheral parameters of the parent device. The static create* factories build a
 * template for one device-control type and mode, with one or two ControlList groups keyed 0 and 1.
 * cloneForRead, cloneForAdd and cloneForPaste start from such a template: they copy its groups as
 * empty lists and then build Controls from a MsgDevice.DeviceControl message. Each of the three
 * calls assignPeriphParams to bind the control's Enabled, Label, Value, Input and mute parameters.
 * setMode replaces groups through DeviceFactory, sends the pending MessageBuilder batch first, and
 * then stores the new mode in the database and on the device.
 */
namespace Elsalix.Rooster.Model
{
    using System.Collections.Generic;

    using Elsalix.common.messages.model;

    using Elsalix.Rooster.Comm;

    using MsgDevice = Elsalix.common.messages.model.Device;

    /// <summary>
    /// Adds the factories, the clone paths and the mode switching for the device-control types
    /// named in DeviceControl. Each instance holds its controls in Controls, with a group number as
    /// the key.
    /// </summary>
    public class CDeviceControl : DeviceControl
    {
        /// <summary>
        /// Selector controls whose device-control type is in this set keep IsDynamicSelector as it
        /// was built. For every other type, all three clone methods set IsDynamicSelector to true
        /// on the selector's Value.
        /// </summary>
        internal static HashSet<uint> staticSelDeviceControlIDs = new HashSet<uint>(
            new uint[]
            {
                DeviceControl.RELAY_OUT,
                DeviceControl.LOGIC_IN,
                DeviceControl.DR4_LOGIC_IN,
                DeviceControl.DR4_LOGIC_OUT,
                DeviceControl.EXP3X_LOGIC_OUT,
                DeviceControl.RAD16z_LOGIC_IN,
                DeviceControl.RAD16z_LOGIC_OUT,
                DeviceControl.RAD26_PLUG_DETECT_LOGIC_IN,
                DeviceControl.RAD26_GENERIC_LOGIC_IN,
                DeviceControl.RAD26_LOGIC_OUT
            });

        private const string CLASSNAME = "CDeviceControl";

        /// <summary>
        /// Key into parentDevice.Peripherals[0].PeripheralParameters where the current mode is
        /// written. Zero means the mode has no peripheral parameter: cloneForAdd, cloneForPaste and
        /// setMode all skip the write then. Only createDR1, createDR2Combo and createDR3Combo pass
        /// a nonzero key.
        /// </summary>
        private uint _modeIndex;

        /// <summary>
        /// Template constructor used by the create* factories. The base class gets the type and the
        /// mode, and the mode index is kept here. The instance has no controls until the factory
        /// adds groups to Controls.
        /// </summary>
        internal CDeviceControl(ConfigManager configMgr, uint dcTypeId, uint modeIndex, uint mode)
            : base(configMgr, dcTypeId, mode)
        {
            this._modeIndex = modeIndex;
        }

        /// <summary>
        /// Builds from a message through the base class and leaves _modeIndex at zero.
        /// cloneForPaste copies the template's index in afterwards.
        /// </summary>
        internal CDeviceControl(ConfigManager configMgr, Device parentDevice, ref MsgDevice dMsg, MsgDevice.DeviceControl dcMsg, uint sequence)
            : base(configMgr, parentDevice, ref dMsg, dcMsg, sequence)
        {
        }

        /// <summary>
        /// Rebuilds a device control described by a message. A new instance takes this template's
        /// type, mode index and mode, and gets empty copies of its groups. Each message control is
        /// then built with its selections, bound to peripheral parameters and added to its group.
        /// Unlike cloneForAdd, this path keeps the message's control names and queues no write
        /// messages. It stores only the Value parameter (for low type IDs) and the Input parameter
        /// of read-only controls.
        /// </summary>
        internal override DeviceControl cloneForRead(ConfigManager configMgr, MsgDevice.DeviceControl dcMsg, Device parentDevice, uint sequence)
        {
            CDeviceControl deviceControl = new CDeviceControl(configMgr, this._dcTypeID, this._modeIndex, this._mode);

            // Identity and position come from the message and the caller, not from the template.
            // The template only supplies type, mode and group layout.
            deviceControl._deviceControlID = dcMsg.deviceControlId;
            deviceControl._parentDevice = parentDevice;
            deviceControl._sequence = sequence;
            deviceControl._dataOnly = false;

            // Copying every template group as an empty list gives the new instance the same group
            // keys. The message's group numbers can then index Controls directly, and the controls
            // come only from the message.
            foreach (KeyValuePair<uint, ControlList> clItem in this.Controls)
            {
                ControlList emptyCL = clItem.Value.cloneEmpty(parentDevice, deviceControl);

                emptyCL.setParentDevice(parentDevice);
                deviceControl.Controls.Add(clItem.Key, emptyCL);
            }

            foreach (MsgDevice.Control cMsg in dcMsg.controls)
            {
                // For DR3 in mode 3, selectors go into group 1; in mode 5, every control that is
                // not Level goes there. This matches createDR3Combo, which keeps the Level list in
                // group 0 and the selector or toggle list in group 1. For example, a Toggle in a
                // mode 5 message goes to group 1 whatever group it carried, and a Level keeps its
                // own group. The message object itself is changed.
                if (dcMsg.deviceControlTypeId == DeviceControl.DR3)
                {
                    if ((dcMsg.mode == 3 && cMsg.controlType == (uint)ControlType.Selector) || (dcMsg.mode == 5 && cMsg.controlType != (uint)ControlType.Level))
                    {
                        cMsg.group = 1;
                    }
                }

                ControlList cl = deviceControl.Controls[cMsg.group];
                Control c = new Control(configMgr, cl, parentDevice, deviceControl, cMsg);

                // Checks the type against staticSelDeviceControlIDs and writes to c.Value before
                // the null check below. Selectors here are therefore expected to have a Value.
                if (cMsg.controlType == (uint)ControlType.Selector && !CDeviceControl.staticSelDeviceControlIDs.Contains(dcMsg.deviceControlTypeId))
                {
                    c.Value.IsDynamicSelector = true;
                }

                // The selection count is taken from the message, so it matches the
                // ControlSelections built just below.
                if (c.Value != null)
                {
                    c.Value.SelectionCount = cMsg.controlSelections.Count;
                }

                // A ControlSelection is built against c for each selection entry in the message,
                // in message order; the new objects are not kept here.
                foreach (MsgDevice.Control.ControlSelection csMsg in cMsg.controlSelections)
                {
                    new ControlSelection(configMgr, c, csMsg);
                }

                // RELAY_OUT, LOGIC_IN and HAL2_IR place their control by the device control's own
                // sequence minus one; all other types use the control's sequence. For example, a
                // relay at device-control sequence 3 binds slot 2. A sequence of 0 would wrap the
                // uint subtraction to 4294967295.
                uint sequenceOfFirstControl = 0;
                if (dcMsg.deviceControlTypeId == DeviceControl.RELAY_OUT ||
                    dcMsg.deviceControlTypeId == DeviceControl.LOGIC_IN ||
                    dcMsg.deviceControlTypeId == DeviceControl.HAL2_IR)
                {
                    sequenceOfFirstControl = deviceControl.Sequence - 1;
                }
                else
                {
                    sequenceOfFirstControl = cMsg.sequence;
                }

                // Binding has to come before the database updates below, so the stored messages
                // are written once the control is bound.
                assignPeriphParams(configMgr, parentDevice, dcMsg.deviceControlTypeId, dcMsg.mode, cl, c, sequenceOfFirstControl);

                // Relies on the numeric order of the DeviceControl type constants. Only types
                // numbered below LOGIC_IN have their Value parameter written to the database here.
                if (dcMsg.deviceControlTypeId < DeviceControl.LOGIC_IN)
                {
                    configMgr.dbManager.UpdateControlParam(c.Value.CPMessage);
                }
                // Read-only controls have their Input parameter stored as well, but only when one
                // exists.
                if (c.ReadOnly && c.Input != null)
                {
                    configMgr.dbManager.UpdateControlParam(c.Input.CPMessage);
                }

                // checkAddControlEnabled runs after each add, so the list's add state reflects the
                // count after every control.
                cl.Add(c);
                cl.checkAddControlEnabled();
            }

            // For the logic-in types, setPorts runs on group 0 once all controls are added.
            // Running it inside the loop would see a partial list.
            if (deviceControl.DeviceControlTypeID == DeviceControl.DR4_LOGIC_IN ||
                deviceControl.DeviceControlTypeID == DeviceControl.RAD16z_LOGIC_IN ||
                deviceControl.DeviceControlTypeID == DeviceControl.RAD26_GENERIC_LOGIC_IN ||
                deviceControl.DeviceControlTypeID == DeviceControl.RAD26_PLUG_DETECT_LOGIC_IN)
            {
                deviceControl.Controls[0].setPorts();
            }

            return deviceControl;
        }

        /// <summary>
        /// Creates a new device control for a device from this template and the message's control
        /// IDs. When addSyncMessage is true, a write message is queued for each control. Each
        /// control is given a unique name based on its type, and that name is stored. Every
        /// parameter the control has is saved, and the mode is written to the device. Enabled,
        /// Label and writable Value are then set to their starting state. Selections in the message
        /// are not built on this path.
        /// </summary>
        internal override DeviceControl cloneForAdd(MsgDevice.DeviceControl dcMsg, Device parentDevice, uint sequence, bool addSyncMessage = true)
        {
            // Uses the template's own _configMgr. There is no ConfigManager parameter, unlike
            // cloneForRead.
            CDeviceControl deviceControl = new CDeviceControl(_configMgr, this._dcTypeID, this._modeIndex, this._mode);

            deviceControl._deviceControlID = dcMsg.deviceControlId;
            deviceControl._parentDevice = parentDevice;
            deviceControl._sequence = sequence;
            deviceControl._dataOnly = false;

            foreach (KeyValuePair<uint, ControlList> clItem in this.Controls)
            {
                ControlList emptyCL = clItem.Value.cloneEmpty(parentDevice, deviceControl);

                emptyCL.setParentDevice(parentDevice);
                deviceControl.Controls.Add(clItem.Key, emptyCL);
            }

            foreach (MsgDevice.Control cMsg in dcMsg.controls)
            {
                if (addSyncMessage)
                {
                    // The write message is queued before the control's name or group changes
                    // below, and only when the caller asks for sync messages.
                    MessageBuilder.AddWriteMessage(ControlList.getControlMessage(parentDevice.DeviceID, cMsg.controlId));
                }

                // Same DR3 regrouping as in cloneForRead, so the groups match createDR3Combo's
                // layout for modes 3 and 5.
                if (dcMsg.deviceControlTypeId == DeviceControl.DR3)
                {
                    if ((dcMsg.mode == 3 && cMsg.controlType == (uint)ControlType.Selector) || (dcMsg.mode == 5 && cMsg.controlType != (uint)ControlType.Level))
                    {
                        cMsg.group = 1;
                    }
                }

                ControlList cl = deviceControl.Controls[cMsg.group];
                // Replaces the message's name with a unique name built from the control type's
                // string, then stores it for this control ID. The Control built next therefore
                // takes the new name.
                cMsg.name = _configMgr.dbManager.UniquifyControlName(Control.getControlTypeString((ControlType)cMsg.controlType), (ControlType)cMsg.controlType, true);
                this._configMgr.dbManager.UpdateControlName(cMsg.controlId, cMsg.name);

                Control c = new Control(_configMgr, cl, parentDevice, deviceControl, cMsg);
                if (cMsg.controlType == (uint)ControlType.Selector && !CDeviceControl.staticSelDeviceControlIDs.Contains(dcMsg.deviceControlTypeId))
                {
                    c.Value.IsDynamicSelector = true;
                }

                // Every type uses the control's own sequence here, unlike cloneForRead's special
                // case for RELAY_OUT, LOGIC_IN and HAL2_IR.
                assignPeriphParams(_configMgr, parentDevice, dcMsg.deviceControlTypeId, dcMsg.mode, cl, c, cMsg.sequence);

                // Each parameter the control actually has is written to the database. Absent ones
                // (null) are skipped, so controls with fewer parameters store fewer rows.
                if (c.Enabled != null)
                {
                    this._configMgr.dbManager.UpdateControlParam(c.Enabled.CPMessage);
                }
                if (c.Label != null)
                {
                    this._configMgr.dbManager.UpdateControlParam(c.Label.CPMessage);
                }
                if (c.Value != null)
                {
                    this._configMgr.dbManager.UpdateControlParam(c.Value.CPMessage);
                }
                if (c.Input != null)
                {
                    this._configMgr.dbManager.UpdateControlParam(c.Input.CPMessage);
                }
                if (c.AuxMono != null)
                {
                    this._configMgr.dbManager.UpdateControlParam(c.AuxMono.CPMessage);
                }
                if (c.AmpMute != null)
                {
                    this._configMgr.dbManager.UpdateControlParam(c.AmpMute.CPMessage);
                }
                if (c.LineMute != null)
                {
                    this._configMgr.dbManager.UpdateControlParam(c.LineMute.CPMessage);
                }
                if (c.HeadphoneMute != null)
                {
                    this._configMgr.dbManager.UpdateControlParam(c.HeadphoneMute.CPMessage);
                }

                cl.Add(c);
                cl.checkAddControlEnabled();
            }

            // Writes the mode to the device only for templates built with a nonzero mode index.
            // With a zero index the mode stays only in the model.
            if (this._modeIndex > 0)
            {
                parentDevice.Peripherals[0].PeripheralParameters[this._modeIndex].setValue(this._mode);
            }

            // Walks the groups by key from 0 up to Count minus 1. This assumes keys are contiguous
            // from 0, which holds for the 0 or 0-and-1 layouts the factories build. With two
            // groups, keys 0 and 1 are visited.
            for (uint grpNum = 0; grpNum < deviceControl.Controls.Count; grpNum++)
            {
                foreach (Control c in deviceControl.Controls[grpNum])
                {
                    // Only parameters bound to a peripheral parameter get a starting value:
                    // Enabled becomes true and Label takes the control's new unique name.
                    if (c.Enabled != null && c.Enabled.PeripheralParameter != null)
                    {
                        c.Enabled.setValue(true);
                    }

                    if (c.Label != null && c.Label.PeripheralParameter != null)
                    {
                        c.Label.setValue(c.Name);
                    }

                    if (c.Value != null && !c.Value.IsReadOnly && c.Value.PeripheralParameter != null)
                    {
                        // Writable bound values are cleared. addSyncMessage decides whether the
                        // clear queues its own sync message.
                        c.Value.clearValue(addSyncMessage);
                    }
                }
            }

            return deviceControl;
        }

        /// <summary>
        /// Copies a device control into parentDevice from a message and from the device message
        /// passed by ref. Controls are built with their selections, renamed to unique names and
        /// bound. A wider set of parameters is stored than in cloneForAdd, including ToggleType,
        /// Binary, SelectionCountParameter, Lock and every pin. Each stored value is then pushed
        /// back through setValue, so the copy carries the pasted settings.
        /// </summary>
        internal override DeviceControl cloneForPaste(Device parentDevice, ref MsgDevice dMsg, MsgDevice.DeviceControl dcMsg, uint sequence)
        {
            // Uses the message constructor, so the base class starts from the message. The fields
            // below then set identity, parent and sequence explicitly, and copy the mode index
            // that the constructor leaves at zero.
            CDeviceControl deviceControl = new CDeviceControl(this._configMgr, parentDevice, ref dMsg, dcMsg, sequence);

            deviceControl._deviceControlID = dcMsg.deviceControlId;
            deviceControl._parentDevice = parentDevice;
            deviceControl._sequence = sequence;
            deviceControl._dataOnly = false;
            deviceControl._modeIndex = this._modeIndex;

            foreach (KeyValuePair<uint, ControlList> clItem in this.Controls)
            {
                ControlList emptyCL = clItem.Value.cloneEmpty(parentDevice, deviceControl);

                emptyCL.setParentDevice(parentDevice);
                deviceControl.Controls.Add(clItem.Key, emptyCL);
            }

            foreach (MsgDevice.Control cMsg in dcMsg.controls)
            {
                // Same DR3 regrouping as in the other clone paths.
                if (dcMsg.deviceControlTypeId == DeviceControl.DR3)
                {
                    if ((dcMsg.mode == 3 && cMsg.controlType == (uint)ControlType.Selector) || (dcMsg.mode == 5 && cMsg.controlType != (uint)ControlType.Level))
                    {
                        cMsg.group = 1;
                    }
                }

                ControlList cl = deviceControl.Controls[cMsg.group];
                // As in cloneForAdd, the copy gets a unique name from its type, so pasted controls
                // never keep the source's name.
                cMsg.name = _configMgr.dbManager.UniquifyControlName(Control.getControlTypeString((ControlType)cMsg.controlType), (ControlType)cMsg.controlType, true);
                this._configMgr.dbManager.UpdateControlName(cMsg.controlId, cMsg.name);

                // This Control constructor also takes the device message by ref, unlike the other
                // two clone paths.
                Control c = new Control(_configMgr, cl, parentDevice, ref dMsg, deviceControl, cMsg);
                if (cMsg.controlType == (uint)ControlType.Selector && !CDeviceControl.staticSelDeviceControlIDs.Contains(dcMsg.deviceControlTypeId))
                {
                    c.Value.IsDynamicSelector = true;
                }

                if (c.Value != null)
                {
                    c.Value.SelectionCount = cMsg.controlSelections.Count;
                }

                foreach (MsgDevice.Control.ControlSelection csMsg in cMsg.controlSelections)
                {
                    // Selections are recreated by name only, through CreateControlSelection,
                    // rather than from the whole selection message.
                    ControlSelection.CreateControlSelection(this._configMgr, c, csMsg.name);
                }

                assignPeriphParams(_configMgr, parentDevice, dcMsg.deviceControlTypeId, dcMsg.mode, cl, c, cMsg.sequence);

                if (c.Enabled != null)
                {
                    this._configMgr.dbManager.UpdateControlParam(c.Enabled.CPMessage);
                }
                if (c.Label != null)
                {
                    this._configMgr.dbManager.UpdateControlParam(c.Label.CPMessage);
                }
                if (c.Value != null)
                {
                    this._configMgr.dbManager.UpdateControlParam(c.Value.CPMessage);
                }
                // ToggleType, Binary, SelectionCountParameter and Lock are stored only on this
                // path. cloneForAdd starts controls without them.
                if (c.ToggleType != null)
                {
                    this._configMgr.dbManager.UpdateControlParam(c.ToggleType.CPMessage);
                }
                if (c.Input != null)
                {
                    this._configMgr.dbManager.UpdateControlParam(c.Input.CPMessage);
                }
                if (c.Binary != null)
                {
                    this._configMgr.dbManager.UpdateControlParam(c.Binary.CPMessage);
                }
                if (c.SelectionCountParameter != null)
                {
                    this._configMgr.dbManager.UpdateControlParam(c.SelectionCountParameter.CPMessage);
                }
                if (c.Lock != null)
                {
                    this._configMgr.dbManager.UpdateControlParam(c.Lock.CPMessage);
                }
                if (c.AuxMono != null)
                {
                    this._configMgr.dbManager.UpdateControlParam(c.AuxMono.CPMessage);
                }
                if (c.AmpMute != null)
                {
                    this._configMgr.dbManager.UpdateControlParam(c.AmpMute.CPMessage);
                }
                if (c.LineMute != null)
                {
                    this._configMgr.dbManager.UpdateControlParam(c.LineMute.CPMessage);
                }
                if (c.HeadphoneMute != null)
                {
                    this._configMgr.dbManager.UpdateControlParam(c.HeadphoneMute.CPMessage);
                }

                // Each pin parameter is stored on its own. Pins are bound per slot by
                // assignPeriphParams for logic-in selectors.
                if (c.Pins != null)
                {
                    foreach (ControlParameter pin in c.Pins)
                    {
                        this._configMgr.dbManager.UpdateControlParam(pin.CPMessage);
                    }
                }
            }

            // Same mode write as cloneForAdd, using the mode index copied from this template.
            if (this._modeIndex > 0)
            {
                parentDevice.Peripherals[0].PeripheralParameters[this._modeIndex].setValue(this._mode);
            }

            for (uint grpNum = 0; grpNum < deviceControl.Controls.Count; grpNum++)
            {
                foreach (Control c in deviceControl.Controls[grpNum])
                {
                    if (c.Enabled != null)
                    {
                        if (c.Enabled.PeripheralParameter != null)
                        {
                            c.Enabled.setValue(true);
                        }
                    }

                    if (c.Label != null)
                    {
                        // Label is set to the new name even when it has no peripheral parameter,
                        // unlike cloneForAdd.
                        c.Label.setValue(c.Name);
                    }

                    if (c.Value != null && !c.Value.IsReadOnly)
                    {
                        // On RAD26_DISPLAY, writable values are set whether bound or not: Line
                        // controls get 1 and all others are cleared. Other types clear only bound
                        // values. Clearing always queues sync here.
                        if (deviceControl.DeviceControlTypeID == DeviceControl.RAD26_DISPLAY)
                        {
                            if (c.ControlTypeID == ControlType.Line)
                            {
                                c.Value.setValue(1u);
                            }
                            else
                            {
                                c.Value.clearValue(true);
                            }
                        }
                        else if (c.Value.PeripheralParameter != null)
                        {
                            c.Value.clearValue(true);
                        }
                    }

                    // Each remaining parameter is set to the value already in its own CPMessage.
                    // Stored pasted values thus go through setValue and are not just left in the
                    // message.
                    if (c.ToggleType != null)
                    {
                        c.ToggleType.setValue(c.ToggleType.CPMessage.value);
                    }

                    // Inputs of read-only controls are not written back.
                    if (c.Input != null && !c.ReadOnly)
                    {
                        c.Input.setValue(c.Input.CPMessage.value);
                    }

                    if (c.Binary != null)
                    {
                        c.Binary.setValue(c.Binary.CPMessage.value);
                    }

                    if (c.SelectionCountParameter != null)
                    {
                        c.SelectionCountParameter.setValue(c.SelectionCountParameter.CPMessage.value);
                    }

                    if (c.Lock != null)
                    {
                        c.Lock.setValue(c.Lock.CPMessage.value);
                    }

                    if (c.ForegroundColor != null)
                    {
                        c.ForegroundColor.setValue(c.ForegroundColor.CPMessage.value);
                    }

                    if (c.BackgroundColor != null)
                    {
                        c.BackgroundColor.setValue(c.BackgroundColor.CPMessage.value);
                    }

                    if (c.ScreenColor != null)
                    {
                        c.ScreenColor.setValue(c.ScreenColor.CPMessage.value);
                    }

                    if (c.Theme != null)
                    {
                        c.Theme.setValue(c.Theme.CPMessage.value);
                    }

                    if (c.FontSize != null)
                    {
                        c.FontSize.setValue(c.FontSize.CPMessage.value);
                    }

                    if (c.AuxMono != null)
                    {
                        c.AuxMono.setValue(c.AuxMono.CPMessage.value);
                    }

                    if (c.AmpMute != null)
                    {
                        c.AmpMute.setValue(c.AmpMute.CPMessage.value);
                    }

                    if (c.LineMute != null)
                    {
                        c.LineMute.setValue(c.LineMute.CPMessage.value);
                    }

                    if (c.HeadphoneMute != null)
                    {
                        c.HeadphoneMute.setValue(c.HeadphoneMute.CPMessage.value);
                    }

                    if (c.Elements != null)
                    {
                        c.Elements.setValue(c.Elements.CPMessage.value);
                    }
                }
            }

            return deviceControl;
        }

        /// <summary>
        /// Works out which peripheral parameter IDs belong to control c and binds them from
        /// configMgr.PeripheralParameters. Controls that isControlListItem treats as list items use
        /// per-item IDs found by sequence. Other controls use the list's group-wide IDs. An ID left
        /// at zero means nothing is bound. The mute and mono parameters come from fixed keys on the
        /// device's first peripheral.
        /// </summary>
        internal static void assignPeriphParams(ConfigManager configMgr, Device parentDevice, uint dcTypeId, uint mode, ControlList cl, Control c, uint sequence)
        {
            uint lblId = 0;
            uint vlueId = 0;
            uint inputId = 0;
            uint enId = 0;
            uint auxMonoID = 0;
            uint ampMuteID = 0;
            uint lineMuteID = 0;
            uint headMuteID = 0;
            // The list-item path gives each control its own slot by sequence, so controls in one
            // list do not share peripheral parameters.
            if (CDeviceControl.isControlListItem(configMgr, dcTypeId, mode, c.ControlTypeID))
            {
                // RAD26_DISPLAY reuses enId. It first holds the item-type slot, which is given the
                // control type as an integer at once, and then holds the enabled slot. lblId stays
                // 0, so display labels are never bound. Label controls get no value ID, and Level
                // controls use a separate level value slot.
                if (dcTypeId == DeviceControl.RAD26_DISPLAY)
                {
                    enId = cl.getListItemTypePeriphParamId(parentDevice, sequence);
                    configMgr.PeripheralParameters[enId].IntegerValue = (int)c.ControlTypeID;

                    enId = cl.getListItemRAD26EnabledPeriphParamId(parentDevice, sequence);
                    if (c.ControlTypeID == ControlType.Level)
                    {
                        vlueId = cl.getListItemRAD26LevelValuePeriphParamId(parentDevice, sequence);
                    }
                    else if (c.ControlTypeID != ControlType.Label)
                    {
                        vlueId = cl.getListItemValuePeriphParamId(parentDevice, sequence);
                    }
                }
                else
                {
                    enId = cl.getListItemTypePeriphParamId(parentDevice, sequence);
                    lblId = cl.getListItemLabelPeriphParamId(parentDevice, sequence);
                    vlueId = cl.getListItemValuePeriphParamId(parentDevice, sequence);
                }

                // Logic-in selectors bind one input slot per pin, at sequence plus the pin index.
                // For example, sequence 4 with three pins binds slots 4, 5 and 6. inputId stays 0
                // on this path, so c.Input is not bound.
                if (c.ControlTypeID == ControlType.Selector &&
                    (dcTypeId == DeviceControl.DR4_LOGIC_IN ||
                     dcTypeId == DeviceControl.RAD16z_LOGIC_IN ||
                     dcTypeId == DeviceControl.RAD26_GENERIC_LOGIC_IN ||
                     dcTypeId == DeviceControl.RAD26_PLUG_DETECT_LOGIC_IN))
                {
                    for (int x = 0; x < c.Pins.Count; x ++)
                    {
                        ControlParameter pin = c.Pins[x];

                        uint inID1 = cl.getListItemInputPeriphParamId(parentDevice, sequence + (uint)x);
                        pin.PeripheralParameter = configMgr.PeripheralParameters[inID1];
                    }
                }
                else
                {
                    inputId = cl.getListItemInputPeriphParamId(parentDevice, sequence);
                }
            }
            else
            {
                enId = cl.getEnabledPeriphParamId(parentDevice);
                lblId = cl.getLabelPeriphParamId(parentDevice);
                if (c.ControlTypeID != ControlType.Selector)
                {
                    vlueId = cl.getValuePeriphParamId(parentDevice);
                }
            }

            // A nonzero ID needs the matching parameter object on c, because these assignments do
            // not check it for null.
            if (enId != 0)
            {
                c.Enabled.PeripheralParameter = configMgr.PeripheralParameters[enId];
            }
            if (lblId != 0)
            {
                c.Label.PeripheralParameter = configMgr.PeripheralParameters[lblId];
            }
            if (vlueId != 0)
            {
                c.Value.PeripheralParameter = configMgr.PeripheralParameters[vlueId];
            }
            if (inputId != 0)
            {
                c.Input.PeripheralParameter = configMgr.PeripheralParameters[inputId];
            }

            // The mute and mono IDs are read from the device's first peripheral under fixed keys.
            // They are looked up only when the control has that parameter, and then resolved by ID
            // in configMgr.PeripheralParameters below.
            if (c.AuxMono != null)
            {
                auxMonoID = parentDevice.Peripherals[0].PeripheralParameters[8960u].PeripheralParameterID;
            }

            if (c.AmpMute != null)
            {
                ampMuteID = parentDevice.Peripherals[0].PeripheralParameters[7936u].PeripheralParameterID;
            }

            if (c.LineMute != null)
            {
                lineMuteID = parentDevice.Peripherals[0].PeripheralParameters[8704u].PeripheralParameterID;
            }

            if (c.HeadphoneMute != null)
            {
                headMuteID = parentDevice.Peripherals[0].PeripheralParameters[8448u].PeripheralParameterID;
            }

            if (auxMonoID != 0)
            {
                c.AuxMono.PeripheralParameter = configMgr.PeripheralParameters[auxMonoID];
            }
            if (ampMuteID != 0)
            {
                c.AmpMute.PeripheralParameter = configMgr.PeripheralParameters[ampMuteID];
            }
            if (lineMuteID != 0)
            {
                c.LineMute.PeripheralParameter = configMgr.PeripheralParameters[lineMuteID];
            }
            if (headMuteID != 0)
            {
                c.HeadphoneMute.PeripheralParameter = configMgr.PeripheralParameters[headMuteID];
            }
        }

        // Create Control Lists
        internal static CDeviceControl createRelayOut(ConfigManager configMgr, uint mode)
        {
            // Relay template with mode index 0, so its mode is never written to a peripheral
            // parameter. Mode 0 makes one toggle; any other mode makes a selector with two
            // selections.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.RELAY_OUT, 0, mode);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.Toggle);
            controlTypes.Add(ControlType.Selector);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes,
                                             ControlType.Uncontrollable, false, 2, 0x0, 0x0, 0x0, 0x0, 61952, 0x0, 0x0);

            if (mode == 0)
            {
                cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Toggle, false));
            }
            else
            {
                Control c = new Control(configMgr, cl, deviceControl, ControlType.Selector, false);
                // The selection count is set to match the two ControlSelections created just
                // below.
                c.Value.SelectionCount = 2;
                new ControlSelection(configMgr, c, "Off");
                new ControlSelection(configMgr, c, "On");
                cl.Add(c);
            }

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createLogicIn(ConfigManager configMgr, uint mode)
        {
            // Mode 0 makes a toggle, mode 1 a command, and any other mode a two-choice selector.
            // Every control is built with the Control constructor's flag set to true.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.LOGIC_IN, 0, mode);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.Toggle);
            controlTypes.Add(ControlType.Command);
            controlTypes.Add(ControlType.Selector);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.Uncontrollable, true,
                                             4, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 62464);

            if (mode == 0)
            {
                cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Toggle, true));
            }
            else if (mode == 1)
            {
                cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Command, true));
            }
            else
            {
                Control c = new Control(configMgr, cl, deviceControl, ControlType.Selector, true);
                c.Value.SelectionCount = 2;
                new ControlSelection(configMgr, c, "Open");
                new ControlSelection(configMgr, c, "Closed");
                cl.Add(c);
            }

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createDR1(ConfigManager configMgr)
        {
            // Single Level control in mode 1. The nonzero mode index lets the clone paths and
            // setMode write the mode to the device.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.DR1, 335360, 1);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.Level);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes,
                                             ControlType.Uncontrollable, false, 1, 7936, 139520, 205312, 0x0, 0x0, 0x0, 0x0);

            cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Level, false));

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createDR2Combo(ConfigManager configMgr, uint mode)
        {
            // Mode 2 makes one dynamic selector. Every other mode makes three toggles in a list
            // that also allows Command. isControlListItem treats only mode 4 of this type as list
            // items.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.DR2, 335360, mode);
            ControlList cl = null;
            Control c = null;
            List<ControlType> controlTypes = new List<ControlType>();

            if (mode == 2)
            {
                controlTypes.Add(ControlType.Selector);

                cl = new ControlList(configMgr, deviceControl, controlTypes,
                                     ControlType.Uncontrollable, false, 1, 8192, 0x0, 205568, 353280, 33280, 245248, 0x0);

                c = new Control(configMgr, cl, deviceControl, ControlType.Selector, false);
                c.Value.IsDynamicSelector = true;
                cl.Add(c);
            }
            else
            {
                controlTypes.Add(ControlType.Toggle);
                controlTypes.Add(ControlType.Command);

                cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.Toggle, false,
                                     20, 8192, 0x0, 0x0, 353280, 33280, 245248, 0x0);

                cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Toggle, false));
                cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Toggle, false));
                cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Toggle, false));
            }

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createDR3Combo(ConfigManager configMgr, uint mode)
        {
            // Modes 24 and 8 make a single group 0 with three Level controls. Any other mode makes
            // a group 0 with one Level control, plus a group 1. That group 1 holds a dynamic
            // selector in mode 3 and three toggles otherwise. setMode and the clone paths' group-1
            // remapping rely on this layout.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.DR3, 335360, mode);
            ControlList cl = null;
            Control c = null;
            List<ControlType> controlTypes = null;

            if (mode != 24 && mode != 8)
            {
                controlTypes = new List<ControlType>();
                controlTypes.Add(ControlType.Level);

                cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.Uncontrollable, false,
                                     20, 7936, 139520, 205312, 0x0, 0x0, 0x0, 0x0);

                cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Level, false));

                deviceControl.Controls.Add(0, cl);

                if (mode == 3)
                {
                    controlTypes = new List<ControlType>();
                    controlTypes.Add(ControlType.Selector);

                    cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.Uncontrollable, false,
                                         1, 8192, 0x0, 205568, 353280, 33280, 245248, 0x0);

                    c = new Control(configMgr, cl, deviceControl, ControlType.Selector, false);
                    c.Value.IsDynamicSelector = true;
                    cl.Add(c);

                    deviceControl.Controls.Add(1, cl);
                }
                else
                {
                    controlTypes = new List<ControlType>();
                    controlTypes.Add(ControlType.Toggle);
                    controlTypes.Add(ControlType.Command);

                    cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.Toggle, false,
                                         20, 8192, 0x0, 0x0, 353280, 33280, 245248, 0x0);

                    cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Toggle, false));
                    cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Toggle, false));
                    cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Toggle, false));

                    deviceControl.Controls.Add(1, cl);
                }
            }
            else
            {
                controlTypes = new List<ControlType>();
                controlTypes.Add(ControlType.Level);

                cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.Level, false,
                                     20, 8192, 0x0, 0x0, 353280, 172032, 245248, 0x0);

                cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Level, false));
                cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Level, false));
                cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Level, false));

                deviceControl.Controls.Add(0, cl);
            }

            return deviceControl;
        }

        // Put controls with mode i/c type in a single ControlList with an item list index, otherwise we will have separate ControlList
        internal static bool isControlListItem(ConfigManager configMgr, uint dcTypeId, uint mode, ControlType controlType)
        {
            // The result decides in assignPeriphParams whether the control binds per-item slots by
            // sequence or the list's group-wide IDs.
            bool ret = false;

            // Every type numbered at or above DR4_LOGIC_IN counts as a list item, which depends on
            // the numeric order of the constants. For DR3, mode 5 counts for all but Level, and
            // modes 24 and 8 count for every type. For example, DR3 mode 5 with a Toggle gives
            // true, while with a Level it gives false.
            if (dcTypeId == DeviceControl.RELAY_OUT || dcTypeId == DeviceControl.LOGIC_IN || dcTypeId >= DeviceControl.DR4_LOGIC_IN)
            {
                ret = true;
            }
            else if (dcTypeId == DeviceControl.DR2)
            {
                if (mode == 4)
                {
                    ret = true;
                }
            }
            else if (dcTypeId == DeviceControl.DR3)
            {
                if (mode == 5 && controlType != ControlType.Level)
                {
                    ret = true;
                }

                if (mode == 24 || mode == 8)
                {
                    ret = true;
                }
            }

            return ret;
        }

        internal static CDeviceControl createThirdParty(ConfigManager configMgr, uint mode)
        {
            // Starts with an empty list that allows Level, Selector, Toggle and Command. Its
            // controls come later from messages through the clone paths.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.THRD_PRTY, 0, mode);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.Level);
            controlTypes.Add(ControlType.Selector);
            controlTypes.Add(ControlType.Toggle);
            controlTypes.Add(ControlType.Command);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes,
                                             ControlType.Uncontrollable, false, 1000, 0x0, 0x0, 0x0, 0x0, 61952, 0x0, 0x0);

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createEvents(ConfigManager configMgr, uint mode)
        {
            // Like the third-party template, this starts with an empty list and the list flag set
            // to true.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.EVENTS, 0, mode);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.Selector);
            controlTypes.Add(ControlType.Toggle);
            controlTypes.Add(ControlType.Command);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes,
                                             ControlType.Uncontrollable, true, 1000, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0);

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createDR4LogicIns(ConfigManager configMgr)
        {
            // No controls are made here. Logic-in controls come from messages, and cloneForRead
            // then calls setPorts on group 0.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.DR4_LOGIC_IN, 0, 1);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.Selector);
            controlTypes.Add(ControlType.Toggle);
            controlTypes.Add(ControlType.Command);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.Toggle, true,
                                             8, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 25856);

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createDR4LogicOuts(ConfigManager configMgr)
        {
            // Eight toggle controls, one per slot, built with the Control flag false.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.DR4_LOGIC_OUT, 0, 1);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.Selector);
            controlTypes.Add(ControlType.Toggle);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.Toggle, false,
                                             8, 0x0, 0x0, 0x0, 0x0, 30976, 0x0, 0x0);

            for (int x = 0; x < 8; x++)
            {
                cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Toggle, false));
            }

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createDR4Levels(ConfigManager configMgr)
        {
            // Eight Level controls, each built with the Control flag true.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.DR4_LVLS, 0, 1);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.Level);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.Toggle, true,
                                             8, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 164608);

            for (int x = 0; x < 8; x++)
            {
                cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Level, true));
            }

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createDR4IRIns(ConfigManager configMgr)
        {
            // Six toggles with the Control flag true; the list's other type argument is Level.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.DR4_IR, 0, 1);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.Toggle);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.Level, false,
                                             6, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 28416);

            for (int x = 0; x < 6; x++)
            {
                cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Toggle, true));
            }

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createDR5LogicIO(ConfigManager configMgr)
        {
            // Eight toggles in a list that also allows Command.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.DR5_LOGIC_IO, 0, 1);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.Toggle);
            controlTypes.Add(ControlType.Command);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.Level, false,
                                             8, 0x0, 0x0, 0x0, 0x0, 28416, 0x0, 25856);

            for (int x = 0; x < 8; x++)
            {
                cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Toggle, false));
            }

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createHAL2IRIns(ConfigManager configMgr)
        {
            // Built with mode 0. cloneForRead places HAL2_IR controls by the device control's
            // sequence minus one.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.HAL2_IR, 0, 0);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.Toggle);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.Toggle, false,
                                             4, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 63488);

            for (int x = 0; x < 4; x++)
            {
                cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Toggle, true));
            }

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createRAD27USBConnectStatus(ConfigManager configMgr)
        {
            // One toggle in a single-entry list.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.RAD27_USB_CONNECT_STATUS, 0, 0);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.Toggle);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.Uncontrollable, true,
                                             1, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 8960);

            cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Toggle, true));

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createExp3xLogicOut(ConfigManager configMgr, uint mode)
        {
            // Same shape as createRelayOut: mode 0 makes a toggle, and any other mode makes an
            // Off/On selector.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.EXP3X_LOGIC_OUT, 0, mode);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.Toggle);
            controlTypes.Add(ControlType.Selector);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.Toggle, false,
                                             8, 0x0, 0x0, 0x0, 0x0, 62976, 0x0, 0x0);

            if (mode == 0)
            {
                cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Toggle, false));
            }
            else
            {
                Control c = new Control(configMgr, cl, deviceControl, ControlType.Selector, false);
                c.Value.SelectionCount = 2;
                new ControlSelection(configMgr, c, "Off");
                new ControlSelection(configMgr, c, "On");
                cl.Add(c);
            }

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createRAD16zLogicIns(ConfigManager configMgr)
        {
            // Empty list for the two logic inputs. The controls are filled in from messages.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.RAD16z_LOGIC_IN, 0, 1);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.Selector);
            controlTypes.Add(ControlType.Toggle);
            controlTypes.Add(ControlType.Command);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.Toggle, true,
                                             2, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 9216);

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createRAD16zLogicOuts(ConfigManager configMgr)
        {
            // Two toggles, one for each slot.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.RAD16z_LOGIC_OUT, 0, 1);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.Selector);
            controlTypes.Add(ControlType.Toggle);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.Toggle, false,
                                             2, 0x0, 0x0, 0x0, 0x0, 9728, 0x0, 0x0);

            for (int x = 0; x < 2; x++)
            {
                cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Toggle, false));
            }

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createRAD26GenericLogicIns(ConfigManager configMgr)
        {
            // Empty list. These controls are bound per pin by assignPeriphParams when they are
            // selectors.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.RAD26_GENERIC_LOGIC_IN, 0, 1);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.Selector);
            controlTypes.Add(ControlType.Toggle);
            controlTypes.Add(ControlType.Command);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.Toggle, true,
                                             3, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 61952);

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createRAD26PlugDetectLogicIns(ConfigManager configMgr)
        {
            // Empty list with the same allowed types as the generic logic inputs.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.RAD26_PLUG_DETECT_LOGIC_IN, 0, 1);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.Selector);
            controlTypes.Add(ControlType.Toggle);
            controlTypes.Add(ControlType.Command);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.Toggle, true,
                                             2, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 61440);

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createRAD26Display(ConfigManager configMgr)
        {
            // Allows six control types and starts with none. In assignPeriphParams, each item's
            // type is written to the device and Label items are not bound.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.RAD26_DISPLAY, 0, 0);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.Selector);
            controlTypes.Add(ControlType.Toggle);
            controlTypes.Add(ControlType.Command);
            controlTypes.Add(ControlType.Level);
            controlTypes.Add(ControlType.Line);
            controlTypes.Add(ControlType.Label);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.Toggle, false,
                                             40, 0x0, 0x0, 0x0, 474112, 353280, 0x0, 0x0);

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createRAD26LogicOuts(ConfigManager configMgr)
        {
            // Makes two toggle controls, one fewer than the list's count argument of 3.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.RAD26_LOGIC_OUT, 0, 1);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.Selector);
            controlTypes.Add(ControlType.Toggle);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.Toggle, false,
                                             3, 0x0, 0x0, 0x0, 0x0, 62976, 0x0, 0x0);

            for (int x = 0; x < 2; x++)
            {
                cl.Add(new Control(configMgr, cl, deviceControl, ControlType.Toggle, false));
            }

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createRAD26DisplayParms(ConfigManager configMgr)
        {
            // One list that allows only DisplayParms controls and starts empty.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.RAD26_DISPLAY_PARMS, 0, 0);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.DisplayParms);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.DisplayParms, false,
                                             1, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0);

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createRAD26InputBlockParms(ConfigManager configMgr)
        {
            // Same single empty DisplayParms list, for the input-block type.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.RAD26_INPUT_BLK_PARMS, 0, 0);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.DisplayParms);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.DisplayParms, false,
                                             1, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0);

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        internal static CDeviceControl createRAD26OutputBlockParms(ConfigManager configMgr)
        {
            // Same single empty DisplayParms list, for the output-block type.
            CDeviceControl deviceControl = new CDeviceControl(configMgr, DeviceControl.RAD26_OUTPUT_BLK_PARMS, 0, 0);
            List<ControlType> controlTypes = new List<ControlType>();

            controlTypes.Add(ControlType.DisplayParms);

            ControlList cl = new ControlList(configMgr, deviceControl, controlTypes, ControlType.DisplayParms, false,
                                             1, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0, 0x0);

            deviceControl.Controls.Add(0, cl);

            return deviceControl;
        }

        /// <summary>
        /// Replaces the control groups for a new mode. Each group is cleared, and the pending
        /// MessageBuilder batch is sent and a new one started before DeviceFactory builds the
        /// replacement lists. The new mode is then stored in the database, a device sync message is
        /// queued, the peripheral mode parameter is set and SelectedModeIndex is raised. Asking for
        /// the current mode returns at once with no messages.
        /// </summary>
        protected override void setMode(uint mode, bool addToUndo)
        {
            if (mode == this._mode)
            {
                return;
            }

            ControlList cl = null;

            if (this._dcTypeID != DeviceControl.DR3) // all other device controls do not have mode list items
            {
                // The group's controls are cleared before the dictionary entry is dropped, so the
                // old list is emptied, not just detached.
                this.Controls[0].Clear();
                this.Controls.Clear();

                // Sending here puts everything queued during the teardown into its own batch.
                // Writes made while the new list is built go into the batch started next.
                MessageBuilder.SendMessage(_configMgr, true);
                MessageBuilder.StartMessage();

                cl = DeviceFactory.GetControlList(_configMgr, this._parentDevice, this, mode, 0);
                this.Controls.Add(0, cl);
            }
            else // DR3
            {
                // DR3 from mode 3: going to mode 5 replaces only group 1 and keeps the Level list
                // in group 0. Going to 24 or 8 clears both groups and builds only group 0, the
                // single Level list those modes use.
                if (this._mode == 3)
                {
                    if (mode == 5)
                    {
                        this.Controls[1].Clear();
                        this.Controls.Remove(1);

                        MessageBuilder.SendMessage(_configMgr, true);
                        MessageBuilder.StartMessage();

                        cl = DeviceFactory.GetControlList(_configMgr, this._parentDevice, this, mode, 1);
                        this.Controls.Add(1, cl);
                    }
                    else // other 2 modes are the same
                    {
                        this.Controls[0].Clear();
                        this.Controls[1].Clear();
                        this.Controls.Clear();

                        MessageBuilder.SendMessage(_configMgr, true);
                        MessageBuilder.StartMessage();

                        cl = DeviceFactory.GetControlList(_configMgr, this._parentDevice, this, mode, 0);
                        this.Controls.Add(0, cl);
                    }
                }
                else if (this._mode == 5)
                {
                    // Mirror of the mode 3 case: from mode 5 to mode 3 only group 1 changes.
                    if (mode == 3)
                    {
                        this.Controls[1].Clear();
                        this.Controls.Remove(1);

                        MessageBuilder.SendMessage(_configMgr, true);
                        MessageBuilder.StartMessage();

                        cl = DeviceFactory.GetControlList(_configMgr, this._parentDevice, this, mode, 1);
                        this.Controls.Add(1, cl);
                    }
                    else // other 2 modes are the same
                    {
                        this.Controls[0].Clear();
                        this.Controls[1].Clear();
                        this.Controls.Clear();

                        MessageBuilder.SendMessage(_configMgr, true);
                        MessageBuilder.StartMessage();

                        cl = DeviceFactory.GetControlList(_configMgr, this._parentDevice, this, mode, 0);
                        this.Controls.Add(0, cl);
                    }
                }
                else
                {
                    // Clear and remove the single control list
                    this.Controls[0].Clear();
                    // From any other DR3 mode, only group 0 exists. It is cleared, and both groups
                    // are built for the new mode.
                    this.Controls.Clear();

                    MessageBuilder.SendMessage(_configMgr, true);
                    MessageBuilder.StartMessage();

                    cl = DeviceFactory.GetControlList(_configMgr, this._parentDevice, this, mode, 0);
                    this.Controls.Add(0, cl);

                    cl = DeviceFactory.GetControlList(_configMgr, this._parentDevice, this, mode, 1);
                    this.Controls.Add(1, cl);
                }
            }

            // The database and the device sync message are updated before _mode changes. _mode is
            // then set, so the peripheral write below sends the new mode.
            this._configMgr.dbManager.UpdateDeviceControlMode(this._deviceControlID, mode);
            MessageBuilder.AddWriteMessage(this._parentDevice.getDeviceSyncMessage());

            this._mode = mode;
            if (this._modeIndex != 0)
            {
                this._parentDevice.Peripherals[0].PeripheralParameters[this._modeIndex].setValue(this._mode);
            }

            // Listeners bound to SelectedModeIndex are told to refresh once the groups and mode
            // are in place.
            base.RaisePropertyChanged("SelectedModeIndex");
        }
    }
}
