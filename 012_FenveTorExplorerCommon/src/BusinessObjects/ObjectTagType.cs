using System;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents a type of Infolio BPM object tag.
  /// </summary>
  [Serializable]
  public class ObjectTagType : ItemTypeBase
  {
  }
}
