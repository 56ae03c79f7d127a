using System;
using System.Collections.Generic;

namespace FenveTor.Explorer.Common.BusinessObjects.Security
{
  /// <summary>
  /// Represents a value hierarchy containing property values and the ID of the security profile            
  /// </summary>
  [Serializable]
  public class ValueHierarchyDescriptor
  {
    /// <summary> Constructor without initialization for serialization </summary>
    public ValueHierarchyDescriptor()
    {
      // -1 means no profile is attached.
      ProfileID = -1;
      Values = new List<string>();
    }

    /// <remarks> Default for no profile = -1 </remarks>
    public int ProfileID { get; set; }
    public List<string> Values { get; private set; }
  }

  [Serializable]
  public class ValueHierarchyDescriptorCollection
  {
    public ValueHierarchyDescriptorCollection()
    {
      // Items is created once and filled by callers.
      this.Items = new List<ValueHierarchyDescriptor>();
    }

    public List<ValueHierarchyDescriptor> Items { get; private set; }

    /// <summary>
    /// ActualCount is set independently of Items.Count, so the two may differ.
    /// </summary>
    public int ActualCount { get; set; }
  }
}
