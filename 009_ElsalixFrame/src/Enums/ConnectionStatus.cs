namespace Elsalix.ElsalixFrame.Enums
{
    /// <summary>
    /// The state of the connection to a HAL. Up and Online name the same state.
    /// </summary>
    public enum ConnectionStatus
    {
        notready,
        disconnected,
        Up,
        Online = Up
    }
}
