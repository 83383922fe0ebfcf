/*
 * Defines the zoom range and step sizes for scaling workspaces, 0.10 to 2.0 with default 1.0, and
 * default hardware and processing workspace margins.
 */
using System;

namespace Elsalix.Rooster.ViewModel.Constants
{
    static public class NavigationConstants
    {
        public const double Default_ScaleFactor = 1.0;
        public const double Min_ScaleFactor = 0.10;
        public const double Max_ScaleFactor = 2.0;

        public const double ScaleFactorCoarseStepSize = 0.2;
        public const double ScaleFactorFineStepSize = 0.02;

        public const Int32 Default_HardwareWorkspaceBorderX = 20;
        public const Int32 Default_HardwareWorkspaceBorderY = 20;

        public const Int32 Default_ProcessingWorkspaceBorderX = 35;
        public const Int32 Default_ProcessingWorkspaceBorderY = 35;
    }
}
