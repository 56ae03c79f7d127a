// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): enums.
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
    }

    public enum WORKFLOW_TRANSITION_EQUIVALENCE
    {
    }
}
