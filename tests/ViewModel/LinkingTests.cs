using System.Linq;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;
using Xunit;

namespace Elsalix.Tests
{
    /// <summary>
    /// The linking windows' jobs through their view models: a link made in the create-link
    /// window, edited and deleted in All Links, its controls put in a preset, and the link
    /// references of a control chosen there.
    /// </summary>
    public class LinkingTests : ConfigurationFolderTest
    {
        private ControlList newRemotesControls()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL2);
            Device device = _configuration.HardwareWorkspaceVM.HostDeviceVM.RadPorts[0].AddDevice(DEVICE_MODEL.RAD1);
            return device.DeviceControls[DeviceControl.THRD_PRTY][0].Controls[0];
        }

        [Fact]
        public void ALinkIsCreatedBetweenTwoControlsEditedAndDeleted()
        {
            ControlList list = newRemotesControls();
            Control volume = list.AddControl(ControlType.Level);
            Control gain = list.AddControl(ControlType.Level);
            Control trim = list.AddControl(ControlType.Level);
            LinkManager linkManager = _configuration.ConfigManager.LinkManager;
            AllLinksProperty_VM allLinks = new AllLinksProperty_VM(linkManager);

            // The create-link window offers the controls; a control is not linked to itself.
            CreateLinkProperty_VM create = new CreateLinkProperty_VM(_configuration.ConfigManager);
            create.SelectedSourceVM = create.ControllableVMs.Single(c => c.Controllable == volume.Value);
            create.SelectedTargetVM = create.SelectedSourceVM;
            Assert.False(create.CreateLink.CanExecute(null));
            create.SelectedTargetVM = create.ControllableVMs.Single(c => c.Controllable == gain.Value);
            create.CreateLink.Execute(null);
            Link first = Assert.Single(linkManager.Links);
            Assert.Equal(new IControllable[] { volume.Value, gain.Value }, first.Participants.Select(p => p.Controllable).ToArray());
            Link_VM firstVM = Assert.Single(allLinks.LevelLinkVMs);
            Assert.True(firstVM.IsActive);

            // A control dropped on the link joins it, once.
            Assert.Equal(1, firstVM.AddControls(new ControlList { trim, volume }));
            Assert.Same(trim.Value, firstVM.Participants[2].Participant.Controllable);
            Assert.Same(first, trim.Value.ActiveLink);

            // A second link, of two of its controls, drives neither; raised, it comes first.
            create.SelectedSourceVM = create.SelectedTargetVM;
            create.SelectedTargetVM = create.ControllableVMs.Single(c => c.Controllable == trim.Value);
            create.CreateLink.Execute(null);
            Link second = linkManager.Links[1];
            Assert.False(allLinks.LevelLinkVMs[1].IsActive);
            allLinks.SelectedLevelIndex = 1;
            Assert.False(allLinks.LowerPriority.CanExecute(null));
            allLinks.RaisePriority.Execute(null);
            Assert.Equal(new uint[] { 2, 1 }, new[] { first.Priority, second.Priority });
            Assert.False(allLinks.RaisePriority.CanExecute(null));

            // Deleted, the first leaves the second driving its controls.
            allLinks.LevelLinkVMs[0].DeleteLink.Execute(null);
            Assert.Same(second, Assert.Single(linkManager.Links));
            Assert.True(Assert.Single(allLinks.LevelLinkVMs).IsActive);
        }

        [Fact]
        public void ALinksControlsJoinTheSelectedPreset()
        {
            ControlList list = newRemotesControls();
            Control volume = list.AddControl(ControlType.Level);
            Control gain = list.AddControl(ControlType.Level);
            Link link = _configuration.ConfigManager.LinkManager.CreateLink(volume.Value, gain.Value);
            Link_VM linkVM = new LevelLink_VM(link);
            Presets_VM presets = _configuration.ProcessingWorkspaceVM.PresetsVM;

            Assert.False(linkVM.AddToPreset.CanExecute(null));
            presets.AddPreset.Execute(null);
            linkVM.AddToPreset.Execute(null);
            Assert.Equal(new[] { volume, gain }, presets.SelectedPresetVM.Preset.Controls.ToArray());
            Assert.Same(link, Assert.Single(presets.SelectedPresetVM.LinkVMs).Link);
        }

        [Fact]
        public void TheLinkReferencesAreThoseOfTheSelectedLinksParticipant()
        {
            ControlList list = newRemotesControls();
            Control volume = list.AddControl(ControlType.Level);
            Control gain = list.AddControl(ControlType.Level);
            Control trim = list.AddControl(ControlType.Level);
            LinkManager linkManager = _configuration.ConfigManager.LinkManager;
            Link first = linkManager.CreateLink(volume.Value, gain.Value);
            Link second = linkManager.CreateLink(gain.Value, trim.Value);
            AllLinksProperty_VM allLinks = new AllLinksProperty_VM(linkManager);

            Assert.Null(allLinks.SelectedControllable);
            allLinks.SelectedLevelIndex = 0;
            Assert.Same(volume.Value, allLinks.SelectedControllable);
            allLinks.LevelLinkVMs[0].SelectedParticipant = allLinks.LevelLinkVMs[0].Participants[1];
            LinkReferencesProperty_VM references = new LinkReferencesProperty_VM(allLinks.SelectedControllable);
            Assert.Equal(new[] { first, second }, references.LinkReferenceVMs.Select(r => r.Link).ToArray());

            allLinks.SelectedLinkType = (int)LINK_TYPE.Boolean;
            Assert.Null(allLinks.SelectedControllable);
        }
    }
}
