using System;
using System.Diagnostics;

namespace FenveTor.Explorer.Common.BusinessObjects.Security
{
  /// <summary>
  /// Represents the assignment of a security role to a security user category
  /// </summary>
  [Serializable]
  [DebuggerDisplay("Security Role {SecRoleID} assigned to User Category {SecCategoryID}")]
  public class SecRoleAssignment
  {
    /// <summary>
    /// Links a user category ID to a role ID; for example 3 and 7 gives role 7 to category 3.
    /// </summary>
    public int SecCategoryID { get; set; }
    public int SecRoleID { get; set; }
  }
}
