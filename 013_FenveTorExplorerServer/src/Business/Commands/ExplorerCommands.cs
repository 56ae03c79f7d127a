/*
 * Provides a lazily created singleton registry. On first use it reflects over the executing
 * assembly, keeping concrete non-dynamic ICommand types keyed by Name and one instance of each
 * concrete DynamicCommandProvider as a template. GetCommandsCore builds a per-request list from
 * the static commands whose CanExecute passes, plus the commands from fresh provider instances
 * given the request context. GetCommands turns that list into BusinessCommand descriptors, and
 * CreateCommand picks one of its entries by name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Commands;
using FenveTor.Explorer.Common.Commands;
using ICommand = FenveTor.Explorer.Common.Commands.ICommand;
using NameValuePair = FenveTor.Explorer.Common.BusinessObjects.Layouts.Commands.NameValuePair;

namespace FenveTor.ExplorerServer.Business.Commands
{
    public class ExplorerCommands
    {
        /// <summary>
        /// Lazy's default thread-safe mode runs the scanning constructor only once, even when
        /// Provider is first read concurrently.
        /// </summary>
        private static readonly Lazy<ExplorerCommands> _singletonInstance = new Lazy<ExplorerCommands>(() => new ExplorerCommands());
        /// <summary>
        /// Keyed by command Name; if two types report the same Name, the one scanned later replaces
        /// the earlier through the indexer assignment in the constructor.
        /// </summary>
        private readonly Dictionary<string, Type> _commandTypes;
        /// <summary>
        /// These instances serve only as type templates, because GetCommandsCore creates new
        /// providers from their types.
        /// </summary>
        private readonly List<DynamicCommandProvider> _commandProviders;

        public Collection<ICommand> GetCommandsCore(string repositoryName, string viewID, BusinessObjectCategory category, IEnumerable<BatchOperationItem> items)
        {
            Collection<ICommand> commands = new Collection<ICommand>();

            foreach (var type in _commandTypes.Values)
            {
                // This instance is only a probe for CanExecute; a separate new instance is added
                // to the result.
                ICommand command = Activator.CreateInstance(type) as ICommand;

                // Recomputed for each registered type, so items is enumerated once per type and
                // must be re-enumerable.
                var objectIDs = (from p in items select p.ID).ToList();

                // Passes null for the arguments dictionary and the same ID list on every probe.
                if (command.CanExecute(new ExplorerCommandArgs(repositoryName, viewID, category, objectIDs, null)))
                {
                    commands.Add(Activator.CreateInstance(type) as ICommand);
                }
            }

            // Each provider type needs a public parameterless constructor, since
            // Activator.CreateInstance is called on every request.
            foreach (var provider in _commandProviders.Select(p => (DynamicCommandProvider)Activator.CreateInstance(p.GetType())))
            {
                // A fresh provider is created per call, so the context set on it is not shared
                // across concurrent calls.
                provider.SetContext(repositoryName, viewID, category, items);
                foreach (var command in provider.GetCommands())
                {
                    commands.Add(command);
                }
            }

            return commands;
        }

        public Collection<BusinessCommand> GetCommands(string repositoryName, string viewID, BusinessObjectCategory category, IEnumerable<BatchOperationItem> items)
        {
            Collection<BusinessCommand> businessCommands = new Collection<BusinessCommand>();
            foreach (var command in GetCommandsCore(repositoryName, viewID, category, items))
            {
                // Dynamic commands carry a caption, an image index, the IsDynamic flag and a fixed
                // parameter pair; static commands carry only their name.
                if (command is DynamicCommandBase)
                {
                    var dynamicCommand = command as DynamicCommandBase;

                    BusinessCommand businessCommand = new BusinessCommand
                    {
                        Name = dynamicCommand.Name,
                        DynamicCaption = dynamicCommand.DynamicCaption,
                        ImageIndex = dynamicCommand.ImageIndex,
                        IsDynamic = true
                    };

                    // Every dynamic command gets this same literal name/value pair.
                    businessCommand.Parameters.Add(new NameValuePair { Name = "ACTION_KEY", Value = "ACTION_VALUE" });

                    businessCommands.Add(businessCommand);
                }
                else
                {
                    businessCommands.Add(new BusinessCommand { Name = command.Name });
                }
            }

            return businessCommands;
        }

        public ICommand CreateCommand(string commandID, string repositoryName, string viewID, BusinessObjectCategory category, IEnumerable<BatchOperationItem> items)
        {
            // Rebuilds the whole list, including CanExecute checks, so a command that is not
            // executable in this context is not found. The first case-insensitive match wins, with
            // static types checked before provider commands.
            foreach (var command in GetCommandsCore(repositoryName, viewID, category, items))
            {
                if (command.Name.Equals(commandID, StringComparison.OrdinalIgnoreCase))
                {
                    return command;
                }
            }

            // Also reached when the command exists but its CanExecute returned false for this
            // context.
            throw new NotSupportedException(string.Format("Command \"{0}\" is not supported.", commandID));

        }


        public static ExplorerCommands Provider
        {
            get { return _singletonInstance.Value; }
        }

        private ExplorerCommands()
        {
            _commandTypes = new Dictionary<string, Type>();
            _commandProviders = new List<DynamicCommandProvider>();
            // Only types defined in the currently executing assembly are registered.
            var types = Assembly.GetExecutingAssembly().GetTypes();

            foreach (var type in types)
            {

                // Dynamic commands are skipped here because they come from providers. Every type
                // that matches must have a public parameterless constructor.
                if (typeof(ICommand).IsAssignableFrom(type) && !type.IsAbstract && !typeof(DynamicCommandBase).IsAssignableFrom(type))
                {
                    // Instantiated only to read its Name for the registry key.
                    ICommand command = (ICommand)Activator.CreateInstance(type);
                    _commandTypes[command.Name] = type;
                }

                if (typeof(DynamicCommandProvider).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    DynamicCommandProvider command = (DynamicCommandProvider)Activator.CreateInstance(type);
                    _commandProviders.Add(command);
                }


            }
        }
    }
}
