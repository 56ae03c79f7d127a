using System;
using System.Security.Principal;
using System.Xml.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Tasks
{
    /// <summary>
    /// Base class for task inputs
    /// </summary>
    [Serializable]
    public abstract class TaskInputBase
    {
        /// <summary>
        /// Empty task input object
        /// </summary>
        public static readonly EmptyTaskInput Empty = new EmptyTaskInput();

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskInputBase"/> class.
        /// </summary>
        protected TaskInputBase()
        {
            // These defaults are applied only through the constructor. The base class has no
            // deserialization hook, so a data-contract deserializer that skips constructors leaves
            // them unset unless the payload carries them.
            RequestedFromMachine = MachineName.GetLocalMachineName(true);
            // The ID is 32 upper-case hex characters with no hyphens, because the "N" format omits
            // separators. Every new input gets a fresh value, including the shared Empty instance,
            // which is created once per AppDomain.
            UniqueInputID = Guid.NewGuid().ToString("N").ToUpper();
            // This opts into surrogate processing by default. A caller must clear it explicitly to
            // keep the task on the local host.
            Process = ExecProcessModel.OSMode;
            UseSurrogateProcess = true;
        }

        /// <summary>
        /// Gets or sets the unique ID of this input
        /// </summary>
        public string UniqueInputID { get; set; }

        /// <summary>
        /// Gets or sets the requestor user's ID
        /// </summary>
        public int RequestedByUserID { get; set; }

        /// <summary>
        /// Gets or sets the requestor user's name
        /// </summary>
        public string RequestedByUserName { get; set; }

        /// <summary>
        /// Gets or sets the machine name from which the request was
        /// submitted
        /// </summary>
        public string RequestedFromMachine { get; set; }

        /// <summary>
        /// Gets or sets the execution process model to use
        /// </summary>
        public ExecProcessModel Process { get; set; }

        /// <summary>
        /// Gets or sets if service machine can use the surrogate
        /// processing in case local host has no capacity
        /// </summary>
        public bool UseSurrogateProcess { get; set; }

        /// <summary>
        /// Gets or sets if the task should always be run exclusively 
        /// (regardless of service allows tasks to run in parallell mode)
        /// </summary>
        public bool AlwaysRunExclusively { get; set; }

        /// <summary>
        /// Gets or sets the amount of seconds to wait for slot to become
        /// available, when using exclusive execution
        /// </summary>
        public int ExclusiveRunSecondsTimeout { get; set; }

        /// <summary>
        /// Gets or sets an arbitrary description for the task
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// True, if task is treated as being repeatable from UI
        /// </summary>
        public bool IsRepeat { get; set; }

        /// <summary>
        /// Gets or sets the user that issued the request
        /// </summary>
        [XmlIgnore]
        public IIdentity UserIdentity { get; set; }

        /// <summary>
        /// Gets or sets if the push notifications are disabled for this task.
        /// </summary>
        public bool DisablePushNotifications { get; set; }

        /// <summary>
        /// Gets or sets the name of the target cluster where the task should be executed
        /// <para>This name should match what is defined in FenveTor.ClusterManager of machines published FenveTorService with argument '-target-cluster'</para>
        /// </summary>
        public string TargetClusterName { get; set; }

        /// <summary>
        /// Gets the task result when task has finished and pushed of a notification
        /// about it.
        /// </summary>
        public virtual string GetFinishedStatus()
        {
            // The status is always "Finished" unless a derived input overrides this.
            return "Finished";
        }
    }
}
