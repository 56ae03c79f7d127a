using System;
using System.Collections.ObjectModel;

using FenveTor.EnterpriseService.Contracts.Dms;

using FenveTor.Explorer.Common.BusinessObjects.Layouts;


namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents an item in the repository. This class replaced the IDBObject type.
  /// </summary>
  [Serializable]
  public abstract class ItemBase : BusinessEntity
  {
    /// <summary>
    /// Gets the id.
    /// </summary>
    public string ID { get; set; }

    /// <summary>
    /// Gets the area id.
    /// </summary>
    public string AreaID { get; set; }

    /// <summary>
    /// Gets the parent folder id.
    /// </summary>
    public string ParentFolderID { get; set; }

    /// <summary>
    /// Gets the name of the repository this item belongs to.
    /// </summary>
    public string RepositoryName { get; set; }

    /// <summary>
    /// Gets the name.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets the creation date.
    /// </summary>
    public DateTime CreationDate { get; set; }

    /// <summary>
    /// Gets the properties of the item.
    /// </summary>
    public Collection<Property> Properties
    {
      get
      {
        // Read-only reference: callers change the contents, never replace the collection.
        return _properties;
      }
    }
    /// <summary>
    /// Initialized inline so every derived item starts with an empty, non-null property collection;
    /// XmlSerializer fills it through the getter.
    /// </summary>
    private Collection<Property> _properties = new Collection<Property>();

    /// <summary> Default constructor </summary>
    protected ItemBase()
    {
    }
  }
}
