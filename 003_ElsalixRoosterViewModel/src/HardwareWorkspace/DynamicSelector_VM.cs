using System.Collections.Specialized;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// The selections of a selector control, whose count may change (a third-party widget adds
    /// and removes them): a name view model for each, and an event when they change.
    /// </summary>
    public class DynamicSelector_VM : ViewModelBase
    {
        private readonly Control _control;

        public delegate void ItemsCollectionUpdatedHandler();
        public event ItemsCollectionUpdatedHandler OnItemsCollectionUpdated;

        public DynamicSelector_VM(Control control)
        {
            _control = control;
            SelectionNameVMs = new Collection_VM<ControlSelection>(control.ControlSelections,
                selection => new SelectionName_VM(selection as ControlSelection), false);
            control.ControlSelections.CollectionChanged += onSelectionsChanged;
        }

        public Collection_VM<ControlSelection> SelectionNameVMs { get; private set; }

        public override void Cleanup()
        {
            _control.ControlSelections.CollectionChanged -= onSelectionsChanged;
            SelectionNameVMs.Cleanup();
            base.Cleanup();
        }

        private void onSelectionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (OnItemsCollectionUpdated != null)
            {
                OnItemsCollectionUpdated();
            }
        }
    }

    /// <summary>
    /// The name of one selection of a selector.
    /// </summary>
    public class SelectionName_VM : ViewModelBase, IMatchable
    {
        public SelectionName_VM(ControlSelection selection)
        {
            Selection = selection;
        }

        public ControlSelection Selection { get; private set; }

        public string Name
        {
            get { return Selection.Name; }
        }

        public bool IsMatch(object compareTo)
        {
            return Selection == compareTo;
        }
    }
}
