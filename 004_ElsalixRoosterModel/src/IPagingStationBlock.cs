/*
 * A block that exposes its paging station and scenario selector, and raises property change
 * notifications.
 */
using System.ComponentModel;

namespace Elsalix.Rooster.Model
{
    public interface IPagingStationBlock : INotifyPropertyChanged
    {
        PagingStation Station { get; }
        Parameter ScenarioSelector { get; }
    }
}
