using System;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Abstract base class for classes like Document, ObjectTag and other this kind.
  /// </summary>
  [Serializable]
  public abstract class ConfigurationItem : BusinessEntity
  {
    /// <summary> Custom defalt contructor required for serialization </summary>
    public ConfigurationItem()
    {
    }

    /// <summary> Custom copy contructor </summary>
    public ConfigurationItem( ConfigurationItem source )
    {
      // Copies only the two names; a null source throws NullReferenceException.
      this.Name = source.Name;
      this.DisplayName = source.DisplayName;
    }

    public string Name { get; set; }
    public string DisplayName { get; set; } 
  }
}
