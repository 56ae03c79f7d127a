using System.Collections.Generic;

using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;

namespace FenveTor.Explorer.Common.BusinessObjects.Security
{
  /// <summary>
  /// Represents a standalone profile which contains security assignments for a specific item.
  /// </summary>
  public class SecurityProfile
  {
    public SecurityProfile()
    {
      // Assignments is created once and cannot be replaced, only filled.
      this.Assignments = new List<SecurityAssignment>();
    }


    /// <summary>
    /// Gets or sets the ID of the profile.
    /// </summary>
    public int ID { get; set; }

    /// <summary>
    /// gets or sets the name of the profile.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets a list of security assignments managed by this profile.
    /// </summary>
    public List<SecurityAssignment> Assignments { get; private set; }
  }
}
