/*
 * Document workflow state bits, where 0 means unknown and single states occupy 1 to 0x1000. Each
 * combined member joins the configurable-workflow bit with a state bit: 0x1010 is 0x1000 | 0x10,
 * and 0x1040 is 0x1000 | 0x40. Masking a value with DWFS_CDWF therefore shows whether that bit is
 * set, whatever the state bit.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    [System.Flags]
    public enum DocumentWorkflowFlags
    {
        DWFS_UNKNOWN = 0,
        DWFS_RELEASED = 1,
        DWFS_INITIATED = 2,
        DWFS_REFUSED = 4,
        DWFS_ASSIGNED = 8,
        DWFS_UNDERCHANGE = 0x10,
        DWFS_SUBMITTED = 0x20,
        DWFS_INREVIEW = 0x40,
        DWFS_REJECTED = 0x80,
        DWFS_APPROVED = 0x100,
        DWFS_WORKINGCOPY = 0x200,
        DWFS_UNCHANGED = 0x400,
        DWFS_RETIRED = 0x800,
        DWFS_CDWF = 0x1000,
        DWFS_CDWF_UNDERCHANGE = 0x1010,
        DWFS_CDWF_INREVIEW = 0x1040,
        // Names the meridian proxy (016) uses.
        None = DWFS_UNKNOWN,
        /// <summary>
        /// The members from here on take separate bits from 0x2000 upward, so they never overlap
        /// the DWFS_ bits, which stay below 0x2000.
        /// </summary>
        Inbox = 0x2000,
        Editing = 0x4000,
        Outbox = 0x8000,
        Left = 0x10000,
        Locked = 0x20000,
        Approved = 0x40000,
        Reviewed = 0x80000,
        Verified = 0x100000,
        Approving = 0x200000,
        Reviewing = 0x400000,
        Verifying = 0x800000,
        Rejected = 0x1000000,
        Paused = 0x2000000,
        // Names the vault module (009) uses.
        Nil = DWFS_UNKNOWN,
        Released = DWFS_RELEASED,
        Retired = DWFS_RETIRED,
        ConfigurableWorkflow = DWFS_CDWF,
        Submitted = DWFS_SUBMITTED,
        Review = DWFS_INREVIEW,
        Draft = DWFS_WORKINGCOPY,
        Frozen = 0x4000000,
        Checking = 0x8000000,
        Fixing = 0x10000000,
        Completed = 0x20000000,
        /// <summary>
        /// 0x40000000 is bit 30, the highest single bit an int-based enum can hold as a positive
        /// value.
        /// </summary>
        InAutomaticWorkflow = 0x40000000,
        // Names the package part (010) uses.
        InProgress = DWFS_UNDERCHANGE,
        InSignature = DWFS_INREVIEW,
        // Names the vault-to-Explorer export (018) uses.
        WorkflowNone = DWFS_UNKNOWN,
        CWFActive = DWFS_CDWF,
    }
}
