using System.Collections.ObjectModel;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking
{
    /// <summary>
    /// A link of the configuration as the linking windows list it: its name (renamed both ways),
    /// its priority and its participants' names; it is deleted through the LinkManager.
    /// </summary>
    public class Link_VM : ViewModelBase, IMatchable
    {
        private readonly PropertyObserver<Link> _observer;
        private string _name;
        private uint _priority;
        private RelayCommand _deleteLink;
        private Participant_VM _selectedParticipant;

        public Link_VM(Link link)
        {
            Link = link;
            _name = link.Name;
            _priority = link.Priority;
            ParticipantNames = new ObservableCollection<string>();
            Participants = new ObservableCollection<Participant_VM>();
            foreach (Participant participant in link.Participants)
            {
                Participants.Add(new Participant_VM(participant));
                IControllable controllable = participant.Controllable;
                ParticipantNames.Add(string.IsNullOrEmpty(controllable.ParentName) ? controllable.Name : controllable.ParentName + " - " + controllable.Name);
            }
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
            private set
            {
                _priority = value;
                RaisePropertyChanged("Priority");
            }
        }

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
                return _deleteLink ?? (_deleteLink = new RelayCommand(() => VMLocator.ConfigurationStatic.ConfigManager.LinkManager.DeleteLink(Link)));
            }
        }

        public bool IsMatch(object compareTo)
        {
            return Link == compareTo;
        }

        public override void Cleanup()
        {
            _observer.UnregisterHandler(n => n.Name).UnregisterHandler(n => n.Priority);
            foreach (Participant_VM participant in Participants)
            {
                participant.Cleanup();
            }
            base.Cleanup();
        }
    }
}
