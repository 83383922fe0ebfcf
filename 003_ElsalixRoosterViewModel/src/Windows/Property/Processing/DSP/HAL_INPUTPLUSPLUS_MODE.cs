
/*
 * Gives four modes fixed integer values zero to three, so each number stays the same if members
 * are reordered.
 */
namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
	///===============================================================================
	/// HAL input++
	public enum HAL_INPUTPLUSPLUS_MODE
	{
		Line = 0,
        LinePlus = 1,
        DynamicMic = 2,
        CondenserMic = 3,
	}
}
