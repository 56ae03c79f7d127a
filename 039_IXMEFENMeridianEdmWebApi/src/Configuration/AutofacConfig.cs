/*
 * Builds the Autofac container that supplies Web API controllers and the domain services they
 * depend on. Each type is registered against all the interfaces it implements, so consumers ask
 * for interfaces. With no lifetime given, Autofac creates a new instance for each resolution; only
 * TokenProvider is shared as a single instance. Document, workflow and annotation facades each
 * have a Meridian and an Explorer implementation, and each one is also registered under that name
 * as a key. Startup builds this container once and hands it to both Web API and OWIN.
 */
using System.Reflection;
using Autofac;
using Autofac.Integration.WebApi;
using IXMEFEN.MeridianEdm.Domain.ExceptionHandling;
using IXMEFEN.MeridianEdm.Domain.Facades;
using IXMEFEN.MeridianEdm.Domain.Facades.Explorer;
using IXMEFEN.MeridianEdm.Domain.Facades.Meridian;
using IXMEFEN.MeridianEdm.Domain.Security;
using IXMEFEN.MeridianEdm.Web.Api.Security;
using IXMEFEN.MeridianEdm.Web.Api.Services;

namespace IXMEFEN.MeridianEdm.Web.Api.Configuration
{
    /// <summary>
    /// Configure returns a fresh container on every call, so it is meant to be called once at
    /// startup.
    /// </summary>
    public class AutofacConfig
    {
        /// <summary>Configure dependency injection for the application.</summary>
        public static IContainer Configure()
        {
            var builder = new ContainerBuilder();
            // Scans this assembly for Web API controller types, so Autofac builds each controller
            // and fills its constructor from the registrations below.
            builder.RegisterApiControllers(Assembly.GetExecutingAssembly());
            builder.RegisterType<ExceptionMapper>().AsImplementedInterfaces();
            builder.RegisterType<MimeTypeMapper>().AsImplementedInterfaces();

            builder.RegisterType<AuthorizationConfig>().AsImplementedInterfaces();
            builder.RegisterType<WebConfig>().AsImplementedInterfaces();
            builder.RegisterType<EdmContext>().AsImplementedInterfaces();
            builder.RegisterType<PageParameterValidator>().AsImplementedInterfaces();
            builder.RegisterType<PropertyExpressionValidator>().AsImplementedInterfaces();
            builder.RegisterType<FileSystemOperationsWrapper>().AsImplementedInterfaces();
            builder.RegisterType<MemoryCacheHelper>().AsImplementedInterfaces();

            //Security.
            builder.RegisterType<TokenProvider>().AsImplementedInterfaces().SingleInstance();

            builder.RegisterType<FacadeFactory>().AsImplementedInterfaces();
            builder.RegisterType<LocalizedValuesProvider>().AsImplementedInterfaces();

            //Meridian.
            builder.RegisterType<EdmConnectionFactory>().AsImplementedInterfaces();
            builder.RegisterType<EdmServerFacade>().AsImplementedInterfaces();
            builder.RegisterType<NavigationViewFacade>().AsImplementedInterfaces();
            builder.RegisterType<ScriptEventFacade>().AsImplementedInterfaces();
            // Keyed adds a registration under the key "Meridian", while AsImplementedInterfaces
            // keeps the unkeyed one, so the facade can be reached by key or as a plain interface.
            builder.RegisterType<DocumentFacade>().Keyed<IDocumentFacade>("Meridian").AsImplementedInterfaces();
            builder.RegisterType<DocumentWorkflowFacade>().Keyed<IDocumentWorkflowFacade>("Meridian").AsImplementedInterfaces();
            builder.RegisterType<DocumentAnnotationsFacade>().Keyed<IDocumentAnnotationsFacade>("Meridian").AsImplementedInterfaces();
            builder.RegisterType<AssetFacade>().AsImplementedInterfaces();

            builder.RegisterType<RelationshipFacade>().AsImplementedInterfaces();

            builder.RegisterType<AssetPropertiesValidator>().AsImplementedInterfaces();

            //Explorer.
            builder.RegisterType<EnterpriseServiceProvider>().AsImplementedInterfaces();
            builder.RegisterType<EnterpriseWebAppConfig>().AsImplementedInterfaces();
            builder.RegisterType<RepositoryItemProvider>().AsImplementedInterfaces();
            builder.RegisterType<RepositoryViewFactory>().AsImplementedInterfaces();
            builder.RegisterType<RepositoryViewFacade>().AsImplementedInterfaces();
            builder.RegisterType<RepositoryCommentFacade>().AsImplementedInterfaces();
            // Autofac uses the last registration of a service as its default. An unkeyed request
            // for IDocumentFacade, IDocumentWorkflowFacade or IDocumentAnnotationsFacade therefore
            // gets these Explorer types, and the Meridian ones above are reached by their key.
            builder.RegisterType<RepositoryDocumentFacade>().Keyed<IDocumentFacade>("Explorer").AsImplementedInterfaces();
            builder.RegisterType<RepositoryDocumentWorkflowFacade>().Keyed<IDocumentWorkflowFacade>("Explorer").AsImplementedInterfaces();
            builder.RegisterType<RepositoryDocumentAnnotationsFacade>().Keyed<IDocumentAnnotationsFacade>("Explorer").AsImplementedInterfaces();

            return builder.Build();
        }
    }
}
