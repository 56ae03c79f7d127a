using System;
using System.Collections.ObjectModel;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents the definition of a sorting operation
  /// </summary>
  [Serializable]
  public class SortDefinition : BusinessEntity
  {
    private Collection<SortItem> _sortItems = new Collection<SortItem>();

    public Collection<SortItem> SortItems
    {
      get
      {
        // Getter only; object initializers such as ByIdAsc add into this collection.
        return _sortItems;
      }
    }
    
    /// <summary>
    /// Gets <b>en empty definition</b> (no SortItems inside) with the property <br/>
    /// SortItems initialized to an empty Collection{T}. Use this convenience property <br/>
    /// to get a default (empty) definition, e.g. when an actual query definition does <br/>
    /// not supply any SortDefinition.
    /// </summary>
    public static SortDefinition Default
    {
      get
      {
        // A new empty instance per call, so adding items never affects other callers.
        return new SortDefinition();
      }
    }

    /// <summary>
    /// Gets default definition for sorting on Id property asceding.
    /// </summary>
    public static SortDefinition ByIdAsc
    {
      get
      {
        // Collection initializer syntax adds to the existing SortItems, since it has no setter.
        return new SortDefinition
               {
                 SortItems = 
                   {
                     new SortItem() { PropertyName = DtoProperty.ID.ToString(), Order = SortOrder.Ascending }
                   }
               };
      }
    }
  }
}
