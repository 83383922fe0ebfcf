/*
 * Preset_VM keeps one preset's tab in step with its Preset. It rebuilds the member list and the
 * distinct links of the member controls' values whenever the preset's Controls collection changes.
 * Its commands and its drop handler hand the actual work to the PresetManager, and the tab follows
 * through that rebuild. PresetMember_VM shows one control's name, which it observes, and the value
 * the preset holds for it, which it re-raises only on Refresh. Cleanup must run to unhook the
 * Controls handler and clean the name and link view models.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Elsalix.BridaNix.DnD;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets
{
    /// <summary>
    /// A preset as its tab shows it: its name, its member controls with the values it recalls,
    /// the links of those controls, and its commands. Controls dragged from a control panel are
    /// dropped on it to join it.
    /// </summary>
    public class Preset_VM : ViewModelBase, IMatchable, IDropTarget
    {
        private readonly PresetManager _presetManager;
        private bool _isPresetUpdateSuccessful;
        private RelayCommand _updatePreset;
        private RelayCommand _recallPreset;
        private RelayCommand<PresetMember_VM> _removeMember;

        public Preset_VM(Preset preset, PresetManager presetManager)
        {
            Preset = preset;
            _presetManager = presetManager;
            NameVM = new Name_VM(preset);
            MemberVMs = new ObservableCollection<PresetMember_VM>();
            LinkVMs = new ObservableCollection<Link_VM>();
            updateMembers();
            // The handler is hooked after the first build, so the constructor fills the lists
            // once; while hooked, the preset's collection holds a reference to this view model,
            // which Cleanup removes.
            preset.Controls.CollectionChanged += onControlsChanged;
        }

        public Preset Preset { get; private set; }

        public Name_VM NameVM { get; private set; }

        public int Priority
        {
            get { return Preset.Priority; }
        }

        public ObservableCollection<PresetMember_VM> MemberVMs { get; private set; }

        /// <summary>
        /// The links of the member controls' values.
        /// </summary>
        public ObservableCollection<Link_VM> LinkVMs { get; private set; }

        /// <summary>
        /// Set after the preset took its controls' values, for the tab's cue; cleared as the next
        /// update starts.
        /// </summary>
        public bool IsPresetUpdateSuccessful
        {
            get { return _isPresetUpdateSuccessful; }
            private set
            {
                _isPresetUpdateSuccessful = value;
                RaisePropertyChanged("IsPresetUpdateSuccessful");
            }
        }

        public ICommand UpdatePreset
        {
            get
            {
                // The command is made on first read and then reused, and it can run only while the
                // preset has at least one member.
                return _updatePreset ?? (_updatePreset = new RelayCommand(() =>
                {
                    // Clearing first makes the flag go false then true on every update, so a cue
                    // bound to it fires again even when it was already true; if UpdatePreset
                    // throws, the flag stays false.
                    IsPresetUpdateSuccessful = false;
                    _presetManager.UpdatePreset(Preset);
                    foreach (PresetMember_VM memberVM in MemberVMs)
                    {
                        // PresetValue is read from the preset on demand, so each member must be
                        // told to re-read it after the manager has stored the new values.
                        memberVM.Refresh();
                    }
                    IsPresetUpdateSuccessful = true;
                }, () => MemberVMs.Count > 0));
            }
        }

        public ICommand RecallPreset
        {
            get { return _recallPreset ?? (_recallPreset = new RelayCommand(() => _presetManager.RecallPreset(Preset), () => MemberVMs.Count > 0)); }
        }

        public ICommand RemoveMember
        {
            get
            {
                // Removal only asks the manager; if the control leaves Preset.Controls,
                // onControlsChanged rebuilds MemberVMs, so nothing is removed from the list here.
                return _removeMember ?? (_removeMember = new RelayCommand<PresetMember_VM>(memberVM => _presetManager.RemoveControl(Preset, memberVM.Control),
                    memberVM => memberVM != null));
            }
        }

        public bool IsMatch(object compareTo)
        {
            return Preset == compareTo;
        }

        #region IDropTarget
        public void DragOver(DropTargetInfo dropInfo)
        {
            if (dropInfo.DragSourceInfo != null)
            {
                // A drag is shown as a copy only when it carries a ControlList; any other data is
                // refused, and nothing is set when there is no source info.
                dropInfo.DragSourceInfo.Operation = dropInfo.Data is ControlList ? DragDropOp.Copy : DragDropOp.None;
            }
        }

        public void DragLeave(DropTargetInfo dropInfo)
        {
        }

        /// <summary>
        /// The controls dragged from a control panel join the preset, those it can take.
        /// </summary>
        public void Drop(DropTargetInfo dropInfo)
        {
            // The as cast gives null for any other data, and AddControls then returns 0 without
            // calling the manager.
            AddControls(dropInfo.Data as ControlList);
        }
        #endregion

        /// <summary>
        /// Puts the controls in the preset; returns how many it took.
        /// </summary>
        public int AddControls(ControlList controls)
        {
            // Count calls AddControl once for each control in the list and counts the calls that
            // return true; for example, three controls with one refused gives 2.
            return controls == null ? 0 : controls.Count(control => _presetManager.AddControl(Preset, control));
        }

        public override void Cleanup()
        {
            // Unhooking first stops a rebuild from starting while the link view models are being
            // cleaned.
            Preset.Controls.CollectionChanged -= onControlsChanged;
            NameVM.Cleanup();
            foreach (Link_VM linkVM in LinkVMs)
            {
                linkVM.Cleanup();
            }
            base.Cleanup();
        }

        private void onControlsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            updateMembers();
        }

        private void updateMembers()
        {
            MemberVMs.Clear();
            // Each rebuild makes new Link_VMs, so the old ones are cleaned before the list is
            // emptied.
            foreach (Link_VM linkVM in LinkVMs)
            {
                linkVM.Cleanup();
            }
            LinkVMs.Clear();
            foreach (Control control in Preset.Controls)
            {
                MemberVMs.Add(new PresetMember_VM(control, Preset));
                if (control.Value != null)
                {
                    // A link shared by several member controls is added only once, because links
                    // that an existing Link_VM matches are skipped, including those added earlier
                    // in this same pass.
                    foreach (Link link in control.Value.ControlLinks.Where(l => !LinkVMs.Any(linkVM => linkVM.IsMatch(l))))
                    {
                        LinkVMs.Add(new Link_VM(link));
                    }
                }
            }
        }
    }

    /// <summary>
    /// A control of a preset: its name and the value the preset recalls for it.
    /// </summary>
    public class PresetMember_VM : ViewModelBase
    {
        private readonly Preset _preset;
        private readonly PropertyObserver<Control> _observer;

        public PresetMember_VM(Control control, Preset preset)
        {
            Control = control;
            _preset = preset;
            // Only Name is observed; a changed preset value shows only after Refresh.
            _observer = new PropertyObserver<Control>(control).RegisterHandler(n => n.Name, n => RaisePropertyChanged("Name"));
        }

        public Control Control { get; private set; }

        public string Name
        {
            get { return Control.Name; }
        }

        public string PresetValue
        {
            get { return _preset.GetValue(Control); }
        }

        public void Refresh()
        {
            RaisePropertyChanged("PresetValue");
        }
    }
}
