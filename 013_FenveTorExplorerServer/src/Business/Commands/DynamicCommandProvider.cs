/*
 * Base for providers that build dynamic commands for one request context. ExplorerCommands creates
 * a fresh provider per request, calls SetContext with the repository, view, category and items,
 * and then reads GetCommands.
 */
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks;
using FenveTor.Explorer.Common.Commands;

namespace FenveTor.ExplorerServer.Business.Commands
{

    public abstract class DynamicCommandProvider : IDynamicCommandProvider
    {
        public abstract IList<DynamicCommandBase> GetCommands();

        /// <summary>
        /// Copies into a new list because IList&lt;DynamicCommandBase&gt; cannot be used as
        /// IList&lt;ICommand&gt;, since IList&lt;T&gt; is invariant.
        /// </summary>
        IList<ICommand> IDynamicCommandProvider.GetCommands()
        {
            List<ICommand> commands = new List<ICommand>();
            foreach(var command in GetCommands())
            {
                commands.Add(command);
            }
            return commands;
        }

        /// <summary>
        /// Call this before GetCommands so that subclasses can read the context from the properties
        /// below.
        /// </summary>
        public void SetContext(string repositoryName, string viewID, BusinessObjectCategory category, IEnumerable<BatchOperationItem> items)
        {
            RepositoryName = repositoryName;
            ViewID = viewID;
            Category = category;
            Items = items;
        }

        public string RepositoryName { get; set; }
        public string ViewID { get; set; }
        public BusinessObjectCategory Category { get; set; }
        public IEnumerable<BatchOperationItem> Items { get; set; }
    }
}
