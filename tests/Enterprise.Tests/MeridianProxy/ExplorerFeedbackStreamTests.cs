/*
 * Creates a document in the local vault, commits it and uses its version ID with ExplorerFeedback
 * to store a converted stream and read it back. Reads are delivered through an
 * IContentStreamCallback, which Collected gathers into one buffer. The false and true flags choose
 * between two separate streams of the same version.
 */
using System.IO;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.Explorer.Common.Meridian;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.MeridianProxy.Explorer;
using Xunit;

namespace Enterprise.Tests.MeridianProxy
{
    public class ExplorerFeedbackStreamTests
    {
        private static MeridianClientContext Context()
        {
            return new MeridianClientContext { Vault = new MeridianSpecification { DataStore = "Meridian", Server = "" } };
        }

        /// <summary>
        /// The GUID in the folder name keeps each run's document apart in the shared vault.
        /// </summary>
        private static string NewDocumentVersion()
        {
            using (var repository = new BCRepository("Meridian", ""))
            {
                var document = repository.Root.NewFolder("Viewer " + System.Guid.NewGuid().ToString("N")).NewDocument(null);
                repository.Commit();
                return document.Versionable.VersionID;
            }
        }

        /// <summary>
        /// The web viewer stores the converted (XOD) stream of a document version and reads it
        /// back, its size and a range of it, by the version's ID.
        /// </summary>
        [Fact]
        public void XodStreamOfAVersionIsStoredAndReadBackByRange()
        {
            string version = NewDocumentVersion();
            IExplorerFeedback feedback = new ExplorerFeedback();

            // A new version has no stored stream yet, so its size is 0.
            Assert.Equal(0, feedback.GetMeridianXODStreamSize(Context(), version, false));
            feedback.UpdateXODStream(Context(), version, Encoding.ASCII.GetBytes("XOD-PAGES"), false);

            // "XOD-PAGES" is 9 ASCII bytes.
            Assert.Equal(9, feedback.GetMeridianXODStreamSize(Context(), version, false));
            var read = new Collected();
            // Starting at offset 4 skips the 4 bytes of "XOD-". The 20 asked for reaches past the
            // end, so only the 5 remaining bytes, "PAGES", arrive.
            Assert.True(feedback.GetXODStream(Context(), version, read, 4, 20, false));
            Assert.Equal("PAGES", read.Text);
            // The rendition's stream is another one, still empty.
            Assert.Equal(0, feedback.GetMeridianXODStreamSize(Context(), version, true));
        }

        /// <summary>
        /// Appends each chunk the stream sends, in order; Text decodes the whole collected buffer
        /// as ASCII.
        /// </summary>
        private sealed class Collected : IContentStreamCallback
        {
            private readonly MemoryStream _bytes = new MemoryStream();
            public string Text { get { return Encoding.ASCII.GetString(_bytes.ToArray()); } }
            public void Write(byte[] buffer, int offset, int count) { _bytes.Write(buffer, offset, count); }
        }
    }
}
