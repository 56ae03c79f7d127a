using System;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents a reference between a document and an objecttag.
  /// </summary>
  [Serializable]
  public class DocumentReference : BusinessEntity
  {
    /// <summary>
    /// Gets or sets the referencing document.
    /// </summary>
    public Document Document { get; set; }

    /// <summary>
    /// Gets or sets the type of the reference.
    /// </summary>
    public DocumentReferenceType ReferenceType { get; set; }

    /// <summary>
    /// Gets or sets the name of the reference.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the direction of the reference.
    /// </summary>
    public ReferenceDirection Direction { get; set; }     
  }
}
