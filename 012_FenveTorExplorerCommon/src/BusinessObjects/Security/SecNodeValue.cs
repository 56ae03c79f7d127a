using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Security
{
  /// <summary>
  /// Represents a single value on a node of a hierarchy, i.e. a subset of properties stored in HierarchyNode.LevelValues
  /// </summary>
  [Serializable]
  public class SecNodeValue
  {
    /// <summary>
    /// One level value, with flags saying whether it has a profile and child nodes.
    /// </summary>
    public string Value { get; set; }
    public bool HasProfile { get; set; }
    public bool HasChildNodes { get; set; }
  }
}
