using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
    [Serializable]
    [DataContract(Namespace = Constants.Namespace)]
    public class FileSystemSpecification : DmsSpecification
    {
        /// <summary>
        /// Defaults are set in both the constructor and the deserializing callback, so a contract
        /// missing members still gets the XML metadata kind and a non-null OLE DB block.
        /// </summary>
        public FileSystemSpecification()
        {
            OnDeserializing();
        }

        /// <summary>
        /// Gets or sets the root directory for the file system.
        /// </summary>
        [DataMember]
        public string FolderPath { get; set; }

        /// <summary>
        /// Gets or sets the file path of the excel file contining the metadata of the documents
        /// </summary>
        [DataMember]
        public string MetaDataExcelFilePath { get; set; }

        /// <summary>
        /// Gets or sets the type of the metadata
        /// </summary>
        [DataMember]
        public FileSystemMetaDataKind MetaDataType { get; set; }

        /// <summary>
        /// Database info in case FiLesystemMetaDataKind.Database
        /// </summary>
        [DataMember]
        public FileSystemDbMetaData MetaDataOleDb { get; set; }

        /// <summary>
        /// Runs before members are read, so values present in the message overwrite these defaults.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        void OnDeserializing()
        {
            Category = DmsCategory.FileSystem;
            FolderPath = string.Empty;
            MetaDataOleDb = new FileSystemDbMetaData();
            MetaDataType = FileSystemMetaDataKind.Xml;
        }

        public override string ToString()
        {
            return string.Format("{0}", FolderPath);
        }

        /// <summary>
        /// Only name, folder and Excel path are encoded; metadata kind and OLE DB settings are not
        /// carried in the encoded string.
        /// </summary>
        internal static List<string> Encode(FileSystemSpecification specification)
        {
            var ret = new List<string>();
            if (specification != null)
            {
                ret.AddRange(new[]
                        {
                            specification.Name,
                            specification.FolderPath,
                            specification.MetaDataExcelFilePath
                        });
            }
            return ret;
        }

        internal static DmsSpecification Decode(string[] detParts)
        {
            var ret = new FileSystemSpecification();
            if (detParts != null && detParts.Length >= 3)
            {
                /// [0] Name
                ret.Name = detParts[0];
                ///[1] FolderPath
                ret.FolderPath = detParts[1];
                ///[2] MetaDataExcelFileName
                ret.MetaDataExcelFilePath = detParts[2];
            }
            return ret;
        }
    }
}
