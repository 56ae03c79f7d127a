using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
	/// <summary>
	/// Exception used for errors related to publishing.
	/// </summary>
	[Serializable()]
	public class PublishingException : Exception
	{
		/// <summary>
		/// Exception used for errors related to publishing.
		/// </summary>
		public PublishingException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the PublishingException class with a specified message.
		/// </summary>
		/// <param name="message">Exception message.</param>
		public PublishingException(string message): base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the PublishingException class with a specified error
		/// message and a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">The exception that is the cause of the current exception,
		/// or a null reference (Nothing in Visual Basic) if no inner exception is specified.</param>
		public PublishingException(string message, Exception innerException):base(message, innerException)
		{
		}
	}
}
