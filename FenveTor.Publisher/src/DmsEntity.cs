using System.Collections.Generic;
using System.IO;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.Publisher
{
    /// <summary>
    /// One side (source or target) of a publish work item: the document in its repository and
    /// the local file that holds its content.
    /// </summary>
    public class DmsEntity
    {
        public DmsEntity()
        {
            MetaData = new List<DmsMetaData>();
            ReferenceContentFilePaths = new List<string>();
        }

        public string ID { get; set; }

        public string RevisionID { get; set; }

        /// <summary>
        /// File name of the document (with extension).
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Path of the document in its repository, relative to the repository root.
        /// </summary>
        public string VaultPath { get; set; }

        /// <summary>
        /// Local file that holds the content read from (or to be written to) the repository.
        /// </summary>
        public string ContentFilePath { get; set; }

        public BusinessObjectCategory Category { get; set; }

        public List<DmsMetaData> MetaData { get; private set; }

        /// <summary>
        /// Local files of referenced documents (xrefs) that the renderers need beside the content.
        /// </summary>
        public List<string> ReferenceContentFilePaths { get; private set; }

        /// <summary>
        /// Changes the extension of the name and of the vault path, e.g. after rendering to PDF.
        /// </summary>
        public void ChangeExtension(string extension)
        {
            if (!string.IsNullOrEmpty(Name))
                Name = Path.ChangeExtension(Name, extension);
            if (!string.IsNullOrEmpty(VaultPath))
                VaultPath = Path.ChangeExtension(VaultPath, extension);
        }

        /// <summary>
        /// Renames the document; the vault path keeps its folder.
        /// </summary>
        public void ChangeFileName(string fileName)
        {
            Name = fileName;
            if (!string.IsNullOrEmpty(VaultPath))
            {
                string folder = Path.GetDirectoryName(VaultPath);
                VaultPath = string.IsNullOrEmpty(folder) ? fileName : Path.Combine(folder, fileName);
            }
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(VaultPath) ? (Name ?? ID) : VaultPath;
        }
    }
}
