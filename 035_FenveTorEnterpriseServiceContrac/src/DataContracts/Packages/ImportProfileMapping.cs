/*
 * Maps one target field of an import profile to a source value of a given kind, with a flag for
 * property validation.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages
{
    [Serializable]
    [DataContract(Namespace = Constants.enterpriseServicesNamespace)]
    public class ImportProfileMapping
    {
        /// <summary>
        /// The no-argument form sets SourceType to None and leaves ValidatePropertyYN false,
        /// whereas the other constructor defaults validate to true.
        /// </summary>
        public ImportProfileMapping() 
        {
            this.SourceType = ImportMappingType.None;
        }

        /// <summary>
        /// Leaves ProfileID at 0 for the caller to set.
        /// </summary>
        public ImportProfileMapping(string targetField, ImportMappingType type, string value = null, bool validate = true)
        {
            this.TargetField = targetField;
            this.SourceType = type;
            this.Source = value;
            this.ValidatePropertyYN = validate;
        }

        [DataMember]
        public int ProfileID { get; set; }

        [DataMember]
        public string TargetField { get; set; }

        [DataMember]
        public ImportMappingType SourceType { get; set; }

        [DataMember]
        public string Source { get; set; }

        [DataMember]
        public bool ValidatePropertyYN { get; set; }


    }

}
