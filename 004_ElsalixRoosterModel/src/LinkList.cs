/*
 * Holds the links of the configuration as an observable collection.
 */
using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    public class LinkList : ElsalixObservableCollection<Link>
    {
    }
}
