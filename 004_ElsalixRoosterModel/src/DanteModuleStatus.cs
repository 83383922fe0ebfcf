namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The state of an expansion's Dante module, as the HAL reports it.
    /// </summary>
    public enum DanteModuleStatus
    {
        OFF = 0,
        RUNNING,
        FWUPDATING,
        ERROR,
        FAILSAFE
    }
}
