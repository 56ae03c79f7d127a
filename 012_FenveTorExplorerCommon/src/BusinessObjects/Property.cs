using System;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// A single property of a query result.
  /// </summary>
  [Serializable]
  public sealed class Property : BusinessEntity
  {
    /// <summary>
    /// Gets the name of the property.
    /// </summary>    
    public string Name { get; set; }

    /// <summary>
    /// Gets the value of the property.
    /// </summary>        
    public object Value { get; set; }

    /// <summary>
    /// Returns a System.String that represents the Property
    /// </summary>
    /// <returns>A System.String that represents the current Property</returns>
    public override string ToString()
    {
      // Only the name is shown; a null Name gives an empty string.
      return String.Format("{0}", Name);
    }
  }
}
