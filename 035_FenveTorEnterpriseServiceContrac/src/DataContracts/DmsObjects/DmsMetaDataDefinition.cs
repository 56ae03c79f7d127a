using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects
{
    /// <summary>
    /// Structure containing information about an available DMS meta data attribute.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class DmsMetaDataDefinition
    {
        /// <summary>
        /// Every constructor falls through to the four-argument one, which sets the String type, a
        /// length of 255 and the Custom property type as defaults.
        /// </summary>
        public DmsMetaDataDefinition()
            : this(string.Empty, string.Empty, string.Empty, string.Empty)
        {

        }

        /// <summary>
        /// The display name defaults to the logical name, so new DmsMetaDataDefinition("Title") has
        /// "Title" for both.
        /// </summary>
        public DmsMetaDataDefinition(string name)
            : this(name, name)
        {
        }

        public DmsMetaDataDefinition(string name, string displayName)
            : this(name, displayName, string.Empty, string.Empty)
        {
        }

        public DmsMetaDataDefinition(string name, string displayName, string propertySetName, string propertySetDisplayName)
        {
            this.Name = name;
            this.DisplayName = displayName;
            this.PropertySetName = propertySetName;
            this.PropertySetDisplayName = propertySetDisplayName;
            this.DataType = DataType.String;
            this.Length = 255;
            this.PropertyType = PropertyType.Custom;
        }

        /// <summary>
        /// The logical Name
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// The displayable name.
        /// </summary>
        [DataMember]
        public string DisplayName { get; set; }

        /// <summary>
        /// The property set logical name.
        /// </summary>
        [DataMember]
        public string PropertySetName { get; set; }

        /// <summary>
        /// The property set displayable name.
        /// </summary>
        [DataMember]
        public string PropertySetDisplayName { get; set; }

        /// <summary>
        /// The data type.
        /// </summary>
        [DataMember]
        public DataType DataType { get; set; }

        /// <summary>
        /// Its size, in bytes
        /// </summary>
        [DataMember]
        public int Length { get; set; }

        /// <summary>
        /// Only for decimal. Indicates the number of decimal numbers.
        /// </summary>
        [DataMember]
        public int? ValuePrecision { get; set; }

        /// <summary>
        /// True if the property is read only.
        /// </summary>
        [DataMember]
        public bool ReadOnly { get; set; }

        /// <summary>
        /// True if is part, that is, a property whose header is not overriden.
        /// </summary>
        [DataMember]
        public bool IsPart { get; set; }

        /// <summary>
        /// The property type.
        /// </summary>
        [DataMember]
        public PropertyType PropertyType { get; set; }

        /// <summary>
        /// The folder type where the property exists.
        /// </summary>
        [DataMember]
        public FolderType FolderType { get; set; }

        /// <summary>
        /// Shows the display name followed by the property set, for example "Title (Props)". The
        /// Name member is not used at all.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}{1}",
                string.IsNullOrEmpty(this.DisplayName) ? string.Empty : this.DisplayName,
                string.IsNullOrEmpty(this.PropertySetName) ? string.Empty : " (" + this.PropertySetName + ")");
        }

        /// <summary>
        /// Matches the full "set.property" name without regard to case. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public static bool IsMeridianRenditionResultPropertyName(string fullPropName)
        {
            return fullPropName.Equals(@"BCRenditionPropertySet._RESULT", StringComparison.OrdinalIgnoreCase);
        }
    }
}
