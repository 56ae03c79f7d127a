/*
 * Runs named comment script events (add, update, delete, close) against a repository item. Each
 * public method first turns the caller's item id into a vault-qualified identifier through
 * IRepositoryItemProvider, which throws before any connection opens if the item is missing.
 * RaiseEvent then works inside StaMethod.StaInvoke under a process-wide lock. It opens a vault
 * connection, impersonates when hosted, evaluates the event's script expression with the comment
 * arguments, saves auto properties and commits.
 */
using IXMEFEN.MeridianEdm.Domain.Facades.Meridian;
using IXMEFEN.MeridianEdm.Domain.Models;
using IXMEFEN.MeridianEdm.Domain.Threading;
using static FenveTor.EnterpriseService.Common.Supports.Nebula;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects.Comments;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Scripting;
using FenveTor.IxvoRa.Meridian.Server;
using System.Diagnostics.CodeAnalysis;

namespace IXMEFEN.MeridianEdm.Domain.Facades.Explorer
{
    [ExcludeFromCodeCoverage]
    public class ScriptEventFacade : IScriptEventFacade
    {
        /// <summary>
        /// Each name is passed as the expression name to EvaluateScriptExpression. Changing one
        /// changes which script event runs.
        /// </summary>
        private const string AddCommentEventName = "AIMS_AddComment";
        private const string DeleteCommentEventName = "AIMS_DeleteComment";
        private const string UpdateCommentEventName = "AIMS_UpdateComment";
        private const string CloseCommentEventName = "AIMS_CloseComment";

        /// <summary>
        /// The lock is static, so event runs are serialized across every instance in the process,
        /// not just within one facade.
        /// </summary>
        private static readonly object EventLock = new object();

        private readonly IEdmConnectionFactory _connection;
        private readonly ILocalizedValuesProvider _localization;
        private readonly IRepositoryItemProvider _itemProvider;

        public ScriptEventFacade(IEdmConnectionFactory connection, ILocalizedValuesProvider localization, IRepositoryItemProvider itemProvider)
        {
            _connection = connection;
            _localization = localization;
            _itemProvider = itemProvider;
        }

        /// <summary>
        /// The four public methods differ only in the event name. commentsCount is passed to the
        /// script unchanged.
        /// </summary>
        public void RaiseAddCommentEvent(string itemId, BusinessObjectCategory category, string commentText, AttachmentType attachmentType, int commentsCount)
        {
            var meridianId = _itemProvider.GetMeridianIdentifier(itemId, category);
            RaiseEvent(meridianId, AddCommentEventName, commentText, attachmentType, commentsCount);
        }

        public void RaiseCloseCommentEvent(string itemId, BusinessObjectCategory category, string commentText, AttachmentType attachmentType, int commentsCount)
        {
            var meridianId = _itemProvider.GetMeridianIdentifier(itemId, category);
            RaiseEvent(meridianId, CloseCommentEventName, commentText, attachmentType, commentsCount);
        }

        public void RaiseDeleteCommentEvent(string itemId, BusinessObjectCategory category, string commentText, AttachmentType attachmentType, int commentsCount)
        {
            var meridianId = _itemProvider.GetMeridianIdentifier(itemId, category);
            RaiseEvent(meridianId, DeleteCommentEventName, commentText, attachmentType, commentsCount);
        }

        public void RaiseUpdateCommentEvent(string itemId, BusinessObjectCategory category, string commentText, AttachmentType attachmentType, int commentsCount)
        {
            var meridianId = _itemProvider.GetMeridianIdentifier(itemId, category);
            RaiseEvent(meridianId, UpdateCommentEventName, commentText, attachmentType, commentsCount);
        }

        private void RaiseEvent(string documentId, string eventName, string commentText, AttachmentType attachmentType, int commentsCount)
        {
            // documentId is the "vault.item" string from GetMeridianIdentifier, and its SourceId
            // selects the vault connection to open.
            var identity = ItemIdentifier.Parse(documentId);
            var vaultId = identity.SourceId;

            // Stability: single synchronization for event
            StaMethod.StaInvoke(() =>
            {
                // The script receives these arguments by position: comment text, attachment type
                // string (null for None), then count. Reordering them changes what the script
                // sees.
                var args = new object[]
                {
                    commentText,
                    GetAttachmentTypeString(attachmentType),
                    commentsCount
                };

                lock (EventLock)
                {
                    // The document, service provider and metadata are disposed before Commit runs.
                    // An exception from the script or from saving skips Commit and disposes the
                    // connection.
                    using (var connection = _connection.Open(vaultId))
                    {
                        // In hosted scenarios, impersonate for the script to work with appropriate credentials
                        if (Custom.IsHosted)
                        {
                            EdmHelpers.ImpersonateConnection(connection, Custom.ServiceAccountName, Custom.MachineName);
                        }

                        using (var document = EdmHelpers.GetDocument(connection, identity, _localization))
                        using (var serviceProvider = EdmHelpers.CreateServiceProvider(connection))
                        using (var metaData = new BCSMetadata(serviceProvider, document))
                        {
                            // Saving auto properties comes after evaluation and before Commit.
                            metaData.EvaluateScriptExpression(eventName, args);

                            metaData.SaveAutoProperties();
                        }
                        connection.Commit();
                    }
                }
            });
        }

        /// <summary>
        /// None maps to null and Redline to "Redline". Every other value, including any added
        /// later, maps to "File".
        /// </summary>
        private string GetAttachmentTypeString(AttachmentType type)
        {
            switch (type)
            {
                case AttachmentType.None:
                    return null;
                case AttachmentType.Redline:
                    return "Redline";
                default:
                    return "File";
            }
        }
    }
}
