using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using FenveTor;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.Logging;
using Xunit;

namespace Enterprise.Tests.EnterpriseServiceCommon
{
    // Inside the namespace, so that the class Nebula wins over the global namespace Nebula (045).
    using FenveTor.EnterpriseService.Common.Supports;

    public class LoggingAndConfigurationTests
    {
        internal static string NewTempDirectory()
        {
            string path = Path.Combine(Path.GetTempPath(), "bc-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// LogFacade writes into the server's event log through FenveTor.Logging, and the
        /// configuration service's GetLog reads it back, filtered by entry type.
        /// </summary>
        [Fact]
        public void LogFacadeWritesToTheEventLogThatGetLogReads()
        {
            // Mono keeps event logs only in a file store named by this variable.
            string previous = Environment.GetEnvironmentVariable("MONO_EVENTLOG_TYPE");
            string path = NewTempDirectory();
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + path);
            try
            {
                string id = Guid.NewGuid().ToString("N");

                LogFacade.WriteError("job failed " + id, LogCategory.Task);
                LogFacade.WriteWarning("job slow " + id, LogCategory.Task);

                var errors = BCEvents.GetLog((int)System.Diagnostics.EventLogEntryType.Error, 0, 50);
                Assert.Contains(errors.Items, e => e.Message == "[Task] job failed " + id && e.EventType == "Error");
                Assert.DoesNotContain(errors.Items, e => e.Message.Contains("job slow " + id));

                var all = BCEvents.GetLog(0, 0, 50);
                Assert.Contains(all.Items, e => e.Message == "[Task] job slow " + id && e.EventType == "Warning");
            }
            finally
            {
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", previous);
                try { Directory.Delete(path, true); } catch { }
            }
        }

        /// <summary>
        /// The diagnosis looks through reflection wrappers for the exception that really failed
        /// and collects the context data of the whole chain.
        /// </summary>
        [Fact]
        public void DiagnoseFindsTheWrappedExceptionAndItsData()
        {
            var inner = new TimeoutException("sql timeout");
            inner.Data["Query"] = "SELECT 1";
            var wrapped = new TargetInvocationException(inner);

            var result = ExceptionHelper.Diagnose(wrapped);

            Assert.Same(inner, result.ActualException);
            Assert.Equal(typeof(TimeoutException).FullName, result.ActualType);
            Assert.Contains("Query=SELECT 1", result.ActualData);
            Assert.Contains("sql timeout", ExceptionHelper.ToDiagnosticsString(result));
        }
    }

    [CollectionDefinition("AppConfigManager.DataPath", DisableParallelization = true)]
    public class AppConfigManagerDataPathCollection
    {
    }

    /// <summary>
    /// AppConfigManager.DataPath is one setting for the whole process, so these tests run when
    /// no other test does.
    /// </summary>
    [Collection("AppConfigManager.DataPath")]
    public class AppConfigurationTests
    {
        private static string NewTempDirectory()
        {
            return LoggingAndConfigurationTests.NewTempDirectory();
        }

        /// <summary>
        /// Settings saved through AppConfigManager are what Nebula.Custom reads back; before any
        /// are saved it gives the defaults.
        /// </summary>
        [Fact]
        public void AppConfigManagerSavesAndLoadsNebulaSettings()
        {
            string saved = AppConfigManager.DataPath;
            AppConfigManager.DataPath = NewTempDirectory();
            try
            {
                Assert.False(Nebula.Custom.IsHosted);
                Assert.Throws<InvalidOperationException>(() => AppConfigManager.GetConfiguration<Nebula>());

                var settings = Nebula.Default;
                settings.IsHosted = true;
                settings.ServiceAccountName = "svc";
                settings.PortalGroupId2ExplorerGroupNameMap["g1"] = "Engineers";
                AppConfigManager.SetConfiguration(settings);

                var loaded = Nebula.Custom;
                Assert.True(loaded.IsHosted);
                Assert.True(loaded.IsSystemAccount("SVC"));
                Assert.Equal("Engineers", loaded.PortalGroupId2ExplorerGroupNameMap["g1"]);
                Assert.True(File.Exists(Path.Combine(AppConfigManager.DataPath, "Nebula.dat")));
            }
            finally
            {
                Directory.Delete(AppConfigManager.DataPath, true);
                AppConfigManager.DataPath = saved;
            }
        }
    }
}
