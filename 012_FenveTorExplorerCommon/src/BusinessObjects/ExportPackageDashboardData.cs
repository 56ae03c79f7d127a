/*
 * Holds one row of export package dashboard data: a status, creation time and job name, an
 * optional processing time, and counts of documents and object tags.
 */
namespace FenveTor.Explorer.Common.BusinessObjects
{
  #region N/A

  using System;

  using FenveTor.EnterpriseService.Contracts.Dms; 

  #endregion

  [Serializable]
  public class ExportPackageDashboardData
  {
    public ExportPackageDashboardData()
    { }

    public StaticCollectionStatus Status
    {
      set;
      get;
    }

    public DateTime Created
    {
      set;
      get;
    }

    public string JobName
    {
      set;
      get;
    }


    /// <summary>
    /// Nullable, so a row without a processing time keeps null here.
    /// </summary>
    public DateTime? Processed
    {
      set;
      get;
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
  }
}
