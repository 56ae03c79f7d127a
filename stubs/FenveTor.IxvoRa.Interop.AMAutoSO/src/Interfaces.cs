// Stand-in for the vault's scripting-object COM type library AMAutoSO (interop assembly FenveTor.IxvoRa.Interop.AMAutoSO): interfaces.
namespace FenveTor.IxvoRa.Interop.AMAutoSO
{
    public partial interface IASBatchOperation
    {
    }

    public partial interface IASBatchOperation2 : IASBatchOperation
    {
    }

    public partial interface IASBriefCase
    {
    }

    public partial interface IASClient
    {
    }

    public partial interface IASClient2 : IASClient
    {
    }

    public partial interface IASCollection
    {
    }

    public partial interface IASDocument
    {
    }

    public partial interface IASDocument4 : IASDocument
    {
    }

    public partial interface IASExportPackage
    {
    }

    public partial interface IASFolder
    {
    }

    public partial interface IASFolder2 : IASFolder
    {
    }

    public partial interface IASFolder3 : IASFolder2
    {
    }

    public partial interface IASFolder4 : IASFolder3
    {
    }

    public partial interface IASImportPackage
    {
    }

    public partial interface IASImportProfile
    {
    }

    public partial interface IASMailAttachment
    {
    }

    public partial interface IASMailAttachments
    {
    }

    public partial interface IASMailItem
    {
    }

    public partial interface IASMailMessage
    {
    }

    public partial interface IASMailRecipient
    {
    }

    public partial interface IASMailRecipients
    {
    }

    public partial interface IASQuery
    {
    }

    public partial interface IASSequence
    {
    }

    public partial interface IASTable
    {
    }

    public partial interface IASUser
    {
    }

    public partial interface IASVault
    {
    }

    public partial interface IASVault2 : IASVault
    {
    }

    public partial interface IASWorkArea
    {
    }
}
