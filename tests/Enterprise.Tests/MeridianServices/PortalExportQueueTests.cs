using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.BCEnterpriseServicesPS;
using FenveTor.MeridianServices;
using Xunit;

namespace Enterprise.Tests.MeridianServices
{
    public class PortalExportQueueTests
    {
        /// <summary>
        /// The vault server's part: it creates the component by its ProgId (no COM here, so the
        /// type is found by the ProgId it registers under), initializes it with the repository.
        /// </summary>
        internal static object CreateByProgId(string progId, AMDocumentRepository repository)
        {
            Type type = typeof(PortalExportQueue).Assembly.GetTypes()
                .Single(t => t.IsClass && !t.IsAbstract && Marshal.GenerateProgIdForType(t) == progId);
            object component = Activator.CreateInstance(type);
            if (repository != null)
                ((IAMCommandSetInitialize)component).InitializeCommandSet(repository);
            return component;
        }

        /// <summary>
        /// Documents queued for one recipient go to one start of the PortalExport shell (beside the
        /// component's dll) with the 9 positional arguments, the ids carrying the option suffixes.
        /// </summary>
        [Fact]
        public void SendToPortalStartsTheShellWithNineArguments()
        {
            string dir = Path.GetDirectoryName(typeof(PortalExportQueue).Assembly.Location);
            string shell = Path.Combine(dir, "FenveTor.PortalExportShell.exe");
            string received = Path.Combine(Path.GetTempPath(), "shell-args-" + Guid.NewGuid().ToString("N"));
            // A recording shell in place of the real one: it writes its arguments one a line.
            File.WriteAllText(shell, "#!/bin/sh\nfor a in \"$@\"; do echo \"$a\"; done > " + received + ".tmp && mv " + received + ".tmp " + received + "\n");
            Process.Start("chmod", "+x \"" + shell + "\"").WaitForExit();
            try
            {
                var repository = new AMDocumentRepositoryClass();
                object moment = Missing.Value, workArea = Missing.Value;
                repository.OpenRepositoryEx("StandInDataStore", "Meridian", ref moment, ref workArea, true, null, default(FenveTor.IxvoRa.Interop.AMOm.TRANSACTIONMODE), null);
                var queue = (IBCPortalExportQueue3)CreateByProgId("FenveTor.MeridianServices.PortalExportQueue", repository);

                queue.ProjectID = "P-100";
                queue.AddToSendEx("DOC-1", "Profile A", 2, "Monthly issue", 3);
                queue.AddToSendEx("DOC-2", "PROFILE A", 1, "other", 256);
                queue.SendToPortal();

                for (int i = 0; i < 100 && !File.Exists(received); i++) Thread.Sleep(100);
                string[] args = File.ReadAllLines(received);
                Assert.Equal(new[] { "127.0.0.1:8686", "Profile A", "Meridian@127", "", "Monthly issue", "P-100", "DOC-1(FR);DOC-2(RO)", "3", "2" }, args);
            }
            finally
            {
                File.Delete(shell);
                File.Delete(received);
            }
        }
    }
}
