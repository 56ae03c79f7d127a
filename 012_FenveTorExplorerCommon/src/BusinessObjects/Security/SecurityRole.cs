using System.Collections.Generic;

using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.Explorer.Common.BusinessObjects.Security
{
  /// <summary>
  /// Represents a security role.
  /// </summary>
  public class SecurityRole
  {
    public SecurityRole()
    {
      // Permissions cannot be replaced from outside, so it is never null.
      this.Permissions = new List<ItemPermission>();
    }

    /// <summary>
    /// Gets or sets the ID of the role.
    /// </summary>
    public string ID { get; set; }

    /// <summary>
    /// Gets or sets the name of the role.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets a list of permissions contained by this role.
    /// </summary>
    public List<ItemPermission> Permissions { get; private set; }
  }
}
