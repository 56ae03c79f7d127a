// Stand-in for Autofac.Integration.Owin (package Autofac.Owin; not served): UseAutofacMiddleware, which gives each OWIN request its own lifetime scope of the container.
using System.Threading.Tasks;
using Autofac;
using Autofac.Integration.Owin;
using Microsoft.Owin;

namespace Autofac.Integration.Owin
{
    /// <summary>Opens a request lifetime scope, keeps it in the OWIN environment for the rest of the request's middleware, and ends it after them.</summary>
    public class AutofacRequestScopeMiddleware : OwinMiddleware
    {
        public const string LifetimeScopeKey = "autofac:OwinLifetimeScope";
        private readonly ILifetimeScope _container;

        public AutofacRequestScopeMiddleware(OwinMiddleware next, ILifetimeScope container) : base(next)
        {
            _container = container;
        }

        public override async Task Invoke(IOwinContext context)
        {
            using (var scope = _container.BeginLifetimeScope("AutofacWebRequest"))
            {
                context.Environment[LifetimeScopeKey] = scope;
                try
                {
                    await Next.Invoke(context);
                }
                finally
                {
                    context.Environment.Remove(LifetimeScopeKey);
                }
            }
        }
    }
}

namespace Owin
{
    public static class AutofacAppBuilderExtensions
    {
        public static IAppBuilder UseAutofacMiddleware(this IAppBuilder app, ILifetimeScope container)
        {
            return app.Use(typeof(AutofacRequestScopeMiddleware), container);
        }
    }
}
