using Microsoft.Owin.Logging;

namespace IXMEFEN.MeridianEdm.Web.Api.Tracing
{
    /// <summary>Creates Owin logger.</summary>
    public class OwinLoggerFactory : ILoggerFactory
    {
        /// <summary>Creates a <see cref="ILogger" />.</summary>
        public ILogger Create(string name)
        {
            // A new wrapper is made on every call, but log4net returns the same underlying logger
            // for a given name.
            return new OwinLogger(name);
        }
    }
}
