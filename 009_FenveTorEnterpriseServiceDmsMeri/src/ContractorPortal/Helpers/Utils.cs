/*
 * Resolves a repository folder path to its folder object, creating any missing folders first. When
 * the lookup fails, TryCreateFolder recurses up the path to the deepest existing ancestor and
 * creates each missing level on the way back down. The folder is then looked up again and the
 * repository committed.
 */
using System.Linq;
using FenveTor.IxvoRa.Meridian.Server;
using System;
using System.IO;

namespace FenveTor.EnterpriseService.Dms.Meridian.ContractorPortal.Helpers
{
    internal static class Utils
    {
        /// <summary>
        /// Find and return folder from provided path
        /// </summary>
        public static BCFolder GetFolderFromPath(BCRepository repository, string path)
        {
            try
            {
                return (BCFolder)repository.GetFSObject(path);
            }
            catch (IxvoRa.Meridian.MeridianException)
            {
                try
                {
                    TryCreateFolder(repository, path);
                }
                catch (IxvoRa.Meridian.MeridianException inEx)
                {

                    throw new System.InvalidOperationException(string.Format("Failed to create folder path '{0}'.", path), inEx);
                }
                

                var ret = (BCFolder)repository.GetFSObject(path);
                // The commit runs only on the path where folders were created.
                repository.Commit();

                return ret;
            }

        }

        private static void TryCreateFolder(BCRepository repo, string folderPath)
        {

            if (folderPath.EndsWith(@"\"))
                folderPath = folderPath.Substring(0, folderPath.Length - 1);

            // Reverse folder and parent
            string revFolder = new string((new string(folderPath.Reverse().ToArray())).Split('\\')[0].Reverse().ToArray());
            // For \A\B\C the last segment is C and the parent is \A\B\, which keeps its trailing
            // backslash; the recursive call strips it.
            string revParent = folderPath.Substring(0, folderPath.Length - revFolder.Length);

            bool retry = false;
            try
            {
                // Used only as an existence check; a failure means the parent has to be created
                // first.
                repo.PathToID(revParent);
            }
            catch (IxvoRa.Meridian.MeridianException)
            {
                retry = true;
            }

            // Try to make parent folder
            if (retry)
                TryCreateFolder(repo, revParent);

            var parent = (BCFolder)repo.GetFSObject(revParent);
            // Characters that are invalid in file names are replaced by underscores in the new
            // folder's name only.
            parent.NewFolder(makeValidPath(revFolder));
        }

        static readonly char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
        private static string makeValidPath(string path)
        {
            return new string(path.Select(ch => invalidFileNameChars.Contains(ch)? '_' : ch).ToArray());
        }



    }
}
