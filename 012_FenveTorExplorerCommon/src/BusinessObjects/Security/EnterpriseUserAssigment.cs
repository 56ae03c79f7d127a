using System;
using System.Diagnostics;

using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;

namespace FenveTor.Explorer.Common.BusinessObjects.Security
{
  /// <summary>
  /// Represents the assignment of an internal user or user group to a user category
  /// </summary>
  [Serializable]
  [DebuggerDisplay("Assignment of User={User} ; Group={Group} ; EveryOne={Everyone} to CategoryID = {SecCategoryID}")]
  public class EnterpriseUserAssigment : SecUserAssigment
  {
    /// <summary>
    /// User or Group identifies the assignee; both may be null.
    /// </summary>
    public EnterpriseUser User { get; set; }
    public EnterpriseUserGroup Group { get; set; }
  }
}
