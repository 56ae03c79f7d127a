/*
 * Holds the settings for a tag synchronization. These cover a database connection string with
 * count and export commands, and the names of the source fields for tag name, number, type,
 * version and action. They also hold flags that control skipping, retiring and timestamps, a
 * repository name and root folder, and a field-to-property map. PropertyMapEntry pairs one source
 * field with one target property.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.TagSynchronization
{
    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public class TagSynchronizationConfiguration
    {
        [DataMember]
        public String ExportDBConnectionString { get; set; }

        [DataMember]
        public String CountRecordDBCommand { get; set; }

        [DataMember]
        public String ExportDBCommand { get; set; }

        [DataMember]
        public int SkipHeaderRecords { get; set; }

        [DataMember]
        public String TagNameField { get; set; }

        [DataMember]
        public String TagNumberField { get; set; }

        [DataMember]
        public String TagTypeField { get; set; }

        [DataMember]
        public String VersionNumberField { get; set; }

        [DataMember]
        public String ActionField { get; set; }

        [DataMember]
        public String RetireActionSign { get; set; }

        [DataMember]
        public Boolean ResetTimestamp { get; set; }

        [DataMember]
        public Boolean SkipExisting { get; set; }

        [DataMember]
        public Boolean SkipDoesNotExist { get; set; }

        [DataMember]
        public Boolean CreateRetired { get; set; }

        [DataMember]
        public String RepositoryName { get; set; }

        [DataMember]
        public String RootFolder { get; set; }

        [DataMember]
        public String ObjectTagNameExtension { get; set; }

        [DataMember]
        public String ObjectTagNumberProperty { get; set; }

        /// <summary>
        /// An array of field-to-property pairs with no default, so it stays null until set.
        /// </summary>
        [DataMember]
        public PropertyMapEntry[] PropertyMap { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = ServiceConstants.WS_NAMESPACE)]
    public class PropertyMapEntry
    {
        /// <summary>
        /// Works as both the default and the copy constructor: with no argument both strings are
        /// empty rather than null, and a copy takes the source's values as they are.
        /// </summary>
        public PropertyMapEntry(PropertyMapEntry source = null)
        {
            if (source == null)
            {
                Field = string.Empty;
                Property = string.Empty;
            }

            else
            {
                Field = source.Field;
                Property = source.Property;
            }
        }

        [DataMember]
        public string Field { get; set; }

        [DataMember]
        public string Property { get; set; }
    }
}
