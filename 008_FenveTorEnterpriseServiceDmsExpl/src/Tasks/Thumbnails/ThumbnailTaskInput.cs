/*
 * Serializable task input that carries a repository name. Setting RepositoryName also sets
 * UniqueInputID, e.g. "Main" gives "Thumbnail Generation - Main", so all inputs for the same
 * repository share one ID.
 */
using System;
using System.Security.AccessControl;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Thumbnails
{
    [Serializable]
    public class ThumbnailTaskInput : TaskInputBase
    {
        /// <summary>
        /// Private backing store; UniqueInputID is set only through the RepositoryName setter.
        /// </summary>
        private string _repositoryName
        {
            get;
            set;
        }
        public string RepositoryName
        {
            get
            {
                return _repositoryName;
            }
            set
            {
                _repositoryName = value;
                UniqueInputID = string.Format("Thumbnail Generation - {0}", value);
            }
        }
    }
}
