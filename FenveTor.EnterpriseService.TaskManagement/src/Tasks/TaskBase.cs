using System;
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks
{
    /// <summary>
    /// Base of every task the engine runs. A task class carries a <see cref="TaskDefinitionAttribute"/>
    /// and does its work in <see cref="ExecuteCore"/>.
    /// </summary>
    public abstract class TaskBase
    {
        private ExecutionContext _context;

        protected abstract void ExecuteCore(ExecutionContext context);

        /// <summary>
        /// True once cancellation of this execution has been requested.
        /// </summary>
        protected bool CancellationPending
        {
            get { return _context != null && _context.Progress != null && _context.Progress.CancellationPending; }
        }

        protected void WriteErrorToEvenLog(Exception exception)
        {
            BCEvents.Log.WriteLog(exception, LogCategory.Error, LogPriority.High);
        }

        internal void Execute(ExecutionContext context)
        {
            _context = context;
            ExecuteCore(context);
        }
    }
}
