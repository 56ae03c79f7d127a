using System;

using FenveTor.Explorer.Common.BusinessObjects.Expressions;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents a query defition for documents.
  /// </summary>
  [Serializable]
  public class DocumentQueryDefinition : QueryDefinition
  {
  }
}
