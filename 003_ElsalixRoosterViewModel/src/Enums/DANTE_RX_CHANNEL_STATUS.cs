
/*
 * Status codes for a receive channel, with explicit values grouped by range. Flow statuses are
 * 0x01 to 0x08, connection statuses 0x09 to 0x0e, transition statuses 0x0f to 0x21 and template
 * statuses 0x40 to 0x44, with NONE at 0x00 and SYSTEM_FAIL at 0xFF. Because the values are
 * explicit, reordering members leaves the numbers unchanged. Reserved codes have no member, so
 * casting one of them gives an unnamed value that ToString prints as a number.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum DANTE_RX_CHANNEL_STATUS
    {
        DANTE_RXSTATUS_NONE = 0x00,
        /* Flow statuses */
        DANTE_RXSTATUS_UNRESOLVED = 0x01,
        DANTE_RXSTATUS_RESOLVED = 0x02,
        DANTE_RXSTATUS_RESOLVE_FAIL = 0x03,
        DANTE_RXSTATUS_SUBSCRIBE_SELF = 0x04,
        /* Reserved = 0x05 */
        /* Reserved = 0x06 */
        DANTE_RXSTATUS_IDLE = 0x07,
        DANTE_RXSTATUS_IN_PROGRESS = 0x08,
        /* Connection statuses */
        DANTE_RXSTATUS_DYNAMIC = 0x09,
        DANTE_RXSTATUS_STATIC = 0x0a,
        /* Reserved = 0x0b */
        /* Reserved = 0x0c */
        /* Reserved = 0x0d */
        DANTE_RXSTATUS_MANUAL = 0x0e,
        /* Transition statuses */
        DANTE_RXSTATUS_NO_CONNECTION = 0x0f,
        DANTE_RXSTATUS_CHANNEL_FORMAT = 0x10,
        DANTE_RXSTATUS_BUNDLE_FORMAT = 0x11,
        DANTE_RXSTATUS_NO_RX = 0x12,
        DANTE_RXSTATUS_RX_FAIL = 0x13,
        DANTE_RXSTATUS_NO_TX = 0x14,
        DANTE_RXSTATUS_TX_FAIL = 0x15,
        DANTE_RXSTATUS_QOS_FAIL_RX = 0x16,
        DANTE_RXSTATUS_QOS_FAIL_TX = 0x17,
        DANTE_RXSTATUS_TX_REJECTED_ADDR = 0x18,
        DANTE_RXSTATUS_INVALID_MSG = 0x19,
        DANTE_RXSTATUS_CHANNEL_LATENCY = 0x1a,
        DANTE_RXSTATUS_CLOCK_DOMAIN = 0x1b,
        DANTE_RXSTATUS_UNSUPPORTED = 0x1c,
        DANTE_RXSTATUS_RX_LINK_DOWN = 0x1d,
        DANTE_RXSTATUS_TX_LINK_DOWN = 0x1e,
        DANTE_RXSTATUS_DYNAMIC_PROTOCOL = 0x1f,
        DANTE_RXSTATUS_INVALID_CHANNEL = 0x20,
        DANTE_RXSTATUS_TX_SCHEDULER_FAILURE = 0x21,
        /* Reserved = 0x22-0x3f */
        /* Template statuses */
        DANTE_RXSTATUS_TEMPLATE_MISMATCH_DEVICE = 0x40,
        DANTE_RXSTATUS_TEMPLATE_MISMATCH_FORMAT = 0x41,
        DANTE_RXSTATUS_TEMPLATE_MISSING_CHANNEL = 0x42,
        DANTE_RXSTATUS_TEMPLATE_MISMATCH_CONFIG = 0x43,
        DANTE_RXSTATUS_TEMPLATE_FULL = 0x44,
        /// <summary>
        /// SYSTEM_FAIL is 0xFF, above the template range, so a range test such as value &gt;= 0x40
        /// also matches it.
        /// </summary>
        DANTE_RXSTATUS_SYSTEM_FAIL = 0xFF
    }
}
