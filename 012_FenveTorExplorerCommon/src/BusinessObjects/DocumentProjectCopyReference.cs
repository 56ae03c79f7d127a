/*
 * Pairs a master document with one project copy of it, together with that copy's
 * ProjectCopyStatus.
 */
using System;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  [Serializable]
  public class DocumentProjectCopyReference : BusinessEntity
  {
    public Document Master
    {
      get;
      set;
    }

    public Document ProjectCopy
    {
      get;
      set;
    }

    public ProjectCopyStatus Status
    {
      get;
      set;
    }
  }
}
