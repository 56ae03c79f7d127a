using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using FenveTor.UpdateUtl;
using Xunit;

namespace Enterprise.Tests.UpdateUtl
{
    public class UpdateUtilTests
    {
        // The title-block update as 042's AcadUtils runs it: the vault UI COM server (AMDocumentUI)
        // is not registered here, so its creation fails; the update reports false and logs the
        // failure between {FAIL} markers under the default module name.
        [Fact]
        public void UpdateProperties_WithoutVaultUiServer_ReportsFailure()
        {
            var log = new List<string>();
            using (var up = new UpdateUtil())
            {
                up.SetLog("AutoCAD", log.Add, true);
                up.SetModifiedBy("publisher");
                Assert.False(up.UpdatePropertiesToDocumentByPath("/tmp/drawing.dwg", true));
            }
            Assert.Equal("[AutoCAD]: Document: /tmp/drawing.dwg", log[0]);
            Assert.StartsWith("{FAIL}[UpdateUtil]: ", log[1]);
            Assert.EndsWith("{FAIL}", log[1]);
        }

        [Fact]
        public void EmptyPath_RunsNoUpdate()
        {
            var log = new List<string>();
            using (var up = new UpdateUtil())
            {
                up.SetLog("AutoCAD", log.Add, true);
                Assert.False(up.UpdateReferencesByPath(""));
            }
            Assert.Empty(log);
        }

        // ExtProcUpdater64.exe, the outside helper, is expected beside the assembly.
        static string HelperPath()
        {
            return Path.GetDirectoryName(typeof(UpdateUtil).Assembly.Location) + "/ExtProcUpdater64.exe";
        }

        [Fact]
        public void ExtProcess_MissingHelper_Throws()
        {
            File.Delete(HelperPath());
            using (var up = new UpdateUtil())
                Assert.Throws<Win32Exception>(() => up.UpdatePropInExtProcess("/tmp/a.dwg", 5));
        }

        // Exit code 0 counts as success for a property update and logs only the start line;
        // any other unknown code is logged as fatal and as failed. (1001 does not fit a Unix exit
        // status, so it is not tried here.)
        [Theory]
        [InlineData(0, 1)]
        [InlineData(7, 3)]
        public void ExtProcess_ExitCodes(int exitCode, int logLines)
        {
            var helper = HelperPath();
            File.WriteAllText(helper, "#!/bin/sh\nexit " + exitCode + "\n");
            Process.Start("chmod", "+x \"" + helper + "\"").WaitForExit();
            var log = new List<string>();
            try
            {
                using (var up = new UpdateUtil())
                {
                    up.SetLog("AutoCAD", log.Add, false);
                    Assert.Equal(exitCode, up.UpdatePropInExtProcess("/tmp/a b.dwg", 5));
                }
            }
            finally { File.Delete(helper); }
            Assert.Equal(logLines, log.Count);
            if (logLines > 1)
                Assert.Equal("{FAIL}[UpdateUtil]: The external update process ended with a fatal error.{FAIL}", log[1]);
            if (logLines > 2)
                Assert.Equal("{FAIL}[UpdateUtil]: The external update process failed with exit code 7.{FAIL}", log[2]);
        }
    }
}
