// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): docrefs.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    public partial interface IAMDocRef
    {
    }

    public partial interface IAMDocRefType
    {
    }

    public partial interface IAMDocRefType4 : IAMDocRefType
    {
    }

    public partial interface IAMDocRefView
    {
    }

    /// <summary>Coclass interface of AMDocRefClass.</summary>
    public partial interface AMDocRef : IAMDocRef
    {
    }

    /// <summary>Coclass interface of AMDocRefTypeClass.</summary>
    public partial interface AMDocRefType : IAMDocRefType4
    {
    }
}
