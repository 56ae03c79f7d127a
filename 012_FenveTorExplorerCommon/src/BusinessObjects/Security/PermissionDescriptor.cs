using System;
using System.Collections.Generic;

using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;

namespace FenveTor.Explorer.Common.BusinessObjects.Security
{
  /// <summary>
  /// Represents a security descriptor for a single item, i.e. area or document.
  /// </summary>
  [Serializable]
  public class PermissionDescriptor
  {
    /// <summary>
    /// Gets or sets the group to which the descriptor belongs.
    /// </summary>
    public EnterpriseUserGroup Group { get; set; }

    /// <summary>
    /// Gets or sets the user to which the descriptor belongs.
    /// </summary>
    public EnterpriseUser User { get; set; }

    /// <summary>
    /// Gets or sets the permissions of the descriptor.
    /// </summary>
    public List<ItemPermission> Permissions { get; set; }
  }
}
