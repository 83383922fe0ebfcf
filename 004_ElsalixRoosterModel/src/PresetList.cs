/*
 * Observable preset collection with no members of its own, used by PresetManager and
 * PresetSelector.
 */
using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    public class PresetList : ElsalixObservableCollection<Preset>
    {
    }
}
