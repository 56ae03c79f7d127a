using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects
{
    /// <summary>
    /// Categories that classify Business Objects (BO)
    /// </summary>
    [Serializable]
    public enum BusinessObjectCategory
    {
       /// <summary>
       /// Implicit values follow declaration order, with Document as 0.
       /// </summary>
       Document, 
       ObjectTag, 
       Area,
       Folder,
        // Names the Explorer server (013) uses.
        Areas = Area,
        DOCUMENT = Document,
        DocumentRevision = 4,
        DocumentVersion = 5,
        Documents = Document,
        None = 6,
        OBJECTTAG = ObjectTag,
        Object = ObjectTag,
        ObjectTagRevision = 7,
        Objects = ObjectTag,
        Project = Area,
        Tag = ObjectTag,
        TagSearch = 8,
        Unknown = 9,
        // Names the EDM domain (034) uses.
        DocumentObject = Document,
        DMSDocRevision = DocumentRevision,
        ObjTag = ObjectTag,
        Asset = ObjectTag,
       // Names the vault module (009) uses.
       TagDocument = 10,
       Content = 11,
       Item = 12,
       RefFolder = 13,
       // Names the DMS Explorer module (008) uses.
       AdministrativeFolder = 14,
       LINK = 15,
       // Name the web application (014 CommandsApi) uses.
       BusinessArea = Area,
        // Names the web application's grid data (014 ExplorerData) uses.
        ExplorerArea = Area,
        ExplorerDoc = Document,
        SecurityArea = Area,
    }
}
