using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace FenveTor.Explorer.Common.BusinessObjects.Security
{
  /// <summary>
  /// Represents a node of a hierarchy in security configurations.
  /// </summary>
  [Serializable]
  [DebuggerDisplay("Node in Security Hierarchy ; Values={ValuesAsString} ; AreaID={AreaID} ; ProfileID={ProfileID}")]
  public class SecHierarchyNode
  {
    public SecHierarchyNode()
    {
      // Values holds one entry per hierarchy level, the first being the top level.
      this.Values = new List<string>();
    }

    public int ID { get; set; }
    public int AreaID { get; set; }
    public int ProfileID { get; set; }

    /// <summary> A list of values representing this specific node. One level for each item in the list. </summary>
    public List<string> Values { get; private set; }
  }
}
