/*
 * Pairs a folder's display name with its identifier.
 */
using System;
namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects
{
    [Serializable]
    public class FolderWithID
    {
        public string FolderName { get; set; }

        public string FolderID { get; set; }
    }
}
