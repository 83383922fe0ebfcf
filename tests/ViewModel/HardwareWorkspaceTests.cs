/*
 * Each test starts a new configuration for a HAL model with _configuration.New and reads the
 * workspace through the Workspace property. The tests drive the view models the way the designer's
 * commands do. They then check both the view models and, where stated, the Model objects
 * underneath, such as port.Port.Device.ModelID. The model picker test puts a messenger handler in
 * place of the picker window, and that handler answers at once. The handler is unregistered in a
 * finally block so that it cannot answer pickers opened by later tests on the shared static
 * messenger.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Xunit;

namespace Elsalix.Tests
{
    /// <summary>
    /// The hardware workspace as the designer draws it (the HAL through its port, its
    /// connections by kind, the chain's free expansion slot, the device shown) and the device
    /// panels' rules: a picked model, the modes, DR5's full list, the logic and IR panels.
    /// </summary>
    public class HardwareWorkspaceTests : ConfigurationFolderTest
    {
        /// <summary>
        /// The property reads the configuration on every use and keeps no copy, so it follows
        /// whichever workspace the configuration holds at that moment.
        /// </summary>
        private HardwareWorkspace_VM Workspace
        {
            get { return _configuration.HardwareWorkspaceVM; }
        }

        [Fact]
        public void TheHALIsDrawnOnItsPortWithItsConnectionsByKindAndTheChainsFreeSlot()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL2);
            HalBase_VM host = Workspace.HostDeviceVM;
            Assert.Same(host, host.PortVM.ConfiguredDeviceVM);
            // IONodes must be exactly the logic ports, then the relay ports, then the IR ports.
            // Any other order fails the comparison.
            Assert.Equal(host.IONodes.ToArray(), host.LogicPorts.Concat(host.RelayPorts).Concat(host.IRPorts).ToArray());
            Assert.NotEmpty(host.IRPorts);
            Assert.All(host.IRPorts, p => Assert.Equal(FAMILY_TYPE.IR, p.Family));
            // Remote ports are named starting from "1".
            Assert.Equal("1", host.DRPorts[0].Name);

            // The free slot is the HAL's expansion port until an expansion takes it; the device
            // shown keeps its place, and the HAL is shown again once the expansion goes.
            Assert.Same(host.ExpansionPortVM, Workspace.FreeExpansionPortVM);
            // An empty expansion port still holds a device view model, and its model is EXP0.
            Assert.Equal(DEVICE_MODEL.EXP0, ((Device_VM)Workspace.FreeExpansionPortVM.ConfiguredDeviceVM).Model);
            Assert.True(host.IsVisibleInWorkspace);
            // Adding an expansion moves the free slot to the new expansion's own expansion port,
            // so the chain grows from its last member.
            ExpansionBase_VM expansion = (ExpansionBase_VM)Workspace.AddDevice(DEVICE_MODEL.EXP2x);
            Assert.Same(expansion.ExpansionPortVM, Workspace.FreeExpansionPortVM);
            Workspace.SetVisibleTopLevelDevice(expansion);
            Workspace.AddDevice(DEVICE_MODEL.EXP3x);
            // TopLevelDevices[1] is the expansion made visible two lines up. It must stay visible
            // after EXP3x is added.
            Assert.True(((Device_VM)Workspace.TopLevelDevices[1]).IsVisibleInWorkspace);

            // Clearing the HAL's expansion port removes the whole chain, so only the host is left
            // at top level.
            host.ExpansionPortVM.RemoveDevice();
            Assert.Equal(new Device_VM[] { host }, Workspace.TopLevelDevices);
            Assert.True(host.IsVisibleInWorkspace);
            Assert.Same(host.ExpansionPortVM, Workspace.FreeExpansionPortVM);
        }

        [Fact]
        public void APickedModelOfThePortsFamilyTakesThePlaceOfTheDeviceOnThePort()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL3);
            Workspace.AddDevice(DEVICE_MODEL.DR2);
            Port_VM port = Workspace.HostDeviceVM.DRPorts[0];
            List<DEVICE_MODEL> offered = null;
            // This handler stands in for the picker window. It records the models the family
            // offers, then answers through p.Callback as a user's pick would: EXP2x for an
            // expansion port, DR3 for any other port.
            VMLocator.MainStatic.PropertyWinMessenger.Register<MessagingPayload>(this, "Device Model Picker Window", p =>
            {
                offered = ((HardwarePaletteFamily_VM)p.DataContext).Children.Select(d => d.Model).ToList();
                p.Callback(((Port_VM)p.Parameter).Family == FAMILY_TYPE.EXP ? DEVICE_MODEL.EXP2x : DEVICE_MODEL.DR3);
            }, true);
            try
            {
                // A remote's port offers the remotes, no HAL.
                Workspace.PickPortModel.Execute(port);
                Assert.Contains(DEVICE_MODEL.DR3, offered);
                Assert.DoesNotContain(DEVICE_MODEL.HAL2, offered);
                // The pick replaces the device on the port. The Model device's ModelID is compared
                // with the uint value of the Model's DeviceModel.DR3.
                Assert.Equal(DEVICE_MODEL.DR3, ((Device_VM)port.ConfiguredDeviceVM).Model);
                Assert.Equal((uint)DeviceModel.DR3, port.Port.Device.ModelID);

                // An expansion picked for the free slot joins the chain.
                Workspace.PickPortModel.Execute(Workspace.FreeExpansionPortVM);
                // The two top-level devices are the host and the picked EXP2x.
                Assert.Equal(2, Workspace.TopLevelDevices.Count);
            }
            finally
            {
                // The handler is registered on a static messenger. Removing it here keeps it from
                // answering other tests' pickers.
                VMLocator.MainStatic.PropertyWinMessenger.Unregister(this);
            }
        }

        [Fact]
        public void ARelayOutputsModeChosenOnItsPanelReachesItsControls()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL3);
            LogicRelayIO_VM relay = (LogicRelayIO_VM)Workspace.HostDeviceVM.RelayPorts[0].ConfiguredDeviceVM;
            // Assert.IsType both checks the panel's type and returns the cast value.
            RelayOutProperty_VM panel = Assert.IsType<RelayOutProperty_VM>(relay.PropertyVM);

            panel.ControlMode = RELAYOUT_CONTROL_MODE.TwoPosSelect;
            // Choosing TwoPosSelect on the panel sets the device control's mode index to 1. After
            // that, the relay's control items must match the controls in Controls[0], one for one
            // and in order.
            Assert.Equal(1u, relay.DeviceControl.SelectedModeIndex);
            Assert.Equal(relay.DeviceControl.Controls[0].ToArray(), relay.ControlItemList.Select(i => i.Control).ToArray());
        }

        [Fact]
        public void ADR5sFullListTakesNoControlButGivesOne()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL3);
            // A newly added DR5 already reports a full control list, so AddControl is disabled
            // from the start.
            DigitalRemote_VM dr5 = (DigitalRemote_VM)Workspace.AddDevice(DEVICE_MODEL.DR5);
            DR5Property_VM panel = Assert.IsType<DR5Property_VM>(dr5.PropertyVM);
            Assert.True(dr5.IsControlListFull);
            Assert.False(panel.AddControl.CanExecute(null));

            // Selecting index 0 gives RemoveControl a target, and the command becomes executable.
            panel.SelectedControlIndex = 0;
            Assert.True(panel.RemoveControl.CanExecute(null));
        }

        [Fact]
        public void TheLogicInputAndIRPanelsEditTheirControls()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL2);
            LogicRelayIO_VM logicIn = (LogicRelayIO_VM)Workspace.HostDeviceVM.LogicPorts[0].ConfiguredDeviceVM;
            PinControlItem_VM pin = Assert.IsType<PinControlItem_VM>(logicIn.ControlItemList[0]);
            Assert.True(pin.IsEditControlEnabled);
            // Setting the subtype on the item view model writes it through to the Model control's
            // SwitchType.
            pin.ToggleSubType = SwitchType.Momentary;
            Assert.Equal(SwitchType.Momentary, pin.Control.SwitchType);

            LogicRelayIO_VM ir = (LogicRelayIO_VM)Workspace.HostDeviceVM.IRPorts[0].ConfiguredDeviceVM;
            IRProperty_VM irPanel = Assert.IsType<IRProperty_VM>(ir.PropertyVM);
            // Renaming through the IR panel's NameVM renames the IR device's first control in the
            // Model.
            irPanel.NameVM.Name = "Lectern";
            Assert.Equal("Lectern", ir.ControlItemList[0].Control.Name);
        }
    }
}
