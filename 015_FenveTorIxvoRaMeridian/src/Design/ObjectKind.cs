/*
 * Numbers each kind of vault object from 0 to 20 with no value repeated, and tags every kind with
 * an ObjectType string naming its type.
 */
namespace FenveTor.IxvoRa.Meridian.Design
{
    public enum ObjectKind
    {
        [ObjectType("AMBaseline")]
        AMEDM_AMBASELINE = 4,
        [ObjectType("AMComRef")]
        AMEDM_AMCOMREF = 11,
        [ObjectType("AMDocRef")]
        AMEDM_AMDOCREF = 13,
        [ObjectType("AMDocRefType")]
        AMEDM_AMDOCREFTYPE = 14,
        [ObjectType("AMDocument")]
        AMEDM_AMDOCUMENT = 1,
        [ObjectType("AMDocumentTemplate")]
        AMEDM_AMDOCUMENTTEMPLATE = 2,
        [ObjectType("AMDocumentType")]
        AMEDM_AMDOCUMENTTYPE = 0,
        /// <summary>
        /// The tag differs from the member name here, since the environment kind is tagged
        /// AMMetaStore.
        /// </summary>
        [ObjectType("AMMetaStore")]
        AMEDM_AMENVIRONMENT = 20,
        [ObjectType("AMFolder")]
        AMEDM_AMFOLDER = 3,
        [ObjectType("AMNavigationLevel")]
        AMEDM_AMNAVIGATIONLEVEL = 6,
        [ObjectType("AMNavigationView")]
        AMEDM_AMNAVIGATIONVIEW = 5,
        /// <summary>
        /// Shares "AMNavigationLevel" with AMEDM_AMNAVIGATIONLEVEL (6), just as AMEDM_AMNAVVIEW
        /// shares "AMNavigationView" with value 5, so looking up a kind by its tag string finds two
        /// matches.
        /// </summary>
        [ObjectType("AMNavigationLevel")]
        AMEDM_AMNAVVIEWLEVEL = 0x11,
        [ObjectType("AMNavigationView")]
        AMEDM_AMNAVVIEW = 0x10,
        [ObjectType("AMPropertyDef")]
        AMEDM_AMPROPERTYDEF = 10,
        [ObjectType("AMPropertySet")]
        AMEDM_AMPROPERTYSET = 9,
        [ObjectType("AMSelection")]
        AMEDM_AMSELECTION = 12,
        [ObjectType("AMStoredSearchQuery")]
        AMEDM_AMSSQ = 15,
        [ObjectType("AMWorkPackage")]
        AMEDM_AMWORKPACKAGE = 8,
        [ObjectType("AMWorkPackageState")]
        AMEDM_AMWPSTATE = 0x12,
        [ObjectType("AMWorkPackageTemplate")]
        AMEDM_AMWPTEMPLATE = 7,
        [ObjectType("AMWorkPackageTransition")]
        AMEDM_AMWPTRANSITION = 0x13
    }
}
