/*
 * Groups dashboard rows under one repository name and start date; rows are read and added through
 * the Data list.
 */
namespace FenveTor.Explorer.Common.BusinessObjects
{
  #region N/A

  using System;
  using System.Collections.Generic; 

  #endregion

  [Serializable]
  public class ExportPackageDashboardDataSet
  {
    public ExportPackageDashboardDataSet()
	  { 
      // Starting with an empty list lets callers add rows at once, without a null check.
      this.Data = new List<ExportPackageDashboardData>();
    }

    public List<ExportPackageDashboardData> Data
    {
      get; 
      set; 
    }

    public string RepositoryName
    {
      get; 
      set; 
    }

    public DateTime StartDate
    {
      get;
      set;
    }
  }
}
