/*
 * Defines two command types for the explorer command framework. The first is an abstract base for
 * commands that providers produce at request time; each one is named by its runtime type's full
 * name and carries a caption and an image index. The second is a sealed property-editing command
 * that does its work only through collection processing. It reads a "PropertiesToSet" dictionary
 * from the task input's user data, turns each entry into a Property, and hands the selected item
 * IDs to the explorer client service in one call. Its single-item Validate and Execute hooks do
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks;
using FenveTor.ExplorerServer.Services.Explorer;

namespace FenveTor.ExplorerServer.Business.Commands
{
    public abstract class DynamicCommandBase : ExplorerCommandBase
    {
        public override string Name
        {
            // Uses the concrete subclass's full type name, so every dynamic command gets a
            // distinct name without overriding this, and ExplorerCommands.CreateCommand can match
            // it case-insensitively.
            get { return GetType().FullName; }
        }

        public abstract string DynamicCaption { get; set; }
        public abstract int ImageIndex { get; set; }

        protected DynamicCommandBase() { }
    }

    public sealed class EditPropertyCommand : ExplorerCommandBase
    {
        public override string Name
        {
            // This fixed name is the key under which ExplorerCommands registers the type and by
            // which CreateCommand finds it.
            get { return "EditPropertyCommand"; }
        }

        /// <summary>
        /// Overrides the base default of false and pairs with the ProcessCollection override below,
        /// which would otherwise throw NotSupportedException.
        /// </summary>
        public override bool SupportsCollectionProcessing()
        {
            return true;
        }

        public override void ProcessCollection(ExplorerOperationTaskInput input, Action<string> itemProgressedCallback)
        {
            // Returns silently without updating when user data is empty or "PropertiesToSet" is
            // missing or not a Dictionary<string, object>, because TryGetValue leaves null and the
            // as-cast yields null.
            if (input.UserData.Any())
            {
                var propertiesToSet = new List<Explorer.Common.BusinessObjects.Property>();
                object propertiesToSetVal;
                input.UserData.TryGetValue("PropertiesToSet", out propertiesToSetVal);
                var properties = propertiesToSetVal as Dictionary<string, object>;
                if (properties == null) return;
                foreach (var o in properties.Keys)
                {
                    // For example, {"Title": "X", "Rev": 2} becomes two Property objects with
                    // matching Name and Value, in dictionary enumeration order.
                    propertiesToSet.Add(new Explorer.Common.BusinessObjects.Property() {Name = o, Value = properties[o]});
                }

                // Every selected item's ID goes into a single update call, and the progress
                // callback is passed through unchanged.
                DaldeVik.Application.Resolve<IExplorerClientService>()
                    .UpdatePropertyValuesForRevisions(input.Repository, input.Category,
                                                      input.Items.Select(i => i.ID).ToList(), propertiesToSet,
                                                      itemProgressedCallback);
            }
        }

        public override bool CanExecute(ExplorerCommandArgs args)
        {
            // The check is repository-wide and ignores args.ObjectIDs; GetCommandsCore uses it to
            // decide whether this command is offered at all.
            return DaldeVik.Application.Resolve<IExplorerClientService>()
                .CheckGlobalPermission(args.RepositoryName, Explorer.Common.BusinessObjects.Security.ItemPermission.EditProperty);
        }

        public override Dictionary<string, object> GetCommandParameters(ExplorerCommandArgs args)
        {
            var parameters = new Dictionary<string, object>();

            return parameters;
        }

        public override void Initialize(ExplorerCommandArgs args) { }

        public override void Terminate(ExplorerCommandArgs args) { }

        public override void Validate(ExplorerExecuteCommandArgs args) { }

        public override void Execute(ExplorerExecuteCommandArgs args) { }
    }
}
