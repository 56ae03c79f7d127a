using System;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents a reference to a Content Server object.
  /// </summary>
  [Serializable]
  public class ExternalReference : BusinessEntity
  {
    /// <summary>
    /// Gets or sets the content server id of the referenced object.
    /// </summary>
    /// <value>The global ID.</value>
    public string GlobalID { get; set; }

    /// <summary>
    /// Gets or sets the name of the reference type.
    /// </summary>
    public string ReferenceTypeName { get; set; }

    /// <summary>
    /// Gets or sets the name of the reference.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the direction.
    /// </summary>
    /// <value>The direction.</value>
    public ReferenceDirection Direction { get; set; }
  }
}
