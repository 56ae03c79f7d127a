/*
 * Input for the full-text indexing task; assigning RepositoryName also sets UniqueInputID from it.
 */
using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Indexing
{
    [Serializable]
    public class FtiTaskInput : TaskInputBase
    {
        private string _repositoryName { get; set; }

        public string RepositoryName
        {
            get { return _repositoryName; }
            set
            {
                _repositoryName = value;
                // For example, a repository named "Main" gives "Full-Text Index - Main".
                UniqueInputID = string.Format("Full-Text Index - {0}", value);
            }
        }
    }
}
