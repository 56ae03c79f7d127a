namespace FenveTor.MeridianProxy.Supports.AML
{
    /// <summary>
    /// Property and Property Set names for ECM Meridian1st Property Sets
    /// </summary>
    public static class AMLPropertyNames
    {
        #region Common
        /// <summary>
        /// Defines the property set and property name hierarchical delimiter
        /// </summary>
        public const string AM_PFNAME_DELIMSTR = ".";
        /// <summary>
        /// A PSA Containers Delimeter
        /// </summary>
        public const string AM_PSNAME_DELIMSTR = ":";

        /// <summary>
        /// Common Property Set
        /// </summary>
        public const string AM_COMMON_PSNAME = "CommonPropertySet";

        /// <summary>
        /// AMID Property
        /// </summary>
        public const string AM_PNAME_AMID = "AMID";

        /// <summary>
        /// CLSID Property
        /// </summary>
        public const string AM_PNAME_CLSID = "CLSID";

        /// <summary>
        /// Property Set Name for property defintion's 'internal' property
        /// </summary>
        public const string AM_PNAME_INAME = "_INTERNALNAME";

        /// <summary>
        /// Property Set Name for property defintion'display' property
        /// </summary>
        public const string AM_PNAME_DISPLAYNAME = "_DISPLAYNAME";
        #endregion

        #region AMFSObject Property Set
        /// <summary>
        /// AMFSObject Property Set
        /// </summary>
        public const string AM_FSOBJECT_PSNAME = "AMFSObjectPropertySet";

        /// <summary>
        /// _CREATED Property
        /// </summary>
        public const string AM_PNAME_CREATED = "_CREATED";

        /// <summary>
        /// _CREATEDBY Property
        /// </summary>
        public const string AM_PNAME_CREATEDBY = "_CREATEDBY";

        /// <summary>
        /// _MODIFIED Property
        /// </summary>
        public const string AM_PNAME_MODIFIED = "_MODIFIED";

        /// <summary>
        /// _MODIFIEDBY Property
        /// </summary>
        public const string AM_PNAME_MODIFIEDBY = "_MODIFIEDBY";

        /// <summary>
        /// _SIZE Property
        /// </summary>
        public const string AM_PNAME_SIZE = "_SIZE";

        /// <summary>
        /// _ISFOLDER Property
        /// </summary>
        public const string AM_PNAME_ISFOLDER = "_ISFOLDER";

        /// <summary>
        /// _FILETYPE Property
        /// </summary>
        public const string AM_PNAME_FILETYPE = "_FILETYPE";

        /// <summary>
        /// _IMPORTEDFROM Property
        /// </summary>
        public const string AM_PNAME_IMPORTEDFROM = "_IMPORTEDFROM";

        /// <summary>
        /// _ARCHIVE Property
        /// </summary>
        public const string AM_PNAME_ARCHIVE = "_ARCHIVE";
        #endregion

        #region AMVersionable Property Set
        /// <summary>
        /// AMVersionable Property Set
        /// </summary>
        public const string AM_VERSIONABLE_PSNAME = "AMVersionablePropertySet";

        /// <summary>
        /// _VERSIONNUMBER Property
        /// </summary>
        public const string AM_PNAME_VERSIONNUMBER = "_VERSIONNUMBER";

        /// <summary>
        /// _VERSIONNAME Property
        /// </summary>
        public const string AM_PNAME_VERSIONNAME = "_VERSIONNAME";

        /// <summary>
        /// _WORKPACKAGE Property
        /// </summary>
        public const string AM_PNAME_WORKPACKAGE = "_WORKPACKAGE";

        /// <summary>
        /// _UNDERREVISIONBY Property
        /// </summary>
        public const string AM_PNAME_UNDERREVISIONBY = "_UNDERREVISIONBY";

        /// <summary>
        /// _ISUNDERREVISION Property
        /// </summary>
        public const string AM_PNAME_ISUNDERREVISION = "_ISUNDERREVISION";

        /// <summary>
        /// _CONTEXTPATH Property
        /// </summary>
        public const string AM_PNAME_CONTEXTPATH = "_CONTEXTPATH";

        /// <summary>
        /// _SUBMITRELEASECONTEXT Property
        /// </summary>
        public const string AM_PNAME_SUBMITRELEASECONTEXT = "_SUBMITRELEASECONTEXT";

        /// <summary>
        /// _SUBMITRELEASEPERSON Property
        /// </summary>
        public const string AM_PNAME_SUBMITRELEASEPERSON = "_SUBMITRELEASEPERSON";

        /// <summary>
        /// _SUBMITRELEASEDATETIME Property
        /// </summary>
        public const string AM_PNAME_SUBMITRELEASEDATETIME = "_SUBMITRELEASEDATETIME";

        /// <summary>
        /// _SUBMITPERSON Property
        /// </summary>
        public const string AM_PNAME_SUBMITPERSON = "_SUBMITPERSON";

        /// <summary>
        /// _SUBMITDATETIME Property
        /// </summary>
        public const string AM_PNAME_SUBMITDATETIME = "_SUBMITDATETIME";

        /// <summary>
        /// Property name for a version's original file name and file path
        /// </summary>
        public const string AM_PNAME_WORKPACKAGEPATH = "_WORKPACKAGEPATH";

        /// <summary>
        /// _CHANGED Property
        /// </summary>
        public const string AM_PNAME_CHANGED = "_CHANGED";

        /// <summary>
        /// _SUBMITTEDFROMWLOF Property
        /// </summary>
        public const string AM_PNAME_SUBMITTEDFROMWLOF = "_SUBMITTEDFROMWLOF";

        /// <summary>
        /// _WC_CREATEDBY Property
        /// </summary>
        public const string AM_PNAME_WC_CREATEDBY = "_WC_CREATEDBY";

        #endregion

        #region AMDocument Property Set
        /// <summary>
        /// AMDocument Property Set
        /// </summary>
        public const string AM_DOCUMENT_PSNAME = "AMDocumentPropertySet";

        /// <summary>
        /// DOCTYPE Pseudo Property
        /// </summary>
        public const string AM_PNAME_DOCUMENT_DOCTYPE_INAME =
            "*class%." + AM_COMMON_PSNAME + AM_PFNAME_DELIMSTR + AM_PNAME_INAME;

        /// <summary>
        /// DOCTYPE Pseudo Property
        /// </summary>
        public const string AM_PNAME_DOCUMENT_DOCTYPE_DNAME =
            "*class%." + AM_COMMON_PSNAME + AM_PFNAME_DELIMSTR + AM_PNAME_DISPLAYNAME;

        /// <summary>
        /// Must be a compile-time constant so it can be used in attribute arguments and switch
        /// labels; changing the text changes the name sent for every caller compiled against it.
        /// </summary>
        public const string AM_PNAME_THUMBNAIL_UPDATED = "_THUMBNAIL_UPDATED";

        /// <summary>
        /// Property name in the document property set, kept as a literal because the server matches
        /// it by exact text.
        /// </summary>
        public const string AM_PNAME_ISHYBRID = "_ISHYBRID";

        /// <summary>
        /// Pseudo property written between "*" and "%", in the same form as the "*class%" prefix
        /// used above; keep the wrapping characters, since the text is passed through as it stands.
        /// The folder parent ID below differs from this one only in one hex digit, so copy each
        /// with care.
        /// </summary>
        public const string AM_PNAME_PARENTID = "*XC4800881716f11d1b47b000000000000%";
        /// <summary>
        /// Two segments joined by the "." delimiter: the "*class%" segment followed by a second
        /// "*...%" segment. Like the doctype name pseudo properties above, it reaches through the
        /// item's class to a property of that class.
        /// </summary>
        public const string AM_PNAME_DOCTYPEID = "*class%.*XC4800981716F11D1B47B000000000000%";

        /// <summary>
        /// _DOCLOCKID Property
        /// </summary>
        public const string AM_PNAME_DOCLOCKID = "_DOCLOCKID";

        /// <summary>
        /// _HAS_REDLINES Property
        /// </summary>
        public const string AM_PNAME_HAS_REDLINES = "_HAS_REDLINES";

        /// <summary>
        /// _GLOBALID Property
        /// </summary>
        public const string AM_PNAME_GLOBALID = "_GLOBALID";

        /// <summary>
        /// _RENDITION_UPDATED Property
        /// </summary>
        public const string AM_PNAME_RENDITIONUPDATED = "_RENDITION_UPDATED";

        /// <summary>
        /// _RENDITIONREDLINES_UPDATED Property
        /// </summary>
        public const string AM_PNAME_RENDITIONREDLINESUPDATED = "_RENDITIONREDLINES_UPDATED";

        /// <summary>
        /// _ESIGNATURES Property
        /// </summary>
        public const string AM_PNAME_ESIGNATURES = "_ESIGNATURES";

        /// <summary>
        /// Kept separate from _HAS_REDLINES and _RENDITIONREDLINES_UPDATED; each name is matched on
        /// its own, so one cannot be swapped for another.
        /// </summary>
        public const string AM_PNAME_HAS_RENDITION_REDLINES = "_HAS_RENDITION_REDLINES";

        /// <summary>
        /// _ISCHANGEDBYPORTAL Property
        /// </summary>
        public const string AM_PNAME_ISCHANGEDBYPORTAL = "_ISCHANGEDBYPORTAL";
        #endregion

        #region AMDocumentWorkFlow Property Set
        /// <summary>
        /// AMDocumentWorkFlow Property Set
        /// </summary>
        public const string AM_DOCWORKFLOW_PSNAME = "AMDocumentWorkFlowPropertySet";

        /// <summary>
        /// _TODOACTION Property
        /// </summary>
        public const string AM_PNAME_TODOACTION = "_TODOACTION";

        /// <summary>
        /// _TODOPERSON Property
        /// </summary>
        public const string AM_PNAME_TODOPERSON = "_TODOPERSON";

        /// <summary>
        /// _MANAGER Property
        /// </summary>
        public const string AM_PNAME_MANAGER = "_MANAGER";

        /// <summary>
        /// _COMMENT Property
        /// </summary>
        public const string AM_PNAME_COMMENT = "_COMMENT";

        /// <summary>
        /// _STATUSTEXT Property
        /// </summary>
        public const string AM_PNAME_STATUSTEXT = "_STATUSTEXT";

        /// <summary>
        /// _STATUS Property
        /// </summary>
        public const string AM_PNAME_STATUSFLAGS = "_STATUS";
        #endregion

        #region AMRetentionControl Property Set
        /// <summary>
        /// AMRetentionControl Property Set
        /// </summary>
        public const string AM_RETENTIONCONTROL_PSNAME = "AMRetentionControlPropertySet";

        /// <summary>
        /// _EXPIRATIONDATE Property
        /// </summary>
        public const string AM_PNAME_EXPIRATIONDATE = "_EXPIRATIONDATE";

        /// <summary>
        /// _REMOVELOCALCOPY Property
        /// </summary>
        public const string AM_PNAME_REMOVELOCALCOPY = "_REMOVELOCALCOPY";

        /// <summary>
        /// _RESTRICTEDACCESSDATE Property
        /// </summary>
        public const string AM_PNAME_RESTRICTEDACCESSDATE = "_RESTRICTEDACCESSDATE";

        /// <summary>
        /// _RETENTIONMODIFIED Property
        /// </summary>
        public const string AM_PNAME_RETENTIONMODIFIED = "_RETENTIONMODIFIED";

        /// <summary>
        /// _RETENTIONMODIFIEDBY Property
        /// </summary>
        public const string AM_PNAME_RETENTIONMODIFIEDBY = "_RETENTIONMODIFIEDBY";
        #endregion

        #region AMNavigationLevel Property Set
        /// <summary>
        /// AMNavigationLevel Property Set
        /// </summary>
        public const string AM_NAVIGATIONLEVEL_PSNAME = "AMNavigationLevelPropertySet";

        /// <summary>
        /// _ICONINDEX
        /// </summary>
        public const string AM_PNAME_ICONINDEX = "_ICONINDEX";

        /// <summary>
        /// _INCLUDENOTCATEGORISED Property
        /// </summary>
        public const string AM_PNAME_INCLUDENOTCATEGORISED = "_INCLUDENOTCATEGORISED";
        #endregion

        /// <summary>
        /// ICProjectCopy Property Set
        /// </summary>
        public const string AM_PROJECTCOPY_PSNAME = "ICProjectCopyPropertySet";

        /// <summary>
        /// _ACTIVESTATUS Property
        /// </summary>
        public const string AM_PNAME_ACTIVESTATUS = "_ACTIVESTATUS";

        /// <summary>
        /// Declared outside any region, next to _ACTIVESTATUS, under the ICProjectCopy property set
        /// name.
        /// </summary>
        public const string AM_PNAME_MASTERMODIFIED = "_MASTERMODIFIED";

        #region AMFolder Property Set
        /// <summary>
        /// AMFolder Property Set
        /// </summary>
        public const string AM_FOLDER_PSNAME = "AMFolderPropertySet";

        /// <summary>
        /// Same text as AM_PNAME_DOCUMENT_DOCTYPE_INAME. With the constants shown it expands to
        /// "*class%.CommonPropertySet._INTERNALNAME", so changing either delimiter or the common
        /// set name also changes this value.
        /// </summary>
        public const string AM_PNAME_FOLDER_TYPENAME =
            "*class%." + AM_COMMON_PSNAME + AM_PFNAME_DELIMSTR + AM_PNAME_INAME;

        /// <summary>
        /// Same text as AM_PNAME_DOCUMENT_DOCTYPE_DNAME, which ends in "._DISPLAYNAME". Both are
        /// built from the same constants, so they always stay equal.
        /// </summary>
        public const string AM_PNAME_FOLDER_TYPEDISPLAYNAME =
            "*class%." + AM_COMMON_PSNAME + AM_PFNAME_DELIMSTR + AM_PNAME_DISPLAYNAME;

        /// <summary>
        /// Not the same text as AM_PNAME_PARENTID: one hex digit differs. Use this one for folders
        /// and the other for documents.
        /// </summary>
        public const string AM_PNAME_FOLDER_PARENTID = "*XC4800880716f11d1b47b000000000000%";

        /// <summary>
        /// Same two-segment "*class%.*...%" form as AM_PNAME_DOCTYPEID, but with a different second
        /// segment, so it cannot take the place of the document type ID.
        /// </summary>
        public const string AM_PNAME_FOLDER_TYPEID = "*class%.*X20562E0CDAB9492981078D9437C3B617%";

        /// <summary>
        /// Same text as AM_PNAME_GLOBALID. It is listed again so folder code can use a name from
        /// the folder group.
        /// </summary>
        public const string AM_PNAME_FOLDER_GLOBALID = "_GLOBALID";

        /// <summary>
        /// Starts with two underscores, unlike the other system names in this class, which start
        /// with one. Keep the exact text.
        /// </summary>
        public const string AM_PNAME_FOLDER_PROJECTDEFID = "__WORKFLOW_PROJECT";
        #endregion

        #region AMContentSearch Property Set
        /// <summary>
        /// AMContentSearch Property Set
        /// </summary>
        public const string AM_CONTENTSEARCH_PSNAME = "AMContentSearchPropertySet";

        /// <summary>
        /// _SEARCHDOCUMENTCONTENT Property
        /// </summary>
        public const string AM_PNAME_DOCUMENTCONTENT = "_SEARCHDOCUMENTCONTENT";

        /// <summary>
        /// _SEARCHMEMOFIELDS Property
        /// </summary>
        public const string AM_PNAME_MEMOFIELDS = "_SEARCHMEMOFIELDS";

        /// <summary>
        /// _SEARCHTEXTANDMEMOFIELDS Property
        /// </summary>
        public const string AM_PNAME_TEXTANDMEMOFIELDS = "_SEARCHTEXTANDMEMOFIELDS";

        /// <summary>
        /// _SEARCHTEXTANDALLCONTENT Property
        /// </summary>
        public const string AM_PNAME_TEXTANDALLCONTENT = "_SEARCHTEXTANDALLCONTENT";
        #endregion

        #region AMBCRenditionPropertySet
        /// <summary>
        /// BCRendition Property Set
        /// </summary>
        public const string AM_BCRENDITIONPROPERTYSET_PSNAME = "BCRenditionPropertySet";

        /// <summary>
        /// _PAGELAYOUT Property Name
        /// </summary>
        public const string AM_PNAME_PAGELAYOUT = "_PAGELAYOUT";

        /// <summary>
        /// _PAGESIZE Property Name
        /// </summary>
        public const string AM_PNAME_PAGESIZE = "_PAGESIZE";

        /// <summary>
        /// _PAGEORIENTATION Property Name
        /// </summary>
        public const string AM_PNAME_PAGEORIENTATION = "_PAGEORIENTATION";

        /// <summary>
        /// _RENDERCOLOR Property Name
        /// </summary>
        public const string AM_PNAME_RENDERCOLOR = "_RENDERCOLOR";

        /// <summary>
        /// _PENSETTINGSFILE Property Name
        /// </summary>
        public const string AM_PNAME_PENSETTINGSFILE = "_PENSETTINGSFILE";
        #endregion

        #region AMViewer Property Set
        /// <summary>
        /// AMViewer Property Set
        /// </summary>
        public const string AM_VIEWER_PSNAME = "AMViewerPropertySet";

        /// <summary>
        /// _VIEWERDATA Property
        /// </summary>
        public const string AM_PNAME_VIEWERDATA_A = "_VIEWERDATA";
        #endregion

        #region Custom Property Set
        /// <summary>
        /// Custom Property Set
        /// </summary>
        public const string AM_CUSTOM_PSNAME = "Custom";

        /// <summary>
        /// Property in the "Custom" set. Its name is in mixed case with no leading underscore,
        /// unlike the system names above.
        /// </summary>
        public const string AM_PNAME_PeriodicReviewDate = "PeriodicReviewDate";

        /// <summary>
        /// Reserved Property
        /// </summary>
        public const string AM_PDNAME_RESERVED = "_Reserved";
        #endregion

        #region ProjectFolder
        /// <summary>
        /// ProjectFolder Property Set
        /// </summary>
        public const string AM_PROJECTFOLDER_PSNAME = "ProjectFolderPropertySet";

        /// <summary>
        /// The names in this set are in mixed case with no leading underscore, so they must match
        /// the set definition exactly.
        /// </summary>
        public const string AM_PNAME_BindTo = "BindTo";

        public const string AM_PNAME_ProjectNumber = "ProjectNumber";

        public const string AM_PNAME_ProjectName = "ProjectName";

        public const string AM_PNAME_ProjectID = "ProjectID";
        #endregion
    }
}
