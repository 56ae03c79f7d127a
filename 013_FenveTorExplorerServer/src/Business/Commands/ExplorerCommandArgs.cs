/*
 * Command arguments that add a required, read-only repository name, plus a view ID and a category,
 * to the base CommandArgs object IDs and arguments.
 */
using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.Commands;

namespace FenveTor.ExplorerServer.Business.Commands
{
    public class ExplorerCommandArgs : CommandArgs
    {
        public ExplorerCommandArgs(string repositoryName, string viewID, BusinessObjectCategory category, IEnumerable<string> objectIDs, IDictionary<string, object> arguments)
            : base(objectIDs, arguments)
        {
            // A whitespace-only name is also rejected, with ArgumentNullException even though the
            // value is not null. ExplorerCommands builds these args for every CanExecute probe, so
            // a blank name fails there.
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
