using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking
{
    /// <summary>
    /// The create-link window: the configuration's controls that can be linked, a source and a
    /// target chosen among them, and the link made between the two through the LinkManager.
    /// </summary>
    public class CreateLinkProperty_VM : BaseProperty_VM
    {
        private readonly LinkManager _linkManager;
        private ParticipantName_VM _selectedSourceVM;
        private ParticipantName_VM _selectedTargetVM;
        private RelayCommand _createLink;

        public CreateLinkProperty_VM(ConfigManager configMgr)
            : base(WINDOW_OWNER.PROCESSING, WINDOW_FAMILY.DEFAULT)
        {
            _linkManager = configMgr.LinkManager;
            ControllableVMs = new ObservableCollection<ParticipantName_VM>(configMgr.Controls.Values
                .Where(control => control.Value != null && control.Value.IsLinkable)
                .Select(control => new ParticipantName_VM(control.Value)));
        }

        #region Properties
        /// <summary>
        /// The controls' values that can be linked, offered as sources and as targets.
        /// </summary>
        public ObservableCollection<ParticipantName_VM> ControllableVMs { get; private set; }

        public ParticipantName_VM SelectedSourceVM
        {
            get { return _selectedSourceVM; }
            set { _selectedSourceVM = value; RaisePropertyChanged("SelectedSourceVM"); }
        }

        public ParticipantName_VM SelectedTargetVM
        {
            get { return _selectedTargetVM; }
            set { _selectedTargetVM = value; RaisePropertyChanged("SelectedTargetVM"); }
        }
        #endregion

        /// <summary>
        /// Links the chosen source and target, where the source can link to the target.
        /// </summary>
        public ICommand CreateLink
        {
            get
            {
                return _createLink ?? (_createLink = new RelayCommand(
                    () => _linkManager.CreateLink(SelectedSourceVM.Controllable, SelectedTargetVM.Controllable),
                    () => SelectedSourceVM != null && SelectedTargetVM != null && SelectedSourceVM.Controllable.CanCreateLink(SelectedTargetVM.Controllable)));
            }
        }

        public override void Cleanup()
        {
            foreach (ParticipantName_VM controllableVM in ControllableVMs)
            {
                controllableVM.Cleanup();
            }
            base.Cleanup();
        }
    }
}
