using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.IxvoRa.Interop.AMOm;
using Xunit;

namespace Enterprise.Tests.MeridianServices
{
    public class UserManagerTests
    {
        /// <summary>
        /// The vault server opens the user database through UserManagerConnection with the
        /// Enterprise Service's address, then asks UserManager; the question goes to the service's
        /// user management and its answer comes back.
        /// </summary>
        [Fact(Skip = "Mono's WCF has no message security (IRequestSessionChannel): runs once ServiceBindingHelper gives Mono an unsecured binding")]
        public void UserManagerForwardsToTheUserManagementService()
        {
            using (var fake = new FakeEnterpriseService(typeof(IUserManagementService)))
            {
                fake.Answers["GetUserByName"] = new EnterpriseUser { BCID = 7, Name = "jdoe", DisplayName = "John Doe" };
                var connection = (IICUserDBConnection)PortalExportQueueTests.CreateByProgId("FenveTor.MeridianServices.UserManagerConnection", null);
                connection.Open(0, "127.0.0.1:" + fake.Port, "", "");
                var userDB = (IICUserDB6)PortalExportQueueTests.CreateByProgId("FenveTor.MeridianServices.UserManager", null);

                Assert.Equal("John Doe", userDB.GetUserFullName("jdoe"));
                Assert.Single(fake.Calls);
                Assert.StartsWith("GetUserByName ", fake.Calls[0]);
                Assert.Contains(">jdoe<", fake.Calls[0]);
            }
        }
    }
}
