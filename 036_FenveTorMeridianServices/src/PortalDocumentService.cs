/*
 * Exposes document-number, asset-link and signature calls to COM callers, and queues documents for
 * a portal export that runs in an external process. Both classes are set up through
 * InitializeCommandSet, which wraps the supplied repository for COM tracing and reads the
 * enterprise server address from it. PortalDocumentService turns that address into a ServiceHelper
 * and opens a new service channel for each call. PortalExportQueue keeps the address and
 * repository names, gathers document IDs per recipient through AddToSend/AddToSendEx, and
 * SendToPortal launches one shell process per recipient and then empties the queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.EnterpriseServices;
using System.Runtime.InteropServices;
using FenveTor.IxvoRa.Interop.BCEnterpriseServicesPS;
using IXMEFEN = FenveTor.EnterpriseService.Contracts.Dms;
using M360P = FenveTor.EnterpriseService.Contracts.DataContracts.M360Portal;

namespace FenveTor.MeridianServices
{
    /// <summary>
    /// COM-visible service whose public methods each validate string arguments, open a fresh
    /// IBCMeridian360Service channel and convert results into COM-friendly strings and object
    /// arrays.
    /// </summary>
    [ProgId("FenveTor.MeridianServices.PortalDocumentService")]
    [Guid("18D276F5-FA18-4BF7-BFD5-FC47071F8668")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class PortalDocumentService : ServicedComponent, _IBCPortalDocumentService, FenveTor.IxvoRa.Interop.AMEdm.IAMCommandSetInitialize
    {
        /// <summary>
        /// Assigned only in InitializeCommandSet; every public method dereferences it without a
        /// check, so initialization must run before any other call.
        /// </summary>
        private ServiceHelper _sh;
        /// <summary>
        /// Wraps the repository in a tracing proxy, reads the server's EnterpriseServerAddress
        /// through the IAMServer11 interface and builds the ServiceHelper from that connection
        /// string.
        /// </summary>
        void FenveTor.IxvoRa.Interop.AMEdm.IAMCommandSetInitialize.InitializeCommandSet(FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository repository)
        {
            FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository tracedRepository = null;

            try
            {
                using (IxvoRa.Meridian.ComTracer comTracer = new IxvoRa.Meridian.ComTracer())
                {
                    // If wrapping throws, tracedRepository stays null and the finally block below
                    // releases the caller's COM reference.
                    tracedRepository = (FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository)TraceUtils.getTracedComInstance(repository, typeof(FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository), comTracer, true);
                    string srvConnStr = ((FenveTor.IxvoRa.Interop.AMOm.IAMServer11)((FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentRepository)tracedRepository).AMServer).EnterpriseServerAddress;
                    _sh = new ServiceHelper(srvConnStr);
                }
            }
            finally
            {
                // The incoming reference is released only when no traced wrapper was produced;
                // once wrapping succeeds, the reference is left as it is.
                if (tracedRepository == null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(repository);
            }
        }

        /// <summary>
        /// The Guid comes back in the default "D" format, for example eight, four, four, four and
        /// twelve hex digits joined by hyphens.
        /// </summary>
        public string GetDocumentTypeId(string DocumentTypeName)
        {
            // The wrapper is disposed at the end of the using block, so each call opens and closes
            // its own channel.
            using (var svc = _sh.GetClientContract<IXMEFEN.IBCMeridian360Service>())
            {
                Guid result = svc.Client.GetDocumentTypeId(DocumentTypeName);
                return result.ToString();
            }
        }

        public void LinkDocumentToAsset(string DocumentRevisionId, string AssetExternalId)
        {
            using (var svc = _sh.GetClientContract<IXMEFEN.IBCMeridian360Service>())
            {
                svc.Client.LinkDocumentToAsset(DocumentRevisionId, AssetExternalId);
            }
        }

        /// <summary>
        /// Returns an object[] whose items are two-element object[] pairs of {template field Id as
        /// string, document field name}, the shape a COM caller can walk as nested variant arrays.
        /// </summary>
        public object GetDocumentNumberTemplatePropertyNames(string DocumentTypeId)
        {
            using (var svc = _sh.GetClientContract<IXMEFEN.IBCMeridian360Service>())
            {
                Guid idocTypeId;
                // This check runs after the channel is opened, so an invalid Id still creates and
                // then disposes a channel.
                if (!Guid.TryParse(DocumentTypeId, out idocTypeId))
                    throw new ArgumentException("Document type Id must be a valid GUID.", "DocumentTypeId");

                List<M360P.MappedDocumentNumberField> idprs = svc.Client.GetDocumentNumberTemplatePropertyDefinitions(idocTypeId);

                ArrayList result = new ArrayList();
                foreach (var pair in idprs)
                {
                    result.Add(new object[] { pair.TemplateFieldId.ToString(), pair.DocumentFieldName });
                }

                return result.ToArray();
            }
        }

        /// <summary>
        /// Lets the server pick the sequence number by passing null.
        /// </summary>
        public string GenerateDocumentNumber(string DocumentTypeId, string ProjectIdOrNumber, object DocumentProperties)
        {
            return GenerateDocumentNumberImpl(DocumentTypeId, ProjectIdOrNumber, DocumentProperties, null);
        }
        /// <summary>
        /// Passes the caller's SequenceNumber to the server, so a specific number can be requested
        /// instead of the next one.
        /// </summary>
        public string GenerateDocumentNumberEx(string DocumentTypeId, string ProjectIdOrNumber, object DocumentProperties, int SequenceNumber)
        {
            return GenerateDocumentNumberImpl(DocumentTypeId, ProjectIdOrNumber, DocumentProperties, SequenceNumber);
        }
        /// <summary>
        /// Shared by both public overloads. It validates the type Id, resolves the project and
        /// encodes the properties before any channel is opened, so bad input fails without a
        /// connection.
        /// </summary>
        private string GenerateDocumentNumberImpl(string DocumentTypeId, string ProjectIdOrNumber, object DocumentProperties, int? SequenceNumber)
        {
            Guid idocTypeId;
            if (!Guid.TryParse(DocumentTypeId, out idocTypeId))
                throw new ArgumentException("Document type Id must be a valid GUID.", "DocumentTypeId");

            Guid iprojectId;
            Guid? projectId = null;
            string projectNumber = string.Empty;
            // A GUID string becomes projectId and projectNumber stays empty. Any other text, for
            // example "P-1001", leaves projectId null and is sent as projectNumber; a null value
            // is sent as a null projectNumber.
            if (Guid.TryParse(ProjectIdOrNumber, out iprojectId))
            {
                projectId = iprojectId;
            }
            else
            {
                projectNumber = ProjectIdOrNumber;
            }

            List<M360P.DocumentNumberField> idprs = EncodeProperties(DocumentProperties);

            using (var svc = _sh.GetClientContract<IXMEFEN.IBCMeridian360Service>())
            {
                return svc.Client.GenerateDocumentNumber(idocTypeId, projectId, projectNumber, idprs, SequenceNumber);
            }
        }

        /// <summary>
        /// Resolves the project and properties the same way as GenerateDocumentNumberImpl, but asks
        /// the server for the current sequence number instead of generating a number.
        /// </summary>
        public int GetCurrentSequenceNumber(string DocumentTypeId, string ProjectIdOrNumber, object DocumentProperties)
        {
            Guid idocTypeId;
            if (!Guid.TryParse(DocumentTypeId, out idocTypeId))
                throw new ArgumentException("Document type Id must be a valid GUID.", "DocumentTypeId");

            Guid iprojectId;
            Guid? projectId = null;
            string projectNumber = string.Empty;
            if (Guid.TryParse(ProjectIdOrNumber, out iprojectId))
            {
                projectId = iprojectId;
            }
            else
            {
                projectNumber = ProjectIdOrNumber;
            }

            List<M360P.DocumentNumberField> idprs = EncodeProperties(DocumentProperties);
            
            using (var svc = _sh.GetClientContract<IXMEFEN.IBCMeridian360Service>())
            {
                return svc.Client.GetCurrentSequenceNumber(idocTypeId, projectId, projectNumber, idprs);
            }
        }

        /// <summary>
        /// Forwards all four values unchanged and returns the server's signature string.
        /// </summary>
        public string GetElectronicSignature(string UserName, string UserLoginName, DateTime DateTime, string ApprovalReason)
        {
            using (var svc = _sh.GetClientContract<IXMEFEN.IBCMeridian360Service>())
            {
                return svc.Client.GetElectronicSignature(UserName, UserLoginName, DateTime, ApprovalReason);
            }
        }

        /// <summary>
        /// Converts a COM array of [propertyId, value] pairs into DocumentNumberField items. Null,
        /// non-array or empty input yields an empty list rather than an error.
        /// </summary>
        private List<M360P.DocumentNumberField> EncodeProperties(object DocumentProperties)
        {
            Array arrProps = DocumentProperties as Array;
            List<M360P.DocumentNumberField> idprs = new List<M360P.DocumentNumberField>();
            
            if (arrProps != null && arrProps.GetLength(0) > 0)
            {
                // Iterates from the lower to the upper bound instead of from zero, so 1-based
                // arrays from COM callers are read correctly.
                for (int i = arrProps.GetLowerBound(0); i <= arrProps.GetUpperBound(0); ++i)
                {
                    Array arrProp = arrProps.GetValue(i) as Array;

                    // Each item must itself be an array with exactly two elements in its first
                    // dimension; anything else rejects the whole call.
                    if (null == arrProp || arrProp.GetLength(0) != 2)
                        throw new ArgumentException("Value must be a valid two-dimensional non-empty array.", "DocumentProperties");

                    int lbo = arrProp.GetLowerBound(0);
                    Guid idprId;
                    // The first element goes through Convert.ToString, so it may be a string or
                    // any value whose text form is a GUID.
                    if (!Guid.TryParse(Convert.ToString(arrProp.GetValue(lbo)), out idprId))
                        throw new ArgumentException("Property Id must be a valid GUID.", "DocumentProperties");

                    // The second element is passed on as an object with no type check or
                    // conversion.
                    object value = arrProp.GetValue(lbo + 1);

                    idprs.Add(new M360P.DocumentNumberField { TemplateFieldId = idprId, Value = value });
                }
            }
            return idprs;
        }
    }

    /// <summary>
    /// COM-visible export queue. Documents are grouped per recipient in memory until SendToPortal
    /// hands each group to FenveTor.PortalExportShell.exe as command-line arguments.
    /// </summary>
    [Guid("20D54B9B-026C-43C8-94CA-B161E45EF2AF")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class PortalExportQueue : ServicedComponent, IxvoRa.Interop.BCEnterpriseServicesPS.IBCPortalExportQueue3, IxvoRa.Interop.BCEnterpriseServicesPS.IBCPortalExportQueue2, IxvoRa.Interop.BCEnterpriseServicesPS.IBCPortalExportQueue, IxvoRa.Interop.AMEdm.IAMCommandSetInitialize
    {
        private string _repositoryName = string.Empty;
        private string _projectID = string.Empty;
        private string _projectNumber = string.Empty;
        private string _jobName = string.Empty;
        /// <summary>
        /// Holds the enterprise server address read at initialization; SendToPortal passes it as
        /// the first shell argument and masks it in the debug log.
        /// </summary>
        private string _connectionStr = string.Empty;
        private string _ammRepository = string.Empty;
        /// <summary>
        /// Keyed by the upper-cased recipient, so recipients differing only in case share one
        /// entry; emptied after every SendToPortal.
        /// </summary>
        private Dictionary<string, RecipientData> _recipientData = new Dictionary<string, RecipientData>();
        /// <summary>
        /// Stays false unless the DebugMode app setting parses as true; it controls whether
        /// DebugLog writes anything.
        /// </summary>
        private bool m_DebugMode;

        /// <summary>
        /// Reads DebugMode from this assembly's own .config file, then wraps the repository and
        /// records the server address, the associated explorer repository name and a "name@host"
        /// repository label.
        /// </summary>
        void IxvoRa.Interop.AMEdm.IAMCommandSetInitialize.InitializeCommandSet(FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository Repository)
        {
            var config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Reflection.Assembly.GetExecutingAssembly().Location);
            try
            {
                // A missing DebugMode setting makes the indexer return null, and the resulting
                // exception is swallowed, leaving debug mode off.
                Boolean.TryParse(config.AppSettings.Settings["DebugMode"].Value, out m_DebugMode);
            }
            catch { }

            IxvoRa.Interop.AMEdm.AMDocumentRepository tracedRepository = null;

            try
            {
                using (IxvoRa.Meridian.ComTracer comTracer = new IxvoRa.Meridian.ComTracer())
                {
                    tracedRepository = (IxvoRa.Interop.AMEdm.AMDocumentRepository)TraceUtils.getTracedComInstance(Repository, typeof(IxvoRa.Interop.AMEdm.AMDocumentRepository), comTracer, true);
                    string srvConnStr = (tracedRepository.AMServer as IxvoRa.Interop.AMOm.IAMServer11).EnterpriseServerAddress;
                    _repositoryName = (tracedRepository as IxvoRa.Interop.AMEdm.IAMDocumentRepository27).AssociatedExplorerRepositoryName;
                    // Keeps only the first dot-separated label of the server address, so "Docs" on
                    // "srv1.domain.local" becomes "Docs@srv1".
                    _ammRepository = tracedRepository.Name + "@" + ((IxvoRa.Interop.AMOm.IAMServer11)tracedRepository.AMServer).Address.Split('.')[0];
                    _connectionStr = srvConnStr;
                }
            }
            finally
            {
                // The caller's reference is released only if no traced wrapper was created.
                if (tracedRepository == null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(Repository);
            }
        }
        /// <summary>
        /// Sent to the export shell as the sixth argument of each launch.
        /// </summary>
        public string ProjectID
        {
            get
            {
                return _projectID;
            }

            set
            {
                _projectID = value;
            }
        }
        public string ProjectNumber
        {
            get
            {
                return _projectNumber;
            }

            set
            {
                _projectNumber = value;
            }
        }

        /// <summary>
        /// Queues with Options 0, so the document ID gets no suffix.
        /// </summary>
        public void AddToSend(string DocGlobalID, string Recipient, int IncludeContent, string Description)
        {
            AddToSendEx(DocGlobalID, Recipient, IncludeContent, Description, 0);
        }

        /// <summary>
        /// Starts one FenveTor.PortalExportShell.exe process from this assembly's directory for
        /// each queued recipient, without waiting for any of them, then clears the queue.
        /// </summary>
        public void SendToPortal()
        {
            string assemblyDir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string portalShellPath = System.IO.Path.Combine(assemblyDir, "FenveTor.PortalExportShell.exe");

            ProcessStartInfo startInfo = new ProcessStartInfo(portalShellPath);
            startInfo.UseShellExecute = false;

            // startInfo is reused, and only its Arguments are replaced for each recipient before
            // Process.Start.
            foreach (var recipient in _recipientData)
            {
                string connectionArg = "\"" + EscapeArgument(_connectionStr) + "\"";
                // The nine arguments, in order, are connection, recipient, repository label,
                // explorer repository name, description, project ID, the document IDs joined with
                // ";", the recipient options and the include-content flag. Only the two integers
                // are left unquoted.
                startInfo.Arguments = string.Format("{0} \"{1}\" \"{2}\" \"{3}\" \"{4}\" \"{5}\" \"{6}\" \"{7}\" \"{8}\"",
                                                    connectionArg,
                                                    EscapeArgument(recipient.Value.m_Recipient),
                                                    EscapeArgument(_ammRepository),
                                                    EscapeArgument(_repositoryName),
                                                    EscapeArgument(recipient.Value.m_Description),
                                                    EscapeArgument(_projectID),
                                                    EscapeArgument(String.Join(";", recipient.Value.m_DocumentIDs.ToArray())),
                                                    recipient.Value.m_Options.ToString(),
                                                    recipient.Value.m_IncContent.ToString());

                // Cutting the quoted connection argument off the front keeps the connection string
                // out of the event log and shows "***" in its place.
                DebugLog("SendToPortal: '" + portalShellPath + "' is called with arguments \"***\"" + startInfo.Arguments.Substring(connectionArg.Length), System.Diagnostics.EventLogEntryType.Information);

                Process.Start(startInfo);
            }

            // Reached only after every start succeeds; if Process.Start throws, the queue keeps
            // all its entries, including those already launched.
            _recipientData.Clear();
        }

        /// <summary>
        /// Treats null as empty and doubles each embedded quote so the value stays within its
        /// surrounding quotes.
        /// </summary>
        private static string EscapeArgument(string value)
        {
            return (value ?? string.Empty).Replace("\"", "\"\"");
        }

        /// <summary>
        /// The first call for a recipient fixes its original casing, IncludeContent and
        /// Description; later calls only append document IDs and may lower the options from 1 to 0.
        /// A null Recipient throws before anything is queued.
        /// </summary>
        public void AddToSendEx(string DocGlobalID, string Recipient, int IncludeContent, string Description, int Options)
        {
            string recipKey = Recipient.ToUpperInvariant();
            RecipientData recipData = null;
            if (!_recipientData.TryGetValue(recipKey, out recipData))
            {
                recipData = new RecipientData(Recipient, IncludeContent, Description, Options, new List<string>());
                _recipientData.Add(recipKey, recipData);
            }
            else
            {
                // Once any document for a recipient is queued with Options 0, the recipient-level
                // options drop from 1 to 0; no other value is changed afterwards.
                if (recipData.m_Options == 1 && Options == 0)
                    recipData.m_Options = Options;
            }

            if (recipData != null)
            {
                // Bit 256 adds "(RO)" whatever the other bits are.
                if ((Options & 256) == 256)
                    DocGlobalID += "(RO)";

                // The switch tests the whole Options value, so 1 gives "(FI)" while 257 gives only
                // "(RO)" from the bit test above.
                switch(Options)
                {
                    case 1:
                        DocGlobalID += "(FI)";
                        break;
                    case 3:
                        DocGlobalID += "(FR)";
                        break;
                    case 4:
                        DocGlobalID += "(AR)";
                        break;
                    default:
                        break;
                }

                // Each document's suffix travels inside its ID in the joined list, separate from
                // the recipient-level options argument.
                recipData.m_DocumentIDs.Add(DocGlobalID);
            }
        }

        /// <summary>
        /// Writes to the Application event log only in debug mode, creating the event source on
        /// first use. Any exception is swallowed, so logging never interrupts an export.
        /// </summary>
        private void DebugLog(string message, System.Diagnostics.EventLogEntryType type)
        {
            if (m_DebugMode)
            {
                try
                {
                    if (!EventLog.SourceExists(logSource))
                    {
                        EventLog.CreateEventSource(logSource, logName);
                    }

                    EventLog.WriteEntry(logSource, message, type);
                }
                catch { }
            }
        }
        private const string logSource = "FenveTor.MeridianServices.PortalExportQueue";
        private const string logName = "Application";

        /// <summary>
        /// Per-recipient batch: the original recipient text, content flag, description and options
        /// from the first add, plus every document ID queued since the last send.
        /// </summary>
        private class RecipientData
        {
            public string m_Recipient;
            public int m_IncContent;
            public string m_Description;
            public int m_Options;
            public List<string> m_DocumentIDs;

            public RecipientData(string orgRecip, int inCont, string descr, int options, List<string> docIDs)
            {
                m_Recipient = orgRecip;
                m_IncContent = inCont;
                m_Description = descr;
                m_Options = options;
                m_DocumentIDs = docIDs;
            }
        }
    }
}
