/*
 * Runs a task made of modules: all modules are initialized, the provider builds the work item
 * list, and each item goes through every processing module, then every finalizer module, before it
 * counts as passed or failed. After the items, each finalizer closes the run, the provider gets
 * the counts and each module's total time is reported. Progress goes out once before the loop and
 * again after each item.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using FenveTor.EnterpriseService.TaskManagement.Contracts.Messages;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity
{
    /// <summary>
    /// Task built from modules: the provider module lists the work items, each item goes through
    /// the processing modules in order and then the finalizer modules. A failing item is logged
    /// as failed and the run goes on with the next one.
    /// </summary>
    public abstract class ModularizedTaskBase : TaskBase
    {
        protected abstract IEnumerable<IModule> GetModules(ExecutionContext context);

        protected sealed override void ExecuteCore(ExecutionContext context)
        {
            var modules = GetModules(context).Cast<Module>().ToList();
            var provider = modules.OfType<ProviderModuleBase>().FirstOrDefault();
            if (provider == null)
                throw new InvalidOperationException("The task has no provider module.");

            var processors = modules.OfType<ModuleBase>().ToList();
            var finalizers = modules.OfType<FinalizerModuleBase>().ToList();
            // Keys are module instances, so the same instance listed twice makes ToDictionary
            // throw; each key starts at zero, which Measure needs because it adds to an existing
            // entry.
            var elapsed = modules.ToDictionary(m => m, m => 0L);

            foreach (var module in modules)
            {
                if (!module.Initialize(context))
                    throw new InvalidOperationException(string.Format("Module '{0}' failed to initialize.", module.DisplayName));
            }

            context.Progress.ReportMessage(provider.DisplayName);
            var workItems = Measure(elapsed, provider, () => provider.LoadWorkItems());

            int total = workItems.Count, passed = 0, failed = 0;
            context.Progress.ReportProgress(total, passed, failed, null);

            foreach (var item in workItems)
            {
                if (CancellationPending)
                    throw new TaskCancellationException();

                context.ReportWorkItem(WorkItemEventKind.Loaded, item);

                var current = item;
                try
                {
                    foreach (var processor in processors)
                        current = Measure(elapsed, processor, () => processor.ProcessWorkItem(current)) ?? current;

                    foreach (var finalizer in finalizers)
                        current = Measure(elapsed, finalizer, () => finalizer.FinalizeWorkItem(current)) ?? current;

                    // Unless a module marked it Failed, the item ends Succeeded, even if it is
                    // still Pending.
                    if (current.Status != WorkItemStatus.Failed)
                        current.Status = WorkItemStatus.Succeeded;
                }
                catch (Exception ex)
                {
                    // The failure is recorded on the last item a module returned, not necessarily
                    // the one loaded. E.g. three items where the second throws end with passed 2,
                    // failed 1.
                    current.Status = WorkItemStatus.Failed;
                    current.StatusDetails = ex.Message;
                }

                if (current.Status == WorkItemStatus.Succeeded)
                {
                    passed++;
                    context.ReportWorkItem(WorkItemEventKind.Completed, current);
                }
                else
                {
                    failed++;
                    context.ReportWorkItem(WorkItemEventKind.Failed, current);
                }

                context.Progress.ReportProgress(total, passed, failed, null);
            }

            // Reached only if the loop was not cancelled; a finalizer that throws here skips the
            // provider callback and the time reports.
            foreach (var finalizer in finalizers)
                Measure(elapsed, finalizer, () => { finalizer.FinalizeModule(); return true; });

            provider.OnTaskExecutionCompleted(total, passed, failed);

            foreach (var measure in elapsed)
                context.ReportPerformance(measure.Key.DisplayName, measure.Value);
        }

        /// <summary>
        /// Adds the elapsed milliseconds in finally, so a step that throws still has its time
        /// counted.
        /// </summary>
        private static T Measure<T>(Dictionary<Module, long> elapsed, Module module, Func<T> step)
        {
            var watch = Stopwatch.StartNew();
            try
            {
                return step();
            }
            finally
            {
                elapsed[module] += watch.ElapsedMilliseconds;
            }
        }
    }
}
