/*
 * Presets_VM holds one Preset_VM for each preset in the manager's Presets collection. It builds
 * them at construction and then follows the collection's change events, adding a view model for
 * each new preset and removing and cleaning the one for each removed preset. The add and delete
 * commands only call the PresetManager, so the view model list changes through those events alone.
 * Cleanup unhooks the handler and cleans every Preset_VM.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets
{
    /// <summary>
    /// The configuration's presets: one Preset_VM each, the selected one (the preset tab's
    /// DataContext), and presets added and deleted through the PresetManager.
    /// </summary>
    public class Presets_VM : ViewModelBase
    {
        private readonly PresetManager _presetManager;
        private Preset_VM _selectedPresetVM;
        private RelayCommand _addPreset;
        private RelayCommand _deletePreset;

        public Presets_VM(PresetManager presetManager)
        {
            _presetManager = presetManager;
            PresetVMs = new ObservableCollection<Preset_VM>();
            foreach (Preset preset in presetManager.Presets)
            {
                PresetVMs.Add(new Preset_VM(preset, presetManager));
            }
            presetManager.Presets.CollectionChanged += onPresetsChanged;
        }

        public ObservableCollection<Preset_VM> PresetVMs { get; private set; }

        public Preset_VM SelectedPresetVM
        {
            get { return _selectedPresetVM; }
            set
            {
                _selectedPresetVM = value;
                RaisePropertyChanged("SelectedPresetVM");
            }
        }

        /// <summary>
        /// Adds a preset, named after its number, and selects it.
        /// </summary>
        public ICommand AddPreset
        {
            get
            {
                return _addPreset ?? (_addPreset = new RelayCommand(() =>
                {
                    // The number comes from the count before the preset is added, so with 2
                    // presets the new one is named "Preset 3".
                    Preset preset = _presetManager.CreatePreset("Preset " + (_presetManager.Presets.Count + 1));
                    // find returns the new view model only if the Presets change handler has
                    // already added it; otherwise the selection becomes null.
                    SelectedPresetVM = find(preset);
                }));
            }
        }

        public ICommand DeletePreset
        {
            get
            {
                // The command runs only with a selection; onPresetsChanged then clears the
                // selection and drops the deleted preset's view model.
                return _deletePreset ?? (_deletePreset = new RelayCommand(() => _presetManager.DeletePreset(SelectedPresetVM.Preset),
                    () => SelectedPresetVM != null));
            }
        }

        public override void Cleanup()
        {
            _presetManager.Presets.CollectionChanged -= onPresetsChanged;
            foreach (Preset_VM presetVM in PresetVMs)
            {
                presetVM.Cleanup();
            }
            base.Cleanup();
        }

        /// <summary>
        /// The list is searched by reference through IsMatch, and null is returned when no view
        /// model wraps the preset.
        /// </summary>
        private Preset_VM find(Preset preset)
        {
            foreach (Preset_VM presetVM in PresetVMs)
            {
                if (presetVM.IsMatch(preset))
                {
                    return presetVM;
                }
            }
            return null;
        }

        private void onPresetsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (Preset preset in e.OldItems)
                {
                    Preset_VM presetVM = find(preset);
                    if (presetVM != null)
                    {
                        // The selection is cleared before the view model is removed and cleaned,
                        // so the tab bound to SelectedPresetVM lets go of it first.
                        if (presetVM == SelectedPresetVM)
                        {
                            SelectedPresetVM = null;
                        }
                        PresetVMs.Remove(presetVM);
                        presetVM.Cleanup();
                    }
                }
            }
            if (e.NewItems != null)
            {
                foreach (Preset preset in e.NewItems)
                {
                    // New presets are appended and left unselected; AddPreset does its own
                    // selecting.
                    PresetVMs.Add(new Preset_VM(preset, _presetManager));
                }
            }
        }
    }
}
