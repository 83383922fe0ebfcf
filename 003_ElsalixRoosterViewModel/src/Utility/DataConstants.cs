/*
 * Returns the fixed clipboard format names for copied processing items, one for each kind of
 * selection: a single block, a branch, or several items together.
 */
namespace Elsalix.Rooster.ViewModel.Utility
{
    /// <summary>
    /// The clipboard formats of what the designer copies.
    /// </summary>
    public static class DataConstants
    {
        public static string GetDataFormat_Clip_Processing_Block()
        {
            return "Elsalix.Clip.Processing.Block";
        }

        public static string GetDataFormat_Clip_Processing_Branch()
        {
            return "Elsalix.Clip.Processing.Branch";
        }

        public static string GetDataFormat_Clip_Processing_Multiple()
        {
            return "Elsalix.Clip.Processing.Multiple";
        }
    }
}
