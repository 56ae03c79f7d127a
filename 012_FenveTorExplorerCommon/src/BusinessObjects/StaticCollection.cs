/*
 * Describes a static collection with its type, status, owner, job, recipient, entry counts and
 * project. Most members are plain properties; IncludeSource and IncludeRendition are computed from
 * the integer IncludeContent. The empty constructor sets nothing, so reference members such as
 * FinalURLs and Owner start as null.
 */
namespace FenveTor.Explorer.Common.BusinessObjects
{
  #region N/A

  using System;
  using System.Collections.Generic;

  using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
  using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
  using FenveTor.EnterpriseService.Contracts.Dms;
  using FenveTor.Afx.Extensions;

  #endregion

  [Serializable]
  public class StaticCollection
  {
    public StaticCollection()
    {}


    public int ID { get; set; }

    public StaticCollectionType Type
    { 
      set; 
      get;
    }

    public StaticCollectionStatus Status
    { 
      set; 
      get; 
    }

    public string Name
    {
      set;
      get;
    }

    public string Description
    { 
      set;
      get;
    }

    public int Options
    {
      set;
      get;
    }

    public DateTime Created
    {
      set;
      get;
    }

    public EnterpriseUser Owner
    {
      set;
      get;
    }

    public string JobName
    {
      set;
      get;
    }

    public string JobDisplayName
    {
      set;
      get;
    }

    public string Recipient
    {
      set;
      get;
    }

    /// <summary>
    /// Nullable, so a collection without a processing time holds null here.
    /// </summary>
    public DateTime? Processed
    {
      set;
      get;
    }

    /// <summary>
    /// Read by IncludeSource and IncludeRendition: 0 includes both, 1 only source, 2 only
    /// rendition, and any other value includes neither.
    /// </summary>
    public int IncludeContent
    {
      get;
      set;
    }

    public bool IncludeSource
    {
      get
      {
        // Example: IncludeContent 1 makes this true and IncludeRendition false.
        return ((this.IncludeContent == 0) || (this.IncludeContent == 1));
      }
    }

    public bool IncludeRendition
    {
      get
      {
        // Example: IncludeContent 3 makes both this and IncludeSource false.
        return ((this.IncludeContent == 0) || (this.IncludeContent == 2));
      }
    }

    public bool Shared
    {
      get;
      set;
    }

    public bool CanDelete
    {
      get;
      set;
    }

    public bool CanChangeSharedStatus
    {
      get;
      set;
    }
    
    public int DocumentCount
    {
      get;
      set;
    }

    public int ObjectTagCount
    {
      get;
      set;
    }

    public string ManifestName
    {
      get; 
      set; 
    }


    public string Note
    {
      get; 
      set; 
    }

    /// <summary>
    /// No constructor creates this list, so it is null until assigned.
    /// </summary>
    public List<string> FinalURLs
    {
      get;
      set;
    }

    public int ProjectID
    {
      get;
      set;
    }

    public string ProjectName
    {
      get;
      set;
    }
  }
}
