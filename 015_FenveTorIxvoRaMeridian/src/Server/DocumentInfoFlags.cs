/*
 * Document status bits held in a long, so DOCUMENT_ALL (0xffffffff) covers every named bit, which
 * together make 0xF.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    [System.Flags]
    public enum DocumentInfoFlags : long
    {
        DOCUMENT_CAN_EDIT = 1,
        DOCUMENT_CAN_VIEW = 2,
        DOCUMENT_UNDER_REVISION = 4,
        DOCUMENT_UNDER_REVISION_BY_ME = 8,
        DOCUMENT_ALL = 0xffffffffL
    }
}
