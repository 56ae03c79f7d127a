/*
 * Describes one layer translation rule: an operator, a value and a scope for matching CAD layers,
 * the PDF layer name, group, colour and display flags, a priority order and a line width, together
 * with its own ID and a table ID.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.LayerTranslation
{
    [Serializable]
    public class LayerTranslationRule
    {
        public LayerTranslationRule()
        {            
        }     
   
        /// <summary>
        /// Copies each property from rule one at a time, so a property added later must also be
        /// copied here; a null rule throws NullReferenceException.
        /// </summary>
        public LayerTranslationRule(LayerTranslationRule rule) : this()
        {            
            ID = rule.ID;
            TableID = rule.TableID;
            CADLayerOperator = rule.CADLayerOperator;
            CADLayerValue = rule.CADLayerValue;
            CADLayerScope = rule.CADLayerScope;
            PDFLayerName = rule.PDFLayerName;
            PDFLayersGroupName = rule.PDFLayersGroupName;
            PDFLayerColor = rule.PDFLayerColor;
            Mandatory = rule.Mandatory;
            ShowByDefault = rule.ShowByDefault;
            PriorityOrder = rule.PriorityOrder;
            LineWidth = rule.LineWidth;
        }

        [DataMember]
        public int ID { get; set; }    

        [DataMember]
        public int TableID { get; set; }

        [DataMember]
        public LayerTranslationOperator CADLayerOperator { get; set; }

        [DataMember]
        public string CADLayerValue { get; set; }
        
        [DataMember]
        public LayerTranslationScope CADLayerScope { get; set; }

        [DataMember]
        public string PDFLayerName { get; set; }

        [DataMember]
        public string PDFLayersGroupName { get; set; }

        /// <summary>
        /// The colour is kept as a string, so no format is checked here.
        /// </summary>
        [DataMember]
        public string PDFLayerColor { get; set; }

        [DataMember]
        public bool Mandatory { get; set; }

        [DataMember]
        public bool ShowByDefault { get; set; }

        /// <summary>
        /// A plain int with no range check, so any value, including negative ones, is accepted.
        /// </summary>
        [DataMember]
        public int PriorityOrder { get; set; }

        [DataMember]
        public double LineWidth { get; set; }
    }
}
