// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): folders.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    public partial interface IAMConfigurableFolder
    {
    }

    public partial interface IAMFieldPathControlledFolder
    {
    }

    public partial interface IAMFolder
    {
    }

    public partial interface IAMFolder4 : IAMFolder
    {
    }

    public partial interface IAMFolder5 : IAMFolder4
    {
    }

    public partial interface IAMFolder6 : IAMFolder5
    {
    }

    public partial interface IAMFolder7 : IAMFolder6
    {
    }

    public partial interface IAMFolder8 : IAMFolder7
    {
    }

    public partial interface IAMFolderSearchQuery
    {
    }

    public partial interface IAMFolderSearchQuery2 : IAMFolderSearchQuery
    {
    }

    public partial interface IAMFolderType
    {
    }

    public partial interface IAMFolderType2 : IAMFolderType
    {
    }

    public partial interface IAMStoredFolderSearchQuery
    {
    }

    /// <summary>Coclass interface of AMConfigurableFolderClass.</summary>
    public partial interface AMConfigurableFolder : IAMConfigurableFolder
    {
    }

    /// <summary>Coclass interface of AMFolderTypeClass.</summary>
    public partial interface AMFolderType : IAMFolderType2
    {
    }
}
