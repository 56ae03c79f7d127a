// Stand-in for Autofac.Integration.WebApi (package Autofac.WebApi2; not served): controller registration and the Web API dependency resolver over an Autofac container.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Http.Controllers;
using System.Web.Http.Dependencies;

namespace Autofac.Integration.WebApi
{
    public static class RegistrationExtensions
    {
        /// <summary>Registers the assemblies' concrete Web API controllers (names ending in "Controller"), one per request scope.</summary>
        public static void RegisterApiControllers(this ContainerBuilder builder, params Assembly[] controllerAssemblies)
        {
            var controllerTypes = controllerAssemblies.SelectMany(a => a.GetTypes())
                .Where(t => typeof(IHttpController).IsAssignableFrom(t) && !t.IsAbstract && t.IsClass
                            && t.Name.EndsWith("Controller", StringComparison.Ordinal));
            foreach (var type in controllerTypes)
            {
                // Each controller is shared within whatever lifetime scope resolves it, the root
                // scope included. Autofac's own package registers controllers per request instead,
                // so resolving one outside a request scope throws there.
                builder.RegisterType(type).InstancePerLifetimeScope();
            }
        }
    }

    /// <summary>Web API's resolver: each request gets its own lifetime scope of the container.</summary>
    public class AutofacWebApiDependencyResolver : IDependencyResolver
    {
        private readonly ILifetimeScope _container;
        private readonly AutofacWebApiDependencyScope _rootScope;

        public AutofacWebApiDependencyResolver(ILifetimeScope container)
        {
            _container = container ?? throw new ArgumentNullException(nameof(container));
            _rootScope = new AutofacWebApiDependencyScope(container);
        }

        public ILifetimeScope Container { get { return _container; } }

        public object GetService(Type serviceType)
        {
            return _rootScope.GetService(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            return _rootScope.GetServices(serviceType);
        }

        public IDependencyScope BeginScope()
        {
            return new AutofacWebApiDependencyScope(_container.BeginLifetimeScope("AutofacWebRequest"));
        }

        public void Dispose()
        {
        }
    }

    public class AutofacWebApiDependencyScope : IDependencyScope
    {
        private readonly ILifetimeScope _lifetimeScope;

        public AutofacWebApiDependencyScope(ILifetimeScope lifetimeScope)
        {
            _lifetimeScope = lifetimeScope;
        }

        public ILifetimeScope LifetimeScope { get { return _lifetimeScope; } }

        public object GetService(Type serviceType)
        {
            return _lifetimeScope.ResolveOptional(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            if (!_lifetimeScope.IsRegistered(serviceType))
                return Enumerable.Empty<object>();
            var enumerableType = typeof(IEnumerable<>).MakeGenericType(serviceType);
            return (IEnumerable<object>)_lifetimeScope.Resolve(enumerableType);
        }

        public void Dispose()
        {
            _lifetimeScope.Dispose();
        }
    }
}
