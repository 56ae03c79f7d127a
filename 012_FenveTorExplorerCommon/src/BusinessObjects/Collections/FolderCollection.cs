using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Collections
{
    /// <summary>
    /// A collection of paged folders.
    /// </summary>
    [Serializable]
    public class FolderCollection : CollectionBase<Folder>
    {
    }
}
