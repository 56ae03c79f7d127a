// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): docrefs.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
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
        object Destination { get; }
        string DisplayName { get; set; }
        object DocRefType { get; }
        string ID { get; }
        string Name { get; }
        object Source { get; }
    }

    public partial interface IAMDocRefType
    {
    }

    public partial interface IAMDocRefType4 : IAMDocRefType
    {
        object AMClass { get; }
        bool CopyWithParent { get; set; }
        IAMDocumentType6 DestinationDocumentType { get; set; }
        string DisplayName { get; set; }
        string ID { get; }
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
