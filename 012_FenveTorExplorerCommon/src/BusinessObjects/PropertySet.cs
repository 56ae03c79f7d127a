using System;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents an Infolio property set.
  /// </summary>
  [Serializable]
  public class PropertySet : ConfigurationItem
  {
    /// <summary> Required for serialization </summary>
    public PropertySet() {}
    
    /// <summary> Custom copy constructor </summary>
    public PropertySet(PropertySet source) : base(source) {}
  }
}
