using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.EnterpriseService.Dms.Meridian.Tasks.AssetManagement
{
    /// <summary>
    /// Implements initialization and monitoring of the FenveTor Asset Management settings.
    /// </summary>
    public class BCAimsModuleSettings
    {
        #region Private Fields

        // Determines if we have a valid tag configuration. 
        private bool _tagsPresent = false;

        // Determines the name of the property that indicates a tag.
        private string _tagPropertyName;

        // Determines the name of the document type that represents a tag.
        private string _tagDocumentType;

        // Determines the name of the Document Reference type that represents layout reference between drawings and documents with tags.
        private string _tagReferenceType;

        // Determines the reference direction between drawings and documents with tags.
        private string _tagReferenceDirection;

        // Determines the identifier of the document type that represents a tag.
        private string _tagDocumentTypeID;

        // Determines the identifier of the Document Reference type that represents layout reference between drawings and documents with tags.
        private string _tagReferenceTypeID;

        // Determines the set of available tag types.
        private IEnumerable _tagTypes;

        /// <summary>
        /// The name of the property that includes the Maximo information.
        /// </summary>
        static readonly string MaximoLinkSettings = "psMaximoLinkSettings.GeneralSettingsXML_MEMO";

        #endregion

        #region Cstor 

        /// <summary>
        /// Initializes a new instance of the <see cref="BCAimsModuleSettings"/> class. 
        /// </summary>
        public BCAimsModuleSettings(BCRepository repository)
        {
            // Determine the last changed dateTime of the attributes
            EnvironmentLastChanged = repository.Environment.LastChanged;

            // Set the current date and time
            LoadedAt = DateTime.UtcNow;

            // Read the settings from the repository.
            ReadSettings(repository);
        }

        #endregion

        #region Public Properties 

        /// <summary>
        /// Gets the list of available tags.
        /// </summary>
        public IEnumerable<string> TagTypes
        {
            // Yields nothing while no tag types are loaded, so callers never see null.
            get
            {
                if (_tagTypes != null)
                {
                    foreach (string tagType in _tagTypes)
                    {
                        yield return tagType;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the name of the Document Type tha indicates a tag.
        /// </summary>
        public string TagDocumentType
        {
            get
            {
                return _tagDocumentType;
            }
        }

        /// <summary>
        /// Gets the name of the referencing type between Drawing and Document with tag.
        /// </summary>
        public string TagReferenceType
        {
            get
            {
                return _tagReferenceType;
            }
        }

        /// <summary>
        /// Gets the name of the name of the referencing direction between Drawing and Document with tag.
        /// </summary>
        public string TagReferenceDirection
        {
            get
            {
                return _tagReferenceDirection;
            }
        }

        /// <summary>
        /// Gets the name of the name of the automatic asset tag and tag detection property
        /// </summary>
        public string TagIndicationPropertyName
        {
            get
            {
                return _tagPropertyName;
            }
        }

        /// <summary>
        /// Gets a value indicating whether asset/system tagging is performed
        /// </summary>
        public bool TagsPresent
        {
            get
            {
                return _tagsPresent;
            }
        }

        /// <summary>
        /// Gets the date/time when the attributes of the environment object were last changed.
        /// </summary>
        public DateTime EnvironmentLastChanged
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the date/time when the settings were read from the repository.
        /// </summary>
        public DateTime LoadedAt
        {
            get;
            private set;
        }

        #endregion

        #region Private Methods 

        /// <summary>
        /// Reads the settings from the repository.
        /// </summary>
        /// <param name="repository">
        /// The repository.
        /// </param>
        private void ReadSettings(BCRepository repository)
        {
            // Any failure while reading leaves the object with tags reported absent instead of
            // throwing from the constructor.
            try
            {
                // Cleared first so every early return or exception below leaves tagging disabled.
                _tagsPresent = false;

                string serialized = string.Empty;
                var binary = repository.LoadPropertyValue(repository.Environment, MaximoLinkSettings) as byte[];
                if (binary != null)
                {
                    // The stored property is UTF-16 encoded XML.
                    serialized = Encoding.Unicode.GetString(binary);
                }

                if (!string.IsNullOrEmpty(serialized))
                {
                    XElement context = XElement.Parse(serialized);

                    XElement properties = context.Element("Properties");
                    if (properties == null)
                    {
                        return;
                    }

                    // Without a PBSLevelProperty element the settings are treated as having no
                    // tagging.
                    XElement pbsLevelProperty = properties.Element("PBSLevelProperty");
                    if (pbsLevelProperty == null)
                    {
                        return;
                    }

                    // The remaining elements and the lookups by name are not null-checked; a
                    // missing one throws and is swallowed by the catch, leaving _tagsPresent false
                    // although some fields may already be set.
                    _tagPropertyName = pbsLevelProperty.Value;
                    _tagDocumentType = properties.Element("TagDocType").Value;
                    _tagReferenceType = properties.Element("DocRefType").Value;
                    _tagReferenceDirection = properties.Element("ReferenceDirection").Value;
                    _tagTypes = GetTagTypes(repository, _tagPropertyName);
                    _tagDocumentTypeID = repository.Environment.DocumentTypes[_tagDocumentType].ID;
                    _tagReferenceTypeID = repository.Environment.DocRefTypes[_tagReferenceType].ID;

                    // Set last, only after both type IDs were resolved, so the ID checks below
                    // never compare against a partly read configuration.
                    _tagsPresent = true;
                }
            }
            catch
            {
                // Do not fail here.
            }
        }

        /// <summary>
        /// Gets all tag types
        /// </summary>
        /// <param name="repository">The document XML repository.</param>
        /// <param name="tagPropertyName">Name of the tag property.</param>
        /// <returns>An array of tag types.</returns>
        private IEnumerable GetTagTypes(BCRepository repository, string tagPropertyName)
        {
            // The property name must be exactly "Set.Property", e.g. "Tags.Kind"; any other shape
            // yields no tag types but still lets tagging be enabled.
            string[] nameParts = tagPropertyName.Split('.');
            if (nameParts.Length != 2)
            {
                return null;
            }

            string setName = nameParts[0];
            string attributeName = nameParts[1];

            BCPropertyDef d = repository.Environment.PropertySets[setName].PropertyDefs[attributeName];
            var distinctValues = repository.GetDistinctValues2(d);
            // Above 20000 distinct values the list is left empty instead of truncated, so no tag
            // type name is recognised.
            if (distinctValues.Length > 20000)
            {
                // Do not return more than 20000 values.
                return new List<string>();
            }

            if (distinctValues.Length == 0)
            {
                return new List<string>();
            }

            var values = new List<string>();
            foreach (var value in distinctValues)
            {
                // Only non-empty string values are kept; values of other types are skipped.
                if (value is string && !string.IsNullOrEmpty((string)value))
                {
                    values.Add(value.ToString());
                }
            }

            return values;
        }
        #endregion

        #region Public Methods 

        /// <summary>
        /// Checks if the Document Type is the one that is specified as document type represenring a tag.
        /// </summary>
        /// <param name="documentTypeID">
        /// The document type id.
        /// </param>
        /// <returns>
        /// True if the document type is a tag. False otherwise.
        /// </returns>
        public bool IsTagDocumentType(string documentTypeID)
        {
            if (!_tagsPresent)
            {
                return false;
            }

            // Compares identifiers ignoring case; always false until the settings were read
            // completely.
            return string.Equals(documentTypeID, _tagDocumentTypeID, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checks if the Document Reference Type is the one that is specified as referecing type between a drawing and a document that represents a tag.
        /// </summary>
        /// <param name="referenceTypeID">
        /// the document reference type id.
        /// </param>
        /// <returns>
        /// True if the document reference id is a referencing type between a tag and drawing. False otherwise.
        /// </returns>
        public bool IsTagReferenceTypeByID(string referenceTypeID)
        {
            if (!_tagsPresent)
            {
                return false;
            }

            return string.Equals(referenceTypeID, _tagReferenceTypeID, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checks if the Document Reference Type is the one that is specified as referecing type between a drawing and a document that represents a tag.
        /// </summary>
        /// <param name="referenceTypeName">
        /// the document reference type name.
        /// </param>
        /// <returns>
        /// True if the document reference name is a possible referencing type name between a tag and drawing. False otherwise.
        /// </returns>
        public bool IsTagReferenceTypeByName(string referenceTypeName)
        {
            if (!_tagsPresent)
            {
                return false;
            }

            // Compares against the configured name, not the resolved ID, so it works with names
            // alone.
            return string.Equals(referenceTypeName, _tagReferenceType, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checks if the provided name is known tag type.
        /// </summary>
        /// <param name="typeName">Name of the type.</param>
        /// <returns>True if the provides is a known tag type name.</returns>
        public bool IsKnownTagTypeName(string typeName)
        {
            // Linear scan over every tag type per call; works even when tagging is absent,
            // returning false for an empty list.
            foreach (string value in TagTypes)
            {
                if (value.Equals(typeName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
