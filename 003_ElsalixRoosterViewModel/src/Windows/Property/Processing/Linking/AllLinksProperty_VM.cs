using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking
{
    /// <summary>
    /// The all-links window: the configuration's links by the type of value they tie (level,
    /// selector, boolean, command: the tabs in LINK_TYPE's order), kept in step with the
    /// LinkManager.
    /// </summary>
    public class AllLinksProperty_VM : BaseProperty_VM
    {
        private readonly LinkList _links;
        private int _selectedLinkType;
        private int _selectedLevelIndex = -1;
        private int _selectedSelectIndex = -1;
        private int _selectedBooleanIndex = -1;
        private int _selectedCommandIndex = -1;

        public AllLinksProperty_VM(LinkManager linkManager)
            : base(WINDOW_OWNER.PROCESSING, WINDOW_FAMILY.DEFAULT)
        {
            _links = linkManager.Links;
            LevelLinkVMs = new ObservableCollection<Link_VM>();
            SelectLinkVMs = new ObservableCollection<Link_VM>();
            BooleanLinkVMs = new ObservableCollection<Link_VM>();
            CommandLinkVMs = new ObservableCollection<Link_VM>();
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
        #endregion

        /// <summary>
        /// The type of value a link ties, by its first participant.
        /// </summary>
        public static LINK_TYPE GetLinkType(Link link)
        {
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

        private ObservableCollection<Link_VM> listOf(Link link)
        {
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
