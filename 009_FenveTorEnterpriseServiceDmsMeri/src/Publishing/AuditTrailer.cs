using FenveTor.EnterpriseService.Dms.Meridian.Properties;
using FenveTor.IxvoRa.Meridian.Server;
using System;
using System.Reflection;

namespace FenveTor.EnterpriseService.Dms.Meridian.Publishing
{
    /// <summary>
    /// The audit track of the document being published.
    /// </summary>
    internal class AuditTrailer
    {
        #region Constants

        /// <summary>
        /// These are the server action names written into the audit record. Each ActionKind maps to
        /// exactly one of them.
        /// </summary>
        private const string DocRenditionStart = "DOC Start Rendition";
        private const string DocRenditionFinish = "DOC Finish Rendition";
        private const string DocRenditionAttach = "DOC Attach Rendition";
        private const string DocRenditionPublish = "DOC Publish Rendition";

        #endregion

        #region Fields

        private readonly IMeridianPublishAdapter _adapter;

        #endregion

        #region Contrcution

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditTrailer"/> class.
        /// </summary>
        /// <param name="adapter">
        /// The adapter is a Meridian library.
        /// </param>
        public AuditTrailer(IMeridianPublishAdapter adapter)
        {
            if (adapter == null)
            {
                throw new ArgumentNullException("adapter");
            }

            this._adapter = adapter;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Add an audit-record into Meridian database.
        /// </summary>
        /// <param name="documentId">
        /// The document ID.
        /// </param>
        /// <param name="revisionId">
        /// The revision ID.
        /// </param>
        /// <param name="action">
        /// The action being executed.
        /// </param>
        /// <param name="actionSucceeded">
        /// Indicates whether the action succeeded or not.
        /// It will be used to fill in the "Succ" attribute of an audit-record in Meridian database.
        /// </param>
        /// <param name="comments">
        /// The comments associated to the action.
        /// </param>
        /// <param name="log">
        /// The method being used to log messages.
        /// </param>
        public void AddRecord(string documentId, string revisionId, ActionKind action, bool? actionSucceeded, string comments, Action<string> log)
        {
            if (log == null)
            {
                throw new ArgumentNullException("log");
            }

            string serverActionName;
            // Only the four ActionKind values map to a name. Any other value throws before the
            // server is contacted, including 0, because Start begins at 1.
            switch (action)
            {
                case ActionKind.Start:
                    serverActionName = DocRenditionStart;
                    break;

                case ActionKind.Finish:
                    serverActionName = DocRenditionFinish;
                    break;

                case ActionKind.Attach:
                    serverActionName = DocRenditionAttach;
                    break;

                case ActionKind.Publish:
                    serverActionName = DocRenditionPublish;
                    break;

                default:
                    throw new NotSupportedException(
                        string.Format(DmsMeridianResources.NotSupported_AuditAction, action));
            }

            log(string.Format(DmsMeridianResources.Log_AddAuditRecord, serverActionName));

            // From here on any exception is caught, logged with its message and swallowed, so the
            // caller never sees it. This covers a missing revision or a failed commit.
            try
            {
                using (var repository = this._adapter.CreateMeridianTransaction(false))
                {
                    // With auditing disabled for the data store, nothing is written and the call
                    // returns normally.
                    if (!repository.AMServer.EnableAudit(repository.DataStoreName))
                    {
                        log(DmsMeridianResources.Log_AuditDisabled);
                        return;
                    }

                    // A document ID that does not exist is logged and skipped rather than raised.
                    if (!repository.FSObjectExists(documentId))
                    {
                        log(string.Format(DmsMeridianResources.Log_AuditDocumentNotFound, documentId));
                        return;
                    }

                    var document = Utils.GetDocumentVersion((BCDocument)repository.GetFSObject(documentId), revisionId);

                    using (var auditTrailer = repository.AuditTrail)
                    {
                        // Missing.Value leaves the optional COM argument unset. A null
                        // actionSucceeded therefore leaves the result empty instead of recording a
                        // failure.
                        object resultValue = Missing.Value;
                        if (actionSucceeded != null)
                        {
                            resultValue = actionSucceeded.Value
                                ? DmsMeridianResources.AuditResult_ActionSucceeded
                                : DmsMeridianResources.AuditResult_ActionFailed;
                        }

                        // Null or empty comments are passed as omitted as well, never as an empty
                        // string.
                        object commentsValue = string.IsNullOrEmpty(comments) ? (object)Missing.Value : comments;

                        auditTrailer.AddRecord(
                            serverActionName,
                            resultValue,
                            commentsValue,
                            Missing.Value,
                            document.ID,
                            document.DisplayName,
                            document.Path,
                            document.Versionable.VersionNr);
                        // Commit runs only if AddRecord returned. If AddRecord throws, Commit is
                        // skipped and the message is logged below.
                        auditTrailer.Commit();
                    }
                }
            }
            catch (Exception exception)
            {
                log(string.Format(DmsMeridianResources.Log_AddAuditRecordFailed, exception.Message));
            }
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// This enumeration is used to tell which step should the audit tryer take when adding audit records on the server.
        /// </summary>
        public enum ActionKind
        {
            /// <summary>
            /// Starts document the rendition.
            /// </summary>
            Start = 1,

            /// <summary>
            /// Finishs document the rendition.
            /// </summary>
            Finish,

            /// <summary>
            /// Attaches a rendition to the document.
            /// </summary>
            Attach,

            /// <summary>
            /// Publish a rendition.
            /// </summary>
            Publish
        }

        #endregion
    }
}
