/*
 * Builds model-specific Device objects and device controls. The uint model is cast to DeviceModel
 * and a switch picks the concrete class, with SBR as the fallback for any value not listed.
 * GetDevice and PasteDevice have four variants: a fresh device on a port, a device from a model
 * message, a copy of an existing device, and a pasted device. The DeviceControl lookups all share
 * one static registry of template controls. The registry is rebuilt from the given ConfigManager
 * on every lookup, and each request is answered by cloning the first template whose type ID and
 * mode match.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;

using Elsalix.ElsalixFrame.Utilities;
using Elsalix.common.messages;
using Elsalix.common.messages.ops;
using Elsalix.Rooster.Comm;

namespace Elsalix.Rooster.Model {
    /// <summary>
    /// This class handles the creation of the appropriate Device object.
    /// It is important to use this class rather than create the device objects driectly
    /// because there is some internal registry data created and used by this class.
    /// </summary>
    public class DeviceFactory {
        /// <summary>
        /// Component and class names handed to ElsalixException so that errors from these lookups
        /// can be traced to this factory.
        /// </summary>
        protected const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "Device";

        /// <summary>
        /// Template controls, one per type and mode combination, built by
        /// createDeviceControlRegistry. It is static, so every ConfigManager that calls the lookups
        /// shares it and overwrites it. It stays null until the first lookup.
        /// </summary>
        private static List<CDeviceControl> _dcRegistry;
        /// <summary>
        /// Allocates the list on the first call and clears it on later calls, so the registry is
        /// always the thirty-one templates below built against the ConfigManager just passed in,
        /// never an accumulation of earlier ones. The lookups scan it in insertion order and stop
        /// at the first match, so order decides which template wins if two ever report the same
        /// type ID and mode.
        /// </summary>
        private static void createDeviceControlRegistry(ConfigManager configMgr) {
            if (_dcRegistry == null) {
                _dcRegistry = new List<CDeviceControl>();
            } else {
                _dcRegistry.Clear();
            }

            //note: must always create controls for mode 0 first

            _dcRegistry.Add(CDeviceControl.createRelayOut(configMgr, 0));
            _dcRegistry.Add(CDeviceControl.createRelayOut(configMgr, 1));
            _dcRegistry.Add(CDeviceControl.createLogicIn(configMgr, 0));
            _dcRegistry.Add(CDeviceControl.createLogicIn(configMgr, 1));
            _dcRegistry.Add(CDeviceControl.createLogicIn(configMgr, 2));
            _dcRegistry.Add(CDeviceControl.createDR1(configMgr));
            _dcRegistry.Add(CDeviceControl.createDR2Combo(configMgr, 2));
            _dcRegistry.Add(CDeviceControl.createDR2Combo(configMgr, 4));
            _dcRegistry.Add(CDeviceControl.createDR3Combo(configMgr, 3));
            _dcRegistry.Add(CDeviceControl.createDR3Combo(configMgr, 5));
            _dcRegistry.Add(CDeviceControl.createDR3Combo(configMgr, 24));
            _dcRegistry.Add(CDeviceControl.createThirdParty(configMgr, 0));
            _dcRegistry.Add(CDeviceControl.createDR4LogicIns(configMgr));
            _dcRegistry.Add(CDeviceControl.createDR4LogicOuts(configMgr));
            _dcRegistry.Add(CDeviceControl.createDR4Levels(configMgr));
            _dcRegistry.Add(CDeviceControl.createDR4IRIns(configMgr));
            _dcRegistry.Add(CDeviceControl.createDR5LogicIO(configMgr));
            _dcRegistry.Add(CDeviceControl.createHAL2IRIns(configMgr));
            _dcRegistry.Add(CDeviceControl.createRAD27USBConnectStatus(configMgr));
            _dcRegistry.Add(CDeviceControl.createExp3xLogicOut(configMgr, 0));
            _dcRegistry.Add(CDeviceControl.createExp3xLogicOut(configMgr, 1));
            _dcRegistry.Add(CDeviceControl.createRAD16zLogicIns(configMgr));
            _dcRegistry.Add(CDeviceControl.createRAD16zLogicOuts(configMgr));
            _dcRegistry.Add(CDeviceControl.createEvents(configMgr, 0));
            _dcRegistry.Add(CDeviceControl.createRAD26GenericLogicIns(configMgr));
            _dcRegistry.Add(CDeviceControl.createRAD26PlugDetectLogicIns(configMgr));
            _dcRegistry.Add(CDeviceControl.createRAD26Display(configMgr));
            _dcRegistry.Add(CDeviceControl.createRAD26LogicOuts(configMgr));
            _dcRegistry.Add(CDeviceControl.createRAD26DisplayParms(configMgr));
            _dcRegistry.Add(CDeviceControl.createRAD26InputBlockParms(configMgr));
            _dcRegistry.Add(CDeviceControl.createRAD26OutputBlockParms(configMgr));
        }

        /// <summary>
        /// Creates a new device attached to ParentPort. Only the EXP1x, EXP2x, EXP3x, EXP5x and
        /// EXP7x constructors receive addSyncMessage. The other models ignore it.
        /// </summary>
        internal static Device GetDevice(ConfigManager configMgr, DevicePort ParentPort, uint model, bool addSyncMessage = true) {
            Device device = null;
            // Casting a uint to an enum never fails in C#, so an unknown number such as 9999 is
            // not rejected here and falls through to the default SBR branch.
            DeviceModel dm = (DeviceModel)model;
            switch (dm) {
                case DeviceModel.EXP1:
                    device = new EXP1(configMgr, ParentPort, model);
                    break;
                case DeviceModel.EXP1X:
                    device = new EXP1x(configMgr, ParentPort, model, addSyncMessage);
                    break;
                case DeviceModel.EXP2X:
                    device = new EXP2x(configMgr, ParentPort, model, addSyncMessage);
                    break;
                case DeviceModel.EXP3X:
                    device = new EXP3x(configMgr, ParentPort, model, addSyncMessage);
                    break;
                case DeviceModel.EXP5X:
                    device = new EXP5x(configMgr, ParentPort, model, addSyncMessage);
                    break;
                case DeviceModel.EXP7X:
                    device = new EXP7x(configMgr, ParentPort, model, addSyncMessage);
                    break;
                case DeviceModel.HAL1:
                case DeviceModel.HAL2:
                case DeviceModel.HAL3:
                case DeviceModel.HAL1X:
                case DeviceModel.HAL4:
                case DeviceModel.HAL3s:
                    // All six HAL models are refused on this path with an EmergencyStop severity.
                    // HAL objects come only from the message overload or the copy overload below.
                    throw new ElsalixException(ElsalixException.Severity.EmergencyStop, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "HAL device creation not supported in this release");
                case DeviceModel.AM1:
                    device = new AM1(configMgr, ParentPort, model);
                    break;
                case DeviceModel.AM2:
                    device = new AM2(configMgr, ParentPort, model);
                    break;
                case DeviceModel.Pager1:
                    device = new Pager1(configMgr, ParentPort, model);
                    break;
                case DeviceModel.DR1:
                    device = new DR1(configMgr, ParentPort, model);
                    break;
                case DeviceModel.DR2:
                    device = new DR2(configMgr, ParentPort, model);
                    break;
                case DeviceModel.DR3:
                    device = new DR3(configMgr, ParentPort, model);
                    break;
                case DeviceModel.DR4:
                    device = new DR4(configMgr, ParentPort, model);
                    break;
                case DeviceModel.DR5:
                    device = new DR5(configMgr, ParentPort, model);
                    break;
                case DeviceModel.DR6:
                    device = new DR6(configMgr, ParentPort, model);
                    break;
                case DeviceModel.RAD16z:
                    device = new RAD16z(configMgr, ParentPort, model);
                    break;
                case DeviceModel.RAD26:
                    device = new RAD26(configMgr, ParentPort, model);
                    break;
                // Any model that no case names, including values outside the enum, becomes an SBR.
                default: device = new SBR(configMgr, ParentPort, model);
                    break;
            }

            return device;
        }
        /// <summary>
        /// Rebuilds a device from a model message, with the model taken from DeviceMessage.model.
        /// Unlike the port overload, this one does construct all six HAL types. Each HAL
        /// constructor on this path registers the device with the ConfigManager, as HAL.cs shows.
        /// </summary>
        internal static Device GetDevice(ConfigManager configMgr, Elsalix.common.messages.model.Device DeviceMessage) {
            Device device = null;
            DeviceModel dm = (DeviceModel)DeviceMessage.model;
            switch (dm) {
                case DeviceModel.HAL1:
                    device = new HAL1(configMgr, DeviceMessage);
                    break;
                case DeviceModel.HAL2:
                    device = new HAL2(configMgr, DeviceMessage);
                    break;
                case DeviceModel.HAL3:
                    device = new HAL3(configMgr, DeviceMessage);
                    break;
                case DeviceModel.HAL4:
                    device = new HAL4(configMgr, DeviceMessage);
                    break;
                case DeviceModel.HAL1X:
                    device = new HAL1x(configMgr, DeviceMessage);
                    break;
                case DeviceModel.HAL3s:
                    device = new HAL3s(configMgr, DeviceMessage);
                    break;
                case DeviceModel.EXP1:
                    device = new EXP1(configMgr, DeviceMessage);
                    break;
                case DeviceModel.EXP1X:
                    device = new EXP1x(configMgr, DeviceMessage);
                    break;
                case DeviceModel.EXP2X:
                    device = new EXP2x(configMgr, DeviceMessage);
                    break;
                case DeviceModel.EXP3X:
                    device = new EXP3x(configMgr, DeviceMessage);
                    break;
                case DeviceModel.EXP5X:
                    device = new EXP5x(configMgr, DeviceMessage);
                    break;
                case DeviceModel.EXP7X:
                    device = new EXP7x(configMgr, DeviceMessage);
                    break;
                case DeviceModel.AM1:
                    device = new AM1(configMgr, DeviceMessage);
                    break;
                case DeviceModel.AM2:
                    device = new AM2(configMgr, DeviceMessage);
                    break;
                case DeviceModel.Pager1:
                    device = new Pager1(configMgr, DeviceMessage);
                    break;
                case DeviceModel.DR1:
                    device = new DR1(configMgr, DeviceMessage);
                    break;
                case DeviceModel.DR2:
                    device = new DR2(configMgr, DeviceMessage);
                    break;
                case DeviceModel.DR3:
                    device = new DR3(configMgr, DeviceMessage);
                    break;
                case DeviceModel.DR4:
                    device = new DR4(configMgr, DeviceMessage);
                    break;
                case DeviceModel.DR5:
                    device = new DR5(configMgr, DeviceMessage);
                    break;
                case DeviceModel.DR6:
                    device = new DR6(configMgr, DeviceMessage);
                    break;
                case DeviceModel.RAD16z:
                    device = new RAD16z(configMgr, DeviceMessage);
                    break;
                case DeviceModel.RAD26:
                    device = new RAD26(configMgr, DeviceMessage);
                    break;
                default: device = new SBR(configMgr, DeviceMessage);
                    break;
            }

            return device;
        }

        /// <summary>
        /// Copies deviceToCopy into a new object of the same concrete class, chosen by its ModelID.
        /// The deep flag is passed unchanged to the constructor. For HAL types, this path does not
        /// add the copy to ConfigManager.Devices or to the control page device list.
        /// </summary>
        internal static Device GetDevice(ConfigManager configMgr, Device deviceToCopy, bool deep) {
            Device device = null;
            DeviceModel dm = (DeviceModel)deviceToCopy.ModelID;
            switch (dm) {
                case DeviceModel.HAL1:
                    device = new HAL1(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.HAL2:
                    device = new HAL2(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.HAL3:
                    device = new HAL3(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.HAL4:
                    device = new HAL4(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.HAL1X:
                    device = new HAL1x(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.HAL3s:
                    device = new HAL3s(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.EXP1:
                    device = new EXP1(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.EXP1X:
                    device = new EXP1x(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.EXP2X:
                    device = new EXP2x(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.EXP3X:
                    device = new EXP3x(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.EXP5X:
                    device = new EXP5x(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.EXP7X:
                    device = new EXP7x(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.AM1:
                    device = new AM1(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.AM2:
                    device = new AM2(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.Pager1:
                    device = new Pager1(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.DR1:
                    device = new DR1(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.DR2:
                    device = new DR2(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.DR3:
                    device = new DR3(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.DR4:
                    device = new DR4(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.DR5:
                    device = new DR5(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.DR6:
                    device = new DR6(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.RAD16z:
                    device = new RAD16z(configMgr, deviceToCopy, deep);
                    break;
                case DeviceModel.RAD26:
                    device = new RAD26(configMgr, deviceToCopy, deep);
                    break;
                default: device = new SBR(configMgr, deviceToCopy, deep);
                    break;
            }

            return device;
        }

        /// <summary>
        /// Creates a device from a copied message under ParentPort, passing true as the last
        /// constructor argument for every model. HAL models have no case here and fall to the
        /// default, so a pasted HAL model number yields an SBR.
        /// </summary>
        internal static Device PasteDevice(ConfigManager configMgr, DevicePort ParentPort, Elsalix.common.messages.model.Device dMsg) {
            Device device = null;
            DeviceModel dm = (DeviceModel)dMsg.model;
            switch (dm) {
                case DeviceModel.EXP1:
                    device = new EXP1(configMgr, ParentPort, dMsg, true);
                    break;
                case DeviceModel.EXP1X:
                    device = new EXP1x(configMgr, ParentPort, dMsg, true);
                    break;
                case DeviceModel.EXP2X:
                    device = new EXP2x(configMgr, ParentPort, dMsg, true);
                    break;
                case DeviceModel.EXP3X:
                    device = new EXP3x(configMgr, ParentPort, dMsg, true);
                    break;
                case DeviceModel.EXP5X:
                    device = new EXP5x(configMgr, ParentPort, dMsg, true);
                    break;
                case DeviceModel.EXP7X:
                    device = new EXP7x(configMgr, ParentPort, dMsg, true);
                    break;
                case DeviceModel.AM1:
                    device = new AM1(configMgr, ParentPort, dMsg, true);
                    break;
                case DeviceModel.AM2:
                    device = new AM2(configMgr, ParentPort, dMsg, true);
                    break;
                case DeviceModel.Pager1:
                    device = new Pager1(configMgr, ParentPort, dMsg, true);
                    break;
                case DeviceModel.DR1:
                    device = new DR1(configMgr, ParentPort, dMsg, true);
                    break;
                case DeviceModel.DR2:
                    device = new DR2(configMgr, ParentPort, dMsg, true);
                    break;
                case DeviceModel.DR3:
                    device = new DR3(configMgr, ParentPort, dMsg, true);
                    break;
                case DeviceModel.DR4:
                    device = new DR4(configMgr, ParentPort, dMsg, true);
                    break;
                case DeviceModel.DR5:
                    device = new DR5(configMgr, ParentPort, dMsg, true);
                    break;
                case DeviceModel.DR6:
                    device = new DR6(configMgr, ParentPort, dMsg, true);
                    break;
                case DeviceModel.RAD16z:
                    device = new RAD16z(configMgr, ParentPort, dMsg, true);
                    break;
                case DeviceModel.RAD26:
                    device = new RAD26(configMgr, ParentPort, dMsg, true);
                    break;
                default: device = new SBR(configMgr, ParentPort, dMsg, true);
                    break;
            }

            // if any controls are momentary toggle buttons, send the zero message
            foreach (DeviceControlList dcl in device.DeviceControls.Values) {
                foreach (DeviceControl dc in dcl) {
                    foreach (ControlList ctlList in dc.Controls.Values) {
                        foreach (Control ctl in ctlList)
                        {
                            // Only momentary toggle switches with a non-null ToggleType qualify.
                            // Latching toggles and every other control type are left alone, so
                            // pasting sends nothing extra for them.
                            if (ctl.ControlTypeID == ControlType.Toggle && ctl.ToggleType != null && ctl.SwitchType == SwitchType.Momentary) {
                                OpsMessage m = ctl.Value.getControlParameterMessage(
                                    Elsalix.common.messages.ops.Device.Action.paste);
                                // getControlParameterMessage builds the message with the paste
                                // action. The value of its first parameter, on the first control
                                // of the first device, is then overwritten with the control's
                                // current value as text. This relies on that message carrying at
                                // least one device, control and parameter.
                                m.devices[0].controls[0].parameters[0].value = ctl.Value.Value.ToString();
                                // Queued through MessageBuilder rather than sent here, so the
                                // message goes out with whatever MessageBuilder sends next.
                                MessageBuilder.AddWriteMessage(m);
                            }
                        }
                    }
                }
            }

            return device;
        }

        /// <summary>
        /// Copies the values held in newValues' deviceMessage onto the existing device object,
        /// leaving its identity and registration as they are.
        /// </summary>
        internal static void PasteDeviceValues(Device device, Device newValues) {
            device.PasteValues(newValues.deviceMessage);
        }

        /// <summary>
        /// Finds the template for the message's control type and mode and clones it for reading a
        /// stored configuration. cloneForRead is the only clone call given the ConfigManager.
        /// </summary>
        internal static DeviceControl GetDeviceControlForRead(ConfigManager configMgr, Elsalix.common.messages.model.Device.DeviceControl dcMsg, Device parent, uint sequence) {
            // Each call rebuilds every template before searching, so each lookup reflects the
            // current ConfigManager at the cost of recreating the whole registry.
            createDeviceControlRegistry(configMgr);

            foreach (DeviceControl dc in _dcRegistry) {
                // The match needs both the type ID and the mode. For example, a RelayOut message
                // with mode 1 skips the mode 0 RelayOut template and takes the next one.
                if (dcMsg.deviceControlTypeId == dc.DeviceControlTypeID &&
                    dcMsg.mode == dc.SelectedModeIndex) {
                    return dc.cloneForRead(configMgr, dcMsg, parent, sequence);
                }
            }

            // Reached only when no template matches. The message text carries both values so the
            // missing combination can be identified.
            throw new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, string.Format("Device control typeID={0} mode={1} not found.",
                dcMsg.deviceControlTypeId, dcMsg.mode));
        }

        /// <summary>
        /// Same lookup as the read path. The clone is made for adding a new control, and
        /// addSyncMessage is forwarded to cloneForAdd.
        /// </summary>
        internal static DeviceControl GetDeviceControlForAdd(ConfigManager configMgr, Elsalix.common.messages.model.Device.DeviceControl dcMsg, Device parent, uint sequence, bool addSyncMessage = true) {
            createDeviceControlRegistry(configMgr);

            foreach (DeviceControl dc in _dcRegistry) {
                if (dcMsg.deviceControlTypeId == dc.DeviceControlTypeID &&
                    dcMsg.mode == dc.SelectedModeIndex) {
                    return dc.cloneForAdd(dcMsg, parent, sequence, addSyncMessage);
                }
            }

            throw new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, string.Format("Device control typeID={0} mode={1} not found.",
                dcMsg.deviceControlTypeId, dcMsg.mode));
        }

        /// <summary>
        /// Used when an existing control switches mode. The template is found by the parent
        /// control's type ID and the target mode, not by the parent's current mode. The list stored
        /// under key in that template is then cloned for the parent.
        /// </summary>
        internal static ControlList GetControlList(ConfigManager configMgr, Device parentDevice, DeviceControl parentDeviceControl,
            uint targetMode, uint key) {
            createDeviceControlRegistry(configMgr);

            uint typeId = parentDeviceControl.DeviceControlTypeID;
            foreach (DeviceControl dc in _dcRegistry) {
                if (typeId == dc.DeviceControlTypeID &&
                    targetMode == dc.SelectedModeIndex) {
                    // The key indexes the template's Controls, so it must be a key that the
                    // target-mode template actually defines.
                    return dc.Controls[key].cloneForModeChange(parentDevice, parentDeviceControl, targetMode, key);
                }
            }

            throw new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, string.Format("Device control typeID={0} mode={1} not found.",
                typeId, targetMode));
        }

        /// <summary>
        /// Paste variant of the lookup. dMsg is passed by reference so that cloneForPaste can
        /// replace the whole device message, and the caller then sees the replacement.
        /// </summary>
        internal static DeviceControl GetDeviceControlForPaste(ConfigManager configMgr, Device parent, ref Elsalix.common.messages.model.Device dMsg, Elsalix.common.messages.model.Device.DeviceControl dcMsg,
            uint sequence) {
            createDeviceControlRegistry(configMgr);

            foreach (DeviceControl dc in _dcRegistry) {
                if (dcMsg.deviceControlTypeId == dc.DeviceControlTypeID &&
                    dcMsg.mode == dc.SelectedModeIndex) {
                    return dc.cloneForPaste(parent, ref dMsg, dcMsg, sequence);
                }
            }

            throw new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, string.Format("Device control typeID={0} mode={1} not found.",
                dcMsg.deviceControlTypeId, dcMsg.mode));
        }
    }
}
