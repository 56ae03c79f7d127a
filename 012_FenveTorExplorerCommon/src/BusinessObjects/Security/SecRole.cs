/*
 * Security role with an ID, name, description and permission list; the constructor starts the list
 * empty, and the public setter lets callers replace it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace FenveTor.Explorer.Common.BusinessObjects.Security
{
  /// <summary>
  /// Represents an Infolio Security Role
  /// </summary>
  [Serializable]
  [DebuggerDisplay("Security Role ; Name ={Name} ; ID={ID}")]
  public class SecRole
  {
    public SecRole()
    {
      this.Permissions = new List<ItemPermission>();
    }

    public int ID { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }

    public List<ItemPermission> Permissions { get; set; }
  }
}
