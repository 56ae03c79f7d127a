using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace IXMEFEN.MeridianEdm.Domain.Threading
{
    /// <summary>
    /// Provides a TaskScheduler that dedicates a set of threads to run tasks with Single Thread Apartment (STA).
    /// Use <see cref="StaTaskScheduler"/> to create STA threads in case you need to use STA specific COM libraries inside it.
    /// </summary>
    public sealed class StaTaskScheduler : TaskScheduler, IDisposable
    {
        /// <summary>
        /// Set to null by Dispose, which is how a second Dispose call knows there is nothing left
        /// to do.
        /// </summary>
        private BlockingCollection<Task> _tasks;
        private readonly List<Thread> _threads;

        /// <summary>Initializes a new instance of the StaTaskScheduler class with the specified concurrency level.</summary>
        /// <param name="numberOfThreads">The number of threads that should be created and used by this scheduler.</param>
        public StaTaskScheduler(int numberOfThreads)
        {
            // Validate arguments
            if (numberOfThreads < 1) throw new ArgumentOutOfRangeException("numberOfThreads");

            // Initialize the tasks collection
            _tasks = new BlockingCollection<Task>();

            // Create the threads to be used by this scheduler
            _threads = Enumerable.Range(0, numberOfThreads).Select(i =>
            {
                // Each worker drains the shared queue until CompleteAdding is called and the queue
                // is empty, then its loop ends and the thread exits.
                var thread = new Thread(() =>
                {
                    // Continually get the next task and try to execute it.
                    // This will continue until the scheduler is disposed and no more tasks remain.
                    foreach (var t in _tasks.GetConsumingEnumerable())
                    {
                        // The result is ignored because TryExecuteTask returns false for a task
                        // that already ran or was cancelled, and such a task must simply be
                        // skipped.
                        TryExecuteTask(t);
                    }
                })
                {
                    // Background threads do not keep the process alive if Dispose is never called.
                    IsBackground = true
                };
                // Apartment state must be set before Start; setting it on a running thread fails.
                thread.SetApartmentState(ApartmentState.STA);
                return thread;
            }).ToList();

            // Start all of the threads
            _threads.ForEach(t =>
            {
                t.Start();
            });
        }

        /// <summary>Queues a Task to be executed.</summary>
        /// <param name="task">The task to be executed.</param>
        protected override void QueueTask(Task task)
        {
            // Add the task to the list of tasks to be processed.  If there aren't enough
            // threads in the pool to service the added task, it will be serviced as soon
            // as one becomes available.
            _tasks.Add(task);
        }

        /// <summary>Provides a list of the scheduled tasks for the debugger to consume.</summary>
        /// <returns>An enumerable of all tasks currently scheduled.</returns>
        protected override IEnumerable<Task> GetScheduledTasks()
        {
            // Serialize the contents of the blocking collection of tasks for the debugger
            return _tasks.ToArray();
        }

        /// <summary>Determines whether a Task may be inlined.</summary>
        /// <param name="task">The task to be executed.</param>
        /// <param name="taskWasPreviouslyQueued">Whether the task was previously queued.</param>
        /// <returns>true if the task was successfully inlined; otherwise, false.</returns>
        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            // Only inline if the current thread is an STA thread
            return Thread.CurrentThread.GetApartmentState() == ApartmentState.STA
                   && TryExecuteTask(task);
        }

        /// <summary>Gets the maximum concurrency level supported by this scheduler.</summary>
        public override int MaximumConcurrencyLevel => _threads.Count;

        /// <summary>
        /// Stops accepting tasks, waits for every worker to finish the tasks already queued, then
        /// releases the queue.
        /// </summary>
        public void Dispose()
        {
            if (_tasks == null) return;
            _tasks.CompleteAdding();
            foreach (var thread in _threads)
            {
                // Blocks until queued work completes; calling Dispose from one of this scheduler's
                // own threads would make that thread wait on itself.
                thread.Join();
            }
            _tasks.Dispose();
            _tasks = null;
        }
    }
}
