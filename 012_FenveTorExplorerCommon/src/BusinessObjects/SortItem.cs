using System;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents a sort item containing the name of the criteria and the direction (asc, desc)
  /// </summary>
  [Serializable]
  public class SortItem : BusinessEntity
  {
    /// <summary>
    /// Name of the property to sort on, with its direction.
    /// </summary>
    public string    PropertyName { get; set; }
    public SortOrder Order        { get; set; }
  }
}
