/*
 * Identifies a layer translation table by its ID, name and description.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.LayerTranslation
{
    [Serializable]
    public class LayerTranslationTable
    {
        public LayerTranslationTable()
        {            
        }

        /// <summary>
        /// Copies all three properties from table; a null table throws NullReferenceException.
        /// </summary>
        public LayerTranslationTable(LayerTranslationTable table) : this()
        {            
            ID = table.ID;
            Name = table.Name;
            Description = table.Description;
        }

        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
