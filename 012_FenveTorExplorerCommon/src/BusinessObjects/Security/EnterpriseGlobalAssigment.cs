using System;
using System.Diagnostics;

using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;

namespace FenveTor.Explorer.Common.BusinessObjects.Security
{
  /// <summary>
  /// Represents the assignment of an internal user or user group to a set of permissions
  /// </summary>
  [Serializable]
  [DebuggerDisplay("Global Permissions for User={User} or Group={Group} or Everyone={Everyone}")]
  public class EnterpriseGlobalAssigment : SecGlobalAssignment
  {
    /// <summary>
    /// User or Group selects who gets the permissions.
    /// </summary>
    public EnterpriseUser User { get; set; }
    public EnterpriseUserGroup Group { get; set; }
  }
}
