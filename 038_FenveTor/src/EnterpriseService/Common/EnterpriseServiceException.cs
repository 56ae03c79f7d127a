using System;
namespace FenveTor.EnterpriseService.Common
{
	/// <summary>
	/// Represents Enterprise Service world exceptions.
	/// </summary>
	[Serializable]
	public class EnterpriseServiceException : Exception
	{
		/// <summary>
		/// Enterprise Service exception default constructor.
		/// </summary>
		public EnterpriseServiceException()
		{

		}

		/// <summary>
		/// Enterprise Service exception constructor.
		/// </summary>
		/// <param name="message">Error message.</param>
		public EnterpriseServiceException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Enterprise Service exception constructor.
		/// </summary>
		/// <param name="message">Error message.</param>
		/// <param name="innerException">Inner error exception.</param>
		public EnterpriseServiceException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

	}
}
