/*
 * Document type option bits, with only value 1 named. A value of 0 sets no option.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    [System.Flags]
    public enum DocumentTypeFlags
    {
        DT_ACCESS_DENIED_IF_NO_DOCTYPES = 1
    }
}
