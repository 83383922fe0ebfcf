/*
 * Drives the view models against a real configuration, which the inherited _configuration opens on
 * the inherited _file. The tests cover creating, closing and reopening a configuration, and
 * placing devices on the host's ports. They also cover the relay, logic and remote property
 * panels, the link panels, and a remote panel's drag after a garbage collection. Several tests
 * reopen _file, so edits made through the view models must have reached the file. Every read of
 * the Workspace property goes through _configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.BridaNix.DnD;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;
using Xunit;

namespace Elsalix.Tests
{
    /// <summary>
    /// The ViewModel's jobs, driven through the view models as the designer joins them to the
    /// Model: configurations opened and closed, devices on the HAL's ports, their property panels
    /// and the remotes' control configuration.
    /// </summary>
    public class ViewModelTests : ConfigurationFolderTest
    {
        /// <summary>
        /// Each read asks _configuration again, so after Open or Close it gives the current
        /// workspace, or null once closed.
        /// </summary>
        private HardwareWorkspace_VM Workspace
        {
            get { return _configuration.HardwareWorkspaceVM; }
        }

        [Fact]
        public void AConfigurationIsCreatedClosedAndOpenedWithItsWorkspace()
        {
            // The handler is attached before New, so it records every LoadStatus change that New
            // makes, in order.
            List<LOAD_STATUS> statuses = new List<LOAD_STATUS>();
            _configuration.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "LoadStatus")
                {
                    statuses.Add(_configuration.LoadStatus);
                }
            };

            _configuration.New(_file, DEVICE_MODEL.HAL3);
            Assert.Equal(LOAD_TYPE.NEW, _configuration.LoadType);
            // New must raise exactly these four changes, in this order, and end on NOT_LOADING.
            Assert.Equal(new[] { LOAD_STATUS.LOADING, LOAD_STATUS.UPDATING_VIEWS, LOAD_STATUS.OPERATION_COMPLETE, LOAD_STATUS.NOT_LOADING }, statuses.ToArray());
            HalBase_VM host = Workspace.HostDeviceVM;
            Assert.Equal(DEVICE_MODEL.HAL3, host.Model);
            // A HAL3 host has 2 RAD ports, 4 DR ports and 8 IO nodes.
            Assert.Equal(2, host.RadPorts.Count);
            Assert.Equal(4, host.DRPorts.Count);
            Assert.Equal(8, host.IONodes.Count);
            Assert.Equal(DEVICE_MODEL.DR2, Workspace.AddDevice(DEVICE_MODEL.DR2).Model);

            // Close sets both ConfigManager and HardwareWorkspaceVM to null, so Workspace is null
            // until the next Open.
            _configuration.Close();
            Assert.Null(_configuration.ConfigManager);
            Assert.Null(_configuration.HardwareWorkspaceVM);

            // The DR2 added before Close comes back from _file on DR port 0.
            _configuration.Open(_file);
            Assert.Equal(LOAD_TYPE.OPEN, _configuration.LoadType);
            DigitalRemote_VM remote = Assert.IsType<DigitalRemote_VM>(Workspace.HostDeviceVM.DRPorts[0].ConfiguredDeviceVM);
            Assert.Equal(DEVICE_MODEL.DR2, remote.Model);
            // FindDeviceVM maps the model Device back to the very view model instance on the port.
            Assert.Same(remote, Workspace.FindDeviceVM(remote.Device));
        }

        [Fact]
        public void DevicesAreAddedMovedSwappedAndRemovedOnThePorts()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL2);
            HalBase_VM host = Workspace.HostDeviceVM;

            // Each model goes on the first free port of its family; an expansion joins the chain, a
            // second one on the first one's expansion port.
            Device_VM first = Workspace.AddDevice(DEVICE_MODEL.DR1);
            Device_VM second = Workspace.AddDevice(DEVICE_MODEL.DR3);
            // DR1 and DR3 both go on DR ports, filling index 0 and then index 1.
            Assert.Same(host.DRPorts[0], first.PortVM);
            Assert.Same(host.DRPorts[1], second.PortVM);
            // Here the position string matches the port index, 1.
            Assert.Equal("1", second.ConnectedPosition);
            ExpansionBase_VM expansion = Assert.IsAssignableFrom<ExpansionBase_VM>(Workspace.AddDevice(DEVICE_MODEL.EXP2x));
            // Only the host and the first expansion are top level at this point.
            Assert.Equal(new Device_VM[] { host, expansion }, Workspace.TopLevelDevices);
            Assert.IsAssignableFrom<ExpansionBase_VM>(Workspace.AddDevice(DEVICE_MODEL.EXP3x));

            // A move takes the device to the free port, in the view and in the file.
            int moves = 0;
            // The counter shows that one Move raises OnMove once.
            first.Device.OnMove += () => moves++;
            first.Device.Move(host.DRPorts[3].Port);
            Assert.Equal(1, moves);
            // The vacated port holds a DEFAULT placeholder device view model, not null.
            Assert.Equal(DEVICE_MODEL.DEFAULT, ((Device_VM)host.DRPorts[0].ConfiguredDeviceVM).Model);
            Device_VM moved = Assert.IsType<DigitalRemote_VM>(host.DRPorts[3].ConfiguredDeviceVM);
            Assert.Same(first.Device, moved.Device);
            // Port 1 is taken by the DR3, so moving onto it throws.
            Assert.Throws<InvalidOperationException>(() => moved.Device.Move(host.DRPorts[1].Port));

            // A swap exchanges two devices' ports.
            moved.Device.Swap(second.Device);
            // After the swap the DR3 sits on port 3 and the DR1 on port 1.
            Assert.Equal(DEVICE_MODEL.DR3, ((Device_VM)host.DRPorts[3].ConfiguredDeviceVM).Model);
            Assert.Equal(DEVICE_MODEL.DR1, ((Device_VM)host.DRPorts[1].ConfiguredDeviceVM).Model);

            // Removing empties the port.
            host.DRPorts[3].RemoveDevice();
            // Removing a device also leaves a DEFAULT placeholder on the port.
            Assert.Equal(DEVICE_MODEL.DEFAULT, ((Device_VM)host.DRPorts[3].ConfiguredDeviceVM).Model);

            // Trace: the DR1 went from port 0 to port 3, swapped with the DR3 onto port 1, and the
            // device on port 3 was removed. The file should therefore give DEFAULT, DR1, DEFAULT,
            // DEFAULT.
            _configuration.Open(_file);
            // Open builds new view models, so the old host reference is stale.
            host = Workspace.HostDeviceVM;
            Assert.Equal(new[] { DEVICE_MODEL.DEFAULT, DEVICE_MODEL.DR1, DEVICE_MODEL.DEFAULT, DEVICE_MODEL.DEFAULT },
                host.DRPorts.Select(p => ((Device_VM)p.ConfiguredDeviceVM).Model).ToArray());
        }

        [Fact]
        public void TheRelayAndLogicPanelsSetTheDeviceControlsMode()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL2);
            HalBase_VM host = Workspace.HostDeviceVM;
            LogicRelayIO_VM relay = (LogicRelayIO_VM)host.IONodes.First(p => p.Family == FAMILY_TYPE.RELAY).ConfiguredDeviceVM;
            RelayOutProperty_VM relayPanel = Assert.IsType<RelayOutProperty_VM>(relay.PropertyVM);

            // ControlMode and SelectedModeIndex track each other both ways: TwoPosSelect is index
            // 1, and index 0 is Boolean.
            relayPanel.ControlMode = RELAYOUT_CONTROL_MODE.TwoPosSelect;
            Assert.Equal(1u, relay.DeviceControl.SelectedModeIndex);
            relay.DeviceControl.SelectedModeIndex = 0;
            Assert.Equal(RELAYOUT_CONTROL_MODE.Boolean, relayPanel.ControlMode);

            LogicRelayIO_VM logicIn = (LogicRelayIO_VM)host.IONodes.First(p => p.Family == FAMILY_TYPE.LOGIC).ConfiguredDeviceVM;
            // The logic-in panel points back to the same node view model.
            Assert.Same(logicIn, Assert.IsType<LogicInProperty_VM>(logicIn.PropertyVM).LogicRelayIOVM);
            Assert.Equal(1670, ((Device_VM)host.IONodes.First(p => p.Family == FAMILY_TYPE.IR).ConfiguredDeviceVM).PropertyVM.HelpTopicID);
        }

        [Fact]
        public void ARemotesControlsAreConfiguredThroughItsPanel()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL3);
            DigitalRemote_VM remote = (DigitalRemote_VM)Workspace.AddDevice(DEVICE_MODEL.DR2);
            DR2ControlProperty_VM panel = Assert.IsType<DR2ControlProperty_VM>(remote.ControlPropertyVM);
            // The remote's device controls are keyed by DeviceControl.DR2, and the first entry is
            // the one the panel edits.
            DeviceControl deviceControl = remote.Device.DeviceControls[DeviceControl.DR2][0];

            // The selector mode shows the remote's one control; it is renamed and retyped there.
            Assert.Equal(DR2_CONTROL_MODE.Select, panel.ControlMode);
            // In Select mode the remote lists exactly one control item.
            ControlItem_VM item = Assert.IsType<ControlItem_VM>(Assert.Single(remote.ControlItemList));
            // The name is bound both ways between NameVM and the model Control.
            item.NameVM.Name = "Zone";
            Assert.Equal("Zone", item.Control.Name);
            item.Control.Name = "Source";
            Assert.Equal("Source", item.NameVM.Name);

            // A mode chosen on the panel is the device control's mode; toggles are added to a list.
            Assert.False(panel.AddToggleControl.CanExecute(null));
            panel.ControlMode = DR2_CONTROL_MODE.ListOfBools;
            // ListOfBools is index 4, and the panel writes it both to the device control and to
            // the remote view model.
            Assert.Equal(4u, deviceControl.SelectedModeIndex);
            Assert.Equal(4u, remote.ControlMode);
            Assert.True(panel.AddToggleControl.CanExecute(null));
        }
    
        [Fact]
        public void LinksAreListedRenamedPrioritizedAndDeleted()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL2);
            ConfigManager configMgr = _configuration.ConfigManager;
            Device device = Workspace.HostDeviceVM.RadPorts[0].AddDevice(DEVICE_MODEL.RAD1);
            // The level controls go into the first control list of the RAD1's first third-party
            // device control.
            ControlList list = device.DeviceControls[DeviceControl.THRD_PRTY][0].Controls[0];
            ControlParameter volume = list.AddControl(ControlType.Level).Value;
            ControlParameter gain = list.AddControl(ControlType.Level).Value;
            ControlParameter trim = list.AddControl(ControlType.Level).Value;
            // Both panels exist before any link is made, so they must pick up new links as they
            // are created.
            AllLinksProperty_VM allLinks = new AllLinksProperty_VM(configMgr.LinkManager);
            LinkReferencesProperty_VM references = new LinkReferencesProperty_VM(volume);

            Link first = configMgr.LinkManager.CreateLink(volume, gain);
            Link second = configMgr.LinkManager.CreateLink(volume, trim);
            // A link from a parameter to itself is refused, and CreateLink returns null.
            Assert.Null(configMgr.LinkManager.CreateLink(volume, volume));
            Assert.Equal(new[] { first, second }, allLinks.LevelLinkVMs.Select(l => l.Link).ToArray());
            // For volume, the first link created is the active one; the second is inactive.
            Assert.Equal(new[] { true, false }, references.LinkReferenceVMs.Select(r => r.ActiveInLink).ToArray());

            // Renamed from a link action, the name shows in every list; a new priority is passed on.
            new LinkAction_VM(first).LinkName = "Zones";
            Assert.Equal("Zones", first.Name);
            Assert.Equal("Zones", allLinks.LevelLinkVMs[0].Name);
            int priorityChanges = 0;
            // Setting Priority on the Link raises LinkPriorityChanged once on the references
            // panel, and that panel's entry then shows 1.
            references.LinkPriorityChanged += (s, e) => priorityChanges++;
            second.Priority = 1;
            Assert.Equal(1, priorityChanges);
            Assert.Equal(1u, references.LinkReferenceVMs[1].LinkPriority);

            // Deleting the driving link leaves the other one driving.
            allLinks.LevelLinkVMs[0].DeleteLink.Execute(null);
            Assert.Equal(new[] { second }, configMgr.LinkManager.Links.ToArray());
            Assert.Equal(second, Assert.Single(allLinks.LevelLinkVMs).Link);
            Assert.Equal(second, Assert.Single(references.LinkReferenceVMs).Link);
            Assert.Same(second, volume.ActiveLink);
            Assert.Empty(gain.ControlLinks);
        }

        [Fact]
        public void ARemotesControlDragIsTheFrameworksDragAfterACollection()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL3);
            // The panel is kept only in a local variable; the full collection and the finalizers
            // run before the drag, so the drag relies only on what stays reachable from it.
            DR2ControlProperty_VM panel = (DR2ControlProperty_VM)((DigitalRemote_VM)Workspace.AddDevice(DEVICE_MODEL.DR2)).ControlPropertyVM;
            GC.Collect();
            GC.WaitForPendingFinalizers();

            // StartDrag sets the main view model's IsDragInProgress and EndDrag clears it; an
            // empty DragSourceInfo is enough for both.
            panel.StartDrag(new DragSourceInfo());
            Assert.True(VMLocator.MainStatic.IsDragInProgress);
            panel.EndDrag(new DragSourceInfo());
            Assert.False(VMLocator.MainStatic.IsDragInProgress);
        }
    }
}
