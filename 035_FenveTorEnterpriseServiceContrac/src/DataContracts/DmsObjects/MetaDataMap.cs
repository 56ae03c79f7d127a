/*
 * Describes how one metadata field of a source maps to one of a target, with each side held as a
 * DmsMetaDataDefinition. The constructors build these definitions from names, display names and
 * category names, or accept definitions that are already built, and every constructor sets Active
 * to true. A map can also hold a raw expression string and a separator string.
 */
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects
{
   [Serializable]
   public class MetaDataMap
   {
       /// <summary>
       /// This is the only constructor that falls back to SourceMetadataCategory.Simple; the others
       /// take the category from the caller.
       /// </summary>
       public MetaDataMap()
       {
           Active = true;
           Category = SourceMetadataCategory.Simple;
           Source = new DmsMetaDataDefinition();
           Target = new DmsMetaDataDefinition();
       }

       public MetaDataMap(string sourceName, string targetName, SourceMetadataCategory category)
       {
           Active = true;
           Source = new DmsMetaDataDefinition(sourceName);
           Target = new DmsMetaDataDefinition(targetName);
           Category = category;
       }

       public MetaDataMap(string sourceName, string targetName, string sourceDisplayName, string targetDisplayName, SourceMetadataCategory category)
       {
           Active = true;
           Source = new DmsMetaDataDefinition(sourceName, sourceDisplayName);
           Target = new DmsMetaDataDefinition(targetName, targetDisplayName);
           Category = category;

       }

       public MetaDataMap(string sourceName, string targetName, string sourceDisplayName, string targetDisplayName, 
           string sourceCategoryName, string sourceCategoryDisplayName, string targetCategoryName,
           string targetCategoryDisplayName, SourceMetadataCategory category)
       {
           Active = true;
           Source = new DmsMetaDataDefinition(sourceName, sourceDisplayName, sourceCategoryName,sourceCategoryDisplayName);
           Target = new DmsMetaDataDefinition(targetName, targetDisplayName, targetCategoryName, targetCategoryDisplayName);
           Category = category;
       }

       /// <summary>
       /// Stores the given definitions as they are, so a null source or target is kept.
       /// </summary>
       public MetaDataMap(DmsMetaDataDefinition source, DmsMetaDataDefinition target, SourceMetadataCategory category)
       {
           Active = true;
           Source = source;
           Target = target;
           Category = category;
       }

       public bool Active { get; set; }
       public DmsMetaDataDefinition Source { get; set; }

       public DmsMetaDataDefinition Target { get; set; }

        public SourceMetadataCategory Category { get; set; }
        
        /// <summary>
        /// An Expression Value Map 
        /// of the format: ValueSeparator=##;Item1=Value1;Item2=Value2; 
        /// or short form: Value1##Value2
        /// </summary>
        public string RawExpression { get; set; }

        /// <summary>
        /// The value separator to be write into the target document when an expression
        /// has mutiple metadata values
        /// </summary>
        public string ValueSeparator { get; set; }

      
        public override string ToString()
        {
            // The null-conditional calls plus string.Empty turn a missing side into empty text, so
            // a null Target gives the source text followed by "-".
            return string.Format("{0}-{1}", (Source?.ToString()+string.Empty), (Target?.ToString() + string.Empty));
        }
    }
}
