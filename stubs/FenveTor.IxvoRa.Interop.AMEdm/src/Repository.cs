// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): repository.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    public partial interface IAMDocumentRepository
    {
    }

    public partial interface IAMDocumentRepository2 : IAMDocumentRepository
    {
    }

    public partial interface IAMDocumentRepository14 : IAMDocumentRepository2
    {
    }

    public partial interface IAMDocumentRepository15 : IAMDocumentRepository14
    {
    }

    public partial interface IAMDocumentRepository16 : IAMDocumentRepository15
    {
    }

    public partial interface IAMDocumentRepository17 : IAMDocumentRepository16
    {
    }

    public partial interface IAMDocumentRepository18 : IAMDocumentRepository17
    {
    }

    public partial interface IAMDocumentRepository19 : IAMDocumentRepository18
    {
    }

    public partial interface IAMDocumentRepository20 : IAMDocumentRepository19
    {
    }

    public partial interface IAMDocumentRepository21 : IAMDocumentRepository20
    {
    }

    public partial interface IAMDocumentRepository22 : IAMDocumentRepository21
    {
    }

    public partial interface IAMDocumentRepository27 : IAMDocumentRepository22
    {
    }

    public partial interface IAMDocumentRepository29 : IAMDocumentRepository27
    {
    }

    /// <summary>Coclass interface of AMDocumentRepositoryClass.</summary>
    public partial interface AMDocumentRepository : IAMDocumentRepository29
    {
    }
}

namespace FenveTor.IxvoRa.Interop.AMEdm
{
    /// <summary>The document repository coclass: the vault, kept in memory.</summary>
    public partial class AMDocumentRepositoryClass : AMDocumentRepository
    {
    }
}
