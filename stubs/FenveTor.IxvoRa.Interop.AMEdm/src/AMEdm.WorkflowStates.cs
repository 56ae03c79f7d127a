// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): interfaces the meridian proxy (016) casts to.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    public partial interface IAMDocumentType14 : IAMDocumentType
    {
        AMWorkflowState WorkflowStateForNewDocument { get; set; }
        object ConfigurableKeyWords { get; set; }
        bool ExcludeHardToReadCharsFromRevNum { get; set; }
        string ConvertToHybridFileNamePostfix { get; set; }
        bool MultipleLayoutTitleblockSupport { get; set; }
    }

    public partial interface IAMEnvironment19
    {
        IAMPropertySetState GetPropertySet(string name);
    }

    /// <summary>Whether a property set of the environment holds definitions.</summary>
    public partial interface IAMPropertySetState
    {
        bool IsEmpty { get; }
    }

    public partial interface AMWorkflowState
    {
        new AMWorkflowDef WorkflowDef { get; }
    }
}
