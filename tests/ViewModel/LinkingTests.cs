/*
 * Each test builds a fresh HAL2 configuration with a RAD1 through newRemotesControls, then adds
 * level or toggle controls to that device's third-party control list. Links are made either
 * through CreateLinkProperty_VM or directly with the configuration's LinkManager.
 * AllLinksProperty_VM and Link_VM view models are built over that same LinkManager, so a change
 * made through one shows in the others. A link's participants are the controls' Value objects, not
 * the controls themselves, which is why controlIDs reaches back through
 * ControlParameter.ParentControl. The last test reopens the file and checks that names,
 * priorities, participants and each control's active link are read back.
 */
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
        /// <summary>
        /// Every call starts a new configuration, so state from any earlier call is dropped.
        /// </summary>
        private ControlList newRemotesControls()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL2);
            Device device = _configuration.HardwareWorkspaceVM.HostDeviceVM.RadPorts[0].AddDevice(DEVICE_MODEL.RAD1);
            // DeviceControl.THRD_PRTY selects the device's third-party controls. [0].Controls[0]
            // is the first control list of the first such control.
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
            // This view model is made before any link exists. The assertions below expect it to
            // list links created later, so it follows the LinkManager.
            AllLinksProperty_VM allLinks = new AllLinksProperty_VM(linkManager);

            // The create-link window offers the controls; a control is not linked to itself.
            CreateLinkProperty_VM create = new CreateLinkProperty_VM(_configuration.ConfigManager);
            create.SelectedSourceVM = create.ControllableVMs.Single(c => c.Controllable == volume.Value);
            // The source and the target are now the same controllable, so CreateLink must be
            // disabled.
            create.SelectedTargetVM = create.SelectedSourceVM;
            Assert.False(create.CreateLink.CanExecute(null));
            create.SelectedTargetVM = create.ControllableVMs.Single(c => c.Controllable == gain.Value);
            create.CreateLink.Execute(null);
            Link first = Assert.Single(linkManager.Links);
            // Participants keep the order in which they were picked: the source first, then the
            // target.
            Assert.Equal(new IControllable[] { volume.Value, gain.Value }, first.Participants.Select(p => p.Controllable).ToArray());
            Link_VM firstVM = Assert.Single(allLinks.LevelLinkVMs);
            // It is the only link on these controls, so it is the active one.
            Assert.True(firstVM.IsActive);

            // A control dropped on the link joins it, once.
            Assert.Equal(1, firstVM.AddControls(new ControlList { trim, volume }));
            // New participants are added at the end, so trim follows volume and gain at index 2.
            Assert.Same(trim.Value, firstVM.Participants[2].Participant.Controllable);
            Assert.Same(first, trim.Value.ActiveLink);

            // A second link, of two of its controls, drives neither; raised, it comes first.
            create.SelectedSourceVM = create.SelectedTargetVM;
            create.SelectedTargetVM = create.ControllableVMs.Single(c => c.Controllable == trim.Value);
            create.CreateLink.Execute(null);
            Link second = linkManager.Links[1];
            // The first link still drives both controls, so the new link shows as inactive.
            Assert.False(allLinks.LevelLinkVMs[1].IsActive);
            allLinks.SelectedLevelIndex = 1;
            // Index 1 is the last level link, so it cannot go any lower.
            Assert.False(allLinks.LowerPriority.CanExecute(null));
            allLinks.RaisePriority.Execute(null);
            // Priority 1 is the highest. Before the raise, first is 1 and second is 2. The raise
            // swaps them to 2 and 1.
            Assert.Equal(new uint[] { 2, 1 }, new[] { first.Priority, second.Priority });
            // The selection stays on the second link, which now holds priority 1, so it cannot go
            // any higher.
            Assert.False(allLinks.RaisePriority.CanExecute(null));

            // Deleted, the first leaves the second driving its controls.
            allLinks.LevelLinkVMs[0].DeleteLink.Execute(null);
            // Deleting through the view model removes the Link from the LinkManager, and All Links
            // drops its entry as well.
            Assert.Same(second, Assert.Single(linkManager.Links));
            Assert.True(Assert.Single(allLinks.LevelLinkVMs).IsActive);
        }

        [Fact]
        public void ALinksControlsJoinTheSelectedPreset()
        {
            ControlList list = newRemotesControls();
            Control volume = list.AddControl(ControlType.Level);
            Control gain = list.AddControl(ControlType.Level);
            // This link is made directly through LinkManager.CreateLink, without the create-link
            // window.
            Link link = _configuration.ConfigManager.LinkManager.CreateLink(volume.Value, gain.Value);
            Link_VM linkVM = new LevelLink_VM(link);
            Presets_VM presets = _configuration.ProcessingWorkspaceVM.PresetsVM;

            // AddToPreset is disabled while there is no selected preset. AddPreset creates one,
            // and it becomes SelectedPresetVM.
            Assert.False(linkVM.AddToPreset.CanExecute(null));
            presets.AddPreset.Execute(null);
            linkVM.AddToPreset.Execute(null);
            // The preset receives the Control objects in participant order and also lists the link
            // itself.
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

            // No level link is selected yet, so there is no selected controllable.
            Assert.Null(allLinks.SelectedControllable);
            allLinks.SelectedLevelIndex = 0;
            // Selecting a link makes its first participant, volume, the selected controllable.
            Assert.Same(volume.Value, allLinks.SelectedControllable);
            // Picking the second participant changes the selected controllable to gain, which is
            // part of both links.
            allLinks.LevelLinkVMs[0].SelectedParticipant = allLinks.LevelLinkVMs[0].Participants[1];
            LinkReferencesProperty_VM references = new LinkReferencesProperty_VM(allLinks.SelectedControllable);
            // The references list every link that gain belongs to, in the LinkManager's order.
            Assert.Equal(new[] { first, second }, references.LinkReferenceVMs.Select(r => r.Link).ToArray());

            // The boolean list holds no link here, so switching to it clears the selection.
            allLinks.SelectedLinkType = (int)LINK_TYPE.Boolean;
            Assert.Null(allLinks.SelectedControllable);
        }

        [Fact]
        public void ALevelIsNotLinkedToAToggle()
        {
            ControlList list = newRemotesControls();
            Control volume = list.AddControl(ControlType.Level);
            Control gain = list.AddControl(ControlType.Level);
            Control mute = list.AddControl(ControlType.Toggle);
            CreateLinkProperty_VM create = new CreateLinkProperty_VM(_configuration.ConfigManager);
            create.SelectedSourceVM = create.ControllableVMs.Single(c => c.Controllable == volume.Value);
            create.SelectedTargetVM = create.ControllableVMs.Single(c => c.Controllable == mute.Value);
            // A level and a toggle cannot be linked, so CreateLink stays disabled for this pair.
            Assert.False(create.CreateLink.CanExecute(null));

            // Dropped on a level link, the toggle does not join it.
            Link_VM linkVM = new LevelLink_VM(_configuration.ConfigManager.LinkManager.CreateLink(volume.Value, gain.Value));
            // AddControls returns 0, and the toggle's ControlLinks stays empty.
            Assert.Equal(0, linkVM.AddControls(new ControlList { mute }));
            Assert.Empty(mute.Value.ControlLinks);
        }

        [Fact]
        public void LinksAreStoredWithTheConfiguration()
        {
            ControlList list = newRemotesControls();
            Control volume = list.AddControl(ControlType.Level);
            Control gain = list.AddControl(ControlType.Level);
            Control trim = list.AddControl(ControlType.Level);
            AllLinksProperty_VM allLinks = new AllLinksProperty_VM(_configuration.ConfigManager.LinkManager);
            CreateLinkProperty_VM create = new CreateLinkProperty_VM(_configuration.ConfigManager);
            // This helper drives the create-link window as a user would: it picks the source,
            // picks the target, then executes CreateLink.
            System.Action<Control, Control> link = (source, target) =>
            {
                create.SelectedSourceVM = create.ControllableVMs.Single(c => c.Controllable == source.Value);
                create.SelectedTargetVM = create.ControllableVMs.Single(c => c.Controllable == target.Value);
                create.CreateLink.Execute(null);
            };

            // Stage (volume, gain, then trim, which Link 2 drives), Link 2 (gain, trim); a third
            // link, raised above Link 2, deleted.
            link(volume, gain);
            link(gain, trim);
            // Trim joins the first link, which then holds volume, gain and trim.
            allLinks.LevelLinkVMs[0].AddControls(new ControlList { trim });
            allLinks.LevelLinkVMs[0].Name = "Stage";
            link(volume, trim);
            // Index 2 is the third link. Raising it gives it priority 2 and moves Link 2 to 3. The
            // LevelLinkVMs list keeps its order, so index 2 is still the third link when it is
            // deleted, and Link 2 moves back to priority 2.
            allLinks.SelectedLevelIndex = 2;
            allLinks.RaisePriority.Execute(null);
            allLinks.LevelLinkVMs[2].DeleteLink.Execute(null);
            allLinks.Cleanup();

            // The checks below go through the ConfigManager taken after Open. Controls are looked
            // up by ControlID, and links are compared by name and priority.
            _configuration.Open(_file);
            ConfigManager configMgr = _configuration.ConfigManager;
            Link[] links = configMgr.LinkManager.Links.ToArray();
            Assert.Equal(new[] { "Stage", "Link 2" }, links.Select(l => l.Name).ToArray());
            Assert.Equal(new uint[] { 1, 2 }, links.Select(l => l.Priority).ToArray());
            Assert.Equal(new[] { volume.ControlID, gain.ControlID, trim.ControlID }, controlIDs(links[0]));
            Assert.Equal(new[] { gain.ControlID, trim.ControlID }, controlIDs(links[1]));
            // Gain belongs to both links, and Stage drives it. Trim also belongs to both, but Link
            // 2 drives it; Link 2 held trim before trim joined Stage.
            Assert.Same(links[0], configMgr.Controls[gain.ControlID].Value.ActiveLink);
            Assert.Same(links[1], configMgr.Controls[trim.ControlID].Value.ActiveLink);
        }

        private static uint[] controlIDs(Link link)
        {
            // Each participant's Controllable is cast to ControlParameter, and its ParentControl
            // gives the Control and its ID. The cast throws if a participant is of any other kind.
            return link.Participants.Select(p => ((ControlParameter)p.Controllable).ParentControl.ControlID).ToArray();
        }
    }
}
