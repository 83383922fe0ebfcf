/*
 * File check results as bit flags, so several errors combine in one value; FILE_OK is zero, and
 * INVALID_EXTENSION with INVALID_NAME gives 3.
 */
using System;

namespace Elsalix.Rooster.ViewModel.Enums
    {
    [Flags]
    public enum WEB_FILE_ERROR
        {
        FILE_OK                     = 0,
        INVALID_EXTENSION           = 1 << 0,
        INVALID_NAME                = 1 << 1,
        TOTAL_IMAGE_SIZE_EXCEEDED   = 1 << 2,
        IMAGE_XY_SIZE_EXCEEDED      = 1 << 3,
        IMAGE_X_SIZE_EXCEEDED       = 1 << 4,
        IMAGE_Y_SIZE_EXCEEDED       = 1 << 5,
        INVALID_FILE_TYPE           = 1 << 6,
        }
    }
