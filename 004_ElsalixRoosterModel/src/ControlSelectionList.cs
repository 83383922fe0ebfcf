using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    public class ControlSelectionList : ElsalixObservableCollection<ControlSelection>
    {
    }
}
