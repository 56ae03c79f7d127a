using System;

using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.Dms;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents an Infolio property definition.
  /// </summary>
  [Serializable]
  public class PropertyDefinition : ConfigurationItem
  {
    /// <summary> Required for serialization </summary>
    public PropertyDefinition() {}

    /// <summary> Custom copy constructor</summary>
    public PropertyDefinition(PropertyDefinition source) : base(source)
    {
      // Deep-copies the property set; a null source.PropertySet throws NullReferenceException.
      this.PropertySet = new PropertySet(source.PropertySet);
      this.DataType = source.DataType;
      this.Length = source.Length;
      this.IsIndexed = source.IsIndexed;
      this.IncludeInFullTextIndex = source.IncludeInFullTextIndex;
      this.PropertyType = source.PropertyType;
      this.ValuePrecision = source.ValuePrecision;
    }

    /// <summary>
    /// Gets or sets the property set.
    /// </summary>
    public PropertySet PropertySet { get; set; }

    /// <summary>
    /// Gets or sets the type of the attribute.
    /// </summary>
    public DataType DataType { get; set; }

    /// <summary>
    /// Gets or sets the length.
    /// </summary>
    public int Length { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is indexed.
    /// </summary>
    public bool IsIndexed { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is included in the full-text index.
    /// </summary>
    public bool IncludeInFullTextIndex { get; set; }

    /// <summary>
    /// Gets or sets the type of the property.
    /// </summary>
    public PropertyType PropertyType { get; set; }

    /// <summary>
    /// For properties of type double, the minimum precision value printed after the comma
    /// </summary>
    public int? ValuePrecision { get; set; }

    /// <summary>
    /// Determines if a property supports text search
    /// </summary>
    /// <param name="pdef"></param>
    /// <returns></returns>
    public static bool SupportsTextSearch(PropertyDefinition pdef)
    {
      // Null-safe; true only for native ANSI string or BLOB properties.
      return pdef != null
             && ((pdef.PropertyType == PropertyType.Native)
             && ((pdef.DataType == DataType.AnsiString) || (pdef.DataType == DataType.BinaryLargeObject)));
    }
 

    /// <summary>
    /// Determines if a property supports fulltext indexing
    /// </summary>
    /// <param name="pdef"></param>
    /// <returns></returns>
    public static bool SupportsIndexing(PropertyDefinition pdef)
    {
      // Unlike SupportsTextSearch, a null pdef throws NullReferenceException here.
      return SupportsIndexing(pdef.PropertyType, pdef.DataType);
    }


    /// <summary>
    /// Determines if a property supports a lookup index
    /// </summary>
    /// <param name="pdef"></param>
    /// <returns></returns>
    public static bool SupportsLookupIndex(PropertyDefinition pdef)
    {
      // A null pdef throws NullReferenceException, as in SupportsIndexing.
      return SupportsLookupIndex(pdef.PropertyType, pdef.DataType);
    }


    /// <summary>
    /// Null-safe; every data type except BLOB can be sorted.
    /// </summary>
    public static bool SupportsOrderBy(PropertyDefinition pdef)
    {
      return 
        (pdef != null) && 
        (pdef.DataType != DataType.BinaryLargeObject);
    }


    /// <summary>
    /// Cloned properties, and float, BLOB and date data, are excluded; for example a native string
    /// property returns true.
    /// </summary>
    public static bool SupportsIndexing(PropertyType pt, DataType dt)
    {
      return (
        (pt != PropertyType.Cloned) &&
        (dt != DataType.Float) &&
        (dt != DataType.BinaryLargeObject) &&
        (dt != DataType.Date));
    }


    /// <summary>
    /// Same rule as SupportsIndexing; changing one does not change the other.
    /// </summary>
    public static bool SupportsLookupIndex(PropertyType pt, DataType dt)
    {
      return (
        (pt != PropertyType.Cloned) &&
        (dt != DataType.Float) &&
        (dt != DataType.BinaryLargeObject) &&
        (dt != DataType.Date));
    }
  }
}
