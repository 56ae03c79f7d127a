/*
 * Sort choices. Negative values pick a built-in order, while 0x40000000 and 0x20000000 are single
 * high bits.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum SortKind
    {
        SO_NONE = -1,
        SO_INTERNALNAME = -2,
        SO_DISPLAYNAME = -3,
        SO_DESC_INTERNALNAME = -4,
        SO_DESC_DISPLAYNAME = -5,
        /// <summary>
        /// Negative members already have bit 30 set in two's complement, so -3 | 0x40000000 is
        /// still -3.
        /// </summary>
        SO_DESCENDING = 0x40000000,
        // Names the EDM domain (034) uses.
        SortByName = SO_DISPLAYNAME,
        SortLatestRevisionBrief = 0x20000000,
    }
}
