/*
 * Pairs a property name with an untyped value; the parameterless constructor leaves both null.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Common
{
    [Serializable]
    public class PropertyValue
    {
        public PropertyValue()
        {
        }

        public PropertyValue(string name, object propertyValue)
        {
            Name = name;
            // The value is kept exactly as given, without the enum or empty-string handling that
            // PropertyFilterItem applies.
            Value = propertyValue;
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public object Value { get; set; }
    }
}
