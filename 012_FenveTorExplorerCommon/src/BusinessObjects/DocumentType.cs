using System;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents a type of document.
  /// </summary>
  [Serializable]
  public class DocumentType : ItemTypeBase
  {
  }
}
