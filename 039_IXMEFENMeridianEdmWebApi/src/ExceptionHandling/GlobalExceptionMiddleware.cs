using System;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using Microsoft.Owin;
using Newtonsoft.Json;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;

namespace IXMEFEN.MeridianEdm.Web.Api.ExceptionHandling
{
    /// <summary>
    /// The outermost OWIN middleware: an exception from any later middleware (authentication
    /// included) is logged and answered with 500 and an ErrorResponse, without its details.
    /// </summary>
    public class GlobalExceptionMiddleware : OwinMiddleware
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public GlobalExceptionMiddleware(OwinMiddleware next) : base(next)
        {
        }

        public override async Task Invoke(IOwinContext context)
        {
            try
            {
                await Next.Invoke(context);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format("Unhandled exception in the OWIN pipeline: {0} {1}", context.Request.Method, context.Request.Path), ex);
                context.Response.StatusCode = 500;
                context.Response.ContentType = "application/json";
                await context.Response.WriteAsync(JsonConvert.SerializeObject(new ErrorResponse { Message = "An error has occurred." }));
            }
        }
    }
}
