using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;

using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;

namespace FenveTor.EnterpriseService.ServerUtility.Supports
{
    /// <summary>
    /// This class deals with the way PCS detects aborted tasks. The concept is base on sliding task lifetime.
    /// - Tasks 'slide' lifetime by calling methods on PCS (e.g. immediately after the task is signaled to start, polling etc.)
    /// - PCS detects aborted tasks by checking elapsed time (from the last time the task accessed the Enterprise Services);
    /// - If elapsed time is greater than the configured response threshold, PCS will poll database to query the current task status 
    /// - If PCS fails to get task status (after an allowed number of failed attempts), the task is considered aborted and the user is notified by e-mail message
    /// </summary>
    public sealed class TaskLifetime
    {
        /// <summary>
        /// Registers a task for failure mail; tasks without failure notification are ignored, and a
        /// token seen already is not added twice.
        /// </summary>
        public void Observe(NotificationSettings ns, string taskToken, string taskDescription)
        {
            Task.Factory.StartNew(() => 
                {
                    if (ns != null && ns.NotifyOnFailure)
                    {
                        lock (_cacheItems)
                        {
                            if (_cacheItems.FirstOrDefault(p => p.TaskToken.Equals(taskToken, StringComparison.OrdinalIgnoreCase)) != null)
                                return;

                            _cacheItems.Add(new TaskInfoCacheItem()
                            {
                                LastAccessTime = DateTime.Now,
                                NotificationSettings = ns,
                                TaskDescription = taskDescription,
                                TaskToken = taskToken,
                            });
                        }
                    }
                });
        }

        public void SlideTaskLifetime(TaskProgressCompact progress)
        {
            if (progress != null)
            {
                Task.Factory.StartNew(() =>
                {                    
                    // Works on a copy so the list can change during the scan; this path does not
                    // take _syncRoot.
                    var q = _cacheItems.ToList();
                    foreach (var item in q)
                    {
                        if (item.TaskToken.Equals(progress.ExecID, StringComparison.OrdinalIgnoreCase))
                        {
                            item.LastAccessTime = DateTime.Now;

                            // A completed task no longer needs watching.
                            if (progress.Status.IsCompleted())
                            {
                                lock (_cacheItems)
                                {
                                    _cacheItems.Remove(item);
                                }
                            }
                            return;
                        }
                    }
                });
            }
        }

        [Serializable]
        class TaskInfoCacheItem
        {
            public string TaskToken { get; set; }
            public NotificationSettings NotificationSettings { get; set; }
            public string TaskDescription { get; set; }
            public DateTime LastAccessTime { get; set; }
        }

        #region [ Singleton Instance ]

        static object _syncRoot = new object();
        private static readonly Lazy<TaskLifetime> _instance = new Lazy<TaskLifetime>(() => new TaskLifetime());

        /// <summary>
        /// Singleton instance of PCS Task Lifetime Manager
        /// </summary>
        public static TaskLifetime Manager { get { return _instance.Value; } }
        #endregion 

        Timer _timer;
        List<TaskInfoCacheItem> _cacheItems;
        /// <summary>
        /// Minutes of silence after which a task's status is queried.
        /// </summary>
        int _responseThreashold; // in minutes

        private TaskLifetime()
        {
            _cacheItems = new List<TaskInfoCacheItem>();
            _responseThreashold = 5; // 5 minutes
            _timer = new Timer();
            _timer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            // Every ten seconds the list is scanned; the timer runs for the life of the process.
            _timer.Interval = 10000; // 10 seconds            
            _timer.Enabled = true;
        }

        void OnTimedEvent(object sender, ElapsedEventArgs e)
        {
            Task.Factory.StartNew(() =>
                {
                    // snapshot of currently cached items
                    var q = _cacheItems.ToList();

                    // local device current date/time (TaskInfoCacheItem.LastAccessTime refers to local device date/time)
                    var currentTime = DateTime.Now;

                    // Looked up from the local catalog each tick, so it throws when no
                    // configuration service is enlisted.
                    var configService = Wcf.Catalog.GetService<IConfigurationService>();

                    foreach (var item in q)
                    {
                        var elapsed = currentTime.Subtract(item.LastAccessTime);
                        // With a threshold of 5, an item last touched six minutes ago is queried
                        // on every tick until it completes or slides.
                        if (elapsed.TotalMinutes > _responseThreashold)
                        {
                            Task.Factory.StartNew(() =>
                                {
                                    // Each overdue item gets its own task, so a slow query can
                                    // overlap with the next tick's query for the same item.
                                    var taskStatus = configService.GetTaskNotification(new TaskToken { ExecutionID = item.TaskToken });
                                    if (taskStatus.Status.IsCompleted())
                                    {
                                        lock (_cacheItems)
                                        {
                                            _cacheItems.Remove(item);
                                        }

                                        // if task failed or was aborted, notify user
                                        if (taskStatus.Status == TaskExecutionStatus.Failed || taskStatus.Status == TaskExecutionStatus.Aborted)
                                        {
                                            // Mail is sent only for failed or aborted tasks; other
                                            // completions are dropped silently.
                                            MailHelper.SendMail(item.NotificationSettings, string.Format("{0} aborted.", item.TaskDescription), string.Format("Execution of task was '{0}'.", item.TaskDescription));
                                        }
                                    }
                                    else
                                    {
                                        // if task is orphaned, change status to 'Aborted'
                                        configService.DetectAbortedTasks(); 
                                    }
                                }
                            );
                        }
                    }
                }
            );
        }

    }
}
