using System;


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
