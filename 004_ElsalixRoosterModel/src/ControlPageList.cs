using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    public class ControlPageList : ElsalixObservableCollection<ControlPage>
    {
    }
}
