using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Xml.Serialization;
using FenveTor.Supports;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.EnterpriseService.Contracts.Dms;

namespace FenveTor.ExplorerServer.Data.DataTransferObjects
{
    /// <summary>
    /// The key is the lowercased integer ID, for example ID 42 gives "42". Adding two items with
    /// the same ID throws.
    /// </summary>
    public sealed class DbAreaTypeIDKeyedCollection : KeyedCollection<string, DbAreaType>
    {
        protected override string GetKeyForItem(DbAreaType item)
        {
            // Implement Dictionary semantics for containment test
            //
            return item.ID.ToString().ToLower();
        }
    }

    public class DbContentDataItem : BusinessEntity
    {
        /// <summary>
        /// Gets/Sets the unique database ID for the pointed to content blob
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// Gets/Sets the Content Item ID of the Content Data
        /// </summary>
        public string ContentItemID { get; set; }
        /// <summary>
        /// Gets/Sets the size of the pointed to content-blob in bytes
        /// </summary>
        public long Size { get; set; }
        /// <summary>
        /// Gets/Sets the <see cref="ContentDataType"/> for the content blob
        /// </summary>
        public ContentDataType ContentDataType { get; set; }
        /// <summary>
        /// Gets/Sets content-blob hash
        /// </summary>
        public string Hash { get; set; }
        /// <summary>
        /// Gets/Sets the relative path to the content on the content source
        /// </summary>
        public string RelativeStreamPath { get; set; }
        /// <summary>
        /// Gets/Sets the content source name for the Data stream
        /// </summary>
        public string LocationName { get; set; }
    }

    public class DbItemType
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public int GroupID { get; set; }
        public string GroupName { get; set; }
    }

    public sealed class DbDocType : DbItemType
    {
    }

    public sealed class DbObjectTagType : DbItemType
    {
    }

    public sealed class DbAreaType : DbItemType
    {
        public bool IsProject { get; set; }
    }

    public sealed class DbDocTypeGroup
    {
        private List<DbDocType> _documentTypes = new List<DbDocType>();

        public List<DbDocType> DocTypes
        {
            get { return _documentTypes; }
        }

        #region Properties
        public int ID { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        #endregion
    }

    /// <summary>
    /// Items are keyed by their lowercased ID text. An item with a duplicate ID cannot be added.
    /// </summary>
    public sealed class DbDocumentTypeIDKeyedCollection : KeyedCollection<string, DbDocType>
    {
        protected override string GetKeyForItem(DbDocType item)
        {
            // Implement Dictionary semantics for containment test
            //
            return item.ID.ToString().ToLower();
        }
    }

    public class DbExplorerUser
    {
        #region Properties
        internal int ID { get; set; }
        internal string Name { get; set; }
        #endregion
    }

    public class DbExplorerUserGroup
    {
        #region Constructors
        internal DbExplorerUserGroup()
        {
        }
        #endregion

        #region Properties
        internal int ID { get; set; }
        internal string Name { get; set; }
        #endregion
    }

    [Serializable]
    public class DbImportSource : ImportSource
    {
        /// <summary>
        /// Gets or sets the ID of the DbImportSource
        /// </summary>
        public string ID { get; set; }
    }

    /// <summary>
    /// The key rule is the same as for the other type collections, so a duplicate tag-type ID
    /// throws on add.
    /// </summary>
    public sealed class DbObjectTagTypeIDKeyedCollection : KeyedCollection<string, DbObjectTagType>
    {
        protected override string GetKeyForItem(DbObjectTagType item)
        {
            // Implement Dictionary semantics for containment test
            //
            return item.ID.ToString().ToLower();
        }
    }

    [Serializable]
    public class DbProcessingList
    {
        public DbProcessingList()
        {
            SharedWithUserIDs = new List<int>();
            SharedWithGroupIDs = new List<int>();
            Options = ProcessingListOptions.Default;
            FinalURLs = new List<string>();
        }

        /// <summary>
        /// Copy constructor. Options is deep-copied and the shared ID lists are copied into new
        /// lists. ManifestName and FinalURLs are not carried over, so FinalURLs starts empty.
        /// </summary>
        public DbProcessingList(DbProcessingList list) : this()
        {
            ID = list.ID;
            Name = list.Name;
            Created = list.Created;
            OwnerID = list.OwnerID;
            Type = list.Type;
            Description = list.Description;
            Options = new ProcessingListOptions(list.Options);
            Status = list.Status;
            Processed = list.Processed;
            ImportSourceID = list.ImportSourceID;
            JobName = list.JobName;
            Note = list.Note;
            ProjectID = list.ProjectID;
            ProjectName = list.ProjectName;
            OwnerDisplayName = list.OwnerDisplayName;
            DocumentCount = list.DocumentCount;
            ObjectTagCount = list.ObjectTagCount;

            SharedWithUserIDs.AddRange(list.SharedWithUserIDs);
            SharedWithGroupIDs.AddRange(list.SharedWithGroupIDs);
        }

        #region Properties
        public int ID { get; set; }
        public string Name { get; set; }
        public DateTime Created { get; set; }
        public int OwnerID { get; set; }
        public StaticCollectionType Type { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Only this class can replace Options, through the constructors and DecodeJsonOptions.
        /// </summary>
        public ProcessingListOptions Options { get; private set; }
        public StaticCollectionStatus Status { get; set; }
        public DateTime? Processed { get; set; }
        public int ImportSourceID { get; set; }
        public string JobName { get; set; }
        /// <summary>
        /// A unique identifier that is assigned by CSAddinSvr and passed to DMSvr using a CS-Mdb Attribute.
        /// This UID is returned by DMSvr when it reports on the Job Summary.  This property is used to uniquely
        /// determine which ProcessingList to update based on the Job's ManifestName being populated
        /// alongside the normal JobStatus fields.
        /// </summary>
        public string ManifestName { get; set; }
        public string Note { get; set; }
        public List<string> FinalURLs { get; set; }
        public int ProjectID { get; set; }
        public string ProjectName { get; set; }
        public string OwnerDisplayName { get; set; }
        public List<int> SharedWithUserIDs { get; set; }
        public List<int> SharedWithGroupIDs { get; set; }
        public int DocumentCount { get; set; }
        public int ObjectTagCount { get; set; }
        /// <summary>
        /// Returns true if the List has been Shared with at least one user group
        /// </summary>
        public bool Shared { get { return SharedWithGroupIDs.Count > 0; } }
        #endregion

        #region JSON Encode/Decode

        /// <summary>
        /// Serializes this object Options member to JSON string
        /// </summary>
        /// <returns></returns>
        public string EncodeJsonOptions()
        {
            return SerializationHelper.JsonSerialize(Options);
        }

        /// <summary>
        /// Deserializes string from json to this object Options
        /// </summary>
        /// <param name="json"></param>
        public void DecodeJsonOptions(string json)
        {
            // Blank JSON, or JSON that deserializes to null, falls back to the defaults instead of
            // leaving Options unchanged.
            ProcessingListOptions defaultOptions = ProcessingListOptions.Default;

            if (!string.IsNullOrWhiteSpace(json))
            {
                ProcessingListOptions decodedOptions = SerializationHelper.JsonDeserialize<ProcessingListOptions>(json);

                if (decodedOptions != null)
                {
                    defaultOptions = decodedOptions;
                }
            }
            // A copy is stored so the instance never shares a reference with the deserialized
            // object.
            Options = new ProcessingListOptions(defaultOptions);
        }

        /// <summary>
        /// Serializes a new list of strings, 'URLs', into JSON
        /// </summary>
        /// <param name="URLs"></param>
        /// <returns></returns>
        public static string EncodeFinalURLs(List<string> URLs)
        {
            // Null and empty lists both encode to null rather than "[]". DecodeFinalURLs turns
            // that back into an empty list.
            if (null != URLs && URLs.Count > 0)
            {
                return SerializationHelper.JsonSerialize(URLs);
            }

            return null;
        }

        /// <summary>
        /// Deserializes a string from JSON to a new list of strings.
        /// </summary>
        /// <param name="json"></param>
        public static List<string> DecodeFinalURLs(string json)
        {
            if (!string.IsNullOrWhiteSpace(json))
            {
                // Whatever the deserializer returns for non-blank JSON is passed through, so this
                // may not be a fresh list.
                return SerializationHelper.JsonDeserialize<List<string>>(json);
            }

            // Blank input gives a new empty list, never null.
            return new List<string>();
        }
        #endregion
    }

    [Serializable]
    public class ProcessingListOptions
    {
        #region Constructors
        public ProcessingListOptions()
        {
            IncludeContent = 0;
            PortalOptions = 0;
        }

        /// <summary>
        /// Copies the recipient reference and the two integer options. A null argument throws.
        /// </summary>
        public ProcessingListOptions(ProcessingListOptions opt)
        {
            Recipient = opt.Recipient;
            IncludeContent = opt.IncludeContent;
            PortalOptions = opt.PortalOptions;
        }
        #endregion

        #region Properties
        public string Recipient { get; set; }
        public int IncludeContent { get; set; }
        public int PortalOptions { get; set; }
        #endregion

        #region Static Methods
        /// <summary>
        /// A new instance is built on each access, so changing one result does not change later
        /// defaults.
        /// </summary>
        public static ProcessingListOptions Default
        {
            get
            {
                return new ProcessingListOptions() { Recipient = string.Empty, IncludeContent = 0, PortalOptions = 0 };
            }
        }
        #endregion
    }

    public class DbProjectCopyRelation
    {
        /// <summary>
        /// Gets/Sets the project master alias ID
        /// </summary>
        public string MasterID { get; set; }
        /// <summary>
        /// Gets/Sets the original master revision ID
        /// </summary>
        public string MasterOriginalRevisionID { get; set; }
        /// <summary>
        /// Gets/Sets the master release revision ID
        /// </summary>
        /// <remarks>
        /// It will be null while the revision ID is Missing, which means, either the master revision is not copied out or it's not released in the project
        /// </remarks>
        public string MasterReleaseRevisionID { get; set; }
        /// <summary>
        /// Gets/Sets the project copy object ID
        /// </summary>
        public string ProjectCopyID { get; set; }
        /// <summary>
        /// Gets/Sets the project copy object status as a <see cref="ProjectCopyStatus"/>
        /// </summary>
        public ProjectCopyStatus ProjectCopyState { get; set; }
    }

    public sealed class DbPropertyDefinition : PropertyDefinition
    {
        /// <summary>
        /// Gets/Sets the property ID
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// Gets/Sets the property PropertySetID
        /// </summary>
        public string PropertySetID { get; set; }
        /// <summary>
        /// Gets/Sets the database object name as a qualified column name
        /// </summary>
        /// <example>
        /// BCD_DOCUMENTS.DOCUMENT_NUMBER
        /// </example>
        public string ColumnName { get; set; }

        /// <summary>
        /// Get the column name without the table name prefix.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// <see cref="ColumnName"/> does not contain the expected fully qualified column name.
        /// </exception>
        [XmlIgnore]
        public string ShortColumnName
        {
            get
            {
                // The name is split at the first period, for example
                // "BCD_DOCUMENTS.DOCUMENT_NUMBER" gives "DOCUMENT_NUMBER". A leading period, or no
                // period at all, throws. A null ColumnName throws a NullReferenceException.
                int shortNameIndex = ColumnName.IndexOf('.');
                if (shortNameIndex > 0)
                {
                    return ColumnName.Substring(shortNameIndex + 1);
                }

                throw new InvalidOperationException(string.Format(
                    "Column name {0} doesn't have expected period sign.",
                    this.ColumnName));
            }
        }

        /// <summary>
        /// Gets/Sets the database object alias
        /// </summary>
        public string ColumnAlias { get; set; }
        /// <summary>
        /// Gets/Sets a value indicating whether the property is hidden from the screen when Configuration is filters
        /// </summary>
        public bool IsHiddenForConfigurationFilters { get; set; }
        /// <summary>
        /// Gets/Sets a value indicating whether the property is hidden from the screen when Configuration is columns
        /// </summary>
        public bool IsHiddenForConfigurationColumns { get; set; }
        /// <summary>
        /// Gets/Sets the <see cref="BusinessObjectCategory"/>
        /// </summary>
        public BusinessObjectCategory PropertyItemType { get; set; }
        /// <summary>
        /// Gets/Sets the table definition that contain the property
        /// </summary>
        public DbTableDefinition OwnerTable { get; set; }

        public override string  ToString()
        {
            return 
                string.Format("Name={0}, DisplayName={1}, ColumnName={2}, PropertyType={3}", 
                this.Name, 
                this.DisplayName, 
                this.ColumnName, 
                this.PropertyType);
        }
    }
        
    /// <summary>
    /// Properties are keyed by name in lowercase, using the invariant culture. Lookups must
    /// lowercase the same way, which these helpers do.
    /// </summary>
    public sealed class DbPropertyDefinitionCollection : KeyedCollection<string, DbPropertyDefinition>
    {
        /// <summary>
        /// Returns the <see cref="DbPropertyDefinition"/> of the specified property if it exists in the current <see cref="DbPropertyDefinitionCollection"/>, otherwise returns NULL.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public DbPropertyDefinition GetSingleOrDefault(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                return null;
            }

            // Any failed lookup, including a missing key, returns null instead of throwing.
            try
            {
                return this[(propertyName.ToLowerInvariant())];
            }
            catch(Exception)
            {
                return null;
            }
            
        }

        /// <summary>
        /// Returns true if the current <see cref="DbPropertyDefinitionCollection"/> contains the specified <see cref="DbPropertyDefinition"/>, otherwise returns false.
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public bool ContainsProperty(DbPropertyDefinition property)
        {
            if (property == null)
            {
                return false;
            }
            // The match is by name only, so a different definition with the same name also counts
            // as contained.
            return ContainsProperty(property.Name);
        }

        /// <summary>
        /// Checks if a property is contained in the collection
        /// </summary>
        /// <param name="propertyName">the name of the property</param>
        /// <returns>True if the <see cref="DbPropertyDefinition"/> is contained in the collection</returns>
        public bool ContainsProperty(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                return false;
            }
            return Contains(propertyName.ToLowerInvariant());
        }

        /// <summary>
        /// A property with a null Name throws when added.
        /// </summary>
        protected override string GetKeyForItem(DbPropertyDefinition item)
        {
            // Implement Dictionary semantics for containment test
            //
            return item.Name.ToLowerInvariant();
        }
    }
        
    public sealed class DbPropertySet : PropertySet
    {
        /// <summary>
        /// Gets/Sets the database object ID
        /// </summary>
        public string ID { get; set; }

        public override string  ToString()
        {
            return string.Format("Name={0}, ID={1}", base.Name, ID);
        }
    }

    public sealed class DbPropertySetCollection : KeyedCollection<string, DbPropertySet>
    {
        /// <summary>
        /// Uses culture-sensitive ToLower, unlike the property collection. Lookups need the same
        /// current culture to match.
        /// </summary>
        protected override string GetKeyForItem(DbPropertySet item)
        {
            // Implement Dictionary semantics for containment test
            //
            return item.Name.ToLower();
        }
    }

    public class DbQueryDefinition : QueryDefinition
    {
        /// <summary>
        /// Gets/Sets the database object ID
        /// </summary>
        public string ID { get; set; }
    }
    
    public class DbDocumentReferenceType : DocumentReferenceType
    {
        /// <summary>
        /// Gets or sets the ID of the DbDocumentReferenceType
        /// </summary>
        public string ID { get; set; }
    }

    public class DbObjectTagReferenceType : ObjectTagReferenceType
    {
        /// <summary>
        /// Gets or sets a flag indicating whether the relationship between two ObjectTag represents a parent part relationship
        /// </summary>
        public bool IsPart { get; set; }

        /// <summary>
        /// Gets or sets the ID of the DbObjectTagReferenceType
        /// </summary>
        public string ID { get; set; }
    }

    [Serializable]
    public class DbTableDefinition
    {
        private List<DbTableDefinition> _dependencies = new List<DbTableDefinition>();

        /// <remarks>
        /// This property represents the name that is displayed to the administrator in the ECM Explorer client admin UI.
        /// </remarks>
        public string TableName { get; set; }

        /// <remarks>
        /// This property represents the original database object name if the table is a database view.
        /// </remarks>
        public string UnderlyingName { get; set; }

        public List<DbTableDefinition> Dependencies
        {
            get { return _dependencies; }
        }

        /// <summary>
        /// Definition of the relationship between this table and the previously ordered table.
        /// </summary>
        public string Relation { get; set; }

        /// <summary>
        /// Returns a string that contains the table name.
        /// </summary>
        public override string ToString()
        {
            return TableName;
        }
    }

    [Serializable]
    public sealed class DbMultiValuedPropertiesSubQueryExpression : ConstantCollectionExpression
    {
        /// <summary>
        /// Initialized a new <see cref="DbMultiValuedPropertiesSubQueryExpression"/>
        /// </summary>
        /// <param name="values">the values to be contained in the sub query expression</param>
        /// <param name="propertyDefinition">the <see cref="DbPropertyDefinition"/> of the multi value property</param>
        public DbMultiValuedPropertiesSubQueryExpression(IList values, DbPropertyDefinition propertyDefinition)
            : base(values)
        {
            MultiValuedPropertyDefinition = propertyDefinition;
        }

        /// <summary>
        /// Initialized a new <see cref="DbMultiValuedPropertiesSubQueryExpression"/> from <see cref="ConstantCollectionExpression"/>
        /// </summary>
        /// <param name="originalExpression">the <see cref="ConstantCollectionExpression"/> to initialize from</param>
        /// <param name="propertyDefinition">the <see cref="DbPropertyDefinition"/> of the multi value property</param>
        public DbMultiValuedPropertiesSubQueryExpression(ConstantCollectionExpression originalExpression, DbPropertyDefinition propertyDefinition)
            : this(originalExpression.Values, propertyDefinition)
        {
        }

        /// <summary>
        /// Gets the <see cref="DbPropertyDefinition"/> of the multi value property
        /// </summary>
        public DbPropertyDefinition MultiValuedPropertyDefinition { get; private set; }
    }
    
    public sealed class DbParameterExpression : Expression
    {
        /// <summary>
        /// Gets or sets the name of the CLR object being modeled.
        /// </summary>
        public string Name { get; set; }

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DbParameterExpression"/> class.
        /// </summary>
        public DbParameterExpression() : this(String.Empty)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DbParameterExpression"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public DbParameterExpression(string name) : base(ExpressionType.Parameter)
        {
            Name = name;
        }
        #endregion


        #region Methods
        /// <summary>
        /// Builds a Boolean Expression string.
        /// </summary>
        /// <param name="builder">The string builder.</param>
        /// <returns>The resulting expression.</returns>
        public override ExpressionType BuildString(StringBuilder builder)
        {
            if (builder == null)
            {
                throw new Exception("builder");
            }

            // A null Name is written as "<param>". The default constructor sets the name to
            // String.Empty instead, which appends nothing.
            if (Name != null)
            {
                builder.Append(Name);
            }
            else
            {
                builder.Append("<param>");
            }

            return NodeType;
        }
        #endregion
    }
}
