using System;
using System.Collections.Generic;

using FenveTor.Explorer.Common.BusinessObjects.Layouts;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents a complete container to contain repository layout configurations
  /// plus the modification track information.
  /// </summary>
  [Serializable]
  public class LayoutContainerDto
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="LayoutContainerDto"/> class.
    /// </summary>
    public LayoutContainerDto()
    {
      // Layouts starts as an empty list so callers can add without a null check; Track stays null
      // until set.
      this.Layouts = new List<RepositoryLayoutConfiguration>();
    }

    /// <summary>
    /// Gets or sets the modification actor track information.
    /// </summary>
    public LayoutModificationTrackDto Track { get; set; }

    /// <summary>
    /// Gets or sets the layout configurations.
    /// </summary>
    public List<RepositoryLayoutConfiguration> Layouts { get; set; }
  }

  /// <summary>
  /// Represents modification actor information
  /// </summary>
  [Serializable]
  public sealed class LayoutModificationTrackDto
  {
    /// <summary>
    /// Gets or sets the name of the elmcuser.
    /// </summary>
    public String UserName                                     { get; set; }

    /// <summary>
    /// Gets or sets the time stamp.
    /// </summary>
    public DateTime TimeStamp                                  { get; set; }

    /// <summary>
    /// Gets or sets the name of the machine.
    /// </summary>
    public String MachineName                                  { get; set; }
  }
}
