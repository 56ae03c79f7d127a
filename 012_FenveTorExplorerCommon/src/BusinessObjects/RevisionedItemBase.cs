using System;
using System.Xml.Serialization;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents a base class for all types of documents.
  /// </summary>
  [Serializable]
  [XmlInclude( typeof( Document ) )]
  [XmlInclude( typeof( ObjectTag ) )]
  [XmlInclude( typeof( DocumentType ) )]
  [XmlInclude( typeof( ObjectTagType ) )]
  public abstract class RevisionedItemBase : ItemBase
  {
    /// <summary>
    /// Gets or Sets the version id, which is unique for all versions of the document.
    /// </summary>
    public string RevisionID { get; set; }

    /// <summary>
    /// Gets or Sets a value indicating whether the document is the last version.
    /// </summary>
    public bool IsLatestRevision { get; set; }
  }
}
