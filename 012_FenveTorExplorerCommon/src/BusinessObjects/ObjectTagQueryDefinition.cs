using System;

using FenveTor.Explorer.Common.BusinessObjects.Expressions;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents a query defition for objecttags.
  /// </summary>
  [Serializable]
  public class ObjectTagQueryDefinition : QueryDefinition
  {
  }
}
