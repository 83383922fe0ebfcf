/*
 * Switches a toggle control's visual template to match the ToggleType of its view model. On the
 * first Loaded event it takes the DataContext as the toggle view model, finds the ContentControl
 * tagged "ContentHere", applies the template for the current type, then registers a property
 * observer so that later ToggleType changes swap the template again. Without a toggle view model
 * as DataContext, nothing is set up.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;
using Elsalix.ElsalixFrame.MVVM;

using Elsalix.Rooster.ViewModel.Enums;

using Elsalix.BridaNix.Utilities;


namespace Elsalix.Rooster.View.UserControls.WebControls
{
    public partial class ToggleControl : UserControl
    {
        private ToggleControlPageItem_VM _toggleControlPageItemVM = null;
        private bool _loadedEventCalled = false;
        private PropertyObserver<ToggleControlPageItem_VM> _observer;

        // Private Objects
        private ContentControl _contentControl;

        public ToggleControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(ToggleControl_Loaded);
        }

        private void ToggleControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can be raised again when the control re-enters the visual tree; the flag
            // keeps the lookup and the observer registration to the first time, so a second
            // observer is never added.
            if (_loadedEventCalled)
                return;
            _loadedEventCalled = true;

            _toggleControlPageItemVM = this.DataContext as ToggleControlPageItem_VM;

            // only set up the control if the viewmodule is actually set and have something to do with
            if (_toggleControlPageItemVM != null)
            {
                // Get the element tagged as the content host
                _contentControl = ControlHelper.getElementByTag(this, "ContentHere") as ContentControl;

                // Applied here for the starting value; the observer registered below handles
                // changes made afterward.
                updateToggleType(_toggleControlPageItemVM.ToggleType);

                _observer = new PropertyObserver<ToggleControlPageItem_VM>(_toggleControlPageItemVM).
                  RegisterHandler(n => n.ToggleType, n =>
                  {
                      updateToggleType(n.ToggleType);
                  });
            }
        }

        private void updateToggleType(TOGGLE_CONTROL_TYPE toggleType)
        {
            // If no ContentControl carries the ContentHere tag, the template is never changed, and
            // any ToggleType value other than the three cases leaves the current template in
            // place.
            if (_contentControl != null)
            {
                // Update Toggle Control Template                    
                switch (toggleType)
                {
                    case TOGGLE_CONTROL_TYPE.BUTTON:
                        {
                            // TryFindResource returns null for a missing key, and the cast gives
                            // null for a resource of another type; either way the template would
                            // be cleared.
                            _contentControl.Template = this.TryFindResource("ControlTemplate.Button") as ControlTemplate;
                        }
                        break;
                    case TOGGLE_CONTROL_TYPE.SWITCH:
                        {
                            _contentControl.Template = this.TryFindResource("ControlTemplate.Switch") as ControlTemplate;
                        }
                        break;
                    case TOGGLE_CONTROL_TYPE.STATUS:
                        {
                            _contentControl.Template = this.TryFindResource("ControlTemplate.Status") as ControlTemplate;
                        }
                        break;
                }

            }
        }
    }
}
