/*
 * One entry of a static collection, naming an item by category, ID and revision, with per-entry
 * options, processed and failed flags, add and export times, a comment and optionally the item
 * itself.
 */
namespace FenveTor.Explorer.Common.BusinessObjects
{
  #region N/A

  using System;

  using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

  #endregion

  [Serializable]
  public class StaticCollectionEntry
  {
    public StaticCollectionEntry()
    {}

    public BusinessObjectCategory Category
    {
      get;
      set;
    }

    public int ItemID
    {
      get;
      set;
    }

    public int RevisionID
    {
      set;
      get;
    }

    /// <summary>
    /// Not set by the constructor, so it stays null unless assigned;
    /// ProcessingListEntityOptions.Default gives an instance with an empty reason.
    /// </summary>
    public ProcessingListEntityOptions Options
    {
      set;
      get;
    }

    public bool Processed
    {
      set;
      get;
    }

    public bool Failed
    {
      set;
      get;
    }

    public DateTime Added
    {
      set;
      get;
    }

    /// <summary>
    /// Nullable, so an entry without an export time holds null here.
    /// </summary>
    public DateTime? LastExported
    {
      set;
      get;
    }

    public string Comment
    {
      get;
      set;
    }

    public RevisionedItemBase Item
    {
      get;
      set;
    }
  }
}
