/*
 * Turns any exception that escapes a Web API action into a JSON ErrorResponse, with a status
 * chosen by exception type. The exception first passes through the injected mapper, so both status
 * and message come from the mapped exception rather than the raw one. GetStatusCode is internal
 * and static so EdmExceptionLogger picks the same status when choosing between error and warning.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.ExceptionHandling;
using System.Web.Http.Results;
using IXMEFEN.MeridianEdm.Domain.ExceptionHandling;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;

namespace IXMEFEN.MeridianEdm.Web.Api.ExceptionHandling
{
    /// <summary>
    /// Answers an unhandled exception with an ErrorResponse: not found gives 404, unauthorized
    /// access 403, an existing asset 409, other EDM errors (and those the mapper turns into EDM
    /// errors) 400, anything else 500 without its details.
    /// </summary>
    public class EdmExceptionHandler : ExceptionHandler
    {
        private readonly IExceptionMapper _exceptionMapper;

        public EdmExceptionHandler(IExceptionMapper exceptionMapper)
        {
            _exceptionMapper = exceptionMapper;
        }

        public override void Handle(ExceptionHandlerContext context)
        {
            var exception = _exceptionMapper.Map(context.Exception);
            var status = GetStatusCode(exception);
            // For a 500 a fixed text replaces the message, so server details stay out of the
            // response; every other status passes the mapped exception's message through.
            var message = status == HttpStatusCode.InternalServerError
                ? "An error has occurred."
                : exception.Message;

            context.Result = new ResponseMessageResult(
                context.Request.CreateResponse(status, new ErrorResponse { Message = message }));
        }

        /// <summary>
        /// The checks run in order and the first match wins, so any of the first three types that
        /// derives from EdmException still gets its own status before the 400 branch.
        /// </summary>
        internal static HttpStatusCode GetStatusCode(Exception exception)
        {
            if (exception is EdmResourceNotFoundException)
                return HttpStatusCode.NotFound;
            if (exception is UnauthorizedAccessException)
                return HttpStatusCode.Forbidden;
            if (exception is AssetAlreadyExistsException)
                return HttpStatusCode.Conflict;
            if (exception is EdmException)
                return HttpStatusCode.BadRequest;
            return HttpStatusCode.InternalServerError;
        }
    }
}
