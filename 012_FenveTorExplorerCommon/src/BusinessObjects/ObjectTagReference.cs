using System;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents a reference between an ObjectTag and a DocumentType or ObjectTag.
  /// </summary>
  [Serializable]
  public class ObjectTagReference : BusinessEntity
  {
    /// <summary>
    /// Gets or sets the referencing ObjectTag.
    /// </summary>
    public ObjectTag ObjectTag { get; set; }

    /// <summary>
    /// Gets or sets the reference type.
    /// </summary>
    public ObjectTagReferenceType ReferenceType { get; set; }

    /// <summary>
    /// Gets or sets the name property.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the direction.
    /// </summary>
    public ReferenceDirection Direction { get; set; }
  }
}
