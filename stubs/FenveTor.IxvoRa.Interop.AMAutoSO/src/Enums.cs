// Stand-in for the vault's scripting-object COM type library AMAutoSO (interop assembly FenveTor.IxvoRa.Interop.AMAutoSO): enums.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
namespace FenveTor.IxvoRa.Interop.AMAutoSO
{
    public enum AS_CALLREMOTE_FLAGSS
    {
        AS_CALLREMOTE_FLAGS_COLLARG,
        AS_CALLREMOTE_FLAGS_NOARGS,
        AS_CALLREMOTE_FLAGS_SINGLEARG,
    }

    public enum AS_CONFIRM_ACTION
    {
        AS_CONFIRM_ERROR,
        AS_CONFIRM_RENDITION_DELETE,
    }

    public enum AS_WF_STATE
    {
        // Members the meridian proxy (016) uses.
        AS_WFS_DOC_UNDER_REVIEW = 1,
        AS_WFS_DOC_FOR_APPROVAL = 2,
        AS_WFS_DOC_APPROVED = 3,
        AS_WFS_DOC_RELEASED = 4,
    }

    public enum AS_EXPORTPACKAGE_CONTENTINCLUDED_VALUES
    {
    }

    public enum AS_EXPORTPACKAGE_STATUS_VALUES
    {
    }

    public enum AS_IMPORTPACKAGE_STATUS_VALUES
    {
    }
}
