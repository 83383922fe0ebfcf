namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// The light an indicator shows (colour, on or off, blinking), as the View's status converters
    /// give it.
    /// </summary>
    public enum LEDType
    {
        LED_OFF,
        LED_ON,
        LED_RED,
        LED_GREEN,
        LED_YELLOW,
        LED_BLINK_GREEN,
        LED_ERROR
    }
}
