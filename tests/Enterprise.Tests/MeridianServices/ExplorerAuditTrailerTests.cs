using System;
using System.Reflection;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.IxvoRa.Interop.BCEnterpriseServicesPS;
using Xunit;

namespace Enterprise.Tests.MeridianServices
{
    public class ExplorerAuditTrailerTests
    {
        /// <summary>
        /// The vault server initializes the trailer with the Enterprise Service's address, adds a
        /// record and commits: the batch becomes audit records and goes to the service's Audit
        /// call, where WCF fails here (Mono has no message-secured channel; elsewhere nothing
        /// listens on the port).
        /// </summary>
        [Fact]
        public void CommitSendsTheRecordsToTheEnterpriseService()
        {
            var trailer = (IBCAuditTrailer)PortalExportQueueTests.CreateByProgId("FenveTor.MeridianServices.ExplorerAuditTrailer", null);
            object context = "Vault client", fullName = "John Doe", arg = "Rev 2", none = null;
            trailer.Init("127.0.0.1:1", "", "Meridian", "jdoe", ref context, ref fullName);
            trailer.AddRecord("DOC Undelete", ref arg, ref none, ref none, ref none, ref none, ref none, ref none);

            Exception failed = Record.Exception(() => trailer.Commit());

            Assert.Contains("at System.ServiceModel.", failed.StackTrace);
        }

        /// <summary>An action name maps to the type of that Description; an unknown one to Custom.</summary>
        [Fact]
        public void ActionNamesMapToTheirTypeByDescription()
        {
            object trailer = PortalExportQueueTests.CreateByProgId("FenveTor.MeridianServices.ExplorerAuditTrailer", null);
            MethodInfo map = trailer.GetType().GetMethod("Action2AuditActionType", BindingFlags.Instance | BindingFlags.NonPublic);

            Assert.Equal(AuditActionType.BC_ATACT_DOC_UNDELETE, map.Invoke(trailer, new object[] { "DOC Undelete" }));
            Assert.Equal(AuditActionType.AddedUser, map.Invoke(trailer, new object[] { "AddedUser" }));
            Assert.Equal(AuditActionType.Custom, map.Invoke(trailer, new object[] { "No such action" }));
        }
    }
}
