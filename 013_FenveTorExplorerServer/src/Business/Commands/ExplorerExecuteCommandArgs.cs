/*
 * Execute-time counterpart of ExplorerCommandArgs: it adds a required repository name, a view ID
 * and a category to ExecuteCommandArgs, which also carries a single object ID. ExplorerCommandBase
 * casts the Validate and Execute args to this type.
 */
using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.Commands;

namespace FenveTor.ExplorerServer.Business.Commands
{
    public class ExplorerExecuteCommandArgs : ExecuteCommandArgs
    {
        public ExplorerExecuteCommandArgs(string repositoryName, string viewID, BusinessObjectCategory category, IEnumerable<string> objectIDs, string objectID, IDictionary<string, object> arguments)
            : base(objectIDs, objectID, arguments)
        {
            // Blank or whitespace-only names throw ArgumentNullException, the same rule as
            // ExplorerCommandArgs.
            if (string.IsNullOrWhiteSpace(repositoryName))
                throw new ArgumentNullException("repositoryName");

            RepositoryName = repositoryName;
            ViewID = viewID;
            Category = category;
        }

        public string RepositoryName { get; private set; }
        public string ViewID { get; set; }
        public BusinessObjectCategory Category { get; set; }
    }
}
