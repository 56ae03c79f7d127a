namespace FenveTor.Hyperion.Business.Facades.Explorer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using FenveTor.EnterpriseService.Contracts.DataContracts;
    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks;
    using FenveTor.EnterpriseService.Contracts.Discovery;
    using FenveTor.EnterpriseService.Contracts.Dms;
    using FenveTor.Explorer.Common.BusinessObjects.Layouts.Commands;
    using FenveTor.ExplorerServer;
    using FenveTor.ExplorerServer.Business.Commands;
    using FenveTor.ExplorerServer.Services.Collections;
    using FenveTor.Hyperion.Business.WebCache;

    /// <summary>
    /// The commands (batch operations) of the Explorer server for items of a view: which ones
    /// the in-process Explorer server offers, and the results of those the Enterprise Service ran.
    /// </summary>
    public static class ExplorerOperationsFacade
    {
        /// <summary>
        /// The commands the Explorer server offers for the items in the view (those whose
        /// CanExecute passes, and those of the dynamic command providers).
        /// </summary>
        public static List<BusinessCommand> LoadCommands(string repositoryName, string viewID, BusinessObjectCategory category, List<BatchOperationItem> items)
        {
            return ExplorerCommands.Provider.GetCommands(repositoryName, viewID, category, items).ToList();
        }

        /// <summary>
        /// The result of a command run by the Enterprise Service (ExecuteCommand), by its token
        /// alone (layout is the view the command was run in).
        /// </summary>
        public static BatchOperationTaskOutput GetCommandExecutionResult(TaskToken token, ViewLayout layout)
        {
            using (ServiceClientWrapper<IDaldeVikApplication> reference = ProxyFacade.GetDaldeVikApplicationClientContract())
            {
                return reference.Client.GetCommandExecutionResult(token);
            }
        }

        /// <summary>
        /// The commands for items of the user's (static) collection collectionName that process
        /// the collection as a whole (SupportsCollectionProcessing), such as the bulk property edit.
        /// A collection holds documents, so the commands are those for documents. Throws an
        /// ArgumentException when the user has no collection of that name.
        /// </summary>
        public static List<BusinessCommand> LoadCollectionCommands(string repositoryName, string viewID, string collectionName, IEnumerable<string> itemIDs)
        {
            if (DaldeVik.Application.Resolve<ICollectionsService>().GetCollectionByName(repositoryName, collectionName) == null)
                throw new ArgumentException(String.Format("Collection '{0}' is not recognized!", collectionName));

            List<BatchOperationItem> items = itemIDs.Select(id => new BatchOperationItem { ID = id }).ToList();
            return ExplorerCommands.Provider.GetCommandsCore(repositoryName, viewID, BusinessObjectCategory.Document, items)
                .OfType<ExplorerCommandBase>()
                .Where(command => command.SupportsCollectionProcessing())
                .Select(command => new BusinessCommand { Name = command.Name })
                .ToList();
        }
    }
}
