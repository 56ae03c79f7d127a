/*
 * Installs SharedTypeResolver on a client channel factory for IConfigurationService and takes the
 * resolver back from the first operation's serializer behavior. It then pushes an EnterpriseUser
 * through a DataContractSerializer declared only for object, using that resolver. The round trip
 * must give back an EnterpriseUser with its fields intact. The factory is never opened, so nothing
 * goes over the network.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Discovery.Data;
using Xunit;

namespace Enterprise.Tests.Contracts
{
    public class SharedTypeResolverTests
    {
        [Fact]
        public void UnknownDataContractCrossesTheWireByItsTypeName()
        {
            // The resolver as the client channel gets it: installed on every operation of the endpoint.
            var factory = new ChannelFactory<IConfigurationService>(
                ServiceBindingHelper.GetServiceBinding(typeof(IConfigurationService)),
                new EndpointAddress(ServiceBindingHelper.CreateHttpEndpoint(typeof(IConfigurationService), "127.0.0.1", 8686)));
            factory.AddSharedTypeResolver();
            // Reading the behavior only shows the resolver because AddSharedTypeResolver ran
            // first.
            var behavior = factory.Endpoint.Contract.Operations.First().Behaviors.Find<DataContractSerializerOperationBehavior>();
            Assert.IsType<SharedTypeResolver>(behavior.DataContractResolver);

            // An EnterpriseUser sent where the contract only declares object.
            var serializer = new DataContractSerializer(typeof(object), null, int.MaxValue, false, false, null, behavior.DataContractResolver);
            var stream = new MemoryStream();
            // No known types are passed, so the resolver alone must map EnterpriseUser to a wire
            // name. A DataContractSerializer without one refuses to write a type it was not told
            // about.
            serializer.WriteObject(stream, new EnterpriseUser { BCID = 7, Name = "jdoe" });
            // The stream is rewound so ReadObject starts at the written data rather than at its
            // end.
            stream.Position = 0;
            // Assert.IsType both checks the concrete type and returns the object cast to it.
            var received = Assert.IsType<EnterpriseUser>(serializer.ReadObject(stream));

            Assert.Equal(7, received.BCID);
            Assert.Equal("jdoe", received.Name);
        }
    }
}
