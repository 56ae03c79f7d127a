/*
 * Names one property to sort by and its direction, where Ascending false means descending order.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Common
{
    [Serializable]
    public class SortDefinition
    {
        /// <summary>
        /// No parameterless constructor is declared, so both values must be given at creation.
        /// </summary>
        public SortDefinition(string propertyName, bool ascending)
        {
            PropertyName = propertyName;
            Ascending = ascending;
        }

        [DataMember]
        public string PropertyName { get; set; }

        [DataMember]
        public bool Ascending { get; set; }
    }
}
