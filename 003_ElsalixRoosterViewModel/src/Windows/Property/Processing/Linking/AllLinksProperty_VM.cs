/*
 * Sorts the LinkManager's links into four lists of link view models by the kind of value each link
 * ties, using GetLinkType to choose both the list and the view model type. The lists stay in step
 * with the link list through its change event. Each list keeps its own selected index, and the
 * selected tab decides which index SelectedLinkVM reads. SelectedControllable and the two priority
 * commands both work from that link. Cleanup detaches from the link list and cleans up every link
 * view model.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking
{
    /// <summary>
    /// The all-links window: the configuration's links by the type of value they tie (level,
    /// selector, boolean, command: the tabs in LINK_TYPE's order), kept in step with the
    /// LinkManager; the selected link is raised or lowered in priority.
    /// </summary>
    public class AllLinksProperty_VM : BaseProperty_VM
    {
        private readonly LinkList _links;
        private int _selectedLinkType;
        /// <summary>
        /// Each tab's selection starts at -1, meaning no link is selected.
        /// </summary>
        private int _selectedLevelIndex = -1;
        private int _selectedSelectIndex = -1;
        private int _selectedBooleanIndex = -1;
        private int _selectedCommandIndex = -1;
        private RelayCommand _raisePriority;
        private RelayCommand _lowerPriority;

        public AllLinksProperty_VM(LinkManager linkManager)
            : base(WINDOW_OWNER.PROCESSING, WINDOW_FAMILY.DEFAULT)
        {
            _links = linkManager.Links;
            LevelLinkVMs = new ObservableCollection<Link_VM>();
            SelectLinkVMs = new ObservableCollection<Link_VM>();
            BooleanLinkVMs = new ObservableCollection<Link_VM>();
            CommandLinkVMs = new ObservableCollection<Link_VM>();
            // The existing links are wrapped before the handler is attached; later additions and
            // removals arrive through onLinksChanged.
            foreach (Link link in _links)
            {
                add(link);
            }
            _links.CollectionChanged += onLinksChanged;
        }

        #region Properties
        public ObservableCollection<Link_VM> LevelLinkVMs { get; private set; }
        public ObservableCollection<Link_VM> SelectLinkVMs { get; private set; }
        public ObservableCollection<Link_VM> BooleanLinkVMs { get; private set; }
        public ObservableCollection<Link_VM> CommandLinkVMs { get; private set; }

        /// <summary>
        /// The tab shown, a LINK_TYPE.
        /// </summary>
        public int SelectedLinkType
        {
            get { return _selectedLinkType; }
            set { _selectedLinkType = value; RaisePropertyChanged("SelectedLinkType"); }
        }

        public int SelectedLevelIndex
        {
            get { return _selectedLevelIndex; }
            set { _selectedLevelIndex = value; RaisePropertyChanged("SelectedLevelIndex"); }
        }

        public int SelectedSelectIndex
        {
            get { return _selectedSelectIndex; }
            set { _selectedSelectIndex = value; RaisePropertyChanged("SelectedSelectIndex"); }
        }

        public int SelectedBooleanIndex
        {
            get { return _selectedBooleanIndex; }
            set { _selectedBooleanIndex = value; RaisePropertyChanged("SelectedBooleanIndex"); }
        }

        public int SelectedCommandIndex
        {
            get { return _selectedCommandIndex; }
            set { _selectedCommandIndex = value; RaisePropertyChanged("SelectedCommandIndex"); }
        }

        /// <summary>
        /// The link selected in the tab shown, null when none is.
        /// </summary>
        public Link_VM SelectedLinkVM
        {
            get
            {
                // A tab number outside the four handled types gives no selected link.
                switch ((LINK_TYPE)SelectedLinkType)
                {
                    case LINK_TYPE.Level: return at(LevelLinkVMs, SelectedLevelIndex);
                    case LINK_TYPE.Select: return at(SelectLinkVMs, SelectedSelectIndex);
                    case LINK_TYPE.Boolean: return at(BooleanLinkVMs, SelectedBooleanIndex);
                    case LINK_TYPE.Command: return at(CommandLinkVMs, SelectedCommandIndex);
                    default: return null;
                }
            }
        }

        /// <summary>
        /// The control whose link references are listed: the participant selected in the
        /// selected link, else that link's first participant; null without a selected link.
        /// </summary>
        public IControllable SelectedControllable
        {
            get
            {
                Link_VM linkVM = SelectedLinkVM;
                // Either step may give null: there is no selected link, or the link has no
                // participants and none is selected.
                Participant_VM participantVM = linkVM == null ? null : linkVM.SelectedParticipant ?? linkVM.Participants.FirstOrDefault();
                return participantVM == null ? null : participantVM.Participant.Controllable;
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Moves the selected link one place up in priority (towards 1), swapping with the link
        /// there.
        /// </summary>
        public ICommand RaisePriority
        {
            // Both commands are created on first use. Each can run only while some link holds the
            // neighbouring priority.
            get { return _raisePriority ?? (_raisePriority = new RelayCommand(() => movePriority(-1), () => canMovePriority(-1))); }
        }

        public ICommand LowerPriority
        {
            get { return _lowerPriority ?? (_lowerPriority = new RelayCommand(() => movePriority(1), () => canMovePriority(1))); }
        }
        #endregion

        /// <summary>
        /// The type of value a link ties, by its first participant.
        /// </summary>
        public static LINK_TYPE GetLinkType(Link link)
        {
            // A SelectorLink counts as a selector whatever its participants hold. Otherwise the
            // first participant's parameter type decides. A link with no participants, or whose
            // first participant is not a ControlParameter, counts as boolean.
            ControlParameter cp = link.Participants.Count > 0 ? link.Participants[0].Controllable as ControlParameter : null;
            if (link is SelectorLink || (cp != null && cp.ControlParameterTypeID == ControlParameterType.SelectorValue))
            {
                return LINK_TYPE.Select;
            }
            if (cp != null && cp.ControlParameterTypeID == ControlParameterType.LevelValue)
            {
                return LINK_TYPE.Level;
            }
            if (cp != null && cp.ControlParameterTypeID == ControlParameterType.CommandValue)
            {
                return LINK_TYPE.Command;
            }
            return LINK_TYPE.Boolean;
        }

        public override void Cleanup()
        {
            // The handler is removed first, so no change arrives while the lists are being
            // emptied.
            _links.CollectionChanged -= onLinksChanged;
            foreach (ObservableCollection<Link_VM> list in new[] { LevelLinkVMs, SelectLinkVMs, BooleanLinkVMs, CommandLinkVMs })
            {
                foreach (Link_VM linkVM in list)
                {
                    linkVM.Cleanup();
                }
                list.Clear();
            }
            base.Cleanup();
        }

        private static Link_VM at(ObservableCollection<Link_VM> linkVMs, int index)
        {
            // Any index below 0 or past the end, including -1 for no selection, gives null.
            return index >= 0 && index < linkVMs.Count ? linkVMs[index] : null;
        }

        /// <summary>
        /// The link whose priority is step places from the selected link's.
        /// </summary>
        private Link neighbour(int step)
        {
            Link_VM linkVM = SelectedLinkVM;
            // The search runs over every link in the manager, not only those in the tab shown, so
            // priorities form one sequence across all types.
            return linkVM == null ? null : _links.FirstOrDefault(link => link.Priority == linkVM.Link.Priority + step);
        }

        private bool canMovePriority(int step)
        {
            return neighbour(step) != null;
        }

        private void movePriority(int step)
        {
            Link other = neighbour(step);
            if (other != null)
            {
                // The two links swap priorities. Example: a selected link at 3 with step -1 finds
                // the link at 2; that link becomes 3 and the selected link becomes 2.
                Link link = SelectedLinkVM.Link;
                other.Priority = link.Priority;
                link.Priority = (uint)(link.Priority + step);
            }
        }

        private ObservableCollection<Link_VM> listOf(Link link)
        {
            // This makes the same choice as add, so a removed link is looked for in the list it
            // was put in.
            switch (GetLinkType(link))
            {
                case LINK_TYPE.Level: return LevelLinkVMs;
                case LINK_TYPE.Select: return SelectLinkVMs;
                case LINK_TYPE.Command: return CommandLinkVMs;
                default: return BooleanLinkVMs;
            }
        }

        private void add(Link link)
        {
            switch (GetLinkType(link))
            {
                // Each list holds the view model type that matches its kind of link.
                case LINK_TYPE.Level: LevelLinkVMs.Add(new LevelLink_VM(link)); break;
                case LINK_TYPE.Select: SelectLinkVMs.Add(new SelectorLink_VM(link)); break;
                case LINK_TYPE.Command: CommandLinkVMs.Add(new CommandLink_VM(link)); break;
                default: BooleanLinkVMs.Add(new BooleanLink_VM(link)); break;
            }
        }

        private void onLinksChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (Link link in e.OldItems)
                {
                    ObservableCollection<Link_VM> list = listOf(link);
                    // Walking backwards lets RemoveAt run without skipping the next item. Every
                    // view model that matches the link is cleaned up and removed, not only the
                    // first.
                    for (int i = list.Count - 1; i >= 0; i--)
                    {
                        if (list[i].IsMatch(link))
                        {
                            list[i].Cleanup();
                            list.RemoveAt(i);
                        }
                    }
                }
            }
            // Removals are handled before additions, so in a replacement the old link's view model
            // goes before the new one is added.
            if (e.NewItems != null)
            {
                foreach (Link link in e.NewItems)
                {
                    add(link);
                }
            }
        }
    }
}
