using System;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents an Infolio object tag reference type.
  /// </summary>
  [Serializable]
  public class ObjectTagReferenceType : ConfigurationItem
  {
  }
}
