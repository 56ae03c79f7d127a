using System;
using System.Diagnostics;

namespace FenveTor.Explorer.Common.BusinessObjects.Security
{
  /// <summary>
  /// Represents a user category in the security module
  /// </summary>
  [Serializable]
  [DebuggerDisplay("Security User Category ; Name ={Name} ; ID={ID}")]
  public class SecUserCategory
  {
    /// <summary>
    /// ID is the key that SecRoleAssignment.SecCategoryID refers to.
    /// </summary>
    public int ID { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
  }
}
