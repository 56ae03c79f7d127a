/*
 * Finds the name of the top-level folder a document sits under by walking parent links in the sync
 * data's folder table. Each folder's name and parent id is found by a linear scan of the table,
 * then kept in a dictionary that lives as long as the provider and is never cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.MeridianToExplorer.Common.DataObjects;

namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers
{
    internal class FolderDataProvider : IFolderDataProvider
    {
        private readonly DTable _folderTable;

        /// <summary>
        /// Maps a folder id to its name and its parent id. A parent of Guid.Empty marks a root
        /// folder.
        /// </summary>
        private readonly Dictionary<Guid, Tuple<string, Guid>> _folderWithNameAndParentId;

        public FolderDataProvider(ExplorerSyncData data)
        {
            _folderTable = data.FolderTable;
            _folderWithNameAndParentId = new Dictionary<Guid, Tuple<string, Guid>>();
        }

        /// <summary>
        /// The walk keeps folder one step below rootFolder. Example: for C→B→A, where A is a root
        /// named "Docs", it returns "B"; if A is named "Projects", it returns "Projects". A folder
        /// id not found in the table resolves to "Projects".
        /// </summary>
        public string GetRootFolderNameForDocument(Guid folderId)
        {
            if (folderId == Guid.Empty)
            {
                return string.Empty;
            }

            Tuple<string, Guid> folder = GetFolderDetails(folderId);

            Tuple<string, Guid> rootFolder = folder;
            while (rootFolder.Item2 != Guid.Empty)
            {
                folder = rootFolder;
                rootFolder = GetFolderDetails(folder.Item2);
            }

            return rootFolder.Item1 == "Projects" ? "Projects" : folder.Item1;
        }

        private Tuple<string, Guid> GetFolderDetails(Guid folderId)
        {
            if (folderId == Guid.Empty)
            {
                return null;
            }

            if (_folderWithNameAndParentId.ContainsKey(folderId))
            {
                return _folderWithNameAndParentId[folderId];
            }

            DRecord folder = null;
            try
            {
                folder = _folderTable.DataRecords.FirstOrDefault(p =>
                {
                    bool isSpecifiedGuid = false;
                    // Column 0 holds the folder id and is compared through its string form. A
                    // value that does not parse is logged and treated as no match.
                    if (p.Values[0] != null)
                    {
                        try
                        {
                            isSpecifiedGuid = new Guid(p.Values[0].ToString()) == folderId;
                        }
                        catch (Exception exception)
                        {
                            LogFacade.WriteError($"GetFolderDetails FirstOrDefault : {p.Values[0]}. {exception}");
                        }
                    }
                    else
                    {
                        return false;
                    }

                    return isSpecifiedGuid;
                });
            }
            catch (Exception exception)
            {
                LogFacade.WriteError($"_folderTable.DataRecords.SingleOrDefault : {exception}");
                throw;
            }

            // The synthetic root is not cached, so an unknown id is scanned again on every call.
            if (folder == null)
            {
                //Empty ParentId(Guid.Empty) shows this is Root folder. Temp solution for unsync folder.
                return new Tuple<string, Guid>("Projects", Guid.Empty);
            }

            // Column 6 holds the parent id and column 3 holds the folder name; a null parent marks
            // a root.
            Guid parentId = folder.Values[6] == null ? Guid.Empty : (Guid)folder.GetGuidValue(6);
            var result = new Tuple<string, Guid>(folder.GetStringValue(3), parentId);

            // Add cannot hit a duplicate key here, because cached ids return earlier.
            _folderWithNameAndParentId.Add(folderId, result);

            return result;
        }
    }
}
