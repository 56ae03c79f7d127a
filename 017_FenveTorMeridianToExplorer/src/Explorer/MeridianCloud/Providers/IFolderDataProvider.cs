/*
 * Returns the root folder name for a folder ID.
 */
using System;

namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers
{
    public interface IFolderDataProvider
    {
        string GetRootFolderNameForDocument(Guid folderId);
    }
}
