using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Enterprise.Tests.MeridianServices;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.Publishing;
using Xunit;

namespace Enterprise.Tests.PortalExport
{
    public class PortalExportShellTests
    {
        /// <summary>
        /// Runs the program as built in its part folder under Mono in a virtual X display, to its
        /// end; returns what it logged (its log goes to the trace listeners, which Mono writes to
        /// the file MONO_TRACE_LISTENER names).
        /// </summary>
        internal static string RunShell(string arguments)
        {
            string dir = Path.GetDirectoryName(typeof(PortalExportShellTests).Assembly.Location);
            while (!File.Exists(Path.Combine(dir, "Enterprise.sln"))) dir = Path.GetDirectoryName(dir);
            string exe = Path.Combine(dir, "019_FenveTorPortalExportShell", "bin", "Debug", "FenveTor.PortalExportShell.exe");
            string log = Path.GetTempFileName();
            var start = new ProcessStartInfo("xvfb-run", "-a mono \"" + exe + "\" " + arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["MONO_TRACE_LISTENER"] = log;
            using (Process shell = Process.Start(start))
            {
                shell.StandardOutput.ReadToEnd();
                Assert.True(shell.WaitForExit(60000));
            }
            string output = File.ReadAllText(log);
            File.Delete(log);
            return output;
        }

        /// <summary>
        /// With fewer than the 9 arguments the window opens, validation fails, the failure is
        /// logged and the window closes, so the process ends without contacting the service.
        /// </summary>
        [Fact]
        public void TooFewArgumentsTakeTheErrorPath()
        {
            string output = RunShell("127.0.0.1:8686 \"Profile A\"");
            Assert.Contains("ValidateArguments failed", output);
            Assert.DoesNotContain("SendToPortal", output);
        }

        /// <summary>
        /// The document ids go to the sync job without their suffixes, and into the package one by
        /// one with the submit purpose each suffix stands for ("For Review" without one).
        /// </summary>
        [Fact(Skip = "Mono's WCF has no message security (IRequestSessionChannel): runs once ServiceBindingHelper gives Mono an unsecured binding")]
        public void DocumentIdSuffixesBecomeSubmitPurposes()
        {
            using (var service = new FakeEnterpriseService(typeof(IPublishingConfigurationService), typeof(IPublishingQueueService),
                typeof(IConfigurationService), typeof(IBCCollectionsService), typeof(IBCDataPackageService)))
            {
                var export = new PublishingConfiguration { Name = "ToPortal", Behavior = PublishBehavior.ExportToDownload, SourceDmsCategory = DmsCategory.ENTERPRISE, TargetDmsCategory = DmsCategory.PORTAL };
                export.SourceSystems.Add(new ExplorerSpecification { Name = "Explorer1" });
                service.Answers["GetConfigurationsBySystemType"] = new Collection<PublishingConfiguration> { new PublishingConfiguration { Name = "Sync", Behavior = PublishBehavior.SynchronizeIds } };
                service.Answers["ProcessQueueEx"] = new TaskToken { ExecutionID = "1" };
                service.Answers["GetTaskNotification"] = new TaskProgressInfo { Status = TaskExecutionStatus.Success };
                service.Answers["GetAllDataPackageJobs"] = new List<PublishingConfiguration> { export };
                service.Answers["CreateOrUpdateCollection"] = new CydetorCollection { ID = 42 };
                service.Answers["AddDocumentToCollection"] = 1;
                service.Answers["ExportDataPackage"] = new TaskToken { ExecutionID = "2" };

                RunShell("127.0.0.1:" + service.Port + " \"Profile A\" Meridian@srv1.example Explorer1 Issue P-100 \"D1(FR);D2;D3(AR);D4(RO)\" 0 1");

                Assert.Contains(service.Calls, c => c.StartsWith("ProcessQueueEx ") && c.Contains(">D1;D2;D3;D4<"));
                string[] added = service.Calls.Where(c => c.StartsWith("AddDocumentToCollection ")).ToArray();
                Assert.Equal(4, added.Length);
                Assert.Contains("<meridianDocumentID>D1</meridianDocumentID><options>For Routing</options>", added[0]);
                Assert.Contains("<meridianDocumentID>D2</meridianDocumentID><options>For Review</options>", added[1]);
                Assert.Contains("<meridianDocumentID>D3</meridianDocumentID><options>As Released</options>", added[2]);
                Assert.Contains("<meridianDocumentID>D4</meridianDocumentID><options>For Information</options>", added[3]);
                Assert.Contains(service.Calls, c => c.StartsWith("ExportDataPackage "));
            }
        }
    }
}
