using System;
using System.Collections.Generic;

namespace FenveTor.Explorer.Common.BusinessObjects.Security
{
  /// <summary>
  /// Represents an association between a security hierarchy node and a list of role assignments
  /// </summary>
  [Serializable]
  public class HierarchyNodeProfile
  {
    public HierarchyNodeProfile()
    {
      // Both members are created so the parameterless form never holds null.
      this.Assignments = new List<SecRoleAssignment>();
      this.HierarchyNode = new HierarchyNode();
    }

    public HierarchyNodeProfile(HierarchyNode node) : this()
    {
      // Overwrites the list made by this(); the result is still an empty list.
      this.Assignments = new List<SecRoleAssignment>();
      this.HierarchyNode = node;
    }


    public HierarchyNodeProfile(HierarchyNode node, List<SecRoleAssignment> assignments) : this()
    {
      // Copies the given list; a null assignments list throws ArgumentNullException.
      Assignments = new List<SecRoleAssignment>(assignments);
      this.HierarchyNode = node;
    }

    /// <summary>
    /// Gets or sets the hierarchy node.
    /// </summary>
    public HierarchyNode HierarchyNode { get; private set; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is inherited.
    /// </summary>
    public bool Inherited { get; set; }

    /// <summary>
    /// Gets a list of role assignments.
    /// </summary>
    public List<SecRoleAssignment> Assignments { get; private set; }
  }
}
