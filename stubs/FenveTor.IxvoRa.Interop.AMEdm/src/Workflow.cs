// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): workflow.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    public partial interface IAMDocumentConfigurableWorkflow
    {
    }

    public partial interface IAMDocumentWorkFlow
    {
    }

    public partial interface IAMDocumentWorkFlow3 : IAMDocumentWorkFlow
    {
    }

    public partial interface IAMWorkflowCondition
    {
    }

    public partial interface IAMWorkflowDef
    {
    }

    public partial interface IAMWorkflowFilter
    {
    }

    public partial interface IAMWorkflowInterlock
    {
    }

    public partial interface IAMWorkflowState
    {
    }

    public partial interface IAMWorkflowTransition
    {
    }

    public partial interface IICProjectDefinition
    {
    }

    public partial interface IICProjectWorkflow
    {
    }

    public partial interface IICProjectWorkflow2 : IICProjectWorkflow
    {
    }

    public partial interface IICProjectWorkflow3 : IICProjectWorkflow2
    {
    }

    public partial interface IICProjectWorkflowDef
    {
    }

    public partial interface IICProjectWorkflowState
    {
    }

    public partial interface IICProjectWorkflowTransition
    {
    }

    public partial interface IICPropertyAssignment
    {
    }

    public partial interface IICWorkflowInterlockCondition
    {
    }

    public partial interface IICWorkflowInterlockFilter
    {
    }

    public partial interface IICWorkflowPropAssignments
    {
    }

    /// <summary>Coclass interface of AMWorkflowDefClass.</summary>
    public partial interface AMWorkflowDef : IAMWorkflowDef
    {
    }

    /// <summary>Coclass interface of AMWorkflowStateClass.</summary>
    public partial interface AMWorkflowState : IAMWorkflowState
    {
    }

    /// <summary>Coclass interface of AMWorkflowTransitionClass.</summary>
    public partial interface AMWorkflowTransition : IAMWorkflowTransition
    {
    }

    /// <summary>Coclass interface of ICProjectDefinitionClass.</summary>
    public partial interface ICProjectDefinition : IICProjectDefinition
    {
    }

    /// <summary>Coclass interface of ICProjectWorkflowTransitionClass.</summary>
    public partial interface ICProjectWorkflowTransition : IICProjectWorkflowTransition
    {
    }
}
