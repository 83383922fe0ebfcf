

/*
 * Builds a display label for a link participant by joining up to three parts: the device name, the
 * parent name and the controllable's own name. Each part is a property whose setter rebuilds
 * ParticipantName. Changes from the observed controllable or from the observed owning object
 * therefore flow straight into the label. The constructor chooses which object supplies the device
 * name from the type of the controllable's parent.
 */
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;

using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Windows.Property;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking
{
    public class ParticipantName_VM : BaseProperty_VM
    {
        private IControllable _iControllable;
        private PropertyObserver<IControllable> _observer;
        private PropertyObserver<ObservableRenamable> _parentObserver;

        /// <summary>
        /// The controllable must not be null; its Name and ParentName seed the label before the
        /// parent lookup.
        /// </summary>
        public ParticipantName_VM(IControllable controllable)
            : base(WINDOW_OWNER.PROCESSING, WINDOW_FAMILY.DEFAULT)
        {
            _iControllable = controllable;
            Name = _iControllable.Name;
            ParentName = _iControllable.ParentName;

            _observer = new PropertyObserver<IControllable>(_iControllable).RegisterHandler(n => n.Name, n =>
            {
                Name = n.Name;
            }).RegisterHandler(n => n.ParentName, n =>
            {
                ParentName = n.ParentName;
            });

            // Get the actual device name
            ObservableRenamable parent = null;
            // For a block parent, the device comes from the block's ParentDevice. A
            // BlockEXP3xZoneProcessor is first replaced by its own ParentBlock, so the device of
            // the enclosing block is used.
            if (_iControllable.Parent is Block)
            {
                Block parentBlock = _iControllable.Parent as Block;
                if (parentBlock is BlockEXP3xZoneProcessor)
                {
                    parentBlock = parentBlock.ParentBlock;
                }

                parent = parentBlock.ParentDevice;
            }
            else if (_iControllable.Parent is Control)
            {
                // A third-party control gets a fixed localized device label and no observer,
                // because parent stays null.
                if ((_iControllable.Parent as Control).IsThirdParty)
                {
                    // Communication is with a 3rd party device
                    this.DeviceName = SH.Get("String.Linking.Path.ControlSystem");
                }
                else
                {
                    parent = (_iControllable.Parent as Control).ParentDevice;
                }
            }
            else if (_iControllable.Parent is Preset)
            {
                // For presets and preset selectors, the parent itself supplies the device name and
                // ParentName is cleared here, so the label reads as parent name, then name.
                parent = _iControllable.Parent as ObservableRenamable;
                ParentName = "";
            }
            else if (_iControllable.Parent is PresetSelector)
            {
                parent = _iControllable.Parent as ObservableRenamable;
                ParentName = "";
            }

            // Any other parent type leaves parent null, so DeviceName stays empty and that part is
            // dropped from the label.
            if (parent != null)
            {
                this.DeviceName = parent.Name;

                _parentObserver = new PropertyObserver<ObservableRenamable>(parent).RegisterHandler(n => n.Name, n =>
                {
                    this.DeviceName = n.Name;
                });
            }

            // Each setter rebuilds only on a change, so this final call also covers the case where
            // every part still equals its initial empty value.
            updateParticipantName();
        }

        /// <summary>
        /// The controllable named, as the create-link window links it.
        /// </summary>
        public IControllable Controllable
        {
            get { return _iControllable; }
        }

        private string _name = string.Empty;
        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    RaisePropertyChanged("Name");

                    updateParticipantName();
                }
            }
        }

        private string _parentName = string.Empty;
        public string ParentName
        {
            get { return _parentName; }
            set
            {
                if (value != _parentName)
                {
                    _parentName = value;
                    RaisePropertyChanged("ParentName");

                    updateParticipantName();
                }
            }
        }

        private string _deviceName = string.Empty;
        public string DeviceName
        {
            get { return _deviceName; }
            set
            {
                if (value != _deviceName)
                {
                    _deviceName = value;
                    RaisePropertyChanged("DeviceName");

                    updateParticipantName();
                }
            }
        }

        private string _participantName = string.Empty;
        public string ParticipantName
        {
            get { return _participantName; }
            set
            {
                if (value != _participantName)
                {
                    _participantName = value;
                    RaisePropertyChanged("ParticipantName");
                }
            }
        }

        /// <summary>
        /// Prepends each nonempty outer part with a " - " separator, innermost first. For example,
        /// name Gain, parent Mixer 1 and device Unit A give "Unit A - Mixer 1 - Gain"; with an
        /// empty parent the result is "Unit A - Gain".
        /// </summary>
        private void updateParticipantName()
        {
            string name = _name;

            if (!string.IsNullOrEmpty(_parentName))
            {
                name = _parentName + " - " + name;
            }

            if (!string.IsNullOrEmpty(_deviceName))
            {
                name = _deviceName + " - " + name;
            }

            ParticipantName = name;
        }
    }
}
