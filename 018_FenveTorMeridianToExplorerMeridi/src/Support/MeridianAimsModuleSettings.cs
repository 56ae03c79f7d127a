/*
 * Reads tag settings once, at construction, from an XML blob stored as a property on the
 * repository environment, and caches the tag property name, document type, reference type,
 * direction, their IDs and the distinct tag values. The constructor records the environment's
 * last-change time and the UTC load time, then calls ReadSettings. The query methods compare their
 * argument against these cached values, and the ID and name checks return false unless TagsPresent
 * is true. Any exception while reading is swallowed and leaves TagsPresent false.
 */
namespace FenveTor.MeridianToExplorer.Meridian.Support
{
    using FenveTor.IxvoRa.Meridian.Server;

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.Xml.Linq;

    public class MeridianAimsModuleSettings
    {
        /// <summary>
        /// Set true only after the name, types, direction and tag values are read; the catch resets
        /// it, so the two ID lookups that follow must also succeed for it to stay true.
        /// </summary>
        private bool _tagsPresent;

        private string _tagPropertyName;

        private string _tagDocumentType;

        private string _tagReferenceType;

        private string _tagReferenceDirection;

        private string _tagDocumentTypeID;

        private string _tagReferenceTypeID;

        /// <summary>
        /// Null when no settings were read or the property name lacks exactly one dot; otherwise a
        /// list of non-empty strings.
        /// </summary>
        private IEnumerable _tagTypes;

        // -- PUBLIC -------------------------------

        public MeridianAimsModuleSettings(BCRepository repository)
        {
            this.EnvironmentLastChanged = repository.Environment.LastChanged;
            // Stored alongside EnvironmentLastChanged so the snapshot carries both the environment
            // state it was read from and when it was read.
            this.LoadedAt = DateTime.UtcNow;

            this.ReadSettings(repository);
        }

        /// <summary>
        /// Gets all available tag types.
        /// </summary>
        /// <value>
        /// The tag types.
        /// </value>
        public IEnumerable<string> TagTypes
        {
            get
            {
                // Null yields an empty sequence, so callers never receive null.
                if (this._tagTypes != null)
                {
                    foreach (string tagType in this._tagTypes)
                    {
                        yield return tagType;
                    }
                }
            }
        }

        public string TagDocumentType
        {
            get
            {
                return this._tagDocumentType; 
            }
        }

        public string TagReferenceType
        {
            get
            {
                return this._tagReferenceType; 
            }
        }

        public string TagReferenceDirection
        {
            get
            {
                return this._tagReferenceDirection; 
            }
        }

        public string TagIndicationPropertyName
        {
            get
            {
                return this._tagPropertyName; 
            }
        }

        public bool TagsPresent
        {
            get
            {
                return this._tagsPresent; 
            }
        }

        public DateTime EnvironmentLastChanged
        {
            get; private set; 
        }

        public DateTime LoadedAt
        {
            get; private set; 
        }

        // -- PRIVATE ------------------------------

        private void ReadSettings(BCRepository repository)
        {
            try
            {
                string xml = string.Empty;
                // Only a byte[] value is decoded; any other value leaves xml empty, so no tag
                // settings are read and TagsPresent stays false.
                object obj = repository.LoadPropertyValue(repository.Environment, MaximoLinkSettings);
                byte[] blob = obj as byte[];
                if (blob != null)
                {
                    // Encoding.Unicode decodes the blob as UTF-16 little-endian.
                    xml = Encoding.Unicode.GetString(blob);
                }

                if (!string.IsNullOrEmpty(xml))
                {
                    // Note that tags if tags are available
                    XElement propertiesNode = XElement.Parse(xml).Element("Properties");
                    // A missing Properties or PBSLevelProperty element returns early with
                    // TagsPresent still false.
                    if (propertiesNode == null)
                    {
                        return;
                    }

                    // Collect properties
                    XElement propertyNameNode = propertiesNode.Element("PBSLevelProperty");
                    if (propertyNameNode == null)
                    {
                        return;
                    }

                    this._tagPropertyName = propertyNameNode.Value;
                    // Element returns null for a missing child, so reading Value throws; the catch
                    // then leaves TagsPresent false.
                    this._tagDocumentType = propertiesNode.Element("TagDocType").Value;
                    this._tagReferenceType = propertiesNode.Element("DocRefType").Value;
                    this._tagReferenceDirection = propertiesNode.Element("ReferenceDirection").Value;
                    this._tagTypes = this.GetTagTypes(repository, this._tagPropertyName);
                    this._tagsPresent = true;
                    // These indexer lookups run after _tagsPresent is set true; if either throws,
                    // the catch sets it back to false while the earlier fields stay filled.
                    this._tagDocumentTypeID = repository.Environment.DocumentTypes[this._tagDocumentType].ID;
                    this._tagReferenceTypeID = repository.Environment.DocRefTypes[this._tagReferenceType].ID;
                }
            }
            catch
            {
                this._tagsPresent = false;
            }
        }

        private IEnumerable GetTagTypes(BCRepository repository, string tagPropertyName)
        {
            // For example, "psTags.Level" gives set "psTags" and definition "Level"; "Level" or
            // "a.b.c" returns null, so TagTypes is empty.
            var dotIndex = tagPropertyName.Split('.');
            if (dotIndex.Length != 2)
            {
                return null;
            }

            string pSetName = dotIndex[0];
            string pDefName = dotIndex[1];

            BCPropertyDef pDef = repository.Environment.PropertySets[pSetName].PropertyDefs[pDefName];
            Array values = repository.GetDistinctValues2(pDef, false);
            // More than 20000 distinct values gives an empty list, the same result as no values at
            // all.
            if (values.Length > 20000)
            {
                return new List<string>();
            }

            if (values.Length == 0)
            {
                return new List<string>();
            }

            var result = new List<String>();

            foreach (var val in values)
            {
                // Non-string and empty values are skipped.
                if (val is string && !String.IsNullOrEmpty((string)val))
                {
                    result.Add(val.ToString());
                }
            }

            return result;
        }

        // -- PUBLIC -------------------------------

        public bool IsTagDocumentType(string documentTypeID)
        {
            if (!this._tagsPresent)
            {
                return false;
            }

            // Ordinal, case-insensitive match against the cached document type ID.
            return string.Equals(documentTypeID, this._tagDocumentTypeID, StringComparison.OrdinalIgnoreCase);
        }

        public bool IsTagReferenceTypeByID(string referenceTypeID)
        {
            if (!this._tagsPresent)
            {
                return false;
            }

            return string.Equals(referenceTypeID, this._tagReferenceTypeID, StringComparison.OrdinalIgnoreCase);
        }

        public bool IsTagReferenceTypeByName(string referenceTypeName)
        {
            if (!this._tagsPresent)
            {
                return false;
            }

            // Compares against the configured reference type name, not its ID.
            return string.Equals(referenceTypeName, this._tagReferenceType, StringComparison.OrdinalIgnoreCase);
        }

        public bool IsKnownTagTypeName(string typeName)
        {
            // Does not check TagsPresent; it scans whatever TagTypes yields, so it returns true
            // whenever tag values were loaded, even if a later lookup in ReadSettings failed.
            foreach (string tagTypeName in this.TagTypes)
            {
                if (tagTypeName.Equals(typeName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        // -- DATA MEMBERS ------------------------------

        private static readonly string MaximoLinkSettings = "psMaximoLinkSettings.GeneralSettingsXML_MEMO";
    }
}
