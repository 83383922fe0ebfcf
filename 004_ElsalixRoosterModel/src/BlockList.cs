/*
 * Holds blocks in an observable collection, adding no members of its own.
 */
using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    public class BlockList : ElsalixObservableCollection<Block>
    {
    }
}
