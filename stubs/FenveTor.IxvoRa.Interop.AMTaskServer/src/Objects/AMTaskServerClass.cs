// Stand-in for the vault's task-server COM type library AMTaskServer (interop assembly FenveTor.IxvoRa.Interop.AMTaskServer): the task queue, kept in memory.
namespace FenveTor.IxvoRa.Interop.AMTaskServer
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The task server's queue. Submitted tasks are kept in memory in the order of their start
    /// time and priority; there is no task host here to run the task objects.
    /// </summary>
    public partial class AMTaskServerClass
    {
        private readonly List<SubmittedTask> _tasks = new List<SubmittedTask>();
        private bool _paused;

        public void SubmitTask(string progID, ref object argsObject, DateTime startTime, int priority, string currentObjectID, string machineName, string dataStoreName, string vaultName, string workAreaID, string userName)
        {
            if (string.IsNullOrEmpty(progID))
            {
                throw new ArgumentException("A task needs the ProgID of its task object.", "progID");
            }
            lock (_tasks)
            {
                _tasks.Add(new SubmittedTask
                {
                    ProgID = progID, Arguments = argsObject, StartTime = startTime, Priority = priority, CurrentObjectID = currentObjectID,
                    MachineName = machineName, DataStoreName = dataStoreName, VaultName = vaultName, WorkAreaID = workAreaID, UserName = userName
                });
                _tasks.Sort((a, b) => a.StartTime != b.StartTime ? a.StartTime.CompareTo(b.StartTime) : b.Priority.CompareTo(a.Priority));
            }
        }

        public int Count
        {
            get { lock (_tasks) { return _tasks.Count; } }
        }

        public void ClearAll()
        {
            lock (_tasks) { _tasks.Clear(); }
        }

        public void Pause()
        {
            _paused = true;
        }

        public void Start()
        {
            _paused = false;
        }

        private sealed class SubmittedTask
        {
            public string ProgID;
            public object Arguments;
            public DateTime StartTime;
            public int Priority;
            public string CurrentObjectID;
            public string MachineName;
            public string DataStoreName;
            public string VaultName;
            public string WorkAreaID;
            public string UserName;
        }
    }
}
