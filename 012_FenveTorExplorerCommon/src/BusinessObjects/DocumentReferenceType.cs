using System;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents a document reference type.
  /// </summary>
  [Serializable]
  public class DocumentReferenceType : ConfigurationItem
  {
    /// <summary>
    /// Marks the reference type as a part relation.
    /// </summary>
    public bool IsPart { get; set; }
  }
}
