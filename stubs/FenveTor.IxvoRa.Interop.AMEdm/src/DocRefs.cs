// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): docrefs.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    /// <summary>Coclass interface of AMDocRefClass.</summary>
    public partial interface AMDocRef : IAMDocRef
    {
    }

    /// <summary>Coclass interface of AMDocRefTypeClass.</summary>
    public partial interface AMDocRefType : IAMDocRefType4
    {
    }

    public partial interface IAMDocRef
    {
        string DisplayName { get; set; }
        string ID { get; }
        string Name { get; }
        object DocRefType { get; }
        object Source { get; }
        object Destination { get; }
    }

    public partial interface IAMDocRefType
    {
    }

    public partial interface IAMDocRefType4 : IAMDocRefType
    {
        string DisplayName { get; set; }
        string ID { get; }
        object AMClass { get; }
        bool CopyWithParent { get; set; }
        IAMDocumentType6 DestinationDocumentType { get; set; }
        bool IsPart { get; set; }
        string Name { get; }
        bool SetByHand { get; set; }
        IAMDocumentType6 SourceDocumentType { get; set; }
        DRT_TYPE TypeOfRefType { get; set; }
    }

    public partial interface IAMDocRefView
    {
        int DocRefDirection { get; set; }
        AMDocRefType DocRefType { get; set; }
        int IncludeReferenced { get; set; }
    }
}
