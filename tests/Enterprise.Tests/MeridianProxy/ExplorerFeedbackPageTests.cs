using System;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.Explorer.Common.Meridian;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.MeridianProxy;
using FenveTor.MeridianProxy.Explorer;
using Xunit;

namespace Enterprise.Tests.MeridianProxy
{
    public class ExplorerFeedbackPageTests
    {
        private static MeridianClientContext Context()
        {
            return new MeridianClientContext { Vault = new MeridianSpecification { DataStore = "Meridian", Server = "" } };
        }

        private static string NewDocument()
        {
            using (var repository = new BCRepository("Meridian", ""))
            {
                var document = repository.Root.NewFolder("Feedback " + Guid.NewGuid().ToString("N")).NewDocument(null);
                repository.Commit();
                return document.ID;
            }
        }

        /// <summary>
        /// Change-management remarks are kept only once the vault's change-management hook has
        /// run; a vault whose script lacks the hook keeps none and reports the hook's failure.
        /// </summary>
        [Fact]
        public void RemarksAreNotKeptWhenTheVaultScriptLacksTheHook()
        {
            string id = NewDocument();
            IExplorerFeedback feedback = new ExplorerFeedback();

            var error = Assert.Throws<MeridianProxyException>(() => feedback.UpdateChangeManagementRemarks(Context(), id, "Valve is missing", "Damage"));

            Assert.StartsWith("Error in AIMS_UpdateChangeManagement event.", error.Message);
            using (var repository = new BCRepository("Meridian", ""))
            {
                Assert.Null(repository.LoadPropertyValue(repository.GetFSObject(id), "Custom.ChangeManagementRemarks"));
            }
        }

        /// <summary>
        /// The feedback page opens the document through the script objects, then asks the vault's
        /// script for the properties to show, which this vault's script lacks.
        /// </summary>
        [Fact]
        public void FeedbackPageStopsAtTheVaultScriptProperties()
        {
            string id = NewDocument();

            var error = Assert.Throws<MeridianProxyException>(() => new ExplorerFeedback().GetFeedbackPageData(Context(), id));

            Assert.StartsWith("Error in AIMS_Properties.", error.Message);
        }
    }
}
