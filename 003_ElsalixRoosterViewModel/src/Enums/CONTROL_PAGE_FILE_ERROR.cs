/*
 * Flag set of control page file problems. FILE_OK is 0, so any set bit marks a failure, and bits
 * combine: 0x0005 is INVALID_EXTENSION plus TOTAL_IMAGE_SIZE_EXCEEDED.
 */
using System;

namespace Elsalix.Rooster.ViewModel.Enums
{
    [Flags]
    public enum CONTROL_PAGE_FILE_ERROR
    {
        FILE_OK = 0,
        INVALID_EXTENSION = 0x0001,
        INVALID_NAME = 0x0002,
        TOTAL_IMAGE_SIZE_EXCEEDED = 0x0004,
        IMAGE_XY_SIZE_EXCEEDED = 0x0008,
        IMAGE_X_SIZE_EXCEEDED = 0x0010,
        IMAGE_Y_SIZE_EXCEEDED = 0X0020,
        INVALID_FILE_TYPE = 0x0040
    }
}
