using System;
using System.Collections.Generic;


namespace FenveTor.Explorer.Common.BusinessObjects.Security
{
  /// <summary>
  /// Represents the assignment of an external user or user group to a set of permissions
  /// </summary>
  [Serializable]
  public class SecGlobalAssignment
  {
    public SecGlobalAssignment()
    {
      // Permissions has a private setter, so it always exists and is changed in place.
      this.Permissions = new List<ItemPermission>();
    }

    public int ID { get; set; }
    public List<ItemPermission> Permissions { get; private set; }
  }
}
