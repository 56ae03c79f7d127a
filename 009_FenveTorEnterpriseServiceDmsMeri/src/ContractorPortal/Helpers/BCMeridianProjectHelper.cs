/*
 * Reads, lists, edits, creates and deletes Meridian folders, and returns folder properties as
 * name-to-value dictionaries. TryOpenVault must run first: it opens the vault through OpenVault
 * and fills two static caches, the folder property names and a map from each name to its position
 * in the folder property collection. The read methods load all folder property values of an object
 * in one call and pick out the requested ones by that cached position, while editFolder uses the
 * name list to drop unknown properties. Each operation opens its own transaction from OpenVault
 * and disposes it on exit, and only the write operations commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.Dms.Meridian.Helpers;

namespace FenveTor.EnterpriseService.Dms.Meridian.ContractorPortal.Helpers
{
    internal static class BCMeridianProjectHelper
    {
        /// <summary>
        /// Full names of all folder property definitions, used by IsValidPropDef to filter
        /// properties before saving; stays null until TryOpenVault has run.
        /// </summary>
        private static List<string> _propertyDefList;
        /// <summary>
        /// Maps each folder property full name to its position in AllFolderProperties, which is
        /// also its position in the array LoadPropertyValues returns for that collection.
        /// </summary>
        private static Dictionary<string, int> _allPropsIndexes;

        #region Vault Methods

        /// <summary>
        /// Rebuilds both caches when DoOpenVault reports that a new repository was opened, or when
        /// they were never filled; otherwise the existing caches are kept because the repository,
        /// and so the vault, has not changed.
        /// </summary>
        internal static void TryOpenVault(MeridianVault MeridianInfo)
        {
            if (OpenVault.DoOpenVault(MeridianInfo) || _propertyDefList == null || _allPropsIndexes == null)
            {
                _propertyDefList = OpenVault.createPropDefListFolder();
                _allPropsIndexes = OpenVault.indexOfAllPropertiesFolder();
            }
        }

        #endregion

        #region Folder Methods

        /// <summary>
        /// The result always holds "_ID" plus one entry per requested name; a name with no matching
        /// folder property gets an empty string, as does a value stored as DBNull. A name listed
        /// twice makes Dictionary.Add throw. The transaction is disposed without Commit since
        /// nothing is written.
        /// </summary>
        internal static Dictionary<string, object> getFolderById(string FolderID, List<string> returnProps)
        {
            Dictionary<string, object> retDict = new Dictionary<string, object>();
            retDict.Add("_ID", FolderID);
            using (BCRepository TRepos = OpenVault.CreateMeridianTransaction())
            {
                var bcfs = TRepos.GetFSObject(FolderID);
                // Loads every folder property value at once; the array is indexed by the positions
                // cached in _allPropsIndexes.
                var objectPropVals = TRepos.LoadPropertyValues(bcfs, TRepos.Environment.AllFolderProperties);
                foreach (string sPropdef in returnProps)
                {
                    if (_allPropsIndexes.TryGetValue(sPropdef, out int index))
                    {
                        object val = objectPropVals[index];
                        if (val.GetType().Equals(typeof(DBNull)))
                        {
                            val = string.Empty;
                        }
                        retDict.Add(sPropdef, val);
                    }
                    else
                    {
                        retDict.Add(sPropdef, string.Empty);
                    }
                }
            }
            return retDict;
        }

        /// <summary>
        /// Returns a specific number of project folders. Specify the number of project folders to be found and
        /// the name of the foldertype in which must return results.
        /// 
        /// Example: getFolders(50, "PRO", new List<string> { "_DisplayName", "_ID", "PRO.Project Status" });
        /// </summary>
        /// <param name="limit"></param>
        /// <param name="projectFolderType"></param>
        /// <param name="returnProps">List of return properties</param>
        /// <returns>Dictionary</returns>
        internal static List<Dictionary<string, object>> getFolders(int limit, string projectFolderType, List<string> returnProps)
        {
            // Walks the whole tree below the vault root depth first; a limit of zero or less means
            // no limit, while for example a limit of 50 stops the walk as soon as the fiftieth
            // match is added.
            using (BCRepository TRepos = OpenVault.CreateMeridianTransaction())
            {
                List<Dictionary<string, object>> retDict = new List<Dictionary<string, object>>();

                // recursive
                FindFolders(TRepos, TRepos.Root, projectFolderType, returnProps, limit, ref retDict);

                return retDict;
            }
        }

        /// <summary>
        /// Descends into each subfolder before testing the subfolder itself, so matches deeper in a
        /// branch are added ahead of their ancestors. A folder matches only if it is a BCProject
        /// whose folder type name equals foldertype exactly, with case counting. Example: limit 1
        /// with project A holding project B returns only B.
        /// </summary>
        internal static void FindFolders(BCRepository repository, BCFolder folder, string foldertype, List<string> returnProps, int limit, ref List<Dictionary<string, object>> itemslist)
        {
            foreach (BCFolder subfolder in folder.Elements(FSObjectKind.bcmFSOtFolder))
            {
                FindFolders(repository, subfolder, foldertype, returnProps, limit, ref itemslist);
                // Needed right after the recursive call because the limit may have been reached
                // inside the subtree; each level returns here in turn, so the whole recursion
                // unwinds without scanning further.
                if (limit > 0 && itemslist.Count >= limit)
                    return;

                if (subfolder is BCProject)
                {
                    if (subfolder.FolderType != null && subfolder.FolderType.Name.Equals(foldertype))
                    {
                        var bcfs = (BCFSObject)subfolder;
                        var objectID = bcfs.ID;
                        // Same value lookup as getFolderById: names without a folder property and
                        // DBNull values both become empty strings.
                        var objectPropVals = repository.LoadPropertyValues(bcfs, repository.Environment.AllFolderProperties);
                        Dictionary<string, object> retDict = new Dictionary<string, object>();
                        retDict.Add("_ID", objectID);
                        foreach (string sPropdef in returnProps)
                        {
                            if (_allPropsIndexes.TryGetValue(sPropdef, out int index))
                            {
                                object val = objectPropVals[index];
                                if (val.GetType().Equals(typeof(DBNull)))
                                {
                                    val = string.Empty;
                                }
                                retDict.Add(sPropdef, val);
                            }
                            else
                            {
                                retDict.Add(sPropdef, string.Empty);
                            }
                        }
                        // itemslist is shared by every recursion level, so its Count is the total
                        // found so far across the whole walk.
                        itemslist.Add(retDict);

                        // Check limit
                        if (limit > 0 && itemslist.Count >= limit)
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// Edit Folder Properties.
        /// </summary>
        /// <param name="FolderID">BCFSObject.ID</param>
        /// <param name="properties">Property definitions and values</param>
        internal static void editFolder(string FolderID, Dictionary<string, object> properties)
        {
            using (BCRepository TRepos = OpenVault.CreateMeridianTransaction())
            {
                BCFSObject folder = TRepos.GetFSObject(FolderID);
                List<string> lProps = new List<string>();
                List<object> lValues = new List<object>();
                // Only keys found in the cached folder property list are saved; any other key is
                // dropped silently, so a misspelled name changes nothing and raises no error.
                foreach (KeyValuePair<string, object> p in properties)
                {
                    string key = p.Key;
                    if (IsValidPropDef(key))
                    {
                        lProps.Add(key);
                        lValues.Add(p.Value);
                    }
                }
                // Names and values go in as two parallel lists kept in the same order; the change
                // is kept only through the Commit that follows.
                TRepos.SavePropertyValues(folder, lProps, lValues);
                TRepos.Commit();
            }
        }

        /// <summary>
        /// Creates new folder in Meridian.
        /// </summary>
        /// <param name="projectFolderType">FolderType</param>
        /// <param name="parentFolderPath">Parent folder path (Root\ClientFolder\ProjectNumber).</param>
        /// <param name="folderDisplayName">Folder name</param>
        /// <returns></returns>
        internal static string CreateFolder(string projectFolderType, string parentFolderPath, string folderDisplayName)
        {
            string ID;
            using (BCRepository repository = OpenVault.CreateMeridianTransaction())
            {
                BCFolder folder = Utils.GetFolderFromPath(repository, parentFolderPath);

                // A subfolder with the same display name already under the parent makes the method
                // throw before anything is created.
                if (folder.Elements(FSObjectKind.bcmFSOtFolder).TryGetValue(folderDisplayName, out var _))
                {
                    throw new InvalidOperationException(string.Format("Folder with this name '{0}' already exist in '{1}'.", folderDisplayName, parentFolderPath));
                }
                // An unknown type name does not fail: getFolderTypeByName falls back to the
                // vault's first folder type.
                ID = folder.NewFolder(folderDisplayName, getFolderTypeByName(repository, projectFolderType)).ID;

                repository.Commit();
            }
            return ID;
        }

        /// <summary>
        /// Deletes folder by ID.
        /// </summary>
        internal static void deleteFolder(string folderID)
        {
            using (BCRepository repository = OpenVault.CreateMeridianTransaction())
            {
                BCFSObject folder = repository.GetFSObject(folderID);
                // Deletion is refused with an exception when CanDelete is false, so nothing is
                // committed in that case; otherwise it goes through the parent folder.
                if (!folder.CanDelete)
                {
                    throw new InvalidOperationException(string.Format("The folder '{0}' could not be deleted.", folder.DisplayName));
                }
                folder.ParentFolder.DeleteFSObjectWithID(folder.ID);
                repository.Commit();
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Check whether the property is among propertydefs.
        /// </summary>
        private static bool IsValidPropDef(string propdefname)
        {
            // Exact, case-sensitive linear search over the cached names, one pass over the list
            // per call.
            if (_propertyDefList.FindIndex(item => item == propdefname) != -1)
            {
                return true;
            }
            return false;
        }

        private static BCFolderType getFolderTypeByName(BCRepository repository, string typename)
        {
            // Returns the type found by name, or the first folder type of the vault when the name
            // is not present.
            int index = repository.Environment.FolderTypes.IndexOf(typename);
            if (index < 0)
                return repository.Environment.FolderTypes[0];
            else
                return repository.Environment.FolderTypes.ElementAt(index);
        }

        #endregion
    }
}
