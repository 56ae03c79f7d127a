#region USES
using System;

#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Notifications
{
	/// <summary>
	/// Exception type measurement
	/// </summary>
	[Serializable]
	public class ExceptionMeasure
    {
        /// <summary>
        /// Represents Exception Type
        /// </summary>
        public string ErrorType { get; set; }

        /// <summary>
        /// Represents Number of Exception Instances
        /// </summary>
        public int Count { get; set; }
    }
}
