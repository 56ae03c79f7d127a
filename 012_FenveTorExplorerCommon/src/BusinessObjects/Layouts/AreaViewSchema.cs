/*
 * Area layout schema with two browsing switches; the constructor turns both on, so a newly made
 * schema allows document and object tag browsing.
 */
using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts
{
  /// <summary>
  /// Represents an area layout schema.
  /// </summary>
  [Serializable]
  public class AreaViewSchema : ViewSchemaBase
  {
    public AreaViewSchema()
    {
      this.EnableDocumentBrowsing = true;
      this.EnableObjectTagBrowsing = true; 
    }

    public bool EnableDocumentBrowsing { get; set; }

    public bool EnableObjectTagBrowsing { get; set; }
  }
}
