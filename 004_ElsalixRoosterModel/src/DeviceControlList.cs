using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The device controls of one type on a device, in order of their sequence.
    /// </summary>
    public class DeviceControlList : ElsalixObservableCollection<DeviceControl>
    {
    }
}
