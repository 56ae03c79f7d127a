using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages.MetaData
{
	/// <summary>
	/// Meridian package attachments.
	/// </summary>
	[Serializable]
	public class Attachment
	{
		/// <summary>
		/// Attachment file path.
		/// </summary>
		[DataMember]
		public string AttachmentPath { get; set; }

		/// <summary>
		/// Gets/sets the attachment type.
		/// </summary>
		[DataMember]
		public AttachmentKind AttachmentKind { get; set; }
	}

	/// <summary>
	/// Meridian package files.
	/// </summary>
	[Serializable]
	public class File
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public File()
		{
            // Created here so callers can add attachments at once, because the setter is private
            // and nothing outside can replace the list.
            Attachments = new List<Attachment>();
		}

		/// <summary>
		/// Override to debug.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return string.Format("FilePath: {0}, FileKind: {1}", FilePath, FileKind);
		}

        /// <summary>
        /// Gets/sets the file path.
        /// </summary>
        [DataMember]
		public string FilePath { get; set; }

        /// <summary>
        /// Gets/sets the file kind.
        /// </summary>
        [DataMember]
		public FileKind FileKind { get; set; }

		/// <summary>
		/// Gets the file path for all attachments to the file.
		/// </summary>
		[DataMember]
		public List<Attachment> Attachments { get; private set; }
	}

    /// <summary>
	/// Meridian package container.
	/// </summary>
	[Serializable]
    public class Package
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Package()
        {
            // Every collection starts empty rather than null so callers can add items without
            // checks; ToString still guards against null because the setters are public and a
            // caller may assign null.
            Documents = new List<Document>();
            References = new List<Reference>();
            ContentArchives = new List<string>();
            Properties = new List<PropertyValue>();
            // Stamps the version of the assembly that holds this type, not of the caller, so the
            // version changes whenever this library is rebuilt with a new assembly version.
            DataVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Meta-data version.
        /// </summary>
        [DataMember]
        public string DataVersion { get; set; }

		/// <summary>
		/// Gets/sets the package name.
		/// </summary>
		[DataMember]
		public string Name { get; set; }

        /// <summary>
        /// Gets/sets package description.
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets/sets the package recipient.
        /// </summary>
        [DataMember]
        public string Recipient { get; set; }

		/// <summary>
		/// Gets/sets the file path to the transmittal sheet file.
		/// </summary>
		[DataMember]
		public string TransmittalSheetFilePath { get; set; }

		/// <summary>
		/// Gets/sets the source repository.
		/// </summary>
		[DataMember]
		public string SourceRepository { get; set; }

        /// <summary>
        /// Gets the list of content archives.
        /// </summary>
        [DataMember]
        public List<string> ContentArchives { get; set; }

		/// <summary>
		/// Package documents.
		/// </summary>
		[DataMember]
		public List<Document> Documents { get; set; }

		/// <summary>
		/// Package references.
		/// </summary>
		[DataMember]
		public List<Reference> References { get; set; }

		/// <summary>
		/// Gets/sets the package properties.
		/// </summary>
		public List<PropertyValue> Properties { get; set; }


	    /// <summary>
	    /// Override for debug friendliness.
	    /// </summary>
	    /// <returns></returns>
		public override string ToString()
        {
            // Collections are reported only as counts, so the output stays short however large the
            // package is.
            return "DataVersion: " + DataVersion +
                    ", Name: " + Name +
                    ", Description: " + Description +
                    ", Recipient: " + Recipient +
                    ", SourceRepository: " + SourceRepository +
                    " " +
                    $"ContentArchives: {ContentArchives?.Count ?? 0}, Documents: {Documents?.Count ?? 0}, " +
                    $"References: {References?.Count ?? 0}, Properties: {Properties?.Count ?? 0}";
		}
    }

	/// <summary>
	/// References between documents in a package.
	/// </summary>
	[Serializable]
	public class FileReference
	{
        /// <summary>
        /// Name of the reference.
        /// </summary>
		public string ReferenceName { get; set; }

        /// <summary>
        /// Reference File path - can refer to a path relative to the .mpf, or to the ID of an external dependent document
        /// </summary>
		public string ReferenceFilePath { get; set; }

        /// <summary>
        /// The Reference type.
        /// </summary>
		public string ReferenceType { get; set; }

        /// <summary>
        /// Reference External Document Id - if provided, this is a reference to a dependent document not in the package
        /// </summary>
		public Guid ExternalDocumentId { get; set; }

        /// <summary>
        /// Override for debug friendliness.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // ExternalDocumentId prints as an all-zero Guid when no external document is set,
            // because a Guid cannot be null.
            return string.Format("{0}: {1}, {2}: {3}, {4}: {5}, {6}: {7}", "ReferenceName", ReferenceName, "ReferenceFilePath", ReferenceFilePath,
                    "ReferenceType", ReferenceType, "ExternalDocumentId", ExternalDocumentId);
        }
    }
}
