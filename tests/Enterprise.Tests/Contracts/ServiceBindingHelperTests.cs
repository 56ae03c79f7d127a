using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.Discovery;
using Xunit;

namespace Enterprise.Tests.Contracts
{
    /// <summary>
    /// Exists only to give RequiredCallbackSupport a contract whose EnterpriseService attribute
    /// sets HasCallback to true.
    /// </summary>
    [ServiceContract]
    [EnterpriseService("CallbackTestService", HasCallback = true)]
    public interface ICallbackTestService
    {
        [OperationContract]
        void Ping();
    }

    public class ServiceBindingHelperTests
    {
        [Fact]
        public void EndpointAddressesUseTheContractsEndpointName()
        {
            // The endpoint name is not the interface name: IConfigurationService yields
            // ESConfigurationService, so the address is not built from the type name alone.
            Assert.Equal("http://127.0.0.1:8686/GarveTiaESP/ESConfigurationService",
                ServiceBindingHelper.CreateHttpEndpoint(typeof(IConfigurationService), "127.0.0.1", 8686));
            Assert.Equal("net.tcp://127.0.0.1:8687/GarveTiaESP/ESUserManagementService",
                ServiceBindingHelper.CreateTcpEndpoint(typeof(IUserManagementService), "127.0.0.1", 8687));
        }

        [Fact]
        public void SecureEndpointAddressUsesHttps()
        {
            Assert.Equal("https://127.0.0.1:8689/GarveTiaESP/ESConfigurationService/secure",
                ServiceBindingHelper.CreateHttpsEndpoint(typeof(IConfigurationService), "127.0.0.1", 8689));
        }

        [Fact]
        public void PlainContractGetsSecuredWSHttpBinding()
        {
            // The third argument becomes the binding's SendTimeout, here 30 seconds.
            var binding = Assert.IsType<WSHttpBinding>(ServiceBindingHelper.GetServiceBinding(typeof(IConfigurationService), null, 30));

            Assert.Equal(SecurityMode.Message, binding.Security.Mode);
            Assert.Equal(30, (int)binding.SendTimeout.TotalSeconds);
        }

        [Fact]
        public void ContractWithoutMessageSecurityGetsUnsecuredBinding()
        {
            var binding = Assert.IsType<WSHttpBinding>(ServiceBindingHelper.GetServiceBinding(
                typeof(IBCSurrogateToWcfCommunicationService)));

            Assert.Equal(SecurityMode.None, binding.Security.Mode);
        }

        [Fact]
        public void OnlyCallbackContractsAskForTheDualBinding()
        {
            // The dual binding itself cannot be built under Mono (its WSDualHttpBinding lacks reader
            // quotas), so the rule that picks it is checked.
            Assert.True(ServiceBindingHelper.RequiredCallbackSupport(typeof(ICallbackTestService)));
            Assert.False(ServiceBindingHelper.RequiredCallbackSupport(typeof(IConfigurationService)));
        }
    }
}
