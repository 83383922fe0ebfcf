/*
 * Swaps a tagged ContentControl between horizontal and vertical templates to follow the
 * Orientation of a LevelControlPageItem_VM. Setup runs on the first Loaded event. It applies the
 * current orientation, then registers an Orientation handler that reapplies it.
 */
using System.Windows;
using System.Windows.Controls;

using Elsalix.ElsalixFrame.MVVM;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;


namespace Elsalix.Rooster.View.UserControls.WebControls
{
    /// <summary>
    /// INTERACTION LOGIC FOR LevelControl.xaml
    /// </summary>
    public partial class LevelControl : UserControl
    {
        #region DATA
        private LevelControlPageItem_VM                           _levelControlPageItemVM;
        /// <summary>
        /// Set on the first Loaded, so later Loaded events skip setup.
        /// </summary>
        private bool                                              _loadedEventCalled;
        /// <summary>
        /// Held here so the control keeps a reference to the observer.
        /// </summary>
        private PropertyObserver<LevelControlPageItem_VM>  _observer;
        private ContentControl                                    _contentControl;
        #endregion

        #region METHODS

        public LevelControl()
        {
            InitializeComponent();

            Loaded += new RoutedEventHandler(LevelControl_Loaded);
        }

        /// <summary>
        /// LOADED EVENT HANDLER
        /// </summary>
        void LevelControl_Loaded(object sender, RoutedEventArgs e)
        {
            // WPF can raise Loaded more than once. Without this guard, each Loaded would register
            // another observer.
            if (_loadedEventCalled)
            {
                return;
            }

            _loadedEventCalled = true;

            // The DataContext is read only once. If it is not a LevelControlPageItem_VM at the
            // first Loaded, setup never runs later.
            _levelControlPageItemVM = DataContext as LevelControlPageItem_VM;

            if (_levelControlPageItemVM != null)
            {
                // If the tagged element is not a ContentControl, this cast throws; if the lookup
                // gives null, updateOrientation does nothing.
                _contentControl = (ContentControl)ControlHelper.getElementByTag(this, "ContentHere");

                // Applies the current orientation before the observer is registered, so the
                // template is right from the start.
                updateOrientation(_levelControlPageItemVM.Orientation);

                _observer = new PropertyObserver<LevelControlPageItem_VM>(_levelControlPageItemVM)
                    .RegisterHandler(n => n.Orientation, n =>
                    {
                        updateOrientation(n.Orientation);
                    });
            }
        }

        /// <summary>
        /// called when the orientation changes from the VM
        /// </summary>
        private void updateOrientation(LEVEL_CONTROL_ORIENTATION orientation)
        {
            // TryFindResource gives null for a missing key, which clears the Template. An
            // orientation without a case leaves the template unchanged.
            if (_contentControl != null)
            {
                switch (orientation)
                {
                    case LEVEL_CONTROL_ORIENTATION.HORIZONTAL:
                        _contentControl.Template = (ControlTemplate)TryFindResource("ControlTemplate.Horizontal");
                        break;

                    case LEVEL_CONTROL_ORIENTATION.VERTICAL:
                        _contentControl.Template = (ControlTemplate)TryFindResource("ControlTemplate.Vertical");
                        break;
                }
            }
        }
        #endregion
    }
}
