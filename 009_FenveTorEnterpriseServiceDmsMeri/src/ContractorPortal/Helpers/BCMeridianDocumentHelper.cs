/*
 * Wraps Meridian repository calls for reading and writing documents, their properties, their
 * content and the references between them. Each operation other than TryOpenVault opens its own
 * transaction through OpenVault.CreateMeridianTransaction. Property lookups share the cached
 * _allPropInfo map, which TryOpenVault fills, so TryOpenVault must run before any method that
 * reads or filters properties. Reads return dictionaries keyed by the requested names plus an
 * "_ID" entry, with DBNull replaced by a per-kind default and unknown names given empty strings.
 * Operations that create a document commit it in one nested transaction and then reach it by ID in
 * a second one.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using BCIxvoRa = FenveTor.IxvoRa.Meridian.Server;
using FileSystemObject = FenveTor.IxvoRa.Meridian.Server.BCFSObject;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Scripting;
using FenveTor.EnterpriseService.Contracts.DataContracts.ContractorPortal;
using FenveTor.EnterpriseService.Dms.Meridian.Helpers;
using PropertyValueKind = FenveTor.IxvoRa.Meridian.Server.PropertyValueKind;

namespace FenveTor.EnterpriseService.Dms.Meridian.ContractorPortal.Helpers
{
    static class BCMeridianDocumentHelper
    {
        /// <summary>
        /// Maps each known property name to its position in a loaded value array and to its value
        /// kind. It stays null until TryOpenVault runs, so every method that calls TryGetValue on
        /// it needs that call first.
        /// </summary>
        static Dictionary<string, PropInfo> _allPropInfo = null;

        /// <summary>
        /// DoOpenVault is evaluated on every call because it comes before the null check. The cache
        /// is rebuilt when DoOpenVault returns true or when nothing has been cached yet; otherwise
        /// the existing map is kept.
        /// </summary>
        internal static void TryOpenVault(MeridianVault MeridianInfo)
        {
            if (OpenVault.DoOpenVault(MeridianInfo) || _allPropInfo == null)
            {
                _allPropInfo = OpenVault.indexOfAllProperties2();
            }
        }

        /// <summary>
        /// Loads all document property values in one call and picks each requested name out by its
        /// cached index. The result already holds "_ID", so a requested name "_ID" or a repeated
        /// name makes Dictionary.Add throw ArgumentException.
        /// </summary>
        internal static Dictionary<string, object> getDocumentById(string documentID, List<string> returnProps)
        {
            var result = new Dictionary<string, object>();
            using (var repo = OpenVault.CreateMeridianTransaction())
            {
                var doc = repo.GetFSObject(documentID);
                var propValues = repo.LoadPropertyValues(doc, repo.Environment.AllDocumentProperties);

                result.Add("_ID", documentID);

                foreach (string prop in returnProps)
                {
                    PropInfo propInfo;

                    if (_allPropInfo.TryGetValue(prop, out propInfo))
                    {
                        // The cached index is used as the position in the array just loaded for
                        // AllDocumentProperties.
                        var value = propValues[propInfo.propIndex];

                        // A missing value arrives as DBNull and is replaced by the kind's default,
                        // for example false for a Boolean property.
                        if (value.GetType().Equals(typeof(System.DBNull)))
                            NullToValue(propInfo.propType, ref value);

                        result.Add(prop, value);
                    }
                    else
                    {
                        // Names not in the cache still get an entry, so each requested name
                        // appears once in the result.
                        result.Add(prop, string.Empty);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Runs a collection query filtered by the project property and turns each result row into
        /// a dictionary, the same way getDocumentById builds its result. IsExecQ2 picks which query
        /// call is used. On both paths item[0] is the ID and property columns start at position 4.
        /// </summary>
        internal static List<Dictionary<string, object>> getDocuments(int limit, string collection, string projectPropValue, string projectPropDefName, List<string> returnProps)
        {
            List<Dictionary<string, object>> result = new List<Dictionary<string, object>>();
            Dictionary<string, int> propIndex;

            using (var repo = OpenVault.CreateMeridianTransaction())
            {
                if (!IsExecQ2(repo))
                {
                    // This path gets a name-to-column map back from the query, and a name's value
                    // sits at that column plus 4: column 2 is read from item[6].
                    var searchResults = SearchDocuments.DoExecuteQuery(repo, collection, returnProps, projectPropDefName, projectPropValue, out propIndex);

                    foreach (object[] item in searchResults)
                    {
                        string id = item[0].ToString();

                        Dictionary<string, object> row = new Dictionary<string, object>();
                        row.Add("_ID", id);

                        foreach (string prop in returnProps)
                        {
                            int res_index;

                            if (propIndex.TryGetValue(prop, out res_index))
                            {
                                var res_value = item[res_index + 4];
                                // DBNull becomes the kind's default when the name is cached, and
                                // an empty string otherwise.
                                if (res_value.GetType().Equals(typeof(DBNull)))
                                {
                                    PropInfo prop_info;
                                    if (_allPropInfo.TryGetValue(prop, out prop_info))
                                        NullToValue(prop_info.propType, ref res_value);
                                    else
                                        res_value = string.Empty;
                                }

                                row.Add(prop, res_value);
                            }
                            else
                            {
                                row.Add(prop, string.Empty);
                            }
                        }

                        result.Add(row);

                        // The check is Count >= limit, so at most limit rows are returned. A
                        // limit of 0 or less means no limit.
                        if (limit > 0 && result.Count >= limit)
                            break;
                    }
                }
                else
                {
                    // Only non-empty names known to the cache are sent to this query, so its
                    // columns follow the filtered list rather than returnProps.
                    List<string> returnPropsQ2 = returnProps.FindAll(item => { return !string.IsNullOrEmpty(item) && IsValidPropDef2(item); });

                    var searchResults = SearchDocuments.DoExecuteQuery2(repo, collection, returnPropsQ2, projectPropDefName, projectPropValue);

                    foreach (object[] item in searchResults)
                    {
                        string id = item[0].ToString();

                        Dictionary<string, object> row = new Dictionary<string, object>() { { "_ID", id } };

                        foreach (string prop in returnProps)
                        {
                            // Each column is found by its position in the filtered list. With
                            // returnProps [A, "", B] and both A and B cached, returnPropsQ2 is [A,
                            // B] and B is read from item[5]. Names that were filtered out take the
                            // empty-string branch.
                            var res_index = returnPropsQ2.IndexOf(prop);
                            if (res_index >= 0)
                            {
                                var res_value = item[res_index + 4];
                                if (res_value.GetType().Equals(typeof(DBNull)))
                                {
                                    PropInfo prop_info;
                                    if (_allPropInfo.TryGetValue(prop, out prop_info))
                                        NullToValue(prop_info.propType, ref res_value);
                                    else
                                        res_value = string.Empty;
                                }

                                row.Add(prop, res_value);
                            }
                            else
                            {
                                row.Add(prop, string.Empty);
                            }
                        }

                        result.Add(row);

                        if (limit > 0 && result.Count >= limit)
                            break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Saves only the pairs whose key is a cached property name and drops other keys without
        /// error. Names and values go into parallel lists, so position i in one matches position i
        /// in the other. They are then saved and committed in one step.
        /// </summary>
        internal static void EditDocument(string documentID, Dictionary<string, object> properties)
        {
            using (var repo = OpenVault.CreateMeridianTransaction())
            {
                var doc = repo.GetFSObject(documentID);
                var propNames = new List<string>();
                var propValues = new List<object>();

                foreach (KeyValuePair<string, object> kvp in properties)
                {
                    var propName = kvp.Key;
                    if (IsValidPropDef2(propName))
                    {
                        propNames.Add(propName);
                        propValues.Add(kvp.Value);
                    }
                }

                repo.SavePropertyValues(doc, propNames, propValues);
                repo.Commit();
            }
        }

        /// <summary>
        /// Creates the document and commits it in its own nested transaction, so the content step
        /// can fetch it by ID from a fresh transaction. Content is loaded from filePath when that
        /// file exists and otherwise from SourceStream with streamLength; a filePath that doesn't
        /// exist also takes the stream path. The outer transaction only hosts the nested ones and
        /// isn't committed itself. Returns the new ID.
        /// </summary>
        internal static string CreateDocument(string documentName, string folderPath, string documentType, string filePath, Stream SourceStream, long streamLength)
        {
            string docID;

            using (var repo = OpenVault.CreateMeridianTransaction())
            {
                using (var newRepo = repo.NewTransaction())
                {
                    var Folder = Utils.GetFolderFromPath(newRepo, folderPath);
                    // An unknown documentType name falls back to the environment's first document
                    // type (see getDocTypeByName).
                    var newDoc = Folder.NewDocument(getDocTypeByName(newRepo, documentType)) ;

                    newDoc.DisplayName = documentName;
                    // The ID is captured here because the later transactions look the document up
                    // only by this value.
                    docID = newDoc.ID;

                    newRepo.Commit();
                }

                if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                {
                    using (var newRepo = repo.NewTransaction())
                    {
                        using (var provider = new BCServiceProvider(newRepo))
                        using (var newDoc = (BCIxvoRa.BCDocument)newRepo.GetFSObject(docID))
                        using (var newContent = new BCDocumentUI(newDoc, provider))
                        {
                            newContent.LoadFromFile(filePath);
                        }

                        newRepo.Commit();
                    }
                }
                else
                {
                    using (var newRepo = repo.NewTransaction())
                    {
                        using (var newDoc = (BCIxvoRa.BCDocument)newRepo.GetFSObject(docID))
                        {
                            UpdateContent.UpdateDocumentContent(newDoc, SourceStream, streamLength, StorageEnum.PrimaryContent);
                        }

                        newRepo.Commit();
                    }
                }
            }

            return docID;
        }

        /// <summary>
        /// Primary content is written straight from the stream and is always committed. Other kinds
        /// go through AddContent as a new version, and the commit happens only when AddContent
        /// reports that it loaded the file.
        /// </summary>
        internal static void UpdateDocumentContent(string documentID, Stream SourceStream, long streamLength, StorageEnum conttype)
        {
            using (var repo = OpenVault.CreateMeridianTransaction())
            {
                bool needCommit = false;

                if (conttype.Equals(StorageEnum.PrimaryContent))
                {
                    using (var doc = (BCIxvoRa.BCDocument)repo.GetFSObject(documentID))
                    {
                        UpdateContent.UpdateDocumentContent(doc, SourceStream, streamLength, conttype);
                    }
                    needCommit = true;
                }
                else
                {
                    // AddContent takes a file path, so a TempFile is built from the stream, and
                    // its path is used only inside this using block.
                    using (var dmsFile = new TempFile(SourceStream))
                    {
                        needCommit = AddContent(repo, documentID, dmsFile.filePath, conttype, true);
                    }
                }

                if (needCommit)
                    repo.Commit();
            }
        }

        /// <summary>
        /// Loads a file into the chosen content slot and returns true. If filePath doesn't exist,
        /// it changes nothing and returns false. newversion reaches only the two rendition calls,
        /// and the caller commits.
        /// </summary>
        static bool AddContent(BCIxvoRa.BCRepository repository, string id, string filePath, StorageEnum contType, bool newversion)
        {
            using (var newDoc = (BCIxvoRa.BCDocument)repository.GetFSObject(id))
            using (var newContent = new BCDocumentUI(newDoc))
            {
                if (File.Exists(filePath))
                {
                    switch (contType)
                    {
                        case StorageEnum.PrimaryContent:
                            newContent.LoadFromFile(filePath);
                            break;

                        case StorageEnum.Rendition:
                            newContent.AddRendition(filePath, newversion);
                            break;

                        case StorageEnum.RedLines:
                            newDoc.BeginNewRedlineVersion();
                            newContent.RedlinesFile = filePath;
                            newDoc.EndNewRedlineVersion(false);
                            break;

                        case StorageEnum.RenditionRedlines:
                            newContent.SetRenditionRedlines(filePath, newversion);
                            break;

                        // Any other StorageEnum value throws before anything is loaded.
                        default:
                            throw new InvalidOperationException("Not supported storage type.");
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Resolves a local file path for the requested content kind and returns an in-memory copy
        /// through OpenForReading. The stream therefore stays readable after the document and the
        /// transaction are disposed. A path that doesn't exist yields an empty stream. Nothing is
        /// committed.
        /// </summary>
        internal static Stream getContent(string documentID, StorageEnum contType)
        {
            using (var repo = OpenVault.CreateMeridianTransaction())
            {
                using (var doc = (BCIxvoRa.BCDocument)repo.GetFSObject(documentID))
                {
                    var content = new BCDocumentUI(doc);
                    string filePath = string.Empty;

                    switch (contType)
                    {
                        case StorageEnum.PrimaryContent:
                            filePath = content.Location();
                            break;

                        case StorageEnum.Rendition:
                            filePath = content.Rendition;
                            break;

                        // For redlines, the file is first copied into memory and then deleted from
                        // disk, so the copy has to come before the delete.
                        case StorageEnum.RedLines:
                            filePath = content.RedlinesFile;
                            Stream Redlinefilestream = OpenForReading(filePath);
                            if (File.Exists(filePath))
                                File.Delete(filePath);
                            return Redlinefilestream;

                        case StorageEnum.RenditionRedlines:
                            filePath = content.RenditionRedlines;
                            break;

                        default:
                            throw new InvalidOperationException("Not supported storage type.");
                    }

                    return OpenForReading(filePath);
                }
            }
        }

        /// <summary>
        /// When CanDelete is false it throws InvalidOperationException naming the document and
        /// changes nothing. Otherwise it removes the document through its parent folder and
        /// commits.
        /// </summary>
        internal static void deleteDocument(string documentID)
        {
            using (var repo = OpenVault.CreateMeridianTransaction())
            {
                var doc = repo.GetFSObject(documentID);
                if (!doc.CanDelete)
                {
                    throw new InvalidOperationException(string.Format("FSObject '{0}' could not be deleted.", doc.DisplayName));
                }

                doc.ParentFolder.DeleteFSObjectWithID(doc.ID);
                repo.Commit();
            }

        }

        /// <summary>
        /// Evaluates the expression against the repository when documentID is null or empty, and
        /// against that document otherwise. A null args array selects the overload that takes no
        /// arguments. The transaction is committed after evaluation on both paths.
        /// </summary>
        internal static object EvaluateScriptExpression(string documentID, string expression, object[] args)
        {
            object result = null;

            using (var repo = OpenVault.CreateMeridianTransaction())
            using (var provider = new BCServiceProvider(repo))
            {
                if (string.IsNullOrEmpty(documentID))
                {
                    using (var scripting = new BCSMetadata(provider, repo))
                    {
                        if (args == null)
                            result = scripting.EvaluateScriptExpression(expression);
                        else
                            result = scripting.EvaluateScriptExpression(expression, args);                        
                    }
                }
                else
                {
                    using (var doc = repo.GetFSObject(documentID))
                    using (var scripting = new BCSMetadata(provider, doc))
                    {
                        if (args == null)
                            result = scripting.EvaluateScriptExpression(expression);
                        else
                            result = scripting.EvaluateScriptExpression(expression, args);                        
                    }
                }

                repo.Commit();
            }

            return result;
        }

        /// <summary>
        /// The destination may be given as a path or an ID, and any exception while looking it up
        /// is replaced by InvalidOperationException quoting that value. The reference is added and
        /// committed only when the destination's ID isn't already among the source's outgoing
        /// documents of that type, so a repeated call adds no duplicate.
        /// </summary>
        internal static void addReference(string SourceDocID, string DestDocPathOrID, string RefType)
        {
            using (var repo = OpenVault.CreateMeridianTransaction())
            {
                using (var srcDoc = (BCIxvoRa.BCDocument)repo.GetFSObject(SourceDocID))
                {
                    string destDocId = string.Empty;
                    BCIxvoRa.BCDocument destDoc = null;

                    try
                    {
                        destDoc = (BCIxvoRa.BCDocument)repo.GetFSObject(DestDocPathOrID);
                    }
                    catch (Exception)
                    {
                        throw new InvalidOperationException(string.Format("The destination document '{0}' was not found.", DestDocPathOrID));
                    }

                    destDocId = destDoc.ID;

                    var refType = repo.Environment.DocRefTypes[RefType];
                    var docRefs = srcDoc.OutgoingDocuments(refType);

                    if (docRefs.Count == 0 || docRefs.IndexOf(destDocId) < 0)
                    {
                        srcDoc.NewDocRef(destDocId, refType);
                        repo.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Creates a document in the source's folder with the source's document type, then
        /// references it from the source with RefType. The creation is committed first so that the
        /// second transaction can link to the new ID.
        /// </summary>
        internal static string createReferencedDocument(string SourceDocID, string RefType)
        {
            string newDocId = string.Empty;

            using (var repo = OpenVault.CreateMeridianTransaction())
            {
                using (var newRepo = repo.NewTransaction())
                {
                    var srcDoc = (BCIxvoRa.BCDocument)newRepo.GetFSObject(SourceDocID);

                    var parentFolder = srcDoc.ParentFolder;
                    var newDocType = srcDoc.DocumentType;
                    var newDocExt = System.IO.Path.GetExtension(srcDoc.DisplayName);
                    var newDoc = parentFolder.NewDocument(newDocType);

                    // The new name is the generated Name plus the source's extension: a source
                    // called "plan.dwg" and a Name of N1 give "N1.dwg".
                    newDoc.DisplayName = newDoc.Name + newDocExt;
                    newDocId = newDoc.ID;

                    newRepo.Commit();
                }

                using (var newRepo = repo.NewTransaction())
                {
                    using (var srcDoc = (BCIxvoRa.BCDocument)newRepo.GetFSObject(SourceDocID))
                    {
                        var newRefType = newRepo.Environment.DocRefTypes[RefType];
                        var docRefs = srcDoc.OutgoingDocuments(newRefType);

                        // Same duplicate check as in addReference.
                        if (docRefs.Count == 0 || docRefs.IndexOf(newDocId) < 0)
                        {
                            srcDoc.NewDocRef(newDocId, newRefType);
                            newRepo.Commit();
                        }
                    }
                }
            }

            return newDocId;
        }

        /// <summary>
        /// Returns [ID, reference type name] pairs. With incoming false the ID is each reference's
        /// destination; with incoming true it is the source. An empty RefType passes the default
        /// DocRefTypeFlags value instead of a named type. recursive is handed through to
        /// GetDocReferences unchanged.
        /// </summary>
        internal static List<string[]> getReferences(string DocPathOrID, string RefType, bool recursive, bool incoming)
        {
            using (var repo = OpenVault.CreateMeridianTransaction())
            {
                using (var srcDoc = (BCIxvoRa.BCDocument)repo.GetFSObject(DocPathOrID))
                {
                    List<string[]> result = new List<string[]>();
                    BCIxvoRa.BCReadOnlyCollection<BCIxvoRa.BCDocRef> docRefs;

                    if (!string.IsNullOrEmpty(RefType))
                    {
                        var refType = repo.Environment.DocRefTypes[RefType];
                        docRefs = srcDoc.GetDocReferences(refType, recursive, incoming);
                    }
                    else
                    {
                        docRefs = srcDoc.GetDocReferences(default(BCIxvoRa.DocRefTypeFlags), recursive, incoming);
                    }
                    
                    foreach (var docRef in docRefs)
                    {
                        string id; 
                        string rt = docRef.DocRefType.Name;

                        if (!incoming)
                            id = docRef.Destination.ID;
                        else
                            id = docRef.Source.ID;

                        result.Add(new string[] { id, rt });
                    }

                    return result;
                }
            }
        }

        /// <summary>
        /// Uses reflection to check whether the repository's runtime type has a public ExecuteQuery
        /// overload taking exactly these five parameter types. getDocuments takes its second query
        /// path when it does.
        /// </summary>
        static bool IsExecQ2(BCIxvoRa.BCRepository repo)
        {
            if (null == repo.GetType().GetMethod("ExecuteQuery", new Type[] { typeof(BCIxvoRa.BCSearchQuery), typeof(List<string>), typeof(BCIxvoRa.PropertyDefFlags), typeof(BCIxvoRa.SortKind), typeof(BCIxvoRa.BCSearchQuery) }))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Copies the file into a MemoryStream and rewinds it so callers read from the start. The
        /// file handle is closed before returning. A missing file gives an empty stream instead of
        /// an exception.
        /// </summary>
        static Stream OpenForReading(string filePath)
        {
            Stream filestream = new MemoryStream();

            if (File.Exists(filePath))
            {
                using (FileStream fs = new FileStream(filePath, System.IO.FileMode.Open, FileAccess.Read))
                {
                    fs.CopyTo(filestream);
                }
            }

            filestream.Position = 0;

            return filestream;
        }

        /// <summary>
        /// If the name isn't found (index -1), the environment's first document type is used
        /// instead.
        /// </summary>
        static BCIxvoRa.BCDocumentType getDocTypeByName(BCIxvoRa.BCRepository repository, string typename)
        {
            int index = repository.Environment.DocumentTypes.IndexOf(typename);
            return index >= 0 ? repository.Environment.DocumentTypes.ElementAt(index) : repository.Environment.DocumentTypes[0];
        }

        /// <summary>
        /// True only when the name is a key of the property cache, which TryOpenVault must have
        /// filled.
        /// </summary>
        static bool IsValidPropDef2(string propdefname)
        {
            PropInfo pi;
            if (_allPropInfo.TryGetValue(propdefname, out pi))
                return true;

            return false;
        }

        /// <summary>
        /// Supplies the value used in place of DBNull: false for Boolean, DateTime.MinValue for
        /// DateTime, and an empty string for every other kind.
        /// </summary>
        static void NullToValue(PropertyValueKind type, ref object value)
        {
            if (type.Equals(PropertyValueKind.Boolean))
                value = false;

            else if (type.Equals(PropertyValueKind.DateTime))
                value = default(DateTime);

            else
                value = string.Empty;
        }

        /// <summary>
        /// Cache entry for one property. propIndex is its position in the value array loaded for
        /// all document properties, and propType is the kind that NullToValue switches on.
        /// </summary>
        public struct PropInfo
        {
            public int propIndex;
            public PropertyValueKind propType;
        }
    }
}
