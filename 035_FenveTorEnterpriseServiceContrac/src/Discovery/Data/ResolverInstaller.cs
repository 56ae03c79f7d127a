/*
 * Extension methods that attach a SharedTypeResolver to every operation on a service host's
 * endpoints, a client proxy's endpoint or a channel factory's endpoint. All of them funnel into
 * one private method per endpoint. DiscoveryFactory calls it on its factory before creating the
 * channel.
 */
namespace FenveTor.EnterpriseService.Contracts.Discovery.Data
{
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.ServiceModel.Description;

    public static class ResolverInstaller
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddSharedTypeResolver(this ServiceHost host)
        {
            // A host with several endpoints gets a resolver on each one.
            foreach (var endpoint in host.Description.Endpoints)
            {
                AddSharedTypeResolver(endpoint);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddSharedTypeResolver<T>(this ClientBase<T> proxy) where T: class
        {
            AddSharedTypeResolver(proxy.Endpoint);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddSharedTypeResolver<T>(this ChannelFactory<T> factory) where T : class
        {
            AddSharedTypeResolver(factory.Endpoint);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddSharedTypeResolver(this ChannelFactory factory)
        {
            AddSharedTypeResolver(factory.Endpoint);
        }

        private static void AddSharedTypeResolver(ServiceEndpoint endpoint)
        {
            foreach (var op in endpoint.Contract.Operations)
            {
                var behavior = op.Behaviors.Find<DataContractSerializerOperationBehavior>();
                // Adding the behavior when it is absent means every operation ends up with one,
                // which later code such as DiscoveryFactory relies on.
                if (behavior == null)
                {
                    // Mono's System.ServiceModel does not give operations this behavior by default.
                    behavior = new DataContractSerializerOperationBehavior(op);
                    op.Behaviors.Add(behavior);
                }
                // Each operation gets its own resolver instance, replacing any resolver set
                // earlier.
                behavior.DataContractResolver = new SharedTypeResolver();
            }
        }
    }
}
