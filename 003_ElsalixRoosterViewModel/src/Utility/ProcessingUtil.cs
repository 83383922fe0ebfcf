using System;

namespace Elsalix.Rooster.ViewModel.Utility
{
    /// <summary>
    /// The workspaces' grid: the Model places blocks and vertices in grid units, the views in
    /// pixels. A workspace's zoom scales the grid unit that the views read.
    /// </summary>
    public static class ProcessingUtil
    {
        /// <summary>
        /// Pixels in a grid unit at a scale of 1.
        /// </summary>
        public const double GRID_UNIT_PIXELS = 10;

        private static double _scaledGridUnits = GRID_UNIT_PIXELS;

        /// <summary>
        /// The grid unit in pixels at the current zoom.
        /// </summary>
        public static double GetGridUnits()
        {
            return _scaledGridUnits;
        }

        public static double GetGridUnits_Half()
        {
            return _scaledGridUnits / 2;
        }

        public static void UpdateScaledGridUnits(double scaleFactor)
        {
            _scaledGridUnits = GRID_UNIT_PIXELS * scaleFactor;
        }

        public static double GridUnitsToPixels(double gridUnits)
        {
            return gridUnits * GRID_UNIT_PIXELS;
        }

        public static int PixelsToGridUnits(double pixels)
        {
            return (int)Math.Round(pixels / GRID_UNIT_PIXELS);
        }

        /// <summary>
        /// The grid unit a point in pixels lies in.
        /// </summary>
        public static double PixelsToGridUnits_Floor(this double pixels)
        {
            return Math.Floor(pixels / GRID_UNIT_PIXELS);
        }
    }
}
