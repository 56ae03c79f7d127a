/*
 * Holds one filter condition made of a property name, an operator and a value, and the constructor
 * adjusts the operator or value before they are stored.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Common
{
    [Serializable]
    public class PropertyFilterItem
    {
        public PropertyFilterItem()
        {
        }

        public PropertyFilterItem(string propertyName, OperatorKind operatorKind, object value = null)
        {
            PropertyName = propertyName;
            OperatorKind = operatorKind;
            // The value is stored first; the checks below may then replace the operator or the
            // value.
            Value = value;

            //value: Empty String or NULL
            if (value == null || (value is string && (string)value == ""))
            {
                //= has no value: to NULL or Empty String
                if (operatorKind == OperatorKind.Equal)
                {
                    // Example: ("Title", Equal, "") becomes a NullOrEmpty test; any operator other
                    // than Equal or NotEqual is kept unchanged when there is no value.
                    OperatorKind = OperatorKind.NullOrEmpty;
                }

                //!= no value: to NULL or Empty String
                if (operatorKind == OperatorKind.NotEqual)
                {
                    OperatorKind = OperatorKind.NotNullOrEmpty;
                }

            }
            else if (value.GetType().IsEnum)    //value Type is Enum
            {
                // An enum value is stored as its name, so a member Active is stored as the string
                // "Active".
                Value = value.ToString();
            }
        }

        [DataMember]
        public string PropertyName { get; set; }

        [DataMember]
        public OperatorKind OperatorKind { get; set; }

        [DataMember]
        public object Value { get; set; }

        /// <summary>
        /// No constructor here sets this list, so it stays null unless a caller assigns it.
        /// </summary>
        [DataMember]
        public List<PropertyFilterItem> ChildFilterWithOr { get; set; }
    }
}
