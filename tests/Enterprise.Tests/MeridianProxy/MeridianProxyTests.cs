/*
 * Checks the Meridian proxy layer against the local vault named by DataStore and an empty Server.
 * The facts cover loading the proxy classes by type name, reading a user's rights from role
 * privileges, and refusing bad feedback and comment input. They also test AMLHelper's lookups,
 * name building, property flags and lock-ID parsing, workflow state derived from flags, GUID
 * formatting, and StaInvoke's apartment and exception behaviour. Context() builds a new context on
 * each call, so the rights test's changes stay in its own copy. That test changes vault-wide role
 * privileges and removes them in a finally block, so later tests start without the grant.
 */
using System;
using System.Collections.Specialized;
using System.Threading;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.Explorer.Common.BusinessObjects.Comments;
using FenveTor.Explorer.Common.Meridian;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.IxvoRa.Meridian;
using Utils = FenveTor.MeridianProxy.Supports.Utils;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.MeridianProxy;
using FenveTor.MeridianProxy.Explorer;
using FenveTor.MeridianProxy.Supports;
using FenveTor.MeridianProxy.Supports.AML;
using Xunit;

namespace Enterprise.Tests.MeridianProxy
{
    public class MeridianProxyTests
    {
        /// <summary>
        /// The vault every repository and context in these tests opens.
        /// </summary>
        private const string DataStore = "Meridian";
        // No machine name: the vault server of this machine (the in-memory stand-in).
        private const string Server = "";

        /// <summary>
        /// Returns a new context each time, so a caller may change it without affecting other
        /// tests.
        /// </summary>
        private static MeridianClientContext Context()
        {
            return new MeridianClientContext { Vault = new MeridianSpecification { DataStore = DataStore, Server = Server } };
        }

        /// <summary>
        /// The web application (014) creates the proxy classes from their type names; both resolve
        /// to the contracts it casts them to.
        /// </summary>
        [Fact]
        public void HyperionLoadsProxyClassesByTypeName()
        {
            // For the feedback type, true makes a missing type throw instead of returning null,
            // and the second true makes the name match ignore case; the client lookup uses the
            // defaults, so a miss gives null and CreateInstance then throws.
            var feedback = Activator.CreateInstance(
                Type.GetType("FenveTor.MeridianProxy.Explorer.ExplorerFeedback, FenveTor.MeridianProxy", true, true));
            var client = Activator.CreateInstance(
                Type.GetType("FenveTor.MeridianProxy.Explorer.MeridianExplorerClient, FenveTor.MeridianProxy"));

            Assert.IsAssignableFrom<IExplorerFeedback>(feedback);
            Assert.IsAssignableFrom<IMeridianExplorerClient>(client);
        }

        /// <summary>
        /// The feedback proxy opens the vault the context names, as the context's user, and reads
        /// that user's rights on a document there: none until a role of the user holds the view
        /// content, redline and rendition redline privileges.
        /// </summary>
        [Fact]
        public void FeedbackReadsDocumentRightsFromTheUsersRoles()
        {
            const string user = "CORP\\feedback-reviewer";
            string documentId;
            using (var repository = new BCRepository(DataStore, Server))
            {
                var document = repository.Root.NewFolder("Feedback").NewDocument(null);
                document.DisplayName = "P-101.dwg";
                documentId = document.ID;
                // Committed before the proxy reads it, because the proxy opens the vault itself
                // from the context.
                repository.Commit();
            }
            var context = Context();
            // The user is given by name in the context, with impersonation turned off.
            context.NoImpersonation = true;
            context.FullUserName = user;

            IExplorerFeedback feedback = new ExplorerFeedback();
            // Before any grant, all three checks are false.
            Assert.False(feedback.CanEditRedlines(context, documentId, false));
            Assert.False(feedback.CanEditRedlines(context, documentId, true));
            Assert.False(feedback.CanViewContent(context, documentId, false));
            using (var repository = new BCRepository(DataStore, Server))
            {
                // Grants the three privileges; because the same feedback object and context now
                // give true, the rights are not cached from the earlier false reads.
                repository.Environment.SetUserRolePrivileges(user, null, new[] { "_DOCUMENT_VIEWCONTENT", "_DOCUMENT_EDITREDLINESOUTSIDEWF", "_DOCUMENT_EDITRENDITIONREDLINES" }, 0);
                try
                {
                    Assert.True(feedback.CanEditRedlines(context, documentId, false));
                    Assert.True(feedback.CanEditRedlines(context, documentId, true));
                    Assert.True(feedback.CanViewContent(context, documentId, false));
                }
                finally
                {
                    // Removes all of the user's role privileges even if an assertion fails, so the
                    // shared vault keeps no grant for later tests.
                    repository.Environment.SetUserRolePrivileges(user, null, null, RolePrivilegesFlags.ROLE_PRIVILEGES_DELETE_ALL);
                }
            }
            // An unknown document ID throws MeridianException instead of returning false.
            Assert.Throws<MeridianException>(() => feedback.CanViewContent(context, "{00000000-0000-0000-0000-000000000001}", false));
        }

        [Fact]
        public void AttachDocumentRefusesAMissingUpload()
        {
            var error = Assert.Throws<MeridianProxyException>(() =>
                new ExplorerFeedback().AttachDocument(Context(), new NameValueCollection(), "/no/such/upload.pdf", "upload.pdf"));
            // The exact message text is part of what callers see.
            Assert.Equal("Document not found", error.Message);
        }

        [Fact]
        public void CommentUpdateWithoutEventForItsStateIsRefused()
        {
            var comment = new ExplorerComment();
            // Status 0 has no update event to run, so the update is refused with
            // NotSupportedException.
            Assert.Throws<NotSupportedException>(() =>
                comment.OnUpdateComment(Context(), "{00000000-0000-0000-0000-000000000003}", (CommentStatus)0, "text", AttachmentType.None, 1));
            // An empty document ID on add throws ArgumentNullException, not a general
            // ArgumentException.
            Assert.Throws<ArgumentNullException>(() =>
                comment.OnAddComment(Context(), "", "text", AttachmentType.None, 1));
        }

        /// <summary>
        /// Looks property definitions up by full name in the stand-in vault: "Set.Name" in its
        /// set, a bare name in "Custom", and an unknown set or an empty name gives null.
        /// </summary>
        [Fact]
        public void AmlHelperResolvesPropertyDefinitionsByFullName()
        {
            using (var repository = new BCRepository(DataStore, Server))
            {
                var document = repository.Root.NewFolder("Lookup").NewDocument(null);
                // The lookups below rely on this save having defined PumpTag in the Custom set.
                repository.SavePropertyValue(document, "Custom.PumpTag", "P-101");

                Assert.Equal("PumpTag", AMLHelper.GetPropertyDefByFullName(repository, "Custom.PumpTag").Name);
                Assert.Equal("PumpTag", AMLHelper.GetPropertyDefByFullName(repository, "PumpTag").Name);
                Assert.Null(AMLHelper.GetPropertyDefByFullName(repository, "NoSuchSet.PumpTag"));
                Assert.Null(AMLHelper.GetPropertyDefByFullName(repository, ""));
                // A null repository is rejected with ArgumentNullException even when the name is
                // valid.
                Assert.Throws<ArgumentNullException>(() => AMLHelper.GetPropertyDefByFullName(null, "Custom.PumpTag"));
            }
        }

        [Fact]
        public void AmlHelperBuildsNamesAndFlags()
        {
            // FullPropertyName joins with a dot only when both parts are non-empty, so an empty
            // part leaves the other alone; FullPropertyNameNS joins with a colon and keeps it for
            // a null name, e.g. ("Custom", null) gives "Custom:".
            Assert.Equal("Custom.Date", AMLHelper.FullPropertyName("Custom", "Date"));
            Assert.Equal("Date", AMLHelper.FullPropertyName("", "Date"));
            Assert.Equal("Custom", AMLHelper.FullPropertyName("Custom", ""));
            Assert.Equal("Custom:", AMLHelper.FullPropertyNameNS("Custom", null));

            // The workflow set's _todoperson carries both REQUIRED and PROJECTS, while an ordinary
            // Custom property has no flags at all.
            var flags = AMLHelper.GetPropertyFlags("amdocumentworkflowpropertyset", "_todoperson");
            Assert.True(flags.HasFlag(AMPropertyFlags.AML_PROP_FLAG_REQUIRED));
            Assert.True(flags.HasFlag(AMPropertyFlags.AML_PROP_FLAG_PROJECTS));
            Assert.Equal(AMPropertyFlags.AML_PROP_FLAG_NONE, AMLHelper.GetPropertyFlags("Custom", "Title"));
        }

        [Fact]
        public void AmlHelperParsesLockIds()
        {
            // ParseBrcLockID returns the second backslash-separated segment after "$BRC:": A\B\C
            // gives B, and A alone has no second segment, so the result is empty.
            Assert.Equal("B", AMLHelper.ParseBrcLockID(@"$BRC:A\B\C"));
            Assert.Equal("", AMLHelper.ParseBrcLockID("$BRC:A"));
            // ParseGFCLockID returns the first colon-separated field after "$GCF:", so X:Y gives
            // X.
            Assert.Equal("X", AMLHelper.ParseGFCLockID("$GCF:X:Y"));
            Assert.True(AMLHelper.IsRendPendingLockID("$RND:anything"));
            // A "$BRC:" ID with only one backslash is not counted as a BRC lock ID, so the prefix
            // alone is not enough.
            Assert.False(AMLHelper.IsBrcLockID(@"$BRC:x\y"));
        }

        [Fact]
        public void WorkflowStateRules()
        {
            // A single flag maps straight to its state, while combinations resolve by precedence:
            // Inbox with Locked gives Locked, and Inbox with Rejected and Paused gives
            // SecondaryRejected.
            Assert.Equal(DocumentWorkflowState.Outbox, DocumentWorkflow.GetDocumentWorkflowState(DocumentWorkflowFlags.Outbox));
            Assert.Equal(DocumentWorkflowState.Left, DocumentWorkflow.GetDocumentWorkflowState(DocumentWorkflowFlags.Left));
            Assert.Equal(DocumentWorkflowState.Locked, DocumentWorkflow.GetDocumentWorkflowState(DocumentWorkflowFlags.Inbox | DocumentWorkflowFlags.Locked));
            Assert.Equal(DocumentWorkflowState.SecondaryRejected,
                DocumentWorkflow.GetDocumentWorkflowState(DocumentWorkflowFlags.Inbox | DocumentWorkflowFlags.Rejected | DocumentWorkflowFlags.Paused));
            // No flags at all has no state and throws.
            Assert.Throws<NotSupportedException>(() => DocumentWorkflow.GetDocumentWorkflowState(DocumentWorkflowFlags.None));
        }

        [Fact]
        public void MeridianGuidFormats()
        {
            // With braces the ID is upper-cased and wrapped, ab-12 becoming {AB-12}; without
            // braces they are stripped and the ID lower-cased; null gives an empty string.
            Assert.Equal("{AB-12}", Utils.FormatMeridianGUID("ab-12", true));
            Assert.Equal("ab-12", Utils.FormatMeridianGUID("{AB-12}", false));
            Assert.Equal("", Utils.FormatMeridianGUID(null, true));
        }

        [Fact]
        public void StaInvokeRunsOnStaAndRethrows()
        {
            ApartmentState state = ApartmentState.Unknown;
            // The delegate runs on an STA thread, and StaInvoke blocks until it finishes, since
            // state is read right after the call.
            StaMethod.StaInvoke(() => state = Thread.CurrentThread.GetApartmentState());
            Assert.Equal(ApartmentState.STA, state);

            // An exception inside the delegate reaches the caller unwrapped, with its own type and
            // message.
            var error = Assert.Throws<InvalidOperationException>(() => StaMethod.StaInvoke(() => { throw new InvalidOperationException("in vault work"); }));
            Assert.Equal("in vault work", error.Message);
        }
    }
}
