using System;

using FenveTor.EnterpriseService.Contracts.Dms;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Represents the abstract base class for all important repository item configuration objects.
  /// </summary>
  [Serializable]
  public abstract class ItemTypeBase : ConfigurationItem
  {
    /// <summary> Default constructor for serialization </summary>
    public ItemTypeBase() {}

    /// <summary> Custom copy contructor </summary>
    public ItemTypeBase( ItemTypeBase source ) : base( source )
    {
      // Base copy runs first, so Name and DisplayName are already set here.
      this.GroupName = source.GroupName;
    }

    /// <summary>
    /// Gets the group.
    /// </summary>
    public string GroupName { get; set; }
  }
}
