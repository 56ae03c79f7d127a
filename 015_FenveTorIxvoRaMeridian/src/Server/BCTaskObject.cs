using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

using FenveTor.IxvoRa.Meridian.Factory;
using FenveTor.IxvoRa.Meridian.Interop;

using AMTaskInterop = FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a task that can be executed using the FenveTor.IxvoRa.Simple.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Note that this class is COM-visible so that you can submit tasks written in C# to the native Task Server via its API, if you prefer.
    /// </para>
    /// </remarks>
    [ComVisible(true)]
    [Guid("82096BBB-F7ED-4039-8091-410B5C926CE9")]
    [ClassInterface(ClassInterfaceType.None)]
    public abstract class BCTaskObject : _IAMTask, IDisposable
    {
        /// <summary>
        /// Created once for the type and shared by all instances.
        /// </summary>
        private static readonly BooleanSwitch TraceSwitch = BCTraceSwitchFactory.CreateInstance<BCTaskObject>();

        private readonly string _traceId;
        private readonly Dictionary<string, object> _arguments;

        private string _currentObjectID;
        private DateTime? _runAgain;
        /// <summary>
        /// Set by Initialize and released by OnDispose through Release, which runs both the
        /// traced-object cleanup and the repository disposal.
        /// </summary>
        private BCRepositoryGhost _repository;

        /// <summary>
        /// Creates a new <see cref="BCTaskObject"/> instance.
        /// </summary>
        protected BCTaskObject()
        {
            _traceId = "[" + GetType().FullName + "] ";
            // Argument names are matched case-insensitively; a repeated Set with the same name
            // overwrites the earlier value.
            _arguments = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        }

        [ComVisible(false)]
        public BCRepository Repository
        {
            get
            {
                ThrowIfDisposed();
                return _repository;
            }
        }

        protected abstract void OnExecute(string currentObjectID, IDictionary<string, object> arguments, out DateTime? runAgain);

        #region DisposableObject Members

        /// <summary>
        /// Gets if the object has been disposed. All methods and property accessors of a disposed object will fail and throw a <see cref="ObjectDisposedException"/> when called.
        /// </summary>
        public virtual bool IsDisposed
        {
            get;
            private set;
        }

        /// <summary>
        /// This method can be called by derived classes to throw an <see cref="ObjectDisposedException"/> if <see cref="IsDisposed"/> is true.
        /// </summary>
        protected void ThrowIfDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Dispose all objects referenced by this instance and removes the event handler if there is one.
        /// </summary>
        public void Dispose()
        {
            OnDispose();
        }

        /// <summary>
        /// The derived class should override this method to release any managed and unmanaged ressources.
        /// </summary>
        protected virtual void OnDispose()
        {
	        // Do this only once
	        if (!IsDisposed)
	        {
		        // The repository is released before IsDisposed is set, so Repository remains
		        // readable during this cleanup.
		        _arguments.Clear();
                if (_repository != null)
                {
					_repository.Release();
                    _repository = null;
                }
		        IsDisposed = true;
	        }
        }

        #endregion DisposableObject Members
        #region _IAMTask Members

        /// <summary>
        /// Provides a textual description of the task to the task server. This description is used, for example, when
        /// a task appears in the Activated Task's subfolder of a user distribution folder.
        /// </summary>
        /// <remarks>
        /// <para>You can include the names of the parameters specified in <see cref="_IAMTask.Set"/> to describe the task including the objects or folders on which the task acts (if any).
        /// The parameter named <b>ProgID</b> is automatically replaced with the progID of the task and the parameter named <b>ObjectID</b> is replaced with the object ID of the
        /// object on which the task is acting on. The line break character "\n" is also replaced with a real line break. All other parameter names are treated as strings
        /// and will have their value inserted in the description.
        /// </para>
        /// <para>For example, the Label Task description is:</para>
        /// <para>"Load task label for folder $WorkGroupFolder\nExpand: $ExpandFolder"</para>
        /// <para>which will give something like:</para>
        /// <code>
        /// LabelTask.ValriRel.1
        /// Load task label for folder "Captiva Sample Documents"
        /// Expand: one
        /// </code>
        /// where "f6dbe0ed4dcc48e88bb6ec94e2b96a89" is the <b>Current Object ID</b>, "LabelTask" is the <b>ProgID</b>, "Captiva Sample Documents"
        /// is the value of the <b>WorkGroupFolder</b> parameter, and "one" is the value of the <b>ExpandFolder</b> parameter.
        /// </remarks>
        public virtual string Description
        {
            get { return GetType().Name; }
        }

        /// <summary>
        /// Called once after the task has been instatiated for each object to work on.
        /// </summary>
        /// <param name="repository">The repository given to the task server.</param>
        protected virtual void OnInitialize(BCRepository repository)
        {
        }

        /// <summary>
        /// Called after <see cref="OnInitialize"/>, the <see cref="Description"/> property and the <see cref="OnConnect"/> method if this task
        /// is submitted by a dispatcher. It is important to note that if, for some of the objects to work on, the method returns false, the call
        /// never returns, passed those objects. Therefore, you can release objects that are acquired after calling this method because
        /// the <see cref="OnDispose"/> method will never be called for the objects where this methods fails.
        /// </summary>
        /// <param name="machineName">The name of the server.</param>
        /// <param name="vaultOrDataStoreName">The name of the vault.</param>
        /// <param name="workAreaID">The name of the workarea folder.</param>
        /// <param name="userName">The name of the user this task is performed on behalf of.</param>
        /// <param name="password">The password of the user the task is connected on behalf of.</param>
        /// <returns></returns>
        protected virtual bool OnConnect(ref string machineName, ref string vaultOrDataStoreName, ref string workAreaID, ref string userName, out string password)
        {
            // By default the user name is cleared to null and no password is supplied.
            password = null;
            userName = null;
            return true;
        }

        /// <summary>
        /// Provides a textual description of the task to the task server. This description is used, for example, when
        /// a task appears in the Activated Task's subfolder of a user distribution folder.
        /// </summary>
        /// <remarks>
        /// <para>You can include the names of the parameters specified in <see cref="_IAMTask.Set"/> to describe the task including the objects or folders on which the task acts (if any).
        /// The parameter named <see cref="AMTaskInterop.Constants.AMTASK_ARG_PROGID"/> is automatically replaced with the progID of the task and the parameter named <see cref="AMTaskInterop.Constants.AMTASK_ARG_OBJECTID"/> is replaced with the object ID of the
        /// object on which the task is acting on. The line break character "\n" is also replaced with a real line break. All other parameter names are treated as strings
        /// and will have their value inserted in the description.
        /// </para>
        /// <para>For example, the Label Task description is:</para>
        /// <para>"Load task label for folder $<see cref="AMTaskInterop.Constants.AMTASK_ARG_WORKGROUP_FOLDER"/>\nExpand: $<see cref="AMTaskInterop.Constants.AMTASK_ARG_EXPAND"/>"</para>
        /// <para>which will give something like:</para>
        /// <code>
        /// LabelTask.ValriRel.1
        /// Load task label for folder "Captiva Sample Documents"
        /// Expand: one
        /// </code>
        /// where "f6dbe0ed4dcc48e88bb6ec94e2b96a89" is the <b>Current Object ID</b>, "LabelTask" is the <b>ProgID</b>, "Captiva Sample Documents"
        /// is the value of the <b>WorkGroupFolder</b> parameter, and "one" is the value of the <b>ExpandFolder</b> parameter.
        /// </remarks>
        string _IAMTask.Description
        {
            get { return Description; }
        }

        /// <summary>
        /// Gets or sets the next date that the task should be run. If RunAgain returns a date other than
        /// midnight UTC January 1 1601 (DateTime.MinValue), then the task will remain active and will be
        /// executed on the specified date. However, you must set the RunAgain property to a date other than
        /// the default for this to occur. The task server will continue to insert the task in the
        /// execution queue until RunAgain returns midnight UTC January 1 1601.
        /// </summary>
        DateTime _IAMTask.RunAgain
        {
            get
            {
                // A null _runAgain becomes DateTime.MinValue, which the task server reads as do
                // not run again.
                DateTime runAgain = _runAgain ?? DateTime.MinValue;

                // Compensate the .NET bug of assuming local time for a DateTime struct.
                runAgain = Utils.ToUniversalTime(runAgain);
                // MinValue and MaxValue are left unconverted so the sentinels survive and
                // conversion cannot overflow.
                if (runAgain != DateTime.MinValue && runAgain != DateTime.MaxValue)
                {
                    runAgain = runAgain.ToLocalTime();
                }

                return runAgain;
            }
        }

        /// <summary>
        /// Establishes a server connection for a distributed task. The task must specify all the parameters necessary for a
        /// user to log on. If you use the <see cref="BCTaskServer"/> interface to submit a task from $GarveTia Simple, the names of the
        /// machine and section have been specified for you. Note that if your client process doesn't initially submit
        /// tasks but instead provides a custom dispatch engine, you can provide a password here as well. However, you will then
        /// need to handle the security of the password yourself.
        /// </summary>
        /// <param name="machineName">The name of the server.</param>
        /// <param name="dataStoreName">The name of the data store.</param>
        /// <param name="sectionName">The name of the section.</param>
        /// <param name="workAreaID">The name of the workarea folder.</param>
        /// <param name="userName">The name of the user this task is performed on behalf of.</param>
        /// <param name="password">The password of the user the task is connected on behalf of.</param>
        /// <returns></returns>
        bool _IAMTask.ConnectToServer(ref string machineName, ref string dataStoreName, ref string sectionName, ref string workAreaID, ref string userName, out object password)
        {
            string passwordStr;
            // The password comes back from OnConnect as a string and is handed to COM as an
            // object.
            bool returnValue = OnConnect(ref machineName, ref dataStoreName, ref workAreaID, ref userName, out passwordStr);
            password = passwordStr;

            using (BCServer bcServer = new BCServer(machineName))
            {
                // dataStoreName is overwritten with the resolved data store name, and sectionName
                // receives the vault name.
                sectionName = bcServer.GetVaultName(dataStoreName, out dataStoreName);
            }

            return returnValue;
        }

        /// <summary>
        /// Extracts the session handle from the <p>InActionSession</p> object and stores it in a class member.
        /// </summary>
        /// <param name="repository">The task repository provided by the task server.</param>
        /// <param name="currentObjectID">The object ID of the object to work on.</param>
        void _IAMTask.Initialize(object repository, string currentObjectID)
        {
            // All per-object state is reset, so nothing from the previous object carries over.
            _currentObjectID = currentObjectID;
            _arguments.Clear();
            _runAgain = null;
            IsDisposed = false;

            // Wrap the session if it's not null. It would never be null, but don't take any chance otherwise it will crash NI.
            if (repository != null)
            {
                // false is passed as rollbackOnDispose.
                _repository = new BCRepositoryGhost(Utils.QueryInterface<AMTaskInterop.IAMDocumentRepository>(repository), new ComTracer(), false);
                OnInitialize(_repository);
            }
        }

        /// <summary>
        /// A method called by the Task Server for each arguments to be set.
        /// </summary>
        /// <param name="argName">Name of the parameter to be set.</param>
        /// <param name="argValue">Value of the parameter.</param>
        void _IAMTask.Set(string argName, object argValue)
        {
            _arguments[argName] = argValue;
        }

        /// <summary>
        /// Performs the specific task action. This method performs the main action of the task. You can
        /// retrieve the parameters from the interface, using are method, such as <b>get_WorkAreaFolder</b> and <b>get_ExpandFolder</b>). You perform the task on the
        /// object specified in the <p>Initialize</p> method, using the session provided to you through this
        /// interface.
        /// </summary>
        bool _IAMTask.Execute(ref string errorMessage)
        {
            try
            {
                // The arguments dictionary is passed live, so OnExecute sees every value given to
                // Set.
                OnExecute(_currentObjectID, _arguments, out _runAgain);
                return true;
            }
            catch (Exception e)
            {
                // Any exception is turned into a false return with the full exception text, so
                // nothing crosses the COM boundary.
                errorMessage = e.ToString();
                return false;
            }
        }

        /// <summary>
        /// A method called by the server to tell the task to release objects.
        /// A task may be going to do any number of object manipulation iterations until
        /// it is finished. When the Execute method returns, the task server calls Clear before
        /// it calls Initialize again. This allows the task to release objects obtained through
        /// a session before asking for new objects. You can also cancel the RunAgain time at this time,
        /// however, If the Execute method returns db_Fail to indicate that
        /// the entire task has succeeded, the task server will not call the task's Clear method.
        /// Instead, it calls the Release method directly.
        /// </summary>
        void _IAMTask.Clear()
        {
            // Clear disposes the task, after which Repository throws; Initialize sets up a new
            // repository and resets IsDisposed.
            Dispose();
        }

        #endregion _IAMTask Members
    }
}
