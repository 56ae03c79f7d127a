/*
 * Pushes configuration from the portal-side model into a document repository opened through
 * BCRepository. It covers opening connections (optionally acting as a named user), raising
 * scripted events, ordering property collections, syncing lookup lists, merging document types and
 * project-type field-path branches, switching workflow e-signatures, and creating or deleting
 * custom properties. Most public entry points follow one pattern: check inputs, run a lambda
 * through StaMethod.StaInvoke, open a fresh BCRepository from the vault's DataStore and Server,
 * track a modified flag or counter while changing objects, and commit only if something changed.
 * Shared state is the static FullUserNames cache plus two mapping tables keyed by portal GUIDs.
 * Private helpers recursively copy or unmap field-path levels and copy or replace workflow and BC
 * collections, and most failures are logged through LogFacade rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using FenveTor.Afx.Extensions;
using AppConfiguration = FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages;
using FenveTor.ExplorerServer;
using FenveTor.ExplorerServer.Services.Administration;
using FenveTor.IxvoRa.Interop.AMAutoEx;
using FenveTor.IxvoRa.Interop.AMAutoSO;
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMEdmUI;
using FenveTor.IxvoRa.Meridian;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Scripting;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.Logging;
using FenveTor.MeridianProxy.Models;
using FenveTor.MeridianProxy.Properties;
using FenveTor.MeridianProxy.Supports.AML;

namespace FenveTor.MeridianProxy.Supports
{
    public static partial class Utils
    {
        /// <summary>
        /// Cache filled lazily by GetFullUserName, keyed by the user name exactly as passed in; the
        /// default comparer makes keys case-sensitive, so "User1" and "user1" are looked up and
        /// stored separately.
        /// </summary>
        private static readonly Dictionary<string, string> FullUserNames = new Dictionary<string, string>();
        /// <summary>
        /// BooleanSwitch named "Meridian"; its Enabled value comes from the switch settings in the
        /// application's diagnostics configuration.
        /// </summary>
        private static readonly BooleanSwitch TraceSwitch = new BooleanSwitch("Meridian", "GarveTia Meridian Component");

        /// <summary>
        /// For each portal column view GUID, lists the repository collections
        /// SyncPropertyCollections reorders. The int is the kind selector read by
        /// GetPropertyCollection: 0 is a stored property-def collection, 1 a navigation view's
        /// column collection, and 2 the search result columns. For example, ProjectDocuments drives
        /// five collections, four navigation views plus "SearchResultColumns" with kind 2.
        /// </summary>
        private static readonly Dictionary<Guid, Dictionary<string, int>> _portal2MeridianCollectionsMapping = new Dictionary<Guid, Dictionary<string, int>>()
        {
            {
                PortalColumnViewGuids.AsBuilt, new Dictionary<string, int>()
                {
                    { "DefaultUserPropertyDefCollection", 0 },
                    { "S_NAVVIEW_1_NAME", 1 },
                    { "Classification", 1 },
                    { "FacilityBreakdown", 1 },
                    { "BuildingBreakdown", 1 },
                    { "DocumentsUpForPeriodicReview", 1 },
                    { "TransmissionsView", 1 },
                    { "ProjectBreakdown", 1 }
                }
            },
            {
                PortalColumnViewGuids.Documentation, new Dictionary<string, int>()
                {
                    { "StatusPerson", 1 },
                    { "Discipline", 1 }
                }
            },
            {
                PortalColumnViewGuids.ProjectDocuments, new Dictionary<string, int>()
                {
                    { "AllToDoLists", 1 },
                    { "MyToDoList", 1 },
                    { "ActiveComments", 1 },
                    { "ProjectDeliverables", 1 },
                    { "SearchResultColumns", 2 }
                }
            },
            {
                PortalColumnViewGuids.ProjectCopies, new Dictionary<string, int>()
                {
                    { "ProjectCopiesPropertyDefCollection", 0 }
                }
            },
            {
                PortalColumnViewGuids.Revision, new Dictionary<string, int>()
                {
                    { "VersionsPropertyDefCollection_10506D5C_0040_45A9_B287_14B9C20B0AEC", 0 }
                }
            },
            {
                PortalColumnViewGuids.ReferencedDocuments, new Dictionary<string, int>()
                {
                    { "ReferencesPropertyDefCollection_A434BEFE_3489_45EF_9810_2A041AA2BBEE", 0 }
                }
            }
        };

        /// <summary>
        /// Maps base document type GUIDs to repository name prefixes. MergeDocumentTypes disables
        /// unmatched types whose name begins with "&lt;prefix&gt;_". CreateDocTypePagesInExplorer
        /// uses the prefix to find the template page mapping. Looking up a GUID that is not listed
        /// here throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<Guid, string> _Portal2MeridianBaseTypeMap = new Dictionary<Guid, string>()
        {
            { BaseDocumentTypeGuids.FacilityDocument, "FacilityDocument" },
            { BaseDocumentTypeGuids.ProjectDocument, "ProjectDocument" },
            { BaseDocumentTypeGuids.GenericDocument, "GenericDocument" },
            { BaseDocumentTypeGuids.TransmissionDocument, "TransmissionDocument" }
        };

        /// <summary>
        /// Opens a repository connection under the process's current Windows identity. Any failure
        /// while constructing BCRepository is rethrown as a plain Exception that names the data
        /// store, the server and the account, with the original exception as InnerException.
        /// </summary>
        private static BCRepository CreateMeridianTransaction(MeridianSpecification meridianVault)
        {
            if (meridianVault == null)
            {
                throw new ArgumentNullException("meridianVault");
            }

            try
            {
                return new BCRepository(meridianVault.DataStore, meridianVault.Server);
            }
            catch (Exception e)
            {
                // The message includes WindowsIdentity.GetCurrent().Name so a log shows which
                // account the connection ran under when the cause is an access problem.
                throw new Exception(string.Format("Failed to connect to '{0}' on Meridian server '{1}' as '{2}'. ",
                    meridianVault.DataStore,
                    meridianVault.Server,
                    WindowsIdentity.GetCurrent().Name), e);
            }
        }
        /// <summary>
        /// Public entry for callers holding a MeridianClientContext; the caller owns and must
        /// dispose the returned repository. With NoImpersonation it connects under the process
        /// identity and then calls SetUser with FullUserName, so FullUserName is mandatory in that
        /// mode. Without it the connection simply runs as the current identity.
        /// </summary>
        public static BCRepository CreateMeridianTransaction(MeridianClientContext clientContext)
        {
            if (clientContext == null)
            {
                throw new ArgumentNullException("clientContext");
            }

            if (clientContext.NoImpersonation)
            {
                // Checked before any connection is opened, so an empty name fails fast without
                // touching the server.
                if (string.IsNullOrEmpty(clientContext.FullUserName))
                {
                    throw new ArgumentNullException("FullUserName");
                }

                var repository = CreateMeridianTransaction(clientContext.Vault);

                try
                {
                    // SetUser failures are wrapped in InvalidOperationException; the resource text
                    // is formatted with the context object and the inner message.
                    repository.SetUser(clientContext.FullUserName);
                }
                catch (Exception e)
                {
                    throw new InvalidOperationException(
                        string.Format(MeridianProxyResources.InvalidOperation_SetRepositoryUser, clientContext,
                            e.Message), e);
                }
                return repository;
            }
            else
            {
                try
                {
                    return CreateMeridianTransaction(clientContext.Vault);
                }
                catch (MeridianException ex)
                {
                    var innerEx = ex.InnerException as System.UnauthorizedAccessException;
                    if (innerEx != null)
                    {
                        int hRes = innerEx.HResult;
                    }

                    // A bare throw rethrows the caught exception with its original stack trace
                    // intact.
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns string.Empty for a null or empty name. A cached name is returned before the
        /// repository is checked, so a null repository only fails on a cache miss. A miss asks
        /// repository.GetFullUserName(userName, true) and stores the answer. Example: the first
        /// call for "user1" queries the server and the second is answered from FullUserNames.
        /// </summary>
        public static string GetFullUserName(BCRepository repository, string userName)
        {
            if (string.IsNullOrEmpty(userName))
            {
                return string.Empty;
            }
            string fullUserName;
            if (FullUserNames.TryGetValue(userName, out fullUserName))
            {
                return fullUserName;
            }

            if (repository == null)
            {
                throw new ArgumentNullException("repository");
            }

            fullUserName = repository.GetFullUserName(userName, true);
            // The indexer assignment overwrites an existing key instead of throwing as Add would.
            FullUserNames[userName] = fullUserName;

            return fullUserName;
        }

        /// <summary>
        /// Converts between braced and bare forms. With toMeridian, braces are added when the first
        /// character is not '{' and the result is uppercased: "ab-12" becomes "{AB-12}". Otherwise,
        /// input starting with '{' loses its first and last characters and is lowercased: "{AB-12}"
        /// becomes "ab-12". Only the first character is tested, so the last character is dropped
        /// whatever it is. Null or empty input gives "".
        /// </summary>
        public static string FormatMeridianGUID(string guidString, bool toMeridian)
        {
            string result = "";
            if (!string.IsNullOrEmpty(guidString))
            {
                if (toMeridian)
                {
                    if (guidString.First() == '{')
                    {
                        result = guidString;
                    }
                    else
                    {
                        result = "{" + guidString + "}";
                    }
                    result = result.ToUpper();
                }
                else
                {
                    if (guidString.First() == '{')
                    {
                        result = guidString.Substring(1, guidString.Length - 2);
                    }
                    else
                    {
                        result = guidString;
                    }
                    result = result.ToLower();
                }
            }
            return result;
        }

        [Conditional("DEBUG")]
        public static void DebugTrace(string message, int skipStackFrames = 2)
        {
        }

        /// <summary>
        /// Evaluates eventName as a script expression through a BCSMetadata executor bound to the
        /// document, or to no document when documentId is empty, passing arg. It then saves auto
        /// properties and returns the expression's value. It neither commits nor rolls back; the
        /// caller's repository transaction decides. On failure the message is logged; the method
        /// returns null unless throwIfError is set, in which case it throws MeridianProxyException.
        /// </summary>
        public static object RaiseVbEvent(BCRepository repository, string documentId, string eventName, object arg, Action<string> log
            , bool throwIfError = false)
        {
            if (repository == null)
            {
                throw new ArgumentNullException("repository");
            }

            if (log == null)
            {
                // Without a caller-supplied logger, start and failure messages go to
                // System.Diagnostics.Trace listeners.
                log = (msg) =>
                {
                    Trace.WriteLine(msg);
                };
            }

            object result = null;

            log.Invoke(string.Format(MeridianProxyResources.Log_RaiseVbEvent, eventName));

            try
            {
                // An empty documentId yields a null document, so the script runs with
                // repository-level context only.
                var document = (!string.IsNullOrEmpty(documentId)) ? repository.GetFSObject(documentId) : null;

                using (var serviceProvider = new BCServiceProvider(repository))
                {
                    using (var scriptExecutor = new BCSMetadata(serviceProvider, document))
                    {
                        result = scriptExecutor.EvaluateScriptExpression(eventName, arg);
                        // Auto properties are saved after evaluation and while the executor is
                        // still open, so values set by the script are persisted before the using
                        // blocks dispose it.
                        scriptExecutor.SaveAutoProperties();
                    }
                }
            }
            catch (Exception ex)
            {
                var message = string.Format(MeridianProxyResources.Log_RaiseVbEventFailed, ex.Message);
                log.Invoke(message);

                // Without throwIfError an exception is only logged and the null initial result is
                // returned, which callers cannot tell apart from a script that returned null.
                if (throwIfError)
                {
                    throw new MeridianProxyException(message, ex);
                }
            }

            return result;
        }

        /// <summary>
        /// Notifies the repository's scripting layer that an import package changed state, on a
        /// connection the method opens itself. The root folder's script executor is queried for
        /// IQualeRexPackageEvents; when present, ImportPackage_ChangeState receives an
        /// ImportPackageForScripting wrapper, the previous state and the user's name. Every
        /// exception is logged and swallowed, so callers get no failure signal.
        /// </summary>
        public static void Invoke_ImportPackageChangeState(MeridianSpecification vault, ImportPackage package, ImportProfile profile, ImportPackageState? previousState, EnterpriseUser user)
        {
            StaMethod.StaInvoke(() =>
            {
                try
                {
                    using (var repository = new BCRepository(vault.DataStore, vault.Server))
                    {
                        // With RollbackOnDispose set, any exception before Commit lets disposal
                        // discard whatever the script changed.
                        repository.RollbackOnDispose = true;
                        using (var serviceProvider = new BCServiceProvider(repository))
                        {
                            using (var root = repository.Root)
                            {
                                using (var scriptExecutor = new BCSMetadata(serviceProvider, root))
                                {
                                    // The null check covers an executor whose underlying object
                                    // does not expose the events interface; the method then
                                    // commits without raising anything.
                                    var importPackageEvents = IxvoRa.Meridian.Utils.QueryInterface<IQualeRexPackageEvents>(scriptExecutor.UnderlyingObject);
                                    if (importPackageEvents != null)
                                    {
                                        var importPackageForScripting = new ImportPackageForScripting(package, profile, vault);
                                        importPackageEvents.ImportPackage_ChangeState(importPackageForScripting, previousState, user.Name);
                                    }
                                }
                            }
                        }
                        // Commit runs after the executor, service provider and root handle are
                        // disposed by their using blocks, and only if no exception occurred.
                        repository.Commit();
                    }
                }
                catch (Exception ex)
                {
                    LogFacade.WriteError(ex);
                }
            });
        }
        /// <summary>
        /// Returns the version of document whose ID matches revisionID, compared case-insensitively
        /// with the current VersionID. It falls back to document itself when revisionID is empty,
        /// equals the current version, or is not found in Versions.
        /// </summary>
        public static BCDocument GetDocumentVersion(BCDocument document, string revisionID)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }
            BCDocument doc;
            if (!string.IsNullOrEmpty(revisionID) && !string.Equals(document.Versionable.VersionID, revisionID, StringComparison.OrdinalIgnoreCase) &&
                 document.Versionable.Versions.TryGetValue(revisionID, out doc))
            {
                return doc;
            }
            return document;
        }
        /// <summary>
        /// Keys of items are portal column view GUIDs and values are ordered full property names.
        /// Each key found in the mapping table fans out to all of its repository collections, and
        /// SyncCollection makes each one match the list. Unknown GUIDs are ignored. A failing
        /// collection is logged while the rest continue, and one Commit follows only when any
        /// collection changed.
        /// </summary>
        public static void SyncPropertyCollections(MeridianSpecification vault, Dictionary<Guid, List<string>> items)
        {
            if (vault == null)
            {
                return;
            }
            if ((items == null) || (items.Count <= 0))
            {
                return;
            }
            StaMethod.StaInvoke(() =>
            {
                using (var rep = new BCRepository(vault.DataStore, vault.Server))
                {
                    // RollbackOnDispose is false here, unlike the methods that set it true;
                    // persistence is still decided by the Commit guarded by modified.
                    rep.RollbackOnDispose = false;
                    bool modified = false;
                    var _ = rep.Environment.StoredPropertyDefCollections;
                    try
                    {
                        foreach (var pair in items)
                        {
                            Dictionary<string, int> pcMap;
                            if (_portal2MeridianCollectionsMapping.TryGetValue(pair.Key, out pcMap))
                            {
                                foreach (var p in pcMap)
                                {
                                    // The per-collection try keeps one missing view or collection
                                    // from aborting the other collections mapped to the same GUID.
                                    try
                                    {
                                        var pc = GetPropertyCollection(rep, p.Key, p.Value);
                                        if (SyncCollection(rep, pc, pair.Value, p.Key))
                                        {
                                            modified = true;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LogFacade.WriteError(ex);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogFacade.WriteError(ex);
                    }
                    if (modified)
                    {
                        rep.Commit();
                    }
                }
            });
        }
        /// <summary>
        /// Resolves a property-def collection by kind. Kind 0 and any unknown value read
        /// StoredPropertyDefCollections[Name]. Kind 1 reads the navigation view's column
        /// collection. Kind 2 returns the search collection only for "SearchResultColumns"
        /// (case-insensitive). Example: ("MyToDoList", 1) gives
        /// NavigationViews["MyToDoList"].ColumnPropertyDefCollection.PropertyDefs.
        /// </summary>
        private static BCCollection<BCPropertyDef> GetPropertyCollection(BCRepository rep, string Name, int type)
        {
            BCCollection<BCPropertyDef> pds = null;
            switch (type)
            {
                case 0:
                default:
                    pds = rep.Environment.StoredPropertyDefCollections[Name].PropertyDefs; break;
                case 1: pds = rep.Environment.NavigationViews[Name].ColumnPropertyDefCollection.PropertyDefs; break;
                case 2: if (Name.Equals("SearchResultColumns", StringComparison.OrdinalIgnoreCase))
                    {
                        pds = rep.Environment.SearchPropertyDefCollection.PropertyDefs;
                    }
                    break;
            }

            if (pds == null)
            {
                // A kind-2 name other than "SearchResultColumns" leaves pds null and ends here,
                // with a message such as "Foo, 2".
                throw new ArgumentException(string.Format("{0}, {1}", Name, type));
            }
            return pds;
        }
        /// <summary>
        /// Snapshot of one collection entry used while reordering. ID stays empty for a property
        /// that is requested but not yet in the collection, which tells SyncCollection to add it.
        /// </summary>
        private class PropDef
        {
            public string ID { get; set; }
            public string FullName { get; set; }
            public AMPropertyFlags Flags { get; set; }
        }
        /// <summary>
        /// The target order is the flagged entries already present and not listed in newPds, in
        /// their current order, followed by newPds in the given order. Missing entries are added,
        /// each entry is moved to its index, and the tail is trimmed. Example: current
        /// [R(required), A, B] with newPds ["B","C"] gives target [R, B, C]. B moves from 2 to 1; C
        /// is added and moved to 2; A, left at the end, is removed. Returns true when anything was
        /// added, moved or removed.
        /// </summary>
        private static bool SyncCollection(BCRepository rep, BCCollection<BCPropertyDef> orgPds, List<string> newPds, string collectionName)
        {
            bool modified = false;

            // Reads every row at once; each row is an object[] whose column 0 is the ID and whose
            // columns 7 and 2 feed AMLHelper's full-name and flag lookups.
            var arr = (object[])orgPds.GetMultipleRowColumns(0, -1);
            var orgProps = arr.Select(o =>
            {
                var el = (object[])o;
                return new PropDef()
                {
                    ID = el[0].ToString(),
                    FullName = AMLHelper.FullPropertyName(el[7].ToString(), el[2].ToString()),
                    Flags = AMLHelper.GetPropertyFlags(el[7].ToString(), el[2].ToString())
                };
            }).ToList();
            // Keeps entries flagged REQUIRED. ProjectCopiesPropertyDefCollection also keeps
            // PROJECTS-flagged entries, and DocumentsUpForPeriodicReview also keeps
            // PERIODICREVIEW-flagged ones. An entry named in newPds (case-insensitive) is dropped
            // here because it reappears in the appended part, which would otherwise list it twice.
            var newNormalizedPropsList = orgProps.Where(pd =>
            {
                bool result = pd.Flags.HasFlag(AMPropertyFlags.AML_PROP_FLAG_REQUIRED);
                if (!result && collectionName.Equals("ProjectCopiesPropertyDefCollection", StringComparison.OrdinalIgnoreCase))
                {
                    result = pd.Flags.HasFlag(AMPropertyFlags.AML_PROP_FLAG_PROJECTS);
                }
                if (!result && collectionName.Equals("DocumentsUpForPeriodicReview", StringComparison.OrdinalIgnoreCase))
                {
                    result = pd.Flags.HasFlag(AMPropertyFlags.AML_PROP_FLAG_PERIODICREVIEW);
                }
                return result && !newPds.Contains(pd.FullName, StringComparer.OrdinalIgnoreCase);
            })
                .Concat(newPds.Select(fn =>
                {
                    // Reuses the existing PropDef, with its ID, when the name is already in the
                    // collection; otherwise a PropDef with only FullName marks the property to be
                    // added.
                    var propDef = orgProps.FirstOrDefault(pd => pd.FullName.Equals(fn, StringComparison.OrdinalIgnoreCase));
                    return (propDef != null) ? propDef : new PropDef() { FullName = fn };
                })).ToList();

            foreach (var pd in newNormalizedPropsList)
            {
                // A new property is resolved by full name and added; recording its ID lets the
                // IndexOf and Move steps below find it.
                if (string.IsNullOrWhiteSpace(pd.ID))
                {
                    BCPropertyDef propDef = AMLHelper.GetPropertyDefByFullName(rep, pd.FullName);
                    orgPds.Add(propDef);
                    modified = true;
                    pd.ID = propDef.ID;
                }
                // IndexOf compares PropDef references, so the position is where this exact entry
                // sits in the target list.
                int required = newNormalizedPropsList.IndexOf(pd);

                // Positive moveBy means the entry sits too far back; Move with the negated offset
                // brings it forward. Processing front to back means every earlier slot is already
                // final when an entry is placed.
                int moveBy = orgPds.IndexOf(pd.ID) - required;
                if (moveBy != 0)
                {
                    orgPds.Move(pd.ID, -moveBy);
                    modified = true;
                }
            }
            int newCount = newNormalizedPropsList.Count;
            // After the loop the first newCount positions hold the target entries, so removing
            // from the end until the counts match discards only the unwanted leftovers; Count is
            // re-read after each removal.
            for (int orgCount = orgPds.Count; orgCount > newCount; orgCount = orgPds.Count)
            {
                orgPds.RemoveAt(orgCount - 1);
                modified = true;
            }
            return modified;
        }

        /// <summary>
        /// Makes sure each backslash-separated segment of a path exists under the repository root,
        /// creating missing folders and remembering which it created. Dispose deletes only those
        /// created folders, so a using block yields a folder chain that vanishes afterwards.
        /// Example: for "\Archive\_$$xyz_\Projects" with only "\Archive" present, two folders are
        /// created, and disposal removes "Projects" and then "_$$xyz_".
        /// </summary>
        internal class TempFolderPath : IDisposable
        {
            private BCRepository _rep;
            private PathEntry[] _pea;
            public TempFolderPath(BCRepository rep, string path)
            {
                _rep = rep;
                // RemoveEmptyEntries drops the empty piece before a leading backslash and between
                // doubled separators, so "\Projects" yields the single segment "Projects".
                _pea = path.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries)
                            .Select(p => new PathEntry() { Name = p, Created = false })
                            .ToArray();
                if (_pea.Length != 0)
                {
                    BCFolder parent = _rep.Root;
                    for (int i = 0; i < _pea.Length; i++)
                    {
                        BCFolder folder;
                        // An existing child with the same display name is reused and marked not
                        // created, so Dispose leaves it in place.
                        if (parent.HasChildWithDisplayName(_pea[i].Name))
                        {
                            folder = parent.FSObjectWithDisplayName(FSObjectKind.FSKindFolder, _pea[i].Name) as BCFolder;
                            _pea[i].Created = false;
                        }
                        else
                        {
                            folder = parent.NewFolder(_pea[i].Name);
                            _pea[i].Created = true;
                        }
                        _pea[i].folderID = folder.ID;
                        parent = folder;
                    }
                }
            }
            /// <summary>
            /// ID of the deepest folder, or null for a path with no segments or after Dispose.
            /// </summary>
            public string FolderID
            {
                get
                {
                    if (_pea != null && _pea.Length != 0)
                    {
                        return _pea[_pea.Length - 1].folderID;
                    }
                    return null;
                }
            }
            /// <summary>
            /// Whether the deepest folder was created by this instance; it indexes the last entry
            /// directly, so it requires at least one segment and an undisposed instance.
            /// </summary>
            public bool IsCreate
            {
                get
                {
                    return _pea[_pea.Length - 1].Created;
                }
            }
            /// <summary>
            /// Walks from the deepest segment up to index 1, deleting each created folder from its
            /// parent, found by the parent's stored ID. The first segment is deleted from Root.
            /// Setting _pea to null makes a second Dispose do nothing.
            /// </summary>
            void IDisposable.Dispose()
            {
                if (_pea != null && _pea.Length != 0)
                {
                    // Deepest first, so a created folder's created children are gone before the
                    // folder itself is deleted.
                    for (int i = _pea.Length - 1; i > 0; i--)
                    {
                        if (!string.IsNullOrEmpty(_pea[i].folderID) && _pea[i].Created)
                        {
                            (_rep.GetFSObject(_pea[i - 1].folderID) as BCFolder)?.DeleteFSObjectWithID(_pea[i].folderID);
                        }
                    }
                    if (!string.IsNullOrEmpty(_pea[0].folderID) && _pea[0].Created)
                    {
                        _rep.Root.DeleteFSObjectWithID(_pea[0].folderID);
                    }
                    _pea = null;
                }
            }
            /// <summary>
            /// Per-segment record: the segment name, whether this instance created it, and the
            /// folder ID resolved or created for it.
            /// </summary>
            private class PathEntry
            {
                public string Name;
                public bool Created;
                public string folderID;
            }
        }
        /// <summary>
        /// Makes the project-type branches under the field path's Projects branch point match items
        /// and returns the branch names that result. Null vault, null items or an empty list return
        /// an empty list at once. A field path definition without the expected branch points makes
        /// it throw. Other failures are logged, and the list returned is whatever Doit produced
        /// before the failure, possibly empty.
        /// </summary>
        public static List<string> MergeProjecTypesFPRBranch(MeridianSpecification vault, List<string> items)
        {
            List<string> ret = new List<string>();
            if (vault == null)
            {
                return ret;
            }
            if (items == null)
            {
                return ret;
            }
            if (items.Count <= 0)
            {
                return ret;
            }
            StaMethod.StaInvoke(() =>
            {
                using (var rep = new BCRepository(vault.DataStore, vault.Server))
                {
                    rep.RollbackOnDispose = false;
                    bool readFPR = false;
                    try
                    {
                        // Both lookups throw when the Projects or Archive structure is absent; any
                        // such failure becomes an Exception stating the vault is not compliant.
                        BCFieldPathDefinition fpd = rep.Environment.FieldPathDefinition;
                        MergeFPFBranchPoint.GetRootProjectsBranchPoint(fpd);
                        MergeFPFBranchPoint.GetArchiveProjectsBranchPoint(fpd);
                        readFPR = true;
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Vault '" + vault.DataStore + "' is not compliant with Nebula FPR", ex);
                    }
                    if (readFPR)
                    {
                        StringBuilder sbErrors = new StringBuilder();
                        // Deletes the folder \Projects\<label> before its branch is removed. If
                        // GetFSObject itself throws, the outer catch swallows it and true is
                        // returned. If the object is not a folder (null) or the delete fails, the
                        // error goes to sbErrors and false blocks the branch deletion.
                        Func<string, bool> reomveFromProjects = (label) =>
                        {
                            bool result = true;
                            try
                            {
                                var folder = rep.GetFSObject("\\Projects\\" + label) as BCFolder;
                                try
                                {
                                    folder.ParentFolder.DeleteFSObjectWithID(folder.ID);
                                }
                                catch (Exception ex)
                                {
                                    sbErrors.AppendLine("Failed to delete project folder '" + label + "'. " + ex.Message);
                                    result = false;
                                }
                            }
                            catch
                            {
                            }
                            return result;
                        };
                        // Tries \Archive\<sub>\Projects\<label> under every subfolder of \Archive,
                        // with the same semantics per subfolder; one failed delete makes the
                        // result false even if the other subfolders succeeded.
                        Func<string, bool> reomveFromArchive = (label) =>
                        {
                            bool result = true;
                            try
                            {
                                var root = rep.GetFSObject(@"\Archive") as BCFolder;
                                foreach (BCFSObject folder in root.Elements(FSObjectKind.FSKindFolder))
                                {
                                    try
                                    {
                                        var folder1 = rep.GetFSObject(@"\Archive\" + folder.DisplayName + @"\Projects\" + label) as BCFolder;
                                        try
                                        {
                                            folder1.ParentFolder.DeleteFSObjectWithID(folder1.ID);
                                        }
                                        catch (Exception ex)
                                        {
                                            sbErrors.AppendLine("Failed to delete archived project folder '" + label + "'. " + ex.Message);
                                            result = false;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            catch
                            {
                            }
                            return result;
                        };
                        try
                        {
                            // Both paths must exist so MergeFPFBranchPoint has parent folder IDs
                            // for mapping levels; folders created only for this run are removed
                            // when the using blocks end, and the Commit after them persists the
                            // removal.
                            using (var projectsPath = new TempFolderPath(rep, @"\Projects"))
                            {
                                using (var archivePath = new TempFolderPath(rep, @"\Archive\_$$xyz_\Projects"))
                                {
                                    // Committing the temporary folders first keeps the per-item
                                    // Rollback calls inside Doit from undoing their creation.
                                    rep.Commit();
                                    MergeFPFBranchPoint mgr = new MergeFPFBranchPoint()
                                    {
                                        _rep = rep,
                                        _rootProjectsFolderID = projectsPath.FolderID,
                                        _archiveProjectsFolderID = archivePath.FolderID,
                                        _deleteBanchFolder = projectsPath.IsCreate
                                    };
                                    ret = mgr.Doit(items, reomveFromProjects, reomveFromArchive);
                                }
                            }
                            rep.Commit();
                        }
                        catch (Exception ex)
                        {
                            LogFacade.WriteError(ex);
                        }
                        finally
                        {
                            // Deletion errors gathered by the lambdas are logged as information in
                            // the finally block, so they appear even when the merge threw.
                            string err = sbErrors.ToString();
                            if (!string.IsNullOrWhiteSpace(err))
                            {
                                LogFacade.WriteInformation("Merge Project Types: " + err);
                            }
                        }
                    }
                }
            });
            return ret;
        }

        /// <summary>
        /// Worker whose public fields are filled by an object initializer; all four must be set
        /// before Doit is called.
        /// </summary>
        private class MergeFPFBranchPoint
        {
            public BCRepository _rep;
            public string _rootProjectsFolderID;
            public string _archiveProjectsFolderID;
            public bool _deleteBanchFolder;

            /// <summary>
            /// Display names of the branches currently under the root Projects branch point, in
            /// branch order; the field path definition and branch point are disposed after reading.
            /// </summary>
            private List<string> GetExisting()
            {
                using (var fpd = _rep.Environment.FieldPathDefinition)
                {
                    using (var bp = GetRootProjectsBranchPoint(fpd))
                    {
                        return bp.Branches.Select(b => b.DisplayName).ToList();
                    }
                }
            }
            /// <summary>
            /// Makes sure a folder named after the project type exists under the root projects
            /// folder. Returns true unless an exception occurs, which is logged.
            /// </summary>
            private bool CreateProjectTypeFolder(string folderName)
            {
                bool result = false;
                try
                {
                    using (var parent = _rep.GetFSObject(_rootProjectsFolderID) as BCFolder)
                    {
                        BCFolder folder = null;
                        if (parent.HasChildWithDisplayName(folderName))
                        {
                            folder = parent.FSObjectWithDisplayName(FSObjectKind.FSKindFolder, folderName) as BCFolder;
                        }
                        else
                        {
                            folder = parent.NewFolder(folderName);
                        }
                        string displayName = folder.DisplayName;
                        result = true;
                    }
                }
                catch (Exception ex)
                {
                    LogFacade.WriteError(ex);
                }

                return result;
            }
            /// <summary>
            /// An existing branch with the same name (invariant culture, case-insensitive) returns
            /// true without change. Otherwise a new branch is created and filled from Branches[0],
            /// which serves as the template. A creation or copy failure is logged and returns
            /// false, including the case of a branch point with no branches to copy from.
            /// </summary>
            private static bool InsertBrunch(BCFieldPathBranchPoint bp, BCFolder parentFolder, string inserted, BCFieldPathDefinition fpd, bool deleteBranchFolder)
            {
                bool result = true;
                BCFieldPathBranch newBranch = bp.Branches.FirstOrDefault(b => b.DisplayName.Equals(inserted, StringComparison.InvariantCultureIgnoreCase));
                if (newBranch == null)
                {
                    result = false;
                    try
                    {
                        newBranch = bp.NewBranch(inserted);
                        CopyFPRBranch(bp.Branches[0], newBranch, parentFolder, fpd, deleteBranchFolder);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        LogFacade.WriteError(ex);
                    }
                }
                return result;
            }
            /// <summary>
            /// The archive branch is inserted first and the root branch only if that succeeded. The
            /// result reflects the archive insert alone, since the root insert's outcome is not
            /// checked. The archive side always deletes its scaffolding folders.
            /// </summary>
            private bool Insert(string inserted)
            {
                bool result = false;
                BCFieldPathDefinition fpd = _rep.Environment.FieldPathDefinition;
                BCFieldPathBranchPoint archiveBP = GetArchiveProjectsBranchPoint(fpd);
                BCFolder archiveParentFolder = _rep.GetFSObject(_archiveProjectsFolderID) as BCFolder;
                if (InsertBrunch(archiveBP, archiveParentFolder, inserted, fpd, true))
                {
                    result = true;
                    BCFieldPathBranchPoint rootBP = GetRootProjectsBranchPoint(fpd);
                    BCFolder rootParentFolder = _rep.GetFSObject(_rootProjectsFolderID) as BCFolder;
                    InsertBrunch(rootBP, rootParentFolder, inserted, fpd, this._deleteBanchFolder);
                }
                return result;
            }
            /// <summary>
            /// A branch that is absent counts as success. Otherwise its level chain is unmapped
            /// from the field path definition before the branch is removed; a failure is logged and
            /// returns false.
            /// </summary>
            private static bool DeleteBranch(BCFieldPathBranchPoint bp, string deleted, BCFieldPathDefinition fpd)
            {
                bool result = true;
                BCFieldPathBranch branch = bp.Branches.FirstOrDefault(b => b.DisplayName.Equals(deleted, StringComparison.InvariantCultureIgnoreCase));
                if (branch != null)
                {
                    result = false;
                    try
                    {
                        if (branch.Levels != null && branch.Levels.Count > 0)
                        {
                            UnMapFPRLevel(branch.Levels[0], fpd);
                        }
                        bp.Branches.Remove(deleted);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        LogFacade.WriteError(ex);
                    }
                }
                return result;
            }
            /// <summary>
            /// The root branch is removed only after its folders were deleted, and the archive
            /// branch only after both the root branch and the archived folders were removed. The
            /// result reflects the root removal only.
            /// </summary>
            private bool Delete(string deleted, Func<string, bool> canRemoveFromProjects, Func<string, bool> canRemoveFromArchive)
            {
                bool result = false;
                if (canRemoveFromProjects(deleted))
                {
                    BCFieldPathDefinition fpd = _rep.Environment.FieldPathDefinition;
                    if (DeleteBranch(GetRootProjectsBranchPoint(fpd), deleted, fpd))
                    {
                        result = true;
                        if (canRemoveFromArchive(deleted))
                        {
                            var archiveBP = GetArchiveProjectsBranchPoint(fpd);
                            DeleteBranch(archiveBP, deleted, fpd);
                        }
                    }
                }
                return result;
            }
            /// <summary>
            /// Navigates first level, then the "Projects" branch, then that branch's first level.
            /// Any level that is not a branch point or a missing key throws, which
            /// MergeProjecTypesFPRBranch relies on to detect a non-compliant vault.
            /// </summary>
            public static BCFieldPathBranchPoint GetRootProjectsBranchPoint(BCFieldPathDefinition fpd)
            {
                {
                    var root = fpd.Levels[0] as BCFieldPathBranchPoint;
                    return root.Branches["Projects"].Levels[0] as BCFieldPathBranchPoint;
                }
            }
            /// <summary>
            /// Navigates the first level, the "Archive" branch, that branch's first level, then its
            /// NextLevel (cast to a branch point, throwing if it is not one), and finally the
            /// "Projects" branch's first level.
            /// </summary>
            public static BCFieldPathBranchPoint GetArchiveProjectsBranchPoint(BCFieldPathDefinition fpd)
            {
                {
                    var root = fpd.Levels[0] as BCFieldPathBranchPoint;
                    return ((BCFieldPathBranchPoint)root.Branches["Archive"].Levels[0].NextLevel).Branches["Projects"].Levels[0] as BCFieldPathBranchPoint;
                }
            }
            /// <summary>
            /// Runs in three phases, committing or rolling back each item separately so one failure
            /// does not undo the others. Every requested item is inserted, every existing name not
            /// requested is deleted, and then folders are optionally ensured. Example: existing [A,
            /// B] and items [B, C]: B is a no-op insert, C is created, A is deleted, and [B, C] is
            /// returned in branch order.
            /// </summary>
            public List<string> Doit(List<string> items, Func<string, bool> canRemoveFromProjects, Func<string, bool> canRemoveFromArchive)
            {
                // insert
                foreach (var item in items)
                {
                    if (Insert(item))
                    {
                        _rep.Commit();
                    }
                    else
                    {
                        _rep.Rollback();
                    }
                }

                // delete
                foreach (var notExist in GetExisting().Except(items, StringComparer.OrdinalIgnoreCase).ToList())
                {
                    // The names to delete were materialised with ToList before the loop, so
                    // removing branches does not disturb the enumeration.
                    if (Delete(notExist, canRemoveFromProjects, canRemoveFromArchive))
                    {
                        _rep.Commit();
                    }
                    else
                    {
                        _rep.Rollback();
                    }
                }

                // Re-read after both phases, so failed inserts or deletions show up in the
                // returned list.
                var toReturn = GetExisting();
                // Project-type folders are only created when the \Projects folder existed
                // beforehand, matching the branch folders kept in that case.
                if (!_deleteBanchFolder)
                {
                    foreach (var folder in toReturn)
                    {
                        if (CreateProjectTypeFolder(folder))
                        {
                            _rep.Commit();
                        }
                        else
                        {
                            _rep.Rollback();
                        }
                    }
                }
                return toReturn;
            }
        }


        /// <summary>
        /// Row snapshot used instead of holding repository objects: column 0 is Id, 2 is Name and 3
        /// is DisplayName. The public constructor lets code build entries by hand for newly created
        /// objects.
        /// </summary>
        internal class ItemData
        {
            public ItemData() { }

            protected ItemData(object[] row)
            {
                Id = row[0].ToString();
                Name = row[2].ToString();
                DisplayName = row[3].ToString();
            }
            public string Id { get; set; }
            public string Name { get; set; }
            public string DisplayName { get; set; }

            /// <summary>
            /// Static factory whose signature fits the Func&lt;object[], T&gt; that CollectRowData
            /// expects.
            /// </summary>
            public static ItemData FromRow(object[] row)
            {
                return new ItemData(row);
            }
        }

        /// <summary>
        /// Also keeps column 28 as the preferred workflow type; a DBNull there becomes wfUnknown,
        /// and any other value must unbox to WorkflowKind.
        /// </summary>
        internal class DocTypeItemData : ItemData
        {
            protected DocTypeItemData(object[] row) : base(row)
            {
                this.PreferableWorkflowType = row[28] is System.DBNull ? WorkflowKind.wfUnknown : (WorkflowKind)row[28];
            }

            public WorkflowKind PreferableWorkflowType { get; set; }

            /// <summary>
            /// new hides the base FromRow so DocTypeItemData.FromRow returns the derived type for
            /// CollectRowData&lt;DocTypeItemData&gt;.
            /// </summary>
            public new static DocTypeItemData FromRow(object[] row)
            {
                return new DocTypeItemData(row);
            }
        }

        /// <summary>
        /// Pairs a source workflow definition name with the per-document-type name derived from it,
        /// as collected by ReplaceDocumentTypeWorkflows.
        /// </summary>
        internal class CopyData
        {
            public string SrcName { get; set; }
            public string TrgName { get; set; }
        }

        /// <summary>
        /// Makes sure lookup list internalName exists and holds exactly values. displayName is
        /// applied only when the list is created. A change is detected by count and then by
        /// membership of the existing values, so order alone does not count. Example: existing [x,
        /// y] and values [y, x] are left untouched. When changed, the list is cleared and refilled
        /// in the given order and committed; errors are logged.
        /// </summary>
        public static void SyncEmbeddedLookupList(MeridianSpecification vault, string internalName, string displayName, string[] values)
        {
            StaMethod.StaInvoke(() =>
            {
                try
                {
                    using (var rep = new BCRepository(vault.DataStore, vault.Server))
                    {
                        rep.RollbackOnDispose = true;
                        var env = rep.Environment;
                        BCLookupList ll;
                        if (!env.LookupLists.TryGetValue(internalName, out ll))
                        {
                            ll = env.NewLookupList(internalName);
                            ll.DisplayName = displayName;
                        }
                        bool modified = false;
                        var existingValues = ll.Values;
                        if (existingValues.Length != values.Length)
                        {
                            modified = true;
                        }
                        else
                        {
                            if (existingValues.Any(existingValue => !values.Contains(existingValue)))
                            {
                                modified = true;
                            }
                        }
                        if (!modified)
                        {
                            // Returning without Commit lets RollbackOnDispose discard everything,
                            // including a list created above, so an empty values array against a
                            // missing list creates nothing.
                            return;
                        }

                        ll.ClearLookupList();
                        foreach (var item in values)
                        {
                            ll.AddValue(item);
                        }
                        rep.Commit();
                    }
                }
                catch (Exception ex)
                {
                    LogFacade.WriteError(ex);
                }
            });
        }

        /// <summary>
        /// A property's Source when it is non-blank, otherwise "Custom." plus its Name; for
        /// example, a blank Source with Name "Cost" gives "Custom.Cost".
        /// </summary>
        private static string AutoPropertyFullName(IAEProperty property)
        {
            string source = property.Source;
            if (string.IsNullOrWhiteSpace(source))
            {
                return "Custom." + property.Name;
            }
            return source;
        }

        /// <summary>
        /// Copies a template branch's creatable folder types (each add guarded separately),
        /// DisableAMFolder and IconIndex into Target. It then makes sure a folder named after the
        /// target branch exists under parentFolder, to anchor the mapping of the template's level
        /// chain. Finally it optionally deletes that folder again.
        /// </summary>
        private static void CopyFPRBranch(BCFieldPathBranch Source, BCFieldPathBranch Target, BCFolder parentFolder, BCFieldPathDefinition fpd, bool deleteBranchFolder)
        {
            foreach (var folderType in Source.CreatableFolderTypes)
            {
                try
                {
                    Target.CreatableFolderTypes.Add(folderType);
                }
                catch (Exception ex)
                {
                    LogFacade.WriteError(ex);
                }
            }
            Target.DisableAMFolder = Source.DisableAMFolder;
            Target.IconIndex = Source.IconIndex;
            string branchName = Target.DisplayName;
            BCFolder branchFolder = null;
            if (parentFolder.HasChildWithDisplayName(branchName))
            {
                branchFolder = parentFolder.FSObjectWithDisplayName(FSObjectKind.FSKindFolder, branchName) as BCFolder;
            }
            else
            {
                branchFolder = parentFolder.NewFolder(branchName);
            }
            if (Source.Levels != null && Source.Levels.Count > 0)
            {
                MapFPRLevel2Folder(Source.Levels[0], branchFolder, fpd);
            }
            // The folder served only as a mapping anchor; the mapped levels remain in the field
            // path definition after it is removed.
            if (deleteBranchFolder)
            {
                parentFolder.DeleteFSObjectWithID(branchFolder.ID);
            }
        }

        /// <summary>
        /// Copies the level attributes, then recreates each source branch on Target by display
        /// name. Each branch is copied with its anchor folder deleted. The recursion through
        /// MapFPRLevel2Folder and CopyFPRBranch walks the whole subtree below the branch point.
        /// </summary>
        private static void CopyFPRBranchPoint(BCFieldPathBranchPoint Source, BCFieldPathBranchPoint Target, BCFolder parentFolder, BCFieldPathDefinition fpd)
        {
            CopyFPRLevel(Source, Target);
            foreach (var branch in Source.Branches)
            {
                var newBranch = Target.NewBranch(branch.DisplayName);
                CopyFPRBranch(branch, newBranch, parentFolder, fpd, true);
            }
        }

        /// <summary>
        /// Copies level attributes, creatable folder types, the default folder type when set, and
        /// DisableAMFolder. It then maps the next level under parentFolder, which is this level's
        /// own temporary folder, continuing the chain downwards.
        /// </summary>
        private static void CopyFPRNormalLevel(BCFieldPathNormalLevel Source, BCFieldPathNormalLevel Target, BCFolder parentFolder, BCFieldPathDefinition fpd)
        {
            CopyFPRLevel(Source, Target);
            foreach (var folderType in Source.CreatableFolderTypes)
            {
                try
                {
                    Target.CreatableFolderTypes.Add(folderType);
                }
                catch (Exception ex)
                {
                    LogFacade.WriteError(ex);
                }
            }
            var defaultFolderType = Source.DefaultFolderType;
            if (defaultFolderType != null)
            {
                Target.DefaultFolderType = defaultFolderType;
            }
            Target.DisableAMFolder = Source.DisableAMFolder;
            if (Source.NextLevel != null)
            {
                MapFPRLevel2Folder(Source.NextLevel, parentFolder, fpd);
            }
        }

        /// <summary>
        /// Attributes shared by branch points and normal levels.
        /// </summary>
        private static void CopyFPRLevel(BCFieldPathLevel Source, BCFieldPathLevel Target)
        {
            Target.DisplayName = Source.DisplayName;
            Target.IconIndex = Source.IconIndex;
            Target.Required = Source.Required;
        }

        /// <summary>
        /// Creates a temporary folder named after the source level and asks fpd.MapFolder to map it
        /// with the source's property, choosing the branch-point or normal-level kind from the
        /// source's runtime type. The source's settings and children are then copied into the
        /// mapped level. The temporary folder is deleted and the new level returned.
        /// </summary>
        private static BCFieldPathLevel MapFPRLevel2Folder(BCFieldPathLevel Source, BCFolder parentFolder, BCFieldPathDefinition fpd)
        {
            BCFolder levelFolder = parentFolder.NewFolder(Source.Name);
            BCFieldPathLevel mappedLevel = fpd.MapFolder(levelFolder, Source.Property,
                (Source is BCFieldPathBranchPoint) ? FieldPathMapKind.fpmkBranchPoint : FieldPathMapKind.fpmkNormalLevel);
            if (mappedLevel is BCFieldPathBranchPoint)
            {
                CopyFPRBranchPoint(Source as BCFieldPathBranchPoint, mappedLevel as BCFieldPathBranchPoint, levelFolder, fpd);
            }
            else
            {
                CopyFPRNormalLevel(Source as BCFieldPathNormalLevel, mappedLevel as BCFieldPathNormalLevel, levelFolder, fpd);
            }
            // Deletion comes after the copy calls, so every deeper level is mapped under this
            // folder before it is removed.
            parentFolder.DeleteFSObjectWithID(levelFolder.ID);
            return mappedLevel;
        }

        /// <summary>
        /// Recurses to the last level of the NextLevel chain before unmapping, so levels are
        /// unmapped deepest first: for L1→L2→L3 the order is L3, L2, L1. Branches below a branch
        /// point are not followed.
        /// </summary>
        private static void UnMapFPRLevel(BCFieldPathLevel Source, BCFieldPathDefinition fpd)
        {
            if (Source.NextLevel != null)
            {
                UnMapFPRLevel(Source.NextLevel, fpd);
            }
            fpd.UnMap(Source);
        }

        /// <summary>
        /// Obtains a collection from the factory, reads all rows, converts each with object2Type
        /// and disposes the collection; the returned items are plain snapshots that stay usable
        /// after disposal.
        /// </summary>
        private static List<T> CollectRowData<T>(Func<BCCollectionBase> getCollection2Dispose, Func<object[], T> object2Type) where T : ItemData
        {
            using (var pdc = getCollection2Dispose())
            {
                var itemsArr = (object[])pdc.GetMultipleRowColumns(0, -1);
                return itemsArr.Select(o => object2Type((object[])o)).ToList();
            }
        }

        /// <summary>
        /// Calls CreateMissingDocumentTypes first, then walks every repository document type. A
        /// type with no portal entry whose name starts with a known base prefix is disabled. A
        /// matched type gets its availability from Enabled (the default type is forced enabled), a
        /// changed non-blank display name, and its revision scheme when one is given. One Commit
        /// follows if anything changed.
        /// </summary>
        public static void MergeDocumentTypes(MeridianSpecification vault, List<DocumentTypeWithConfig> portalDocumentTypes)
        {
            if (vault == null)
            {
                return;
            }
            if ((portalDocumentTypes == null) || (portalDocumentTypes.Count <= 0))
            {
                return;
            }
            StaMethod.StaInvoke(() =>
            {
                using (var rep = new BCRepository(vault.DataStore, vault.Server))
                {
                    CreateMissingDocumentTypes(rep, portalDocumentTypes);
                    bool modified = false;
                    var defaultDocType = rep.Environment.DefaultDocumentType;

                    foreach (var mdt in rep.Environment.DocumentTypes)
                    {
                        var mdtName = mdt.Name;
                        var pdt = portalDocumentTypes.FirstOrDefault(x => x.InternalName.Equals(mdtName, StringComparison.OrdinalIgnoreCase));
                        if (pdt == null)
                        {
                            // Example: "ProjectDocument_Drawing" with no portal entry is disabled,
                            // while "Drawing" matches no prefix and is left alone; this branch
                            // sets modified even when the type was already disabled.
                            if (_Portal2MeridianBaseTypeMap.Any(pair => mdtName.StartsWith(pair.Value + "_", StringComparison.OrdinalIgnoreCase)))
                            {
                                // orphan document type
                                modified = true;
                                mdt.Availability = DocumentTypeAvailability.dtDisabled;
                            }
                        }
                        else
                        {
                            bool enabled = pdt.Enabled;
                            var displayName = pdt.DisplayName;
                            // The default type is compared by name, case-insensitively, and is
                            // never disabled even if the portal entry says so.
                            if (mdt.Name.Equals(defaultDocType.Name, StringComparison.OrdinalIgnoreCase))
                            {
                                // make sure default doc type is enabled
                                enabled = true;
                            }
                            if (!enabled && (mdt.Availability != DocumentTypeAvailability.dtDisabled))
                            {
                                mdt.Availability = DocumentTypeAvailability.dtDisabled;
                                modified = true;
                            }
                            else if (enabled && (mdt.Availability != DocumentTypeAvailability.dtAvailable))
                            {
                                mdt.Availability = DocumentTypeAvailability.dtAvailable;
                                modified = true;
                            }
                            // The display name is only replaced by a non-blank value that differs
                            // in an ordinal, case-sensitive comparison.
                            if (!string.IsNullOrWhiteSpace(displayName) && (!mdt.DisplayName.Equals(displayName, StringComparison.Ordinal)))
                            {
                                mdt.DisplayName = displayName;
                                modified = true;
                            }
                            if (pdt.RevScheme != null)
                            {
                                var schemeChanged = SyncDocumentTypeRevisionScheme(mdt, pdt.RevScheme);
                                // Or-assignment keeps modified true once any earlier change set
                                // it.
                                modified |= schemeChanged;
                            }
                        }
                    }
                    if (modified)
                    {
                        rep.Commit();
                    }
                }
            });
        }

        /// <summary>
        /// Makes sure the application is configured, loads production layouts and picks the layout
        /// for repositoryName. Each listed document type without a page mapping gets one that
        /// copies its base type's property page names. Layouts are deployed only if something was
        /// added. When external view configuration is enabled, the configuration data file under
        /// WebAppDataPath is also deleted; a delete failure is logged.
        /// </summary>
        private static void CreateDocTypePagesInExplorer(string repositoryName, List<DocumentTypeWithConfig> docTypesToCreatePagesInExplorer)
        {
            EnsureServerRunning();

            var serverAdminSvc = ExplorerServer.DaldeVik.Application.Resolve<IServerAdministrationService>();

            var loadedLayouts = serverAdminSvc.LoadProductionLayouts();

            var docTypeLayoutMap = loadedLayouts.Layouts.FirstOrDefault(lay => lay.RepositoryName.Equals(repositoryName, StringComparison.OrdinalIgnoreCase));
            if (docTypeLayoutMap != null)
            {
                var docTypePageMap = docTypeLayoutMap.DocumentTypePageMapping;
                var modified = false;

                foreach (var pdt in docTypesToCreatePagesInExplorer)
                {
                    // BaseDocumentTypeId must be set and present in _Portal2MeridianBaseTypeMap;
                    // otherwise Value or the indexer throws.
                    var baseDocTypeName = _Portal2MeridianBaseTypeMap[pdt.BaseDocumentTypeId.Value];
                    var tppm = docTypePageMap.FirstOrDefault(m => m.TypeName.Equals(baseDocTypeName, StringComparison.OrdinalIgnoreCase));
                    // A base type without its own page mapping leaves the document type without
                    // pages.
                    if (tppm != null)
                    {
                        var docTypeExist = docTypePageMap.FirstOrDefault(m => m.TypeName.Equals(pdt.InternalName, StringComparison.OrdinalIgnoreCase));
                        if (docTypeExist == null)
                        {
                            docTypeExist = new DocumentTypePropertyPageMap() { TypeName = pdt.InternalName };

                            docTypePageMap.Add(docTypeExist);
                            // The list is cleared before copying so the new mapping holds exactly
                            // the base type's page names, in the same order.
                            docTypeExist.PropertyPageNames.Clear();
                            foreach (var n in tppm.PropertyPageNames)
                            {
                                docTypeExist.PropertyPageNames.Add(n);
                            }
                            modified = true;
                        }
                    }
                }
                if (modified == true)
                {
                    serverAdminSvc.Deploy(loadedLayouts);

                    if (FenveTor.EnterpriseService.Common.Supports.Nebula.Custom.UseExternalViewConfiguration == true)
                    {
                        // Get external view config file path
                        string extViewConFilePath = Path.Combine(AppConfiguration.ExecutionEnvironment.WebAppDataPath, "NebulaViewConfiguration.dat");
                        if (File.Exists(extViewConFilePath) == true)
                        {
                            try
                            {
                                // Delete external file
                                File.Delete(extViewConFilePath);
                            }
                            catch (Exception e)
                            {
                                LogFacade.WriteError("Failed to delete " + extViewConFilePath + ". " + e.Message);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads BCEvents.Log and discards the value, then, only if DaldeVik.Application is not
        /// running, configures it with the connection string and provider of the DbConnectionConfig
        /// entry.
        /// </summary>
        internal static void EnsureServerRunning()
        {
            var unused = BCEvents.Log;

            if (!DaldeVik.Application.IsRunning)
            {
                var dbcs = AppConfiguration.AppConfigManager.GetConfiguration<DbConnectionConfig>(null);
                DaldeVik.Application.Configure(new DatabaseDescriptor()
                {
                    ConnectionString = dbcs.ConnectionString,
                    Provider = dbcs.Provider
                });
            }
        }

        /// <summary>
        /// Keys are document type names, matched by the dictionary's own comparer. For a matching
        /// type whose preferred workflow is wfSimple, EnableESignature is set on four named
        /// transitions of its first custom workflow definition. Other types use the extension
        /// designer's three transitions into released. Metadata is saved, and the repository
        /// committed, only if something changed; per-type failures become warnings.
        /// </summary>
        public static void UpdateWfSignature(MeridianSpecification vault, Dictionary<string, bool> docType2Signature)
        {
            if (vault == null)
            {
                return;
            }
            if ((docType2Signature == null) || (docType2Signature.Count <= 0))
            {
                return;
            }
            StaMethod.StaInvoke(() =>
            {
                using (var rep = new BCRepository(vault.DataStore, vault.Server))
                {
                    bool modified = false;
                    List<DocTypeItemData> docTypes;
                    using (var env = rep.Environment)
                    {
                        // Document types are snapshotted as rows first, so the loop iterates plain
                        // data rather than the live collection.
                        docTypes = CollectRowData(() =>
                        {
                            return env.DocumentTypes;
                        }, DocTypeItemData.FromRow);

                        using (var serviceProvider = rep.CreateServiceProvider(0x80))
                        {
                            using (var ms = new BCSMetadata(serviceProvider))
                            {
                                var svc = (IAMMetaDataService)ms.UnderlyingObject;

                                var amata = (IAEMetaData8)svc.MetaData;

                                foreach (var docType in docTypes)
                                {
                                    var docTypeName = docType.Name;
                                    bool hasSignature;
                                    if (docType2Signature.TryGetValue(docTypeName, out hasSignature))
                                    {
                                        try
                                        {
                                            if (docType.PreferableWorkflowType == WorkflowKind.wfSimple)
                                            {
                                                // Uses the first custom workflow definition; an
                                                // empty collection throws and is caught by the
                                                // per-type handler.
                                                var wfName = env.GetDocumentType(docType.Id).AvailableWorkflowDefinitions(WorkflowDefKind.wfdkCustomWorkflow)[0].Name;

                                                IAEWFDefDesigner2 wfDes = null;
                                                try
                                                {
                                                    // A failure to open the designer is swallowed; wfDes
                                                    // stays null and the type is skipped.
                                                    wfDes = amata.GetWFDef(wfName, false) as IAEWFDefDesigner2;
                                                }
                                                catch { }
                                                if (wfDes != null)
                                                {
                                                    foreach (var t in new[] { "Release", "Approve",
                                            "SubmitforApproval", "ApproveDocument"})
                                                    {
                                                        var td = wfDes.GetWFTransition(t, false) as IAEWFTransitionDesigner7;
                                                        if (td.EnableESignature != hasSignature)
                                                        {
                                                            td.EnableESignature = hasSignature;
                                                            modified = true;
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                IAExtensionDesigner6 ext = null;
                                                try
                                                {
                                                    ext = amata.get_Extension(docTypeName) as IAExtensionDesigner6;
                                                }
                                                catch { }
                                                if (ext != null)
                                                {
                                                    // The signature counts as enabled if any of the
                                                    // three transitions has it. Example: only the
                                                    // approved transition enabled and true requested
                                                    // means no change; false requested clears all three.
                                                    var sign = ext.GetEnableESignature(AS_WF_STATE.AS_WFS_DOC_APPROVED, AS_WF_STATE.AS_WFS_DOC_RELEASED)
                                                                || ext.GetEnableESignature(AS_WF_STATE.AS_WFS_DOC_UNDER_REVIEW, AS_WF_STATE.AS_WFS_DOC_RELEASED)
                                                                || ext.GetEnableESignature(AS_WF_STATE.AS_WFS_DOC_FOR_APPROVAL, AS_WF_STATE.AS_WFS_DOC_RELEASED);

                                                    if (sign != hasSignature)
                                                    {
                                                        ext.SetEnableESignature(AS_WF_STATE.AS_WFS_DOC_APPROVED, AS_WF_STATE.AS_WFS_DOC_RELEASED, hasSignature);
                                                        ext.SetEnableESignature(AS_WF_STATE.AS_WFS_DOC_UNDER_REVIEW, AS_WF_STATE.AS_WFS_DOC_RELEASED, hasSignature);
                                                        ext.SetEnableESignature(AS_WF_STATE.AS_WFS_DOC_FOR_APPROVAL, AS_WF_STATE.AS_WFS_DOC_RELEASED, hasSignature);
                                                        modified = true;
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            LogFacade.WriteWarning(string.Format("Failed to update workflow signature for '{0} - {1}'\n{2}", docType.Name, docType.DisplayName, ex));
                                        }
                                    }
                                }
                                if (modified)
                                {
                                    // Metadata is saved while the service is still open; the
                                    // repository Commit follows only after the environment's using
                                    // block ends.
                                    svc.SaveMetaData(false);
                                }
                            }
                        }
                    }
                    if (modified)
                    {
                        rep.Commit();
                    }
                }
            });
        }
        /// <summary>
        /// Copies a document type's configuration into another. Numbering is copied per system:
        /// plain copies only the major level, two- and three-level systems copy all three levels
        /// and the separator, and keyword or user-defined systems copy no level settings. Then
        /// general settings, extension mappings, local property sets, workflow definitions,
        /// extended settings, UI extensions, navigation view filters and privileges are copied.
        /// </summary>
        private static void CopyDocumentType(BCEnvironment env, BCDocumentType srcDocType, BCDocumentType trgDocType)
        {
            var vers = srcDocType.VersioningNumberingSystem;
            trgDocType.VersioningNumberingSystem = vers;
            switch (vers)
            {
                case VersioningSystem.VERS_PLAIN:
                    trgDocType.SetVersioningNumbering(VersioningLevel.VER_MAJOR, srcDocType.GetVersioningNumbering(VersioningLevel.VER_MAJOR));
                    trgDocType.BlankFirstVersion(VersioningLevel.VER_MAJOR, srcDocType.IsBlankFirstVersion(VersioningLevel.VER_MAJOR));
                    break;
                case VersioningSystem.VERS_TWO_LEVELS:
                case VersioningSystem.VERS_THREE_LEVELS:
                    trgDocType.SetVersioningNumbering(VersioningLevel.VER_MAJOR, srcDocType.GetVersioningNumbering(VersioningLevel.VER_MAJOR));
                    trgDocType.SetVersioningNumbering(VersioningLevel.VER_MINOR, srcDocType.GetVersioningNumbering(VersioningLevel.VER_MINOR));
                    trgDocType.SetVersioningNumbering(VersioningLevel.VER_DOT, srcDocType.GetVersioningNumbering(VersioningLevel.VER_DOT));
                    trgDocType.BlankFirstVersion(VersioningLevel.VER_MAJOR, srcDocType.IsBlankFirstVersion(VersioningLevel.VER_MAJOR));
                    trgDocType.BlankFirstVersion(VersioningLevel.VER_MINOR, srcDocType.IsBlankFirstVersion(VersioningLevel.VER_MINOR));
                    trgDocType.BlankFirstVersion(VersioningLevel.VER_DOT, srcDocType.IsBlankFirstVersion(VersioningLevel.VER_DOT));
                    trgDocType.Separator = srcDocType.Separator;
                    break;
                case VersioningSystem.VERS_KEYWORD:
                    break;
                case VersioningSystem.VERS_USER_DEFINED:
                    break;
            }
            trgDocType.BlankCode = srcDocType.BlankCode;
            trgDocType.VersioningNumberingMoment = srcDocType.VersioningNumberingMoment;

            foreach (var em in srcDocType.ExtensionMappings)
            {
                // Adds the target to each extension mapping that includes the source, so both
                // types share those mappings.
                em.DocumentTypes.Add(trgDocType);
            }
            CopyBcCollection(srcDocType.LocalPropertySets, trgDocType.LocalPropertySets, x => x.Name);
            trgDocType.TitleBlockUpdate = srcDocType.TitleBlockUpdate;
            trgDocType.WorkFlowControlFlags = srcDocType.WorkFlowControlFlags;
            trgDocType.IncreaseRevisionOnQuickChange = srcDocType.IncreaseRevisionOnQuickChange;
            trgDocType.IsHybrid = srcDocType.IsHybrid;
            var mainPartExtension = srcDocType.MainPartExtension;
            if (mainPartExtension != null)
            {
                trgDocType.MainPartExtension = mainPartExtension;
            }
            trgDocType.DefaultDuplicationRule = srcDocType.DefaultDuplicationRule;
            trgDocType.Description = srcDocType.Description;
            trgDocType.Availability = srcDocType.Availability;
            trgDocType.InitialWFStateAfterDerive = srcDocType.InitialWFStateAfterDerive;
            trgDocType.RevisionBehaviorOnReplacement = srcDocType.RevisionBehaviorOnReplacement;
            trgDocType.IncreaseVersionOnInitialSubmit = srcDocType.IncreaseVersionOnInitialSubmit;
            trgDocType.IncreaseVersionOnInitialReleaseFromWA = srcDocType.IncreaseVersionOnInitialReleaseFromWA;
            trgDocType.InitialWFStateAfterRestore = srcDocType.InitialWFStateAfterRestore;
            trgDocType.WorkflowAfterDeriveReplace = srcDocType.WorkflowAfterDeriveReplace;
            trgDocType.WorkflowAfterRevert = srcDocType.WorkflowAfterRevert;
            trgDocType.PreferableWorkflowType = srcDocType.PreferableWorkflowType;

            // Workflow definitions are added to the target by reference and matched by name;
            // ReplaceDocumentTypeWorkflows is the variant that gives a type its own copies.
            CopyBcCollection(srcDocType.AvailableWorkflowDefinitions(WorkflowDefKind.wfdkSimpleWorkflow), trgDocType.AvailableWorkflowDefinitions(WorkflowDefKind.wfdkSimpleWorkflow), x => x.Name);
            CopyBcCollection(srcDocType.AvailableWorkflowDefinitions(WorkflowDefKind.wfdkCustomWorkflow), trgDocType.AvailableWorkflowDefinitions(WorkflowDefKind.wfdkCustomWorkflow), x => x.Name);

            var srcDocTypeEx = (IAMDocumentType14)srcDocType.UnderlyingObject;
            var trgDocTypeEx = (IAMDocumentType14)trgDocType.UnderlyingObject;
            // The extended IAMDocumentType14 settings are copied only when both underlying objects
            // are non-null.
            if (trgDocTypeEx != null && srcDocTypeEx != null)
            {
                trgDocTypeEx.WorkflowStateForNewDocument = srcDocTypeEx.WorkflowStateForNewDocument;
                trgDocTypeEx.ConfigurableKeyWords = srcDocTypeEx.ConfigurableKeyWords;
                trgDocTypeEx.ExcludeHardToReadCharsFromRevNum = srcDocTypeEx.ExcludeHardToReadCharsFromRevNum;
                trgDocTypeEx.ConvertToHybridFileNamePostfix = srcDocTypeEx.ConvertToHybridFileNamePostfix;
                trgDocTypeEx.MultipleLayoutTitleblockSupport = srcDocTypeEx.MultipleLayoutTitleblockSupport;
            }
            CopyBcCollection(srcDocType.AMClass.UIExtensions, trgDocType.AMClass.UIExtensions, x => x.Name);

            var srcDocTypename = srcDocType.Name;
            foreach (var navigationView in env.NavigationViews)
            {
                var dtFilters = navigationView.DocumentTypeFilters;
                // Every navigation view that filters on the source type by name also gets the
                // target type.
                if (dtFilters.Contains(srcDocTypename))
                {
                    dtFilters.Add(trgDocType);
                }
            }

            env.CopyDocumentTypePrivileges(srcDocType.ID, new string[] { trgDocType.ID });
        }

        /// <summary>
        /// Replaces the target's workflow definitions with per-type copies named "&lt;source
        /// wf&gt;_&lt;target type&gt;". Copies already listed in existingWfDefs (case-insensitive)
        /// are reused; others are created. Each source/target name pair is added once to
        /// wfDefsToCheckMetaData. Example: workflow "Standard" and type "Drawing" give
        /// "Standard_Drawing" with display name "&lt;wf display&gt; &lt;type display&gt;". Finally,
        /// the new-document state is rebound to the same-named state in the copied definition.
        /// </summary>
        private static void ReplaceDocumentTypeWorkflows(BCEnvironment env, BCDocumentType srcDocType, BCDocumentType trgDocType,
                                            List<ItemData> existingWfDefs, List<CopyData> wfDefsToCheckMetaData)
        {
            string wfDef4NewDocument = string.Empty;
            string newStateName = string.Empty;
            // set state for new document
            var srcDocTypeEx = (IAMDocumentType14)srcDocType.UnderlyingObject;
            if (srcDocTypeEx != null)
            {
                var state = srcDocTypeEx.WorkflowStateForNewDocument;
                if (state != null)
                {
                    // Derives the same "<name>_<type>" target name as obj2Name, starting from a
                    // bare name.
                    Func<string, string> copyWfDefName = orgName =>
                    {
                        string newName = string.Concat(orgName, "_", trgDocType.Name);
                        if (!wfDefsToCheckMetaData.Any(x => x.TrgName == newName))
                        {
                            wfDefsToCheckMetaData.Add(new CopyData() { SrcName = orgName, TrgName = newName });
                        }
                        return newName;
                    };

                    wfDef4NewDocument = copyWfDefName(state.WorkflowDef.Name);
                    newStateName = state.Name;
                }
            }

            var trgDocTypeEx = (IAMDocumentType14)trgDocType.UnderlyingObject;
            if (trgDocTypeEx != null)
            {
                var state = trgDocTypeEx.WorkflowStateForNewDocument;
                if (state != null)
                {
                    // If the target already starts new documents in the copied definition, the
                    // names are cleared so the final rebinding is skipped; otherwise the state is
                    // cleared here and reassigned after the replacement below.
                    if (state.WorkflowDef.Name.Equals(wfDef4NewDocument, StringComparison.OrdinalIgnoreCase))
                    {
                        // using AM stadnard workflowdef
                        wfDef4NewDocument = string.Empty;
                        newStateName = string.Empty;
                    }
                    else
                    {
                        trgDocTypeEx.WorkflowStateForNewDocument = null;
                    }
                }
            }

            // Produces the target key that ReplaceBcCollection looks for, recording the name pair
            // the first time it is seen.
            Func<BCWorkflowDef, string> obj2Name = x =>
            {
                string orgName = x.Name;
                string newName = orgName + "_" + trgDocType.Name;
                if (!wfDefsToCheckMetaData.Any(y => y.TrgName == newName))
                {
                    wfDefsToCheckMetaData.Add(new CopyData() { SrcName = orgName, TrgName = newName });
                }
                return newName;
            };

            // Reuses a copy already in existingWfDefs or creates and fills a new definition; new
            // ones are appended to existingWfDefs so later document types sharing the source
            // workflow reuse them.
            Func<BCWorkflowDef, BCWorkflowDef> copyWfDef = obj =>
            {

                var orgName = obj.Name;
                var newName = obj2Name(obj);

                BCWorkflowDef trgWfDef = null;
                var itemData = existingWfDefs.FirstOrDefault(x => x.Name.Equals(newName, StringComparison.OrdinalIgnoreCase));
                if (itemData != null)
                {
                    trgWfDef = env.GetWorkflowDefinition(itemData.Id);
                }
                else
                {
                    trgWfDef = env.NewWorkflowDefinition(newName);
                    var newDisplayName = obj.DisplayName + " " + trgDocType.DisplayName;
                    trgWfDef.DisplayName = newDisplayName;
                    CopyWorkflowDefinition(obj, trgWfDef);
                    existingWfDefs.Add(new ItemData() { Id = trgWfDef.ID, Name = newName, DisplayName = newDisplayName });
                }

                return trgWfDef;
            };

            ReplaceBcCollection(srcDocType.AvailableWorkflowDefinitions(WorkflowDefKind.wfdkSimpleWorkflow),
                trgDocType.AvailableWorkflowDefinitions(WorkflowDefKind.wfdkSimpleWorkflow), x => x.Name, obj2Name, copyWfDef);
            ReplaceBcCollection(srcDocType.AvailableWorkflowDefinitions(WorkflowDefKind.wfdkCustomWorkflow),
                trgDocType.AvailableWorkflowDefinitions(WorkflowDefKind.wfdkCustomWorkflow), x => x.Name, obj2Name, copyWfDef);

            if (((trgDocTypeEx != null) && (!string.IsNullOrWhiteSpace(newStateName))) &&
                !string.IsNullOrWhiteSpace(wfDef4NewDocument))
            {
                try
                {
                    BCWorkflowState newState;
                    // First throws when the copied definition is not in existingWfDefs; the empty
                    // catch then leaves the new-document state unset, as does a state name not
                    // found in the definition.
                    if (env.GetWorkflowDefinition(existingWfDefs.First(x => x.Name.Equals(wfDef4NewDocument, StringComparison.OrdinalIgnoreCase)).Id).WorkflowStates.TryGetValue(newStateName, out newState))
                    {
                        trgDocTypeEx.WorkflowStateForNewDocument = (AMWorkflowState)newState.UnderlyingObject;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Recreates each condition on the target by name, copying display name, scope, override
        /// flag, explanation and operator. The property is copied only when set, and the value is
        /// not copied for the opIsChecked and opIsUnchecked operators.
        /// </summary>
        private static void s_fnCopyTransitionConditions(BCWorkflowTransition srcTrans, BCWorkflowTransition trgTrans)
        {
            foreach (var wfCond in srcTrans.WorkflowConditions)
            {
                var newCond = trgTrans.NewWorkflowCondition(wfCond.Name);
                newCond.DisplayName = wfCond.DisplayName;
                newCond.Scope = wfCond.Scope;
                newCond.CanBeOverridden = wfCond.CanBeOverridden;
                newCond.Explanation = wfCond.Explanation;
                var newPd = wfCond.Property;
                if (newPd != null)
                {
                    newCond.Property = newPd;
                }
                var newOperator = wfCond.Operator;
                newCond.Operator = newOperator;
                if ((newOperator != OperatorKind.opIsChecked) && (newOperator != OperatorKind.opIsUnchecked))
                {
                    newCond.Value = wfCond.Value;
                }
            }
        }
        /// <summary>
        /// Copies the OR/AND combination flag, then recreates each interlock condition with its
        /// name, location and default result.
        /// </summary>
        private static void s_fnCopyTransitionInterlocks(BCWorkflowTransition srcTrans, BCWorkflowTransition trgTrans)
        {
            trgTrans.LogicalOR = srcTrans.LogicalOR;
            foreach (var cond in srcTrans.WorkflowInterlockConditions)
            {
                trgTrans.NewWorkflowInterlockCondition(cond.InterlockName, cond.InterlockLocation, cond.DefaultResult);
            }
        }

        /// <summary>
        /// Adds each source item whose key is not yet in the target: the item itself, or the result
        /// of getCopy when given (a null copy is skipped). Keys already present are skipped, so a
        /// repeat call adds nothing. A per-item exception is printed to the console with its inner
        /// exceptions and the loop continues.
        /// </summary>
        private static void CopyBcCollection<T>(BCCollection<T> src, BCCollection<T> trg, Func<T, string> getKey, Func<T, T> getCopy = null) where T : BCRepositoryObject
        {
            foreach (var src1 in src)
            {
                try
                {
                    var key = getKey(src1);
                    if (!trg.Contains(key))
                    {
                        if (getCopy != null)
                        {
                            var copy = getCopy(src1);
                            if (copy != null)
                            {
                                trg.Add(copy);
                            }
                        }
                        else
                        {
                            trg.Add(src1);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Prints the outermost message first, then each InnerException in turn.
                    while (ex != null)
                    {
                        Console.WriteLine(ex.Message);
                        ex = ex.InnerException;
                    }
                }
            }
        }
        /// <summary>
        /// The first pass makes sure each source item has a target counterpart under getTrgKey,
        /// copying when missing, and records the kept keys. The second pass removes target items
        /// whose getKey is not recorded, so getKey on a target item must produce the same strings
        /// as getTrgKey. Example: source [S1, S2], target [S1_T, Old] and "_T" keys: S2_T is added,
        /// S1_T kept, Old removed.
        /// </summary>
        private static void ReplaceBcCollection<T>(BCCollection<T> src, BCCollection<T> trg, Func<T, string> getKey, Func<T, string> getTrgKey, Func<T, T> getCopy) where T : BCRepositoryObject
        {
            var existingKeys = new List<string>();
            foreach (var src1 in src)
            {
                try
                {
                    var trgKey = getTrgKey(src1);

                    if (!trg.Contains(trgKey))
                    {
                        var copy = getCopy(src1);
                        if (copy == null)
                        {
                            continue;
                        }
                        trg.Add(copy);
                    }
                    // A key is recorded only when the counterpart already existed or a copy was
                    // added; a null copy skips it.
                    existingKeys.Add(trgKey);
                }
                catch (Exception ex)
                {
                    while (ex != null)
                    {
                        Console.WriteLine(ex.Message);
                        ex = ex.InnerException;
                    }
                }
            }
            foreach (var trg1 in trg)
            {
                try
                {
                    var key = getKey(trg1);
                    // List.Contains compares keys ordinally and case-sensitively.
                    if (!existingKeys.Contains(key))
                    {
                        trg.Remove(key);
                    }
                }
                catch (Exception ex)
                {
                    while (ex != null)
                    {
                        Console.WriteLine(ex.Message);
                        ex = ex.InnerException;
                    }
                }
            }
        }

        /// <summary>
        /// Unknown maps to vkNone, the three named styles to their counterparts, and any other
        /// value to the vkDigital default.
        /// </summary>
        private static VersioningKind ToVerKind(DocumentTypeWithConfig.NumberStyle ns)
        {
            var rs = VersioningKind.vkDigital;
            switch (ns)
            {
                case DocumentTypeWithConfig.NumberStyle.Unknown:
                    rs = VersioningKind.vkNone;
                    break;
                case DocumentTypeWithConfig.NumberStyle.Digital:
                    rs = VersioningKind.vkDigital;
                    break;
                case DocumentTypeWithConfig.NumberStyle.LowerAlphabetic:
                    rs = VersioningKind.vkLowerAlphabetic;
                    break;
                case DocumentTypeWithConfig.NumberStyle.UpperAlphabetic:
                    rs = VersioningKind.vkUpperAlphabetic;
                    break;
            }
            return rs;
        }
        /// <summary>
        /// Applies a portal revision scheme only to plain, two-level and three-level numbering
        /// systems; other systems and null arguments return false untouched. For handled systems it
        /// writes every setting and returns true even if nothing differs, so MergeDocumentTypes
        /// commits whenever a scheme is supplied. Example: two-level with UpperAlphabetic major,
        /// Digital minor and minor initially blank gives vkUpperAlphabetic, vkDigital and a blank
        /// first minor version.
        /// </summary>
        private static bool SyncDocumentTypeRevisionScheme(BCDocumentType docType, DocumentTypeWithConfig.RevisionScheme rs)
        {
            if ((docType == null) || (rs == null))
            {
                return false;
            }
            bool modified = false;
            var vers = docType.VersioningNumberingSystem;
            switch (vers)
            {
                case VersioningSystem.VERS_PLAIN:
                case VersioningSystem.VERS_TWO_LEVELS:
                case VersioningSystem.VERS_THREE_LEVELS:
                    {
                        docType.SetVersioningNumbering(VersioningLevel.VER_MAJOR, ToVerKind(rs.MajorNumberStyle));
                        // Plain numbering has no minor level, so the minor style is forced to
                        // vkNone; the dot level is always vkNone.
                        docType.SetVersioningNumbering(VersioningLevel.VER_MINOR, (vers == VersioningSystem.VERS_PLAIN) ? VersioningKind.vkNone : ToVerKind(rs.MinorNumberStyle));
                        docType.SetVersioningNumbering(VersioningLevel.VER_DOT, VersioningKind.vkNone);
                        docType.BlankFirstVersion(VersioningLevel.VER_MAJOR, rs.MajorInitialyBlank);
                        docType.BlankFirstVersion(VersioningLevel.VER_MINOR, ((vers == VersioningSystem.VERS_TWO_LEVELS) || (vers == VersioningSystem.VERS_THREE_LEVELS)) && (rs.MinorInitialyBlank));
                        docType.BlankFirstVersion(VersioningLevel.VER_DOT, false);

                        // An empty MajorBlankValue becomes a single space.
                        docType.BlankCode = string.IsNullOrEmpty(rs.MajorBlankValue) ? " " : rs.MajorBlankValue;
                        switch (rs.IncrementMoment)
                        {
                            case DocumentTypeWithConfig.IncrementMoment.BeginOfProject:
                                docType.VersioningNumberingMoment = VersioningMoment.VERN_BEGIN_OF_PROJ;
                                break;
                            case DocumentTypeWithConfig.IncrementMoment.EndOfProject:
                                docType.VersioningNumberingMoment = VersioningMoment.VERN_END_OF_PROJ;
                                break;
                            case DocumentTypeWithConfig.IncrementMoment.Unknown:
                            default:
                                docType.VersioningNumberingMoment = VersioningMoment.VERN_WF_STATE_BEGIN;
                                break;
                        }
                        // Three-level schemes always increment at the workflow state start,
                        // overriding the moment chosen above.
                        if (vers == VersioningSystem.VERS_THREE_LEVELS)
                        {
                            // override value for 3 level revision scheme
                            docType.VersioningNumberingMoment = VersioningMoment.VERN_WF_STATE_BEGIN;
                        }

                        LogFacade.WriteInformation("'" + docType.DisplayName + "' updated to '" + docType.GetVersioningNumbering(VersioningLevel.VER_MAJOR) + "'");
                        modified = true;
                    }
                    break;
            }
            return modified;
        }

        /// <summary>
        /// propNames maps internal property names to display names. Each resolvable definition is
        /// renamed, and eligible ones have their hidden flags cleared. Resolution failures become
        /// warnings. Panels in panelNames are renamed too. The count returned includes every
        /// resolved property, whether or not its name changed, plus each panel actually renamed;
        /// for example, three names with two resolvable and one panel renamed gives 3. A positive
        /// count commits.
        /// </summary>
        public static int UpdatePropertyFields(MeridianSpecification vault, Dictionary<string, string> propNames, List<Guid> portalCustomPropertyIds,
                                                Dictionary<string, string> panelNames)
        {
            if (vault == null)
            {
                return 0;
            }
            if (propNames == null)
            {
                return 0;
            }
            if (propNames.Count == 0)
            {
                return 0;
            }

            int modified = 0;

            StaMethod.StaInvoke(() =>
            {
                var props = new List<BCPropertyDef>();
                using (var rep = new BCRepository(vault.DataStore, vault.Server))
                {
                    rep.RollbackOnDispose = true;
                    using (var env = rep.Environment)
                    {
                        foreach (var prop in propNames)
                        {
                            try
                            {
                                var pd = env.GetPropertyDefByName(prop.Key);
                                if (pd != null)
                                {
                                    props.Add(pd);
                                }
                            }
                            catch (Exception ex)
                            {
                                LogFacade.WriteWarning(string.Format("Failed to acquire property '{0}': {1}", prop.Key, ex.Message));
                            }
                        }
                        var ccc = env.CustomColumnWidthCollection;

                        foreach (var pd in props)
                        {
                            pd.DisplayName = propNames[pd.InternalName];

                            // Only definitions whose GroupID equals one of these two fixed GUIDs,
                            // and whose GroupMemberID is in portalCustomPropertyIds, are eligible
                            // for the flag change.
                            var guid1 = new Guid(1689213917, 0xb84a, 0x11d2, 0xbe, 0x10, 0, 0x60, 8, 0x9e, 0xc4, 0x55);
                            var guid2 = new Guid(495497720, 0xeabb, 0x4613, 0x8a, 0x6f, 0xde, 0xdd, 2, 0xed, 14, 0x2d);
                            if (((guid1 == pd.GroupID) || (guid2 == pd.GroupID)) && portalCustomPropertyIds.Contains(pd.GroupMemberID))
                            {
                                var thePPFlags = pd.PortalPropertyFlagsEx;
                                var pfe = PortalPropertyFlagsEx.ppfeHiddenInMetadataDlg | PortalPropertyFlagsEx.ppfeHiddenInMenuView;
                                // Clears the two hidden flags only when at least one is set,
                                // leaving the others intact; for example, HiddenInMenuView plus
                                // any other flag keeps just the other flag.
                                if ((thePPFlags & pfe) != PortalPropertyFlagsEx.ppfeNone)
                                {
                                    thePPFlags &= ~pfe;
                                    pd.PortalPropertyFlagsEx = thePPFlags;
                                }
                            }
                            modified++;
                        }
                        if (panelNames != null)
                        {
                            foreach (var pair in panelNames)
                            {
                                try
                                {
                                    // Lookup failures for a panel are ignored; only a found panel
                                    // whose display name differs is renamed and counted.
                                    var pe = env.MetadataSchema.FindPanelEntry(pair.Key);
                                    if (pe != null && pe.DisplayName != pair.Value)
                                    {
                                        pe.DisplayName = pair.Value;
                                        modified++;
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    if (modified > 0)
                    {
                        rep.Commit();
                    }
                }
            });
            return modified;
        }

        /// <summary>
        /// Works in two committed phases. First each "&lt;set&gt;.&lt;name&gt;" property is deleted
        /// from metadata through the metadata service, with failures warned and skipped, and auto
        /// properties and metadata are saved. Then, if the property set exists, each named
        /// definition is removed from the preferred-for-search collection when listed there, and
        /// from the set.
        /// </summary>
        public static void DeleteCustomProperties(MeridianSpecification vault, List<string> propertyInternalNames, string propertySetName)
        {
            if ((vault == null) || (propertyInternalNames.Count == 0))
            {
                return;
            }
            StaMethod.StaInvoke(() =>
            {
                using (var rep = new BCRepository(vault.DataStore, vault.Server))
                {
                    var serviceProvider = new BCServiceProvider();
                    serviceProvider[typeof(IAMClientApp).GUID] = new ClientAppService(rep, 0x80);
                    using (var svcP = new BCServiceProvider(rep, serviceProvider, null))
                    {
                        using (var scriptExecutor = new BCSMetadata(svcP))
                        {
                            var service = (IAMMetaDataService)scriptExecutor.UnderlyingObject;
                            var metadata = (IAEMetaData6)service.MetaData;

                            foreach (var item in propertyInternalNames)
                            {
                                var fullName = propertySetName + "." + item;
                                LogFacade.WriteInformation("Deleting property '" + fullName + "' metadata .");
                                try
                                {
                                    var prop = metadata.GetPropertyWithSource(fullName, false);
                                    object propertyArg = prop;
                                    // The property is passed by ref as an object argument, so it
                                    // is first boxed into propertyArg.
                                    metadata.DeletePropertyEx(1, ref propertyArg);
                                }
                                catch (Exception ex)
                                {
                                    LogFacade.WriteWarning(string.Format("Deletion property '{0}' from metadata failed. Exception: {1}", fullName, ex));
                                }
                            }
                            service.SaveAutoProperties();
                            service.SaveMetaData(false);
                        }
                    }
                    // The metadata deletions are committed before the definitions are touched, so
                    // they persist even if the property set turns out to be missing.
                    rep.Commit();

                    var env = rep.Environment;
                    if (!env.PropertySets.Contains(propertySetName))
                    {
                        return;
                    }
                    var ps = env.PropertySets[propertySetName];
                    var predForSearchPDs = env.PreferredForSearchPropertyDefCollection.PropertyDefs;
                    // Full names of preferred-for-search entries are built like SyncCollection's,
                    // from row columns 7 and 2, so they can be compared with def.FullName.
                    List<string> existingPredForSearchPDs = ((object[])predForSearchPDs.GetMultipleRowColumns(0, -1)).Cast<object[]>().Select(o => AMLHelper.FullPropertyName(o[7].ToString(), o[2].ToString())).ToList();

                    foreach (var propertyName in propertyInternalNames)
                    {
                        if (ps.PropertyDefs.Contains(propertyName))
                        {
                            var def = ps.GetPropertyDefWithName(propertyName);
                            LogFacade.WriteInformation("Deleting property '" + def.FullName + "' definition.");

                            if (existingPredForSearchPDs.Contains(def.FullName, StringComparer.OrdinalIgnoreCase))
                            {
                                // The entry leaves the search collection before its definition is
                                // removed from the set.
                                predForSearchPDs.Remove(def.ID);
                            }
                            ps.PropertyDefs.Remove(def.ID);
                        }
                    }
                    rep.Commit();
                }
            });
        }
        /// <summary>
        /// When the property set query is not empty, it makes sure the set exists, then creates or
        /// updates each definition and its preferred-for-search membership, and commits; a failing
        /// property is warned and skipped. Afterwards, for every definition,
        /// "&lt;set&gt;.&lt;name&gt;" is mapped to the full name derived from PortalPropertyId in
        /// the custom column width collection, committed, and logged.
        /// </summary>
        public static void UpdateOrCreateCustomProperties(MeridianSpecification vault, List<Portal2MeridianPropertyDef> propertyDefs, string propertySetName)
        {
            if ((vault == null) || (propertyDefs == null) || (propertyDefs.Count == 0))
            {
                return;
            }

            StaMethod.StaInvoke(() =>
            {
                using (var rep = new BCRepository(vault.DataStore, vault.Server))
                {
                    var env = rep.Environment;
                    // The whole creation and update block runs only when
                    // GetPropertySet(propertySetName) reports IsEmpty as false.
                    if (!((IAMEnvironment19)env.UnderlyingObject).GetPropertySet(propertySetName).IsEmpty)
                    {
                        var coll = env.PropertySets;
                        if (!coll.Contains(propertySetName))
                        {
                            coll.Add(propertySetName);
                        }

                        var ps = coll[propertySetName];
                        var predForSearchPDs = env.PreferredForSearchPropertyDefCollection.PropertyDefs;

                        List<string> existingPredForSearchPDs = ((object[])predForSearchPDs.GetMultipleRowColumns(0, -1)).Cast<object[]>().Select(o => AMLHelper.FullPropertyName(o[7].ToString(), o[2].ToString())).ToList();

                        foreach (var pd in propertyDefs)
                        {
                            try
                            {
                                BCPropertyDef newDef;
                                if (!ps.PropertyDefs.Contains(pd.InternalName))
                                {
                                    LogFacade.WriteInformation("Creating property '" + propertySetName + "." + pd.InternalName + "'.");
                                    // New definitions take display name and description only when
                                    // non-empty, start with portal flags cleared, are hidden in
                                    // the menu view and metadata dialog, and get their data type
                                    // from GetPropertyValueKind.
                                    newDef = ps.CreateNewPropertyDef(pd.InternalName);
                                    if (!string.IsNullOrEmpty(pd.DisplayName))
                                    {
                                        newDef.DisplayName = pd.DisplayName;
                                    }
                                    if (!string.IsNullOrEmpty(pd.Description))
                                    {
                                        newDef.Description = pd.Description;
                                    }
                                    newDef.PortalPropertyFlags = (int)PortalPropertyFlagsEx.ppfeNone;
                                    newDef.PortalPropertyFlagsEx = PortalPropertyFlagsEx.ppfeHiddenInMenuView | PortalPropertyFlagsEx.ppfeHiddenInMetadataDlg;
                                    newDef.DataType = GetPropertyValueKind(pd.Type);

                                }
                                else
                                {
                                    LogFacade.WriteInformation("Updating property '" + propertySetName + "." + pd.InternalName + "'.");
                                    newDef = ps.GetPropertyDefWithName(pd.InternalName);
                                    // A type change is refused unless the existing type is
                                    // vtOBINTERFACE; the error is logged and continue skips every
                                    // later update for this property.
                                    if (newDef.DataType != GetPropertyValueKind(pd.Type) && newDef.DataType != PropertyValueKind.vtOBINTERFACE)
                                    {
                                        LogFacade.WriteError("Update of custom Property type is not allowed : '" + propertySetName + "." + pd.InternalName + "'.", LogCategory.System);
                                        continue;
                                    }
                                    if (!newDef.DisplayName.Equals(pd.DisplayName, StringComparison.Ordinal))
                                    {
                                        newDef.DisplayName = pd.DisplayName;
                                    }
                                    if (!newDef.Description.Equals(pd.Description, StringComparison.Ordinal))
                                    {
                                        newDef.Description = pd.Description;
                                    }
                                    // The icon is replaced only when it differs and the new one is
                                    // non-empty, and it is also registered in the small icon list
                                    // under the definition's ID.
                                    if (!AMLHelper.ByteArraysEqual(newDef.Icon.BindAsBytes, pd.Icon) && pd.Icon != null && pd.Icon.Length > 0)
                                    {
                                        newDef.Icon.BindAsBytes = pd.Icon;
                                        AMLHelper.AddIcon(env.SmallIconSystemImageList, newDef.ID, pd.Icon);
                                    }
                                }

                                newDef.TrackHistory = false;

                                // A null IsMandatory leaves the flag as it is; for a new
                                // definition that means not mandatory, since its flags were reset
                                // above.
                                if (pd.IsMandatory != null)
                                {
                                    if (pd.IsMandatory.ManagedElement.ElementEffectiveness == ElementEffectivenesses.Effective)
                                    {
                                        newDef.PortalPropertyFlags |= (int)PortalPropertyFlagsEx.ppfMandatory;
                                    }
                                    else
                                    {
                                        newDef.PortalPropertyFlags &= ~(int)PortalPropertyFlagsEx.ppfMandatory;
                                    }
                                }

                                if (pd.IsMultiSelectable != null)
                                {
                                    if (pd.IsMultiSelectable.ManagedElement.ElementEffectiveness == ElementEffectivenesses.Effective)
                                    {
                                        newDef.IsMultiValued = true;
                                    }
                                    else
                                    {
                                        newDef.IsMultiValued = false;
                                    }
                                }

                                // An Effective UseAsKeyword adds the property to
                                // preferred-for-search when it is missing, and a non-Effective one
                                // removes it when present. A null UseAsKeyword also adds it, so
                                // properties without that setting become search keywords by
                                // default.
                                bool newExisting = existingPredForSearchPDs.Contains(AMLHelper.FullPropertyName(propertySetName, pd.InternalName), StringComparer.OrdinalIgnoreCase);
                                if (pd.UseAsKeyword != null)
                                {
                                    if (pd.UseAsKeyword.ManagedElement.ElementEffectiveness == ElementEffectivenesses.Effective)
                                    {
                                        if (!newExisting)
                                        {
                                            predForSearchPDs.Add(AMLHelper.FullPropertyName(propertySetName, pd.InternalName));
                                        }
                                    }
                                    else
                                    {
                                        if (newExisting)
                                        {
                                            predForSearchPDs.Remove(AMLHelper.FullPropertyName(propertySetName, pd.InternalName));
                                        }
                                    }
                                }
                                else if (!newExisting)
                                {
                                    predForSearchPDs.Add(AMLHelper.FullPropertyName(propertySetName, pd.InternalName));
                                }
                            }
                            catch (Exception ex)
                            {
                                LogFacade.WriteWarning("Failed to map property '" + pd.DisplayName + "'. Exception: " + ex.ToString());
                                continue;
                            }
                        }
                        rep.Commit();
                    }

                    // Runs outside the per-property try: a duplicate InternalName makes
                    // ToDictionary throw ArgumentException, and a null PortalPropertyId makes
                    // Value throw.
                    var map = propertyDefs.ToDictionary(
                        pd => propertySetName + "." + pd.InternalName,
                        pd => AMLHelper.FullPropertyName(BCEnvironment.AM2PortalPropID(new Guid(pd.PortalPropertyId.Value)))
                   );
                    env.CustomColumnWidthCollection.AddProperties(map);
                    rep.Commit();
                }
            });

            // Lists every requested "<set>.<name>" whether or not it was created or updated,
            // joined with "\n\r".
            string[] mapped = propertyDefs.Select(pd => propertySetName + "." + pd.InternalName).ToArray();
            LogFacade.WriteInformation("New custom property mapping: " + string.Join("\n\r", mapped));
        }
        /// <summary>
        /// PT_Date maps to vtFILETIME; PT_Text and any other type map to vtLPWSTR.
        /// </summary>
        private static PropertyValueKind GetPropertyValueKind(Portal2MeridianPropertyDef.PropertyType propertyType)
        {
            switch (propertyType)
            {
                case Portal2MeridianPropertyDef.PropertyType.PT_Text:
                    return PropertyValueKind.vtLPWSTR;
                case Portal2MeridianPropertyDef.PropertyType.PT_Date:
                    return PropertyValueKind.vtFILETIME;
            }
            return PropertyValueKind.vtLPWSTR;
        }
    }
}
