using System;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents an Area used to organize Infolio objects.
  /// </summary>
  [Serializable]  
  public class Area : ItemBase
  {
    /// <summary>
    /// Gets or sets the parent area id.
    /// </summary>
    public string ParentAreaID { get; set; }

    /// <summary>
    /// Gets or sets the root folder id.
    /// </summary>
    public string RootFolderID { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is a project.
    /// </summary>
    public bool IsProject { get; set; }
  }
}
