/*
 * Converts saved Acme renderer settings to the client form and back. The application location
 * comes from the environment object. The saved extension list is split on both ',' and ';', with
 * empty entries dropped. On the way back the extensions are joined with ';', while the custom
 * layout passes through unchanged.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Acme;
using FenveTor.Hyperion.LocalDtos.RenderEngines;
using FenveTor.Hyperion.LocalDtos.RenderEngines.Environment;
using Xunit;

namespace Enterprise.Tests.Hyperion
{
    public class RenderEngineTests
    {
        [Fact]
        public void AcmeEngine_takes_the_location_from_the_environment_and_writes_it_back()
        {
            var saved = new AcmeSettings { InputFileExtensions = "dwg,dxf;;dgn", CustomLayout = "3" };

            var client = (AcmeEngine)AcmeEngine.ConvertToClient("Acme 1", saved, new AcmeEnvironment { ApplicationLocation = @"C:\Acme" });

            Assert.Equal(9, client.EnumValue);
            Assert.Equal(new[] { "dwg", "dxf", "dgn" }, client.InputExtensions);
            Assert.Equal(@"C:\Acme", client.ApplicationLocation);

            // No environment is passed back, yet the location still reaches the saved settings, so
            // ConvertToServer takes it from the client object.
            var back = AcmeEngine.ConvertToServer(client, null);
            Assert.Equal("dwg;dxf;dgn", back.InputFileExtensions);
            Assert.Equal(@"C:\Acme", back.ApplicationLocation);
            Assert.Equal("3", back.CustomLayout);
        }
    }
}
