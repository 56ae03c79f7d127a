using System;

using FenveTor.EnterpriseService.Contracts.Dms;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents an Infolio BPM Document.
  /// </summary>
  [Serializable]
  public class Document : RevisionedItemBase
  {
  }
}
