using System.Collections.Generic;

using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.Explorer.Common.BusinessObjects.Security
{
  /// <summary>
  /// Represents a single security assignment.
  /// </summary>
  public class SecurityAssignment
  {
    public SecurityAssignment()
    {
      // Permissions is created here and cannot be replaced from outside.
      this.Permissions = new List<ItemPermission>();
    }
    /// <summary>
    /// Gets or sets a value indicating whether it is an assignment for everyone.
    /// </summary>
    public bool Everyone { get; set; }

    /// <summary>
    /// Gets or sets the ID of the user.
    /// </summary>
    public int UserID { get; set; }

    /// <summary>
    /// Gets or sets the ID of the user group.
    /// </summary>
    public int UserGroupID { get; set; }

    /// <summary>
    /// Gets a list of permissions assigned to an item.
    /// </summary>
    public List<ItemPermission> Permissions { get; private set; }
  }
}
