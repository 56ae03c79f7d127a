/*
 * Adapts ICommand to explorer-specific argument types. Explicit interface members cast the generic
 * args with `as` and forward them to abstract, strongly typed members. Collection processing is
 * opt-in: by default SupportsCollectionProcessing returns false and ProcessCollection throws.
 */
using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks;
using FenveTor.Explorer.Common.Commands;

namespace FenveTor.ExplorerServer.Business.Commands
{
    public abstract class ExplorerCommandBase : ICommand
    {
        public abstract string Name { get; }
        public abstract bool CanExecute(ExplorerCommandArgs args);
        public abstract Dictionary<string, object> GetCommandParameters(ExplorerCommandArgs args);
        public abstract void Initialize(ExplorerCommandArgs args);
        public abstract void Terminate(ExplorerCommandArgs args);
        public abstract void Validate(ExplorerExecuteCommandArgs args);
        public abstract void Execute(ExplorerExecuteCommandArgs args);

        public virtual void ProcessCollection(ExplorerOperationTaskInput input, Action<string> itemProgressedCallback)
        {
            // Subclasses that override this should also make SupportsCollectionProcessing return
            // true, as EditPropertyCommand does.
            throw new NotSupportedException();
        }

        public virtual bool SupportsCollectionProcessing()
        {
            return false;
        }

        string ICommand.Name
        {
            get { return Name; }
        }

        bool ICommand.CanExecute(CommandArgs args)
        {
            // If args is not an ExplorerCommandArgs, `as` yields null and the typed override
            // receives null instead of an InvalidCastException; the forwarders below behave the
            // same way.
            return CanExecute(args as ExplorerCommandArgs);
        }

        Dictionary<string, object> ICommand.GetCommandParameters(CommandArgs args)
        {
            return GetCommandParameters(args as ExplorerCommandArgs);
        }

        void ICommand.Initialize(CommandArgs args)
        {
            Initialize(args as ExplorerCommandArgs);
        }

        void ICommand.Terminate(CommandArgs args)
        {
            Terminate(args as ExplorerCommandArgs);
        }

        void ICommand.Validate(ExecuteCommandArgs args)
        {
            // Validate and Execute expect the execute-time subclass ExplorerExecuteCommandArgs,
            // not ExplorerCommandArgs.
            Validate(args as ExplorerExecuteCommandArgs);
        }

        void ICommand.Execute(ExecuteCommandArgs args)
        {
            Execute(args as ExplorerExecuteCommandArgs);
        }
    }
}
