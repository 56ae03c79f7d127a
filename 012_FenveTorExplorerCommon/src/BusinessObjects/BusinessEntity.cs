using System;

namespace FenveTor.Explorer.Common.BusinessObjects
{
  /// <summary>
  /// Base for all BusinessLayer Object classes
  /// </summary>
  [Serializable]
  public abstract class BusinessEntity
  {
    /// <summary>
    /// No initialization by purpose.
    /// </summary>
    protected BusinessEntity()
    {
    }
  }
}
