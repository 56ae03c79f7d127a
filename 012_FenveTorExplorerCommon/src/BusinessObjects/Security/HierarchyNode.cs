using System;
using System.Collections.Generic;
using System.Diagnostics;

using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.Explorer.Common.BusinessObjects.Security
{
  /// <summary>
  /// Represents a node of a hierarchy in one of the category trees (document categories or obejct tag categories)
  /// </summary>
  [Serializable]
  [DebuggerDisplay("Node in {Category} Hiearchy ; AreaID={AreaID}")]
  public class HierarchyNode
  {
    /// <summary> Constructor for serialization </summary>
    public HierarchyNode()
    {
      // LevelValues has a private setter, so callers fill this list but never replace it.
      LevelValues = new List<string>();
    }
    
    /// <summary> Constructor </summary>
    public HierarchyNode(BusinessObjectCategory category, int areaID) : this()
    {   
      // The chained constructor runs first, so LevelValues already exists here.
      Category = category;
      AreaID = areaID;
    }


    /// <summary>
    /// Gets or sets the category of the hierarchy node.
    /// </summary>
    public BusinessObjectCategory Category { get; set; }

    /// <summary>
    /// Gets the index of the logical area under which the path has been established.
    /// </summary>
    public int AreaID { get; set; }

    /// <summary>
    /// Gets a list of the level values.
    /// </summary>
    public List<string> LevelValues { get; private set; }
  }
}
