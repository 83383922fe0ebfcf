namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
    /// <summary>
    /// The side to which the wiring adorner staggers a branch being drawn; UNSET while none is drawn.
    /// </summary>
    public enum STAGGER_DIRECTION
    {
        UNSET,
        LEFT,
        RIGHT
    }
}
