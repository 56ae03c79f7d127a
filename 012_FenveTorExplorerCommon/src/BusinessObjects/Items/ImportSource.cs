using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Items
{
    /// <summary>
    /// Represents a parent import source. Documents imported of the same parent source
    /// can be considered as equivalent items in ECM.
    /// </summary>
    [Serializable]
    public class ImportSource : BusinessEntity
    {
        /// <summary>
        /// Gets or sets the name of the import source.
        /// </summary>
        /// <value>
        /// The name of the import source.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the server name.
        /// </summary>
        /// <value>
        /// The server name.
        /// </value>
        public string Server { get; set; }

        /// <summary>
        /// This is the root for the streams STREAM 
        /// Location on some PDM systems where you can 
        /// locate the file. 
        /// </summary>
        /// <value>
        /// The root path.
        /// </value>
        public string StreamRootPath { get; set; }

        /// <summary>
        /// Gets or sets the details.
        /// </summary>
        /// <value>
        /// The details.
        /// </value>
        public string Details { get; set; }

        /// <summary>
        /// Location of an importsource used to launch the native file.
        /// This should point at a web server like IIS.
        /// 
        /// For example if the native file is located @ c:\NativeFiles\ABCD.docx
        /// you may have IIS serving files from the NativeFiles folder.
        /// In that case the source should be localhost and the root should be /NativeFiles
        /// Therefore the native document ABCD.docx will be found @ http://localhost/NativeFiles/ABCD.docx.
        /// </summary>
        /// <value>
        /// The web access root.
        /// </value>
        public string WebAccessRoot { get; set; }

        /// <summary>
        /// Import source to be used when you need to give a seperate import source for web access.
        /// If this value is set it will be used instead of the Server for setting up the web access URL.
        /// This is useful when you need to get the web access URL from a different server then you used for importing.
        /// </summary>
        /// <value>
        /// The web access ID.
        /// </value>
        public string WebAccessID { get; set; }
    }
}
