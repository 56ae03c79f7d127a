using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace FenveTor.EnterpriseService.ServerUtility.Supports
{
    /// <summary>
    /// The generic log error handler.
    /// </summary>
    public sealed class GenericLogErrorHandler : IErrorHandler
    {
        private readonly EventLog _eventLog;

        /// <summary>
        /// Initializes a new instance of the GenericLogErrorHandler class.
        /// </summary>
        public GenericLogErrorHandler() : this(null) { }

        /// <summary>
        /// Initializes a new instance of the GenericLogErrorHandler class specifying the events log.
        /// </summary>
        /// <param name="eventLog">
        /// The event log.
        /// </param>
        public GenericLogErrorHandler(EventLog eventLog)
        {
            _eventLog = eventLog;
        }

        /// <summary>
        /// The handle error.
        /// </summary>
        /// <param name="error">
        /// The error.
        /// </param>
        /// <returns>
        /// Returns True if exception is non-fatal and can leave the WCF Server processing pipeline running.  In that case, the message can still continue to be processed and dispatched to the client. 
        /// If False is returned, the exception is deemed fatal and WCF server will abort all processing immediately, without dispatching a reply to the client.
        /// </returns>
        bool IErrorHandler.HandleError(Exception error)
        {
            // Includes the full exception text, with stack, after the message.
            var message = "ServiceHost failure: " + error.Message + Environment.NewLine + error;

            LogFacade.WriteError(message, Logging.LogCategory.ApplicationUtility);

            if (_eventLog != null)
                _eventLog.WriteEntry(message, EventLogEntryType.Error);

            // Returning true keeps the channel and dispatcher running after every error.
            return true;
        }

        /// <summary>
        /// The provide fault.
        /// </summary>
        /// <param name="error">
        /// The error.
        /// </param>
        /// <param name="version">
        /// The version.
        /// </param>
        /// <param name="fault">
        /// The fault.
        /// </param>
        void IErrorHandler.ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            // Only the message goes to the client, never the stack.
            var message = error != null ? error.Message : string.Empty;

            // A null reference message is replaced by the failing method name so clients see a
            // fixed text.
            if (error is NullReferenceException)
            {
                message = string.Format("Error in service '{0}'", error.TargetSite.Name);
            }

            var fe = new FaultException(message);

            var messageFault = fe.CreateMessageFault();
            // The fault uses the caller's message version so the client can parse it.
            fault = Message.CreateMessage(version, messageFault, fe.Action);
        }
    }
}
