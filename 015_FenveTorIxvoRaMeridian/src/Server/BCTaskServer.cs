using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using FenveTor.IxvoRa.Interop;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Interop.AMTaskServer;
using FenveTor.IxvoRa.Interop.AMUI;
using FenveTor.IxvoRa.Meridian.Properties;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Use this interface to submit and control tasks to an Enterprise Task Server. For a detailed discussion about Enterprise Task Servers and Enterprise Tasks,
    /// see the $GarveTia Enterprise Server documentation.
    /// </summary>
    /// <remarks>
    /// Task servers are managed with the <b>Task Servers</b> utility or by a custom-developed application that has access to the Server Management API.
    /// Configuring  a task server involves specifying how many tasks it can handle concurrently, whether to start automatically, and whether local clients can pause it.
    /// </remarks>
    public class BCTaskServer : DisposableObject
    {
        private readonly IAMTaskServer _theTaskServer;

        internal new IAMTaskServer TheTaskServer
        {
            get
            {
                ThrowIfDisposed();
                return _theTaskServer;
            }
        }

        /// <summary>
        /// Creates a new <see cref="BCTaskServer"/> instance bound to the local machine.
        /// </summary>
        public BCTaskServer() : this((string)null)
        {
        }

        /// <summary>
        /// Creates a new <see cref="BCTaskServer"/> instance bound to the specified machine.
        /// </summary>
        /// <param name="machineName">The name of the machine.</param>
        public BCTaskServer(string machineName) : this(createComInstance(machineName))
        {
        }

        private BCTaskServer(IAMTaskServer objectToWrap) : base(objectToWrap)
        {
            _theTaskServer = objectToWrap;
        }

        /// <summary>
        /// An empty or null machine name creates the server in-process locally; otherwise it is
        /// activated remotely by CLSID and throws if the type cannot be resolved.
        /// </summary>
        private static IAMTaskServer createComInstance(string machineName)
        {
            IAMTaskServer taskServer;
            try
            {
                if (string.IsNullOrEmpty(machineName))
                {
                    taskServer = new AMTaskServerClass();
                }
                else
                {
                    taskServer = (IAMTaskServer)Activator.CreateInstance(Type.GetTypeFromCLSID(typeof(AMTaskServerClass).GUID, machineName, true));
                }
            }
            catch (Exception e)
            {
                // Any creation failure is wrapped in MeridianException with the original as inner
                // exception.
                throw new MeridianException(string.Format(Resources.CreateTaskServerError, e.Message), e);
            }

            // Wrapped in a tracing interceptor before use.
            return (IAMTaskServer)ComInterceptor.GetWrapper(taskServer, typeof(IAMTaskServer), new ComTracer(), true);
        }

        /// <summary>
        /// Clears all assignments to tasks in all task queues of a task server. The task queues are empty after a successful return from this method.
        /// </summary>
        public void ClearAll()
        {
            TheTaskServer.ClearAll();
        }

        /// <summary>
        /// A return value of zero indicates that the task server no longer holds the tasks. The return value -1 indicates that the task server is alive and still active.
        /// </summary>
        public int Count
        {
            get { return TheTaskServer.Count; }
        }

        /// <summary>
        /// This method does not unload the task server. It only pauses its ability to pull tasks out of the queues.
        /// </summary>
        public void Pause()
        {
            TheTaskServer.Pause();
        }

        /// <summary>
        /// A server executable does not need to start if it is maintaining at least one task in its queue.
        /// This method causes the task server to check its queues immediately for tasks, but it does not block while the tasks are executed.
        /// </summary>
        public void Start()
        {
            TheTaskServer.Start();
        }

        /// <summary>
        /// Submits a task by using the automation interface of a type library.
        /// </summary>
        /// <param name="progID">The programmatic identifier of the task to run. This is a string key in the registry under HKEY_CLASSES_ROOT that the task server uses to identify and run your task.</param>
        /// <param name="args">A Dictionary of parameter names associated to their values. Each pair specified is a name for a property of your task and a value for it. All of these pairs are stored together in a task structure that "runs" when the task server confirms its "RunAgain" date, if applicable. You are free to pass as many calls to this method as you need to build a complete task structure. You must provide the <see cref="AMTaskConstants.TASK_ARG_OBJECTID"/> or <b>ObjectID</b> parameter.</param>
        /// <param name="startAt">The value must be a date later than midnight UTC on January 1st, 1601 (DateTime.MinValue). Specify this property, as well as the RunAgain parameter, for recurring tasks and other tasks that must run according to a schedule. When you do not specify the RunAgain property, the task server deletes the task from its queues after a successful run. When you omit this parameter, the task runs on the next execution pass, provided that the task server executable is resident.</param>
        /// <param name="priority">The scale goes from 0 to 1000. 0 marks a task as "sleeping," which means that no task server will take on the task for execution. Use the Activate Task task to withdraw from the task server queue a task whose priority you specified as 0.</param>
        /// <param name="currentObjectID">This is a string representation of the GUID for the data store object. The string does not have embedded dashes.</param>
        /// <param name="machineName">The name of the machine that the task server is running on. The default is the local machine name.</param>
        /// <param name="vaultOrDataStoreName">The name of the data store in which the task server will be performed. The parameter is required for Server tasks.</param>
        /// <param name="workAreaID">The name of the user's workarea.</param>
        /// <param name="userName">The name of the user to connect to the task server on behalf of. This parameter is required for Server tasks.</param>
        public void SubmitTask(string progID, IDictionary<string, object> args, DateTime? startAt, int priority, string currentObjectID, string machineName, string vaultOrDataStoreName, string workAreaID, string userName)
        {
            object[,] arguments = null;
            if (args != null && args.Count > 0)
            {
                // Row 0 holds the names and row 1 the values; column i is one pair. Example: two
                // args give a 2x2 array. Null or empty args leave this null.
                arguments = new object[2, args.Count];
                int index = 0;
                foreach (string key in args.Keys)
                {
                    arguments[0, index] = key;
                    arguments[1, index] = args[key];
                    index++;
                }
            }
            SubmitTask(progID, arguments, startAt, priority, currentObjectID, machineName, vaultOrDataStoreName, workAreaID, userName);
        }

        /// <summary>
        /// Submits a task by using the automation interface of a type library.
        /// </summary>
        /// <param name="progID">The programmatic identifier of the task to run. This is a string key in the registry under HKEY_CLASSES_ROOT that the task server uses to identify and run your task.</param>
		/// <param name="args">A two-dimensional array of parameter names associated to their values. Each pair specified is a name for a property of your task and a value for it. All of these pairs are stored together in a task structure that "runs" when the task server confirms its "RunAgain" date, if applicable. You are free to pass as many calls to this method as you need to build a complete task structure. You must provide the <see cref="AMTaskConstants.TASK_ARG_OBJECTID"/> or <b>ObjectID</b> parameter.</param>
        /// <param name="startAt">The value must be a date later than midnight UTC on January 1st, 1601 (DateTime.MinValue). Specify this property, as well as the RunAgain parameter, for recurring tasks and other tasks that must run according to a schedule. When you do not specify the RunAgain property, the task server deletes the task from its queues after a successful run. When you omit this parameter, the task runs on the next execution pass, provided that the task server executable is resident.</param>
        /// <param name="priority">The scale goes from 0 to 1000. 0 marks a task as "sleeping," which means that no task server will take on the task for execution. Use the Activate Task task to withdraw from the task server queue a task whose priority you specified as 0.</param>
        /// <param name="currentObjectID">This is a string representation of the GUID for the data store object. The string does not have embedded dashes.</param>
        /// <param name="machineName">The name of the machine that the task server is running on. The default is the local machine name.</param>
        /// <param name="vaultOrDataStoreName">The name of the data store in which the task server will be performed. The parameter is required for Server tasks.</param>
        /// <param name="workAreaID">The name of the user's workarea.</param>
        /// <param name="userName">The name of the user to connect to the task server on behalf of. This parameter is required for Server tasks.</param>
        public void SubmitTask(string progID, object[,] args, DateTime? startAt, int priority, string currentObjectID, string machineName, string vaultOrDataStoreName, string workAreaID, string userName)
        {
            // Null args become Missing.Value, so COM sees the optional parameter as omitted.
            object argsObject = (object)args ?? Missing.Value;
            string vaultName;
            string dataStoreName;
            using (BCServer bcServer = new BCServer(machineName))
            {
                // Resolves the combined vault or data store name into the separate vault and data
                // store names the server call needs.
                vaultName = bcServer.GetVaultName(vaultOrDataStoreName, out dataStoreName);
            }
            // A null startAt becomes DateTime.MinValue.
            TheTaskServer.SubmitTask(progID, ref argsObject, startAt ?? DateTime.MinValue, priority, currentObjectID, machineName, dataStoreName, vaultName, workAreaID, userName);
        }
    }
}
