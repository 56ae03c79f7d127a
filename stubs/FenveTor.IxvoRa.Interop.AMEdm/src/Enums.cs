// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): enums.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    public enum AMWorkflowTransitionEquivalenceKind
    {
    }

    public enum DRT_TYPE
    {
    }

    public enum DWF_STATES
    {
        DWFS_APPROVED = 0x100,
        DWFS_ASSIGNED = 8,
        DWFS_CDWF = 0x1000,
        DWFS_CDWF_INREVIEW = 0x1040,
        DWFS_CDWF_UNDERCHANGE = 0x1010,
        DWFS_INITIATED = 2,
        DWFS_INREVIEW = 0x40,
        DWFS_REFUSED = 4,
        DWFS_REJECTED = 0x80,
        DWFS_RELEASED = 1,
        DWFS_RETIRED = 0x800,
        DWFS_SUBMITTED = 0x20,
        DWFS_UNCHANGED = 0x400,
        DWFS_UNDERCHANGE = 0x10,
        DWFS_UNKNOWN = 0,
        DWFS_WORKINGCOPY = 0x200,
    }

    public enum WORKFLOW_TRANSITION_EQUIVALENCE
    {
    }
}
