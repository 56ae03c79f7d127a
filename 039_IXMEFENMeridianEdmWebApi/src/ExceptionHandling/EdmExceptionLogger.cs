using System.Net;
using System.Reflection;
using System.Web.Http.ExceptionHandling;
using IXMEFEN.MeridianEdm.Domain.ExceptionHandling;
using log4net;

namespace IXMEFEN.MeridianEdm.Web.Api.ExceptionHandling
{
    /// <summary>
    /// Logs unhandled exceptions: faults of the server as errors with their stack, answers to the
    /// caller (not found, bad request, ...) as warnings with the message only.
    /// </summary>
    public class EdmExceptionLogger : ExceptionLogger
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IExceptionMapper _exceptionMapper;

        public EdmExceptionLogger(IExceptionMapper exceptionMapper)
        {
            _exceptionMapper = exceptionMapper;
        }

        public override void Log(ExceptionLoggerContext context)
        {
            var exception = _exceptionMapper.Map(context.Exception);
            var request = context.Request;
            var what = request != null ? request.Method + " " + request.RequestUri : "(no request)";

            if (EdmExceptionHandler.GetStatusCode(exception) == HttpStatusCode.InternalServerError)
                Logger.Error("Request failed: " + what, context.Exception);
            else
                Logger.Warn("Request refused: " + what + ": " + exception.Message);
        }
    }
}
