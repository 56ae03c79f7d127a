/*
 * Options attached to a processing list entry; the only option held is an issue reason.
 */
namespace FenveTor.Explorer.Common.BusinessObjects
{
  #region N/A

  using System;
  using System.Xml.Serialization;

  using FenveTor.EnterpriseService.Contracts.DataContracts.Common;

  #endregion
  [Serializable]
  public class ProcessingListEntityOptions
  {
    public ProcessingListEntityOptions()
    {}

    /// <summary>
    /// Copies IssueReason from opt; a null opt throws NullReferenceException.
    /// </summary>
    public ProcessingListEntityOptions(ProcessingListEntityOptions opt)
    {
      this.IssueReason = opt.IssueReason;
    }

    public string IssueReason
    {
      get;
      set;
    }

    /// <summary>
    /// Builds a new instance on each get, with IssueReason set to an empty string rather than null,
    /// so changing one returned Default never affects another.
    /// </summary>
    public static ProcessingListEntityOptions Default
    {
      get
      {
        return new ProcessingListEntityOptions
               {
                 IssueReason = String.Empty
               };
      }
    }
  }
}
