// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): documents.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    public partial interface IAMBFAManagement
    {
    }

    public partial interface IAMBaseline
    {
    }

    public partial interface IAMDocument
    {
    }

    public partial interface IAMDocument8 : IAMDocument
    {
    }

    public partial interface IAMDocument10 : IAMDocument8
    {
    }

    public partial interface IAMDocument12 : IAMDocument10
    {
    }

    public partial interface IAMDocument14 : IAMDocument12
    {
    }

    public partial interface IAMDocumentTemplate
    {
    }

    public partial interface IAMDocumentTemplate2 : IAMDocumentTemplate
    {
    }

    public partial interface IAMDocumentTemplateContainer
    {
    }

    public partial interface IAMDocumentType
    {
    }

    public partial interface IAMDocumentType6 : IAMDocumentType
    {
    }

    public partial interface IAMHybridDocument
    {
    }

    public partial interface IAMHybridDocument3 : IAMHybridDocument
    {
    }

    public partial interface IAMRetentionControl
    {
    }

    public partial interface IAMVersionable
    {
    }

    public partial interface IAMVersionable5 : IAMVersionable
    {
    }

    /// <summary>Coclass interface of AMBaselineClass.</summary>
    public partial interface AMBaseline : IAMBaseline
    {
    }

    /// <summary>Coclass interface of AMDocumentClass.</summary>
    public partial interface AMDocument : IAMDocument14
    {
    }

    /// <summary>Coclass interface of AMDocumentTemplateClass.</summary>
    public partial interface AMDocumentTemplate : IAMDocumentTemplate2
    {
    }

    /// <summary>Coclass interface of AMDocumentTypeClass.</summary>
    public partial interface AMDocumentType : IAMDocumentType6
    {
    }
}
