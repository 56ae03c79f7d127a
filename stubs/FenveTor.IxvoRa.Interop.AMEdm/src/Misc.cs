// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): misc.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    /// <summary>Coclass interface of AMExtensionMappingClass.</summary>
    public partial interface AMExtensionMapping : IAMExtensionMapping
    {
    }

    /// <summary>Coclass interface of AMStoredPropertyDefCollectionClass.</summary>
    public partial interface AMStoredPropertyDefCollection : IAMStoredPropertyDefCollection
    {
    }

    /// <summary>Coclass interface of ConstantsClass.</summary>
    public partial interface Constants
    {
    }

    public partial interface IAMCommandSetInitialize
    {
        void InitializeCommandSet(AMDocumentRepository Repository);
    }

    public partial interface IAMExtensionMapping
    {
        string DisplayName { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection DocumentTypes { get; }
        string ID { get; }
        string Name { get; }
    }

    public partial interface IAMFSObject
    {
        IAMFSObject Copy(IAMFolder4 p1);
        void Dispose();
        void Move(IAMFolder4 p1);
        bool Archive { get; set; }
        bool CanDelete { get; }
        string CreatedBy { get; }
        System.DateTime Created { get; }
        string DisplayName { get; set; }
        string FileType { get; set; }
        string ID { get; }
        string ImportedFrom { get; set; }
        bool IsFolder { get; }
        string ModifiedBy { get; set; }
        System.DateTime Modified { get; set; }
        string Name { get; }
        object ParentFolder { get; }
        string Path { get; }
        int Size { get; set; }
    }

    public partial interface IAMPropertySource
    {
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AvailableProperties { get; }
    }

    public partial interface IAMStoredPropertyDefCollection
    {
        string DisplayName { get; set; }
        string ID { get; }
        string Name { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection PropertyDefs { get; }
    }
}
