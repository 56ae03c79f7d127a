using System;

using FenveTor.Explorer.Common.BusinessObjects.Layouts.Actions;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts
{
  /// <summary>
  /// Represents a document view layout schema.
  /// </summary>
  [Serializable]
  public class DocumentViewSchema : ViewSchemaBase  
  {
  }
}
