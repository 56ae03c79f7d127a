/*
 * Exercises the vault object model through independent xUnit facts. One fact round-trips a folder,
 * a document, a property and a query. Three check failures that surface as MeridianException: an
 * unknown vault, a refused licence claim, and QueryInterface on a wrapper lacking an interface.
 * One drives the task object's Initialize, Execute and Clear cycle through its _IAMTask interface
 * by reflection, and one checks the Visible flag of command groups and separators. The task fact
 * uses a private BCTaskObject subclass that appends each executed object ID to a string, so the
 * result shows both count and order.
 */
using System.Runtime.InteropServices;
using FenveTor.IxvoRa.Meridian;
using FenveTor.IxvoRa.Meridian.Server;
using Xunit;
using AMEdm = FenveTor.IxvoRa.Interop.AMEdm;

namespace Enterprise.Tests.Meridian
{
    public class MeridianTests
    {
        /// <summary>
        /// Opens a vault on the stand-in server, makes a folder and a document in it, writes a
        /// property and reads it back, and finds the document with a search query.
        /// </summary>
        [Fact]
        public void RepositoryKeepsFolderDocumentPropertyAndFindsIt()
        {
            // The vault is the whole process's: a name of its own keeps other tests' documents out
            // of the query.
            string pump = "Pump " + System.Guid.NewGuid().ToString("N");
            // No Commit is called, so the reads and the query below see the folder and document
            // through this same repository; the using block disposes it even when an assertion
            // throws.
            using (var repository = new BCRepository("Meridian"))
            {
                BCFolder folder = repository.Root.NewFolder("Pumps");
                BCDocument document = folder.NewDocument(null);
                document.DisplayName = pump + " P-101.dwg";

                // The value is read back two ways, by full "Set.Name" through the repository and
                // by set then bare name through the document's loaded properties, and both must
                // match.
                repository.SavePropertyValue(document, "Custom.Title", "Feed pump");
                Assert.Equal("Feed pump", repository.LoadPropertyValue(document, "Custom.Title"));
                Assert.Equal("Feed pump", document.LoadProperties("Custom")["Title"].Value);

                BCSearchQuery query = repository.NewSearchQuery();
                // The wildcard keeps the unique prefix, so "… P-101.dwg" matches "… P-1*" and no
                // other test's document can, which makes a count of exactly 1 safe.
                query.DisplayNameWildCard = pump + " P-1*";
                var found = repository.ExecuteQuery(query);
                Assert.Equal(1, found.Count);
                Assert.Equal(document.ID, found[0].ID);
            }
        }

        [Fact]
        public void UnknownVaultIsNotFound()
        {
            // Besides the exception type, the message must name the vault that was asked for.
            var notFound = Assert.Throws<MeridianException>(() => new BCRepository("NoSuchVault"));
            Assert.Contains("NoSuchVault", notFound.Message);
        }

        [Fact]
        public void LicenceClaimIsRefused()
        {
            using (var licenseServer = new BCLicenseServer())
            {
                var refused = Assert.Throws<MeridianException>(() => licenseServer.ClaimLicense("M--SCS", "DOMAIN", "user"));
                // The refusal is wrapped: the underlying COMException travels as the
                // InnerException.
                Assert.IsType<COMException>(refused.InnerException);
            }
        }

        [Fact]
        public void QueryInterfaceOnObjectLackingTheInterface()
        {
            var tracer = new ComTracer();
            object repository = ComInterceptor.GetWrapper(new AMEdm.AMDocumentRepositoryClass(), typeof(AMEdm.IAMDocumentRepository), tracer, true);

            // By default QueryInterface throws when the object lacks the interface; with false as
            // the second argument it returns null instead, while the interface the wrapper was
            // built for still resolves.
            Assert.Throws<MeridianException>(() => Utils.QueryInterface<AMEdm.IAMFolder>(repository));
            Assert.Null(Utils.QueryInterface<AMEdm.IAMFolder>(repository, false));
            Assert.NotNull(Utils.QueryInterface<AMEdm.IAMDocumentRepository>(repository));
            // Releases what the tracer recorded, only after every query on the wrapper is done.
            tracer.DisposeObjects();
        }

        /// <summary>
        /// The task server runs one task instance over several objects: Initialize, Execute and
        /// Clear for each, through the task interface.
        /// </summary>
        [Fact]
        public void TaskRunsForEachObjectAfterClear()
        {
            var task = new ObjectsTask();
            // The interface is found by name on BCTaskObject, and invoking its MethodInfo
            // dispatches to the task's implementation of that interface.
            var server = typeof(BCTaskObject).GetInterface("_IAMTask");
            foreach (var id in new[] { "A", "B" })
            {
                server.GetMethod("Initialize").Invoke(task, new object[] { new AMEdm.AMDocumentRepositoryClass(), id });
                // Execute's one parameter is passed by reference, so this array slot receives the
                // error text, which becomes the assertion message if Execute returns false.
                var error = new object[] { null };
                Assert.True((bool)server.GetMethod("Execute").Invoke(task, error), (string)error[0]);
                server.GetMethod("Clear").Invoke(task, null);
            }
            // "AB" holds only if OnExecute ran once per object, in Initialize order, with each ID
            // as currentObjectID.
            Assert.Equal("AB", task.Done);
        }

        /// <summary>A sub menu or separator whose Visible property is set to false is reported hidden.</summary>
        [Fact]
        public void HiddenCommandGroupAndSeparatorAreNotVisible()
        {
            FenveTor.IxvoRa.Meridian.Extensions.IBCCommand group = new FenveTor.IxvoRa.Meridian.Design.BCExtensionCommandGroup { Visible = false };
            FenveTor.IxvoRa.Meridian.Extensions.IBCCommand separator = new FenveTor.IxvoRa.Meridian.Design.BCExtensionCommandSeparator { Visible = false };
            Assert.False(group.Visible);
            Assert.False(separator.Visible);
            // A group made without setting Visible reports true, so the false values above come
            // from the setter.
            Assert.True(((FenveTor.IxvoRa.Meridian.Extensions.IBCCommand)new FenveTor.IxvoRa.Meridian.Design.BCExtensionCommandGroup()).Visible);
        }

        private sealed class ObjectsTask : BCTaskObject
        {
            /// <summary>
            /// Starts empty so the first concatenation gives just the first ID.
            /// </summary>
            public string Done = "";

            protected override void OnExecute(string currentObjectID, System.Collections.Generic.IDictionary<string, object> arguments, out System.DateTime? runAgain)
            {
                // Initialize has already set Repository by the time OnExecute runs.
                Assert.NotNull(Repository);
                Done += currentObjectID;
                // runAgain is an out parameter and must be assigned; null is what this task hands
                // back.
                runAgain = null;
            }
        }
    }
}
