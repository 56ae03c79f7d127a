/*
 * Sets up the Web API pipeline on the configuration it is given: optional log4net tracing,
 * exception logging and handling, a global authorization filter and model validation, attribute
 * and conventional routes, JSON output and CORS. WebConfig and ExceptionMapper are created
 * directly here and are not resolved from the Autofac container.
 */
using System;
using System.Net.Http.Formatting;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.ExceptionHandling;
using System.Web.Http.Filters;
using System.Web.Http.Metadata;
using System.Web.Http.ModelBinding;
using IXMEFEN.MeridianEdm.Domain.ExceptionHandling;
using IXMEFEN.MeridianEdm.Web.Api.ExceptionHandling;
using IXMEFEN.MeridianEdm.Web.Api.Filters;
using IXMEFEN.MeridianEdm.Web.Api.Tracing;
using Microsoft.CSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace IXMEFEN.MeridianEdm.Web.Api.Configuration
{
    public static class WebApiConfig
    {
        /// <summary>Register routes based on attributes.</summary>
        public static void Register(HttpConfiguration config)
        {
            var webConfig = new WebConfig();

            if (webConfig.EnableDiagnosticTracing)
            {
                // Runs only when the EnableDiagnosticTracing setting parses as true.
                config.Services.Replace(typeof(System.Web.Http.Tracing.ITraceWriter), new IXMEFEN.MeridianEdm.Web.Api.Tracing.DiagnosticsTraceWriter());    
            }
            
            var exceptionMapper = new ExceptionMapper();
            // Several exception loggers can coexist, so this one is added, while the single
            // exception handler is replaced; both share one mapper.
            config.Services.Add(typeof(IExceptionLogger), new EdmExceptionLogger(exceptionMapper));
            config.Services.Replace(typeof(IExceptionHandler), new EdmExceptionHandler(exceptionMapper));
            // Every action now needs an authenticated principal unless it opts out, so requests
            // must carry a bearer token that Startup's middleware accepts.
            config.Filters.Add(new AuthorizeAttribute());
            config.MapHttpAttributeRoutes();
            config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{id}", new { id = RouteParameter.Optional });
            config.Filters.Add(new ValidateModelAttribute());
            // A failed conversion reports the C# name of the target type, so a bad value for an
            // Int32 parameter reads "Invalid value for int".
            ModelBinderConfig.TypeConversionErrorMessageProvider = (HttpActionContext context, ModelMetadata metadata, object value) =>
            {
                using (var codeProvider = new CSharpCodeProvider())
                {
                    var type = new System.CodeDom.CodeTypeReference(metadata.ModelType);
                    var typeName = codeProvider.GetTypeOutput(type);

                    return String.Format("Invalid value for {0}", typeName);
                }
            };

            //Configure JSON formatter.
            var jsonFormatter = config.Formatters.JsonFormatter;
            // Browsers that ask for text/html or text/plain then get JSON rather than another
            // formatter's output.
            jsonFormatter.SupportedMediaTypes.Add(new System.Net.Http.Headers.MediaTypeHeaderValue("text/html"));
            jsonFormatter.SupportedMediaTypes.Add(new System.Net.Http.Headers.MediaTypeHeaderValue("text/plain"));
            jsonFormatter.SerializerSettings.ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() };
            jsonFormatter.SerializerSettings.Converters.Add(new StringEnumConverter());

            //CORS (to allow calls via ajax from browser to API).
            config.EnableCors();
            // Answers CORS preflight requests before routing and authorization run.
            config.MessageHandlers.Add(new PreflightRequestsHandler());
        }
    }
}
