using System;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// A folder is a simple object to organize documents.
  /// </summary>
  [Serializable]
  public class Folder : ItemBase
  {
    /// <summary>
    /// Gets a value indicating whether this instance has children.
    /// </summary>
    public bool HasChildren { get; set; }
  }
}
