using System;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents an Infolio BPM object tag.
  /// </summary>
  [Serializable]
  public class ObjectTag : RevisionedItemBase
  {
  }
}
