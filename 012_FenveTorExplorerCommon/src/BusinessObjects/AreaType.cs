using System;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents a type of Area within the system.
  /// </summary>
  [Serializable]
  public class AreaType : ItemTypeBase
  {
  }
}
