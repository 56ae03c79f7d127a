/*
 * Holds an import profile: content-source connection details, target repository settings, import
 * options, and how source fields map onto document keys. Several values are kept in string form
 * and exposed through converting accessors. The password is stored encrypted and read back through
 * CryptoUtil, KeyMappings round-trips through JSON in KeyMappingJSON, and the document and
 * reference source-field lists are packed into comma-separated name|type text. These accessors
 * build new objects on every read, so changes to a returned object are kept only after it is
 * assigned back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages
{
    [Serializable]
    [DataContract(Namespace = Constants.enterpriseServicesNamespace)]
    public class ImportProfile
    {
        /// <summary>
        /// Assigning a fresh KeyMappings goes through its setter. A new profile therefore starts
        /// with KeyMappingJSON holding the serialized empty mappings instead of null.
        /// </summary>
        public ImportProfile()
        {
            this.KeyMappings = new KeyMappings();
        }

        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string ContentSourceAddress { get; set; }

        [DataMember]
        public string ContentSourceUserName { get; set; }

        /// <summary>
        /// Holds the encrypted form written by SetUnsafeUserPassword. Read it through
        /// GetUnsafeUserPassword to get the plain value.
        /// </summary>
        [DataMember]
        public string ContentSourceUserPassword { get; set; }

        /// <summary>
        /// Decrypts the stored password. If decryption throws a CryptographicException, this
        /// returns an empty string, so an unreadable value looks like no password. Any other
        /// exception from CryptoUtil still reaches the caller.
        /// </summary>
        public string GetUnsafeUserPassword()
        {
            try
            {
                return CryptoUtil.Decrypt(this.ContentSourceUserPassword);
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Encrypts the given plain value before storing it, which keeps ContentSourceUserPassword
        /// in the form GetUnsafeUserPassword expects.
        /// </summary>
        public void SetUnsafeUserPassword(string value)
        {
            this.ContentSourceUserPassword = CryptoUtil.Encrypt(value);
        }

        [DataMember]
        public string DocumentTable { get; set; }

        [DataMember]
        public string ReferenceTable { get; set; }

        [DataMember]
        public string KeyMappingJSON { get; set; }

        /// <summary>
        /// Not a data member and ignored by XmlSerializer, so only KeyMappingJSON is persisted. The
        /// getter deserializes a new object on every call and returns null when any exception
        /// occurs. Edits to the returned object are lost unless it is assigned back through the
        /// setter.
        /// </summary>
        [XmlIgnore]
        public KeyMappings KeyMappings
        {
            get
            {
                try
                {
                    return KeyMappingJSON.JsonDeserialize<KeyMappings>();
                }
                catch (Exception)
                {
                    return null;
                }
            }
            set
            {
                KeyMappingJSON = value.JsonSerialize();
            }
        }

        [DataMember]
        public string TemplateName { get; set; }

        [DataMember]
        public string DocSourceFieldData { get; set; }

        [DataMember]
        public string RefSourceFieldData { get; set; }

        /// <summary>
        /// Parses DocSourceFieldData, a comma-separated list of name|type entries, into new
        /// definitions on every read. Null data counts as empty, empty entries are dropped, the
        /// type name is matched case-insensitively, and pieces after the second are ignored. For
        /// "Title|T,,Code", where T names a DataType member, the result is Title typed T and Code
        /// with its default type. Any failure, such as an unknown type name, discards the whole
        /// list and yields an empty one.
        /// </summary>
        [XmlIgnore]
        public List<DmsMetaDataDefinition> DocSourceFields
        {
            get
            {
                try
                {
                    List<DmsMetaDataDefinition> retFields = new List<DmsMetaDataDefinition>();
                    var items = (this.DocSourceFieldData + string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (var item in items)
                    {
                        var s = (item + string.Empty).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        if (s.Length > 0)
                        {
                            var definition = new DmsMetaDataDefinition(s[0]);
                            if (s.Length > 1)
                            {
                                definition.DataType = (DataType)Enum.Parse(typeof(DataType), s[1], true);
                            }
                            retFields.Add(definition);
                        }
                    }
                    return retFields;
                }
                catch (Exception)
                {
                    return new List<DmsMetaDataDefinition>();
                }
            }
            // A null list clears the stored text. Otherwise each definition is written as
            // Name|DataType and the entries are joined with commas, so names must contain neither
            // ',' nor '|' to read back unchanged.
            set
            {
                if (value == null)
                {
                    this.DocSourceFieldData = string.Empty;
                    return;
                }

                var items = value.Select(p =>
                {
                    return string.Format("{0}|{1}", p.Name, p.DataType.ToString());
                }).ToArray();

                this.DocSourceFieldData = string.Join(",", items);

            }
        }

        /// <summary>
        /// Reads and writes RefSourceFieldData with the same name|type format and rules as
        /// DocSourceFields. It likewise returns a new list on each read and an empty list on any
        /// parse failure.
        /// </summary>
        [XmlIgnore]
        public List<DmsMetaDataDefinition> RefSourceFields
        {
            get
            {
                try
                {
                    List<DmsMetaDataDefinition> retFields = new List<DmsMetaDataDefinition>();
                    var items = (this.RefSourceFieldData + string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (var item in items)
                    {
                        var s = (item + string.Empty).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        if (s.Length > 0)
                        {
                            var definition = new DmsMetaDataDefinition(s[0]);
                            if (s.Length > 1)
                            {
                                definition.DataType = (DataType)Enum.Parse(typeof(DataType), s[1], true);
                            }
                            retFields.Add(definition);
                        }
                    }
                    return retFields;
                }
                catch (Exception)
                {
                    return new List<DmsMetaDataDefinition>();
                }
            }
            set
            {
                if (value == null)
                {
                    this.RefSourceFieldData = string.Empty;
                    return;
                }

                var items = value.Select(p =>
                {
                    return string.Format("{0}|{1}", p.Name, p.DataType.ToString());
                }).ToArray();

                this.RefSourceFieldData = string.Join(",", items);
            }
        }

        [DataMember]
        public int RepositoryID { get; set; }

        [DataMember]
        public string RepositoryName { get; set; }

        [DataMember]
        public string Meridian360Name { get; set; }

        [DataMember]
        public string TargetRootFolder { get; set; }

        [DataMember]
        public bool ImportTitleBlocks { get; set; }

        [DataMember]
        public bool UpdateThumbnail { get; set; }

        [DataMember]
        public bool ResolveReferences { get; set; }

        [DataMember]
        public bool StopOnValidationError { get; set; }

        [DataMember]
        public bool NotifyImportFailed { get; set; }
        
        [DataMember]
        public string NotificationGroup  { get; set; }

        [DataMember]
        public DocumentImportAction DocumentExistOption { get; set; }

        [DataMember]
        public ScopeToCheckDocumentNumber MatchInOption { get; set; }

        [DataMember]
        public NoContentOption NoContentOption { get; set; }

        [DataMember]
        public string AlternativeFolder { get; set; }

        [DataMember]
        public string DefaultDocumentType { get; set; }

        [DataMember]
        public string DefaultReferenceType { get; set; }

        [DataMember]
        public bool ReleaseDocByDefault { get; set; }

        [DataMember]
        public bool UploadContent { get; set; }
    }

    /// <summary>
    /// Serialized as a whole into ImportProfile.KeyMappingJSON. Each member holds a field name as a
    /// string and stays null when unset.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = Constants.enterpriseServicesNamespace)]
    public class KeyMappings
    {
        [DataMember]
        public string DocumentNumberField { get; set; }

        [DataMember]
        public string DocumentNameField { get; set; }

        [DataMember]
        public string DocumentTypeField { get; set; }

        [DataMember]
        public string RevisionNumberField { get; set; }

        [DataMember]
        public string RevisionSortField { get; set; }

        [DataMember]
        public string HybridSortField { get; set; }

        [DataMember]
        public string SourcePathField { get; set; }

        [DataMember]
        public string RenditionPathField { get; set; }

        [DataMember]
        public string ImportFolderField { get; set; }

        [DataMember]
        public string WorkflowStateField { get; set; }

        [DataMember]
        public string ChangedByPortalField { get; set; }

        [DataMember]
        public string IssueReasonField { get; set; }

        [DataMember]
        public string SourceDocumentNumberField { get; set; }

        [DataMember]
        public string TargetDocumentNumberField { get; set; }

        [DataMember]
        public string SourceRevisionNumberField { get; set; }

        [DataMember]
        public string TargetRevisionNumberField { get; set; }

        [DataMember]
        public string ReferenceNameField { get; set; }

        [DataMember]
        public string ReferenceTypeField { get; set; }

    }

}
