using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace FenveTor.EnterpriseService.Common.Threading.Tasks
{
	/// <summary>
	/// Represents an STA task scheduler.
	/// </summary>
	public sealed class StaTaskScheduler : TaskScheduler, IDisposable
	{
		// list pending tasks to be schedule
		private BlockingCollection<Task> _tasks;

		// lists of threads to be used
		private readonly List<Thread> _threads;

		/// <summary>
		/// Creates an STA job 
		/// </summary>
		/// <param name="numberOfThreads">Number of threads used when this STA scheduler is active.</param>
		public StaTaskScheduler(int numberOfThreads)
		{
			// inputs must be checked prior to construction
			if (numberOfThreads < 1) throw new ArgumentOutOfRangeException("numberOfThreads");

			// initialize the tasks collection
			_tasks = new BlockingCollection<Task>();

			// create the threads to be used by this scheduler
			_threads = Enumerable.Range(0, numberOfThreads).Select(i =>
			{
				// Each worker blocks on the queue and exits only after CompleteAdding once the
				// queue is empty.
				var thread = new Thread(() =>
				{
					// continuously get and execute tasks until
					// the scheduler is disposed and no more tasks remain
					foreach (var t in _tasks.GetConsumingEnumerable())
					{
						// The scheduler captures exceptions in the task itself, so a failing task
						// does not stop its worker thread.
						TryExecuteTask(t);
					}
				})
				{
					//  mark the thread as a background thread
					IsBackground = true
				};

				// set the thread to be STA mode
				thread.SetApartmentState(ApartmentState.STA);

				// returns the created and configure thread
				return thread;
			}).ToList();

			// start all of the threads
			_threads.ForEach(t => t.Start());
		}

		/// <summary>
		/// Queues a Task to be executed by the scheduler
		/// </summary>
		/// <param name="task">The task to be queued.</param>
		protected override void QueueTask(Task task)
		{
			// Throws once Dispose has called CompleteAdding.
			_tasks.Add(task);
		}

		protected override IEnumerable<Task> GetScheduledTasks()
		{
			// A snapshot for debuggers; the live queue may change right after it is taken.
			return _tasks.ToArray();
		}

		protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
		{
			// determines whether the provided Task can be executed synchronously
			// in this call, and if it can, executes it
			return (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA) &&
				TryExecuteTask(task);
		}

		/// <summary>
		/// Gets the maximum concurrency level this scheduler is able to support.
		/// </summary>
		public override int MaximumConcurrencyLevel { get { return _threads.Count; } }

		/// <summary>
		/// Cleans up the scheduler by indicating that no more tasks will be queued.
		/// This method blocks until all threads successfully shutdown.
		/// </summary>
		public void Dispose()
		{
			// cleanup
			if (_tasks != null)
			{
				// indicate that no new tasks will be coming in
				_tasks.CompleteAdding();

				// wait for all of the threads go away
				foreach (var thread in _threads)
				{
					// Blocks until queued tasks drain, so calling Dispose from one of the worker's
					// own tasks would never return.
					thread.Join();
				}

				// releases the tasks collection
				_tasks.Dispose();
				// Nulled so a second Dispose call does nothing.
				_tasks = null;
			}

		}
	}
}
