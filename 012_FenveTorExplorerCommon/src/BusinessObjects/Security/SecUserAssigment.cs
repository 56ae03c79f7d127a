using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Security
{
  /// <summary>
  /// Represents the assignment of an external user or user group to a user category
  /// </summary>
  [Serializable]
  public abstract class SecUserAssigment
  {
    /// <summary>
    /// AreaID and SecCategoryID tie the assignment to a category within one area.
    /// </summary>
    public int ID { get; set; }
    public int AreaID { get; set; }
    public int SecCategoryID { get; set; }
  }
}
