#region USES
using System;

#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Notifications
{
	/// <summary>
	/// Task progress notification object (Main structure)
	/// </summary>
	[Serializable]	
	public class TaskProgressInfo : TaskProgressCompact
    {
		private TaskToken _token;
		#region PROPERTIES
		/// <summary>
		/// Task token related with this info/notify
		/// </summary>
        public TaskToken Token
        {
			get { return _token; }
			// Also overwrites ExecID, so ExecID follows the latest token; value must not be null,
			// since ExecutionID is read from it.
			set
			{
				_token = value;
				ExecID =   _token.ExecutionID;
			}
        }

		/// <summary>
		/// For display purposes
		/// </summary>
		public string Description { get; set; }
		
		/// <summary>
		/// [Optional]
		/// </summary>
		public string TaskCode { get; set; }
		
		/// <summary>
		/// Task startup time
		/// </summary>
        public DateTime		StartedAt		{ get; set; }
		
		/// <summary>
		/// Task finish time (If task is still running)
		/// </summary>
		public DateTime		FinishedAt		{ get; set; }
		
		/// <summary>
		/// Last updated time
		/// </summary>
        public DateTime		LastUpdated		{ get; set; }
		
		/// <summary>
		/// Who raised that task
		/// </summary>
        public string		InitiatedBy		{ get; set; }

		/// <summary>
		/// Where that task was raised from
		/// </summary>
        public string		InitiatedFrom	{ get; set; }
		
		/// <summary>
		/// Server thread ID (Sometimes same with IIS worker process ID)
		/// </summary>
		public string WorkerProcessID { get; set; }

		/// <summary>
		/// If actual task work is performed with different process than @ServicesApplication_BeginRequest, then task is OUt of process 
		/// </summary>
		public bool IsOutOfProcess { get; set; }
		#endregion

		public TaskProgressInfo Copy()
		{
			// Shallow copy: the clone shares the same TaskToken instance.
			return (TaskProgressInfo) this.MemberwiseClone();
		}

		/// <summary>
		/// Trimms some properties to increase performance.
		/// </summary>
		/// <returns></returns>
		public TaskProgressCompact ToCompact()
		{
			// Strips line breaks from this instance's own Msg, not only from the returned object.
			FormatForClient(this);
			// ExecID is taken from Token, so Token must be set before calling.
			var retObj = new TaskProgressCompact
				{
					Tc = Tc, 
					Pc = Pc, 
					Fc = Fc, 
					Prct = Prct, 
					Status = Status, 
					Msg = Msg, 
					ExecID = Token.ExecutionID
				};
			return retObj;
		}

        public static void FormatForClient(TaskProgressInfo notification)
        {
            if (!StringEx.IsNullOrWhiteSpace(notification.Msg))
            {
                // The first Replace removes the literal four characters backslash r backslash n,
                // the second real line breaks; "a\r\nb" as escaped text becomes "ab".
                notification.Msg = notification.Msg.Replace(@"\r\n", string.Empty).Replace(Environment.NewLine, string.Empty);
            }
        }

    }
}
