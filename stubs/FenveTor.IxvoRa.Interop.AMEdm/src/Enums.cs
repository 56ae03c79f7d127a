// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): enums.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    public enum DWF_STATES
    {
    }

    public enum SortKind
    {
    }

    public enum WORKFLOW_TRANSITION_EQUIVALENCE
    {
    }

    public enum AMWorkflowTransitionEquivalenceKind
    {
    }
}
