/*
 * The link's name and priority are copied into fields, and a PropertyObserver on the Link keeps
 * them in step; a name set here is also written back to the Link. addParticipant fills
 * Participants and ParticipantNames in the same order. It also subscribes to each controllable's
 * PropertyChanged, so IsActive is raised again whenever an ActiveLink changes. AddControls is used
 * by both Drop and the link manager path, and AddToPreset turns the participants back into their
 * parent controls. Cleanup must run to undo the observer registrations and the controllable
 * subscriptions.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Elsalix.BridaNix.DnD;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking
{
    /// <summary>
    /// A link of the configuration as the linking windows list it: its name (renamed both ways),
    /// its priority and its participants' names; it is deleted through the LinkManager. Its
    /// controls are added to the selected preset, and controls dropped on it join it.
    /// </summary>
    public class Link_VM : ViewModelBase, IMatchable, IDropTarget
    {
        private readonly PropertyObserver<Link> _observer;
        private string _name;
        private uint _priority;
        private RelayCommand _deleteLink;
        private RelayCommand _addToPreset;
        private Participant_VM _selectedParticipant;

        public Link_VM(Link link)
        {
            Link = link;
            // These are cached so the getters do not read the Link; the observer registered below
            // keeps them current.
            _name = link.Name;
            _priority = link.Priority;
            ParticipantNames = new ObservableCollection<string>();
            Participants = new ObservableCollection<Participant_VM>();
            foreach (Participant participant in link.Participants)
            {
                addParticipant(participant);
            }
            // The handlers go through the setters. When the Name setter writes to Link.Name, the
            // observer fires, but Name = n.Name then sees an equal value and stops, so there is no
            // loop.
            _observer = new PropertyObserver<Link>(link)
                .RegisterHandler(n => n.Name, n => Name = n.Name)
                .RegisterHandler(n => n.Priority, n => Priority = n.Priority);
        }

        public Link Link { get; private set; }

        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                    // This skips the write-back when the change came from the Link through the
                    // observer.
                    if (Link.Name != value)
                    {
                        Link.Name = value;
                    }
                }
            }
        }

        public uint Priority
        {
            get { return _priority; }
            // The setter is private: priority changes only arrive from the Link, through the
            // observer.
            private set
            {
                _priority = value;
                RaisePropertyChanged("Priority");
            }
        }

        /// <summary>
        /// Whether the link drives at least one of its participants.
        /// </summary>
        public bool IsActive
        {
            // This is worked out on every read, with nothing stored. It is true when any
            // participant's controllable has this Link as its ActiveLink.
            get { return Link.Participants.Exists(p => p.Controllable.ActiveLink == Link); }
        }

        /// <summary>
        /// Entries run in the same order as Participants. Each is "ParentName - Name", or just Name
        /// when ParentName is null or empty.
        /// </summary>
        public ObservableCollection<string> ParticipantNames { get; private set; }

        /// <summary>
        /// The participants, as the link controls list them.
        /// </summary>
        public ObservableCollection<Participant_VM> Participants { get; private set; }

        public Participant_VM SelectedParticipant
        {
            get { return _selectedParticipant; }
            set
            {
                _selectedParticipant = value;
                RaisePropertyChanged("SelectedParticipant");
            }
        }

        /// <summary>
        /// Takes the link apart.
        /// </summary>
        public ICommand DeleteLink
        {
            get
            {
                // There is no can-execute, so the command is always enabled; the removal is done
                // by the LinkManager.
                return _deleteLink ?? (_deleteLink = new RelayCommand(() => VMLocator.ConfigurationStatic.ConfigManager.LinkManager.DeleteLink(Link)));
            }
        }

        /// <summary>
        /// Puts the controls of the link's participants in the preset selected in the presets
        /// panel.
        /// </summary>
        public ICommand AddToPreset
        {
            get
            {
                // The can-execute looks up the preset again on each query, so the command is
                // disabled when there is no processing workspace or no selected preset.
                return _addToPreset ?? (_addToPreset = new RelayCommand(() => selectedPresetVM().AddControls(controls()), () => selectedPresetVM() != null));
            }
        }

        /// <summary>
        /// Adds the controls' values to the link, those that can join it; returns how many did.
        /// </summary>
        public int AddControls(ControlList controls)
        {
            int added = 0;
            // A null list counts as empty, so a drop of data that is not a ControlList adds
            // nothing and returns 0.
            foreach (Control control in controls ?? new ControlList())
            {
                // Controls with no Value are skipped. When AddToLink returns false, the value was
                // not accepted and nothing is added.
                if (control.Value != null && VMLocator.ConfigurationStatic.ConfigManager.LinkManager.AddToLink(Link, control.Value))
                {
                    // The last participant of the Link is taken to be the one AddToLink just
                    // appended.
                    addParticipant(Link.Participants[Link.Participants.Count - 1]);
                    added++;
                }
            }
            // This is raised even when nothing was added.
            RaisePropertyChanged("IsActive");
            return added;
        }

        #region IDropTarget
        public void DragOver(DropTargetInfo dropInfo)
        {
            if (dropInfo.DragSourceInfo != null)
            {
                // Only a ControlList is offered the Link operation; any other data gets None. If
                // there is no DragSourceInfo, nothing is set.
                dropInfo.DragSourceInfo.Operation = dropInfo.Data is ControlList ? DragDropOp.Link : DragDropOp.None;
            }
        }

        public void DragLeave(DropTargetInfo dropInfo)
        {
        }

        /// <summary>
        /// The controls dragged from a control panel join the link, those that can.
        /// </summary>
        public void Drop(DropTargetInfo dropInfo)
        {
            AddControls(dropInfo.Data as ControlList);
        }
        #endregion

        public bool IsMatch(object compareTo)
        {
            // This compares by reference against the model Link, not against another Link_VM.
            return Link == compareTo;
        }

        public override void Cleanup()
        {
            _observer.UnregisterHandler(n => n.Name).UnregisterHandler(n => n.Priority);
            foreach (Participant_VM participant in Participants)
            {
                // This detaches the handler that addParticipant attached, so the controllables no
                // longer call into this instance.
                participant.Participant.Controllable.PropertyChanged -= onControllableChanged;
                participant.Cleanup();
            }
            base.Cleanup();
        }

        private void addParticipant(Participant participant)
        {
            Participants.Add(new Participant_VM(participant));
            IControllable controllable = participant.Controllable;
            ParticipantNames.Add(string.IsNullOrEmpty(controllable.ParentName) ? controllable.Name : controllable.ParentName + " - " + controllable.Name);
            controllable.PropertyChanged += onControllableChanged;
        }

        private void onControllableChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ActiveLink")
            {
                RaisePropertyChanged("IsActive");
            }
        }

        private static Preset_VM selectedPresetVM()
        {
            ProcessingWorkspace_VM processingWorkspaceVM = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM;
            // This is null when no processing workspace exists, which keeps AddToPreset disabled.
            return processingWorkspaceVM == null ? null : processingWorkspaceVM.PresetsVM.SelectedPresetVM;
        }

        /// <summary>
        /// The controls whose values take part in the link.
        /// </summary>
        private ControlList controls()
        {
            ControlList controls = new ControlList();
            foreach (Participant participant in Link.Participants)
            {
                ControlParameter cp = participant.Controllable as ControlParameter;
                // Only participants that are ControlParameters with a parent control contribute;
                // any other participant is skipped.
                if (cp != null && cp.ParentControl != null)
                {
                    controls.Add(cp.ParentControl);
                }
            }
            return controls;
        }
    }
}
