using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects
{
    /// <summary>
    /// Categories that classify Business Objects (BO)
    /// </summary>
    [Serializable]
    public enum BusinessObjectCategory
    {
       /// <summary>
       /// Implicit values follow declaration order, with Document as 0.
       /// </summary>
       Document, 
       ObjectTag, 
       Area,
       Folder
    }
}
