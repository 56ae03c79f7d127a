using System;

using FenveTor.EnterpriseService.Contracts.Dms;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// ContentLocation has no Serializable attribute, unlike most types here, so binary serialization
  /// of it fails.
  /// </summary>
  public class ContentLocation : ConfigurationItem
  {
    /// <summary>
    /// Gets/Sets the Content Location Type.
    /// </summary>
    public ContentLocationType ContentLocationType { get; set; }


    /// <summary>
    /// Gets/Sets the Root path
    /// </summary>
    public string RootPath { get; set; }


    /// <summary>
    /// Gets/Sets the Server.
    /// </summary>
    public string Server { get; set; }
  }
}
