/*
 * Writes every service error to Trace and leaves the fault message unchanged, so WCF's default
 * fault is sent.
 */
using System.Diagnostics;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace FenveTor.EnterpriseService.Common.Hosting
{
    public sealed class TraceLogErrorHandler : IErrorHandler
    {
        bool IErrorHandler.HandleError(System.Exception error)
        {
            Trace.WriteLine("ERROR: " + error);
            // Returning false reports the error as not handled, so WCF's default error handling
            // still applies.
            return false;
        }

        void IErrorHandler.ProvideFault(System.Exception error, MessageVersion version, ref Message fault)
        {
        }
    }
}
