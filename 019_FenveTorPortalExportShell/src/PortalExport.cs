/*
 * A Windows Forms program that takes positional command-line arguments and, when its window is
 * shown, pushes a list of documents to a portal export. It validates the arguments and builds a
 * service helper. It then looks up a synchronization configuration between the Meridian and
 * enterprise repositories, queues a sync of the listed documents and polls until that task
 * completes. Whatever the sync result, it creates a data package in the enterprise repository,
 * adds each document with a submit type parsed from its name suffix, and exports the package.
 * State passes through fields: the constructor fills the arg_ fields, BindToService sets
 * m_svcHelp, and CreateNewPackage sets m_JobName before SendToPortal reads it. The window closes
 * itself when the work ends.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading;
using System.Net;
using System.ServiceModel;
using FenveTor.EnterpriseService.Common;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Contracts.Publishing;
using FenveTor.MeridianServices;
using FenveTor.EnterpriseService.Services.MicrosoftDirectory;
using Application = System.Windows.Forms.Application;

namespace FenveTor.PortalExportShell
{
    public partial class PortalExportQueue : Form
    {
        // Job configuration parameters
        private String arg_ConnString = String.Empty;       // EnterpriseService connection string
        private String arg_Recipient = String.Empty;        // Portal profile name
        private String arg_AmmRepName = String.Empty;       // Sync configuration: Meridian repository
        private String arg_EntRepName = String.Empty;       // Targeted repository 
        private String arg_PackDescr = String.Empty;        // IDS package description
        private String arg_ProjID = String.Empty;           // MER project nr
        /// <summary>
        /// Each entry may end in one of the four-character suffixes (RO), (FI), (FR) or (AR). The
        /// sync step strips the suffix, and the package step turns it into a submit type.
        /// </summary>
        private String arg_DocList = String.Empty;          // Documents to export to Portal, a semicolon separated list
        /// <summary>
        /// The value -1 means the argument was missing or not an integer. ValidateArguments rejects
        /// any negative value, so both numeric arguments must be supplied.
        /// </summary>
        private Int32 arg_PackOption = -1;                  // Portal package options
        private Int32 arg_includeCont = -1;                 // Portal package option: incl documents

        // Other required parameters
        ServiceHelper m_svcHelp = null;
        /// <summary>
        /// This stays empty until CreateNewPackage finds the export job. SendToPortal uses it only
        /// in the export step, which runs after the package is created.
        /// </summary>
        private String m_JobName = String.Empty;        // IDS Job to send to Portal

        // Removing close button (Alt+F4)
        private const Int32 CP_NOCLOSE_BUTTON = 0x200;

        /// <summary>
        /// Arguments are read by position: 0 connection string, 1 recipient, 2 Meridian repository,
        /// 3 enterprise repository, 4 description, 5 project, 6 document list, 7 package option, 8
        /// include-content. If fewer are passed, the later fields keep their defaults. With seven
        /// arguments, for example, both numeric fields stay -1 and validation fails.
        /// </summary>
        public PortalExportQueue(String[] sendParams)
        {
            InitializeComponent();
            if (sendParams != null && sendParams.Length > 0)
            {
                StringBuilder sbInfo = new StringBuilder();
                Int32 prmCnt = sendParams.Length;
                Int32 pckOptions = -1;
                Int32 includeCont = -1;
                Int32 idx = 0;
                if (prmCnt > idx)
                {
                    arg_ConnString = sendParams[idx];
                    sbInfo.AppendLine(String.Format("Parameter {0}: {1}", idx, sendParams[idx]));
                }
                idx++;
                if (prmCnt > idx)
                {
                    arg_Recipient = sendParams[idx];
                    sbInfo.AppendLine(String.Format("Parameter {0}: {1}", idx, sendParams[idx]));
                }
                idx++;
                if (prmCnt > idx)
                {
                    arg_AmmRepName = sendParams[idx];
                    sbInfo.AppendLine(String.Format("Parameter {0}: {1}", idx, sendParams[idx]));
                }
                idx++;
                if (prmCnt > idx)
                {
                    arg_EntRepName = sendParams[idx];
                    sbInfo.AppendLine(String.Format("Parameter {0}: {1}", idx, sendParams[idx]));
                }
                idx++;
                if (prmCnt > idx)
                {
                    arg_PackDescr = sendParams[idx];
                    sbInfo.AppendLine(String.Format("Parameter {0}: {1}", idx, sendParams[idx]));
                }
                idx++;
                if (prmCnt > idx)
                {
                    arg_ProjID = sendParams[idx];
                    sbInfo.AppendLine(String.Format("Parameter {0}: {1}", idx, sendParams[idx]));
                }
                idx++;
                if (prmCnt > idx)
                {
                    arg_DocList = sendParams[idx];
                    sbInfo.AppendLine(String.Format("Parameter {0}: {1}", idx, sendParams[idx]));
                }
                idx++;
                if (prmCnt > idx)
                {
                    // When TryParse fails, the field becomes -1 rather than the partial out value.
                    arg_PackOption = Int32.TryParse(sendParams[idx], out pckOptions) ? pckOptions : -1;
                    sbInfo.AppendLine(String.Format("Parameter {0}: {1}", idx, sendParams[idx]));
                }
                idx++;
                if (prmCnt > idx)
                {
                    arg_includeCont = Int32.TryParse(sendParams[idx], out includeCont) ? includeCont : -1;
                    sbInfo.AppendLine(String.Format("Parameter {0}: {1}", idx, sendParams[idx]));
                }
                //
                if (Properties.Settings.Default.DebugMode) DebugLogger.WriteInformation(sbInfo.ToString());
            }
            else if (Properties.Settings.Default.DebugMode) DebugLogger.WriteError("Empty parameter list");
        }

        /// <summary>
        /// Hiding the control box removes the title-bar buttons. Together with the CreateParams
        /// style, this keeps the user from closing the window mid-export.
        /// </summary>
        private void PortalExportQueue_Load(object sender, EventArgs e)
        {
            // Disable window closing
            this.ControlBox=false;
        }

        /// <summary>
        /// All work runs synchronously on the UI thread inside this handler. DoEvents lets the
        /// progress label paint before the blocking service calls start.
        /// </summary>
        private void PortalExportQueue_Shown(object sender, EventArgs e)
        {
            Application.DoEvents();
            if (ValidateArguments())
            {
                if (BindToService())
                {
                    SendToPortal();
                }
                else DebugLogger.WriteError("BindToService (" + this.arg_ConnString + ") failed");
            }
            else
            {
                DebugLogger.WriteError("ValidateArguments failed");
            }
            // Closing the only form ends Application.Run in Main, so the process exits whether the
            // export succeeded or not.
            this.Close();
        }

        /// <summary>
        /// Adding the window-class style 0x200 (CS_NOCLOSE) disables the Close item and Alt+F4 for
        /// this window.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ClassStyle = cp.ClassStyle | CP_NOCLOSE_BUTTON;  
                return cp;
            }
        }

        // Testing connection settings and input parameters 
        private Boolean ValidateArguments()
        {
            // The package description is the only argument allowed to be blank, because
            // CreateNewPackage substitutes "Auto package". Both numeric options must be zero or
            // greater.
            if (!String.IsNullOrWhiteSpace(arg_ConnString) &&
                !String.IsNullOrWhiteSpace(arg_Recipient) &&
                !String.IsNullOrWhiteSpace(arg_AmmRepName) &&
                !String.IsNullOrWhiteSpace(arg_EntRepName) &&
                !String.IsNullOrWhiteSpace(arg_ProjID) &&
                !String.IsNullOrWhiteSpace(arg_DocList) &&
                arg_PackOption >= 0 && arg_includeCont >= 0)
                return true;
            else
                return false;
        }

        // ==================================================
        private Boolean BindToService()
        {
            // The helper is built only once. The result only reports whether the object exists; no
            // service call is made here, so connection problems surface later in SendToPortal.
            if (m_svcHelp == null)
                m_svcHelp = new ServiceHelper(arg_ConnString);

            return (m_svcHelp != null);
        }

        // sourceName == LW Repository@Meridian Pos1
        private String AlternateMeridianRepositoryName(String sourceName)
        {
            String[] meridianParts = sourceName.Split(new Char[] { '@' });
            if (meridianParts == null) return sourceName;
            if (meridianParts.Length != 2) return sourceName;
            String[] rhsRepos = meridianParts[1].Split(new Char[] { '.' });
            if (rhsRepos.Length > 1)
                meridianParts[1] = rhsRepos[0];
            else
                meridianParts[1] = Dns.GetHostEntry(rhsRepos[0]).HostName;

            String result = String.Join("@", meridianParts);
            return result;
        }

        // ==================================================
        // Send to Portal 
        private void SendToPortal()
        {
            try
            {
                // If the configuration lookup fails, jobToken stays null and the sync step is
                // skipped. isDone is then true, so no second warning is logged, and package
                // creation still goes ahead.
                String jobToken = null;
                DmsSpecification sourceSystem = null;
                DmsSpecification targetSystem = null;
                // Find right IDS job to send package to Portal
                using (ServiceClientWrapper<IPublishingConfigurationService> clCNF = m_svcHelp.GetClientContract<IPublishingConfigurationService>())
                {
                    try
                    {
                        Collection<PublishingConfiguration> pbcAll = clCNF.Client.GetConfigurationsBySystemType(DmsCategory.Meridian, DmsCategory.ENTERPRISE, arg_AmmRepName, arg_EntRepName);
                        // When the first lookup finds nothing, it is retried once with the
                        // alternate form of the Meridian repository name.
                        if (pbcAll.Count <= 0)  // try a different loaction format or hosting system name (MER vs AMM)
                            pbcAll = clCNF.Client.GetConfigurationsBySystemType(DmsCategory.Meridian, DmsCategory.ENTERPRISE, AlternateMeridianRepositoryName(arg_AmmRepName), arg_EntRepName);

                        // Only the first configuration with SynchronizeIds behavior is used.
                        // Throwing here jumps to the catch below, which logs a warning and leaves
                        // jobToken null.
                        var pbc = pbcAll.Where(job => job.Behavior == PublishBehavior.SynchronizeIds).FirstOrDefault(); // ignore SyncIdsAndPortal because we do Portal export afterwards anyway
                        if (pbc == null)
                            throw new InvalidOperationException("Appropriate sync job not found.");
                        
                        jobToken = pbc.Name;
                        // Either system may be null when the configuration lists none. They are
                        // passed to ProcessQueueEx as they are.
                        sourceSystem = pbc.SourceSystems.FirstOrDefault();
                        targetSystem = pbc.TargetSystems.FirstOrDefault();
                    }
                    catch (Exception ex1)
                    {
                        DebugLogger.WriteWarning("Failed to find a job to sync '" + arg_AmmRepName + "' and '" + arg_EntRepName + "' (" + ex1.Message);
                    }
                }

                TaskToken taskToken = null;
                Boolean isDone = String.IsNullOrWhiteSpace(jobToken);
                // Validate if sync job was found 
                if (!String.IsNullOrWhiteSpace(jobToken))
                {
                    using (ServiceClientWrapper<IPublishingQueueService> clQueue = m_svcHelp.GetClientContract<IPublishingQueueService>())
                    {
                        // Execute IDS sync step
                        String inFileIDsValue = String.Empty;
                        // The documents are rejoined into one semicolon-separated value with their
                        // suffixes removed. For example, "DOC-1(FR);DOC-2" becomes "DOC-1;DOC-2".
                        String[] docList = arg_DocList.Split(new Char[] { ';' });
                        foreach (String doc in docList)
                        {
                            String newSubmitName = doc;
                            if (newSubmitName.EndsWith("(RO)") || newSubmitName.EndsWith("(FI)") || newSubmitName.EndsWith("(FR)") || newSubmitName.EndsWith("(AR)"))
                                newSubmitName = newSubmitName.Substring(0, newSubmitName.Length - 4);
                            if (!String.IsNullOrEmpty(inFileIDsValue))
                                inFileIDsValue += ";"; 
                            inFileIDsValue += newSubmitName; 
                        }
                        taskToken = clQueue.Client.ProcessQueueEx(jobToken, sourceSystem, targetSystem, inFileIDsValue, null, null, true, null);
                    }
                }

                // Polling happens only when ProcessQueueEx returned a token. If it returned null,
                // isDone stays false and the warning below is logged.
                if (taskToken != null)
                {
                    using (ServiceClientWrapper<IConfigurationService> clNTFC = m_svcHelp.GetClientContract<IConfigurationService>())
                    {
                        // Get task status
                        TaskProgressInfo pInfo = clNTFC.Client.GetTaskNotification(taskToken);

                        // Waiting for the task completion
                        Int32 sleepTime = 1000;
                        // The status is re-queried once per second until IsCompleted reports true.
                        // Joining the current thread with a timeout serves as a sleep that blocks
                        // the UI thread.
                        while (!pInfo.Status.IsCompleted())
                        {
                            Thread.CurrentThread.Join(sleepTime);
                            pInfo = clNTFC.Client.GetTaskNotification(taskToken);
                        }
                        // Only a status of exactly Success counts as done. Any other completed
                        // status triggers the warning but does not stop the package export.
                        isDone = pInfo.Status == TaskExecutionStatus.Success;
                    }
                }

                if (!isDone)
                    DebugLogger.WriteWarning("Synchronization task has completed with result which does not indicate a success");

                // An exception from CreateNewPackage, such as a missing export job, skips every
                // step below and is logged by the outer catch.
                Int32 pckgId = CreateNewPackage(arg_includeCont, arg_PackDescr, arg_PackOption);
                DebugLogger.WriteInformation(String.Format("New package '{0}' created (IncludeContent '{1}', Description '{2}', Options '{3}')", pckgId, arg_includeCont, arg_PackDescr, arg_PackOption));

                using (ServiceClientWrapper<IBCCollectionsService> clColl = m_svcHelp.GetClientContract<IBCCollectionsService>())
                {
                    // Each document has its own try/catch, so one failed add is logged and the
                    // remaining documents are still added.
                    foreach (String docId in arg_DocList.Split(new Char[] { ';' }))
                    {
                        try
                        {
                            String cleanDocId = docId;
                            // Documents without a recognised suffix are submitted "For Review".
                            // Both (RO) and (FI) map to "For Information". For example,
                            // "DOC-7(AR)" is added as "DOC-7" with "As Released".
                            String cleanSubmitType = "For Review";
                            
                            // parse submit option from doc name 
                            Dictionary<String, String> submitOptionParse = new Dictionary<String, String>();
                            submitOptionParse.Add("(RO)", "For Information");
                            submitOptionParse.Add("(FI)", "For Information");
                            submitOptionParse.Add("(FR)", "For Routing");
                            submitOptionParse.Add("(AR)", "As Released");
                            // All keys have the same length and different texts, so at most one
                            // can match. The break ends the search after the suffix is stripped
                            // once.
                            foreach (KeyValuePair<String, String> parseOption in submitOptionParse)
                            {
                                if (cleanDocId.EndsWith(parseOption.Key))
                                {
                                    cleanDocId = cleanDocId.Substring(0, cleanDocId.Length - parseOption.Key.Length);
                                    cleanSubmitType = parseOption.Value;
                                    break;
                                }
                            }

                            clColl.Client.AddDocumentToCollection(arg_EntRepName, pckgId, cleanDocId, cleanSubmitType);
                            DebugLogger.WriteInformation(String.Format("Document '{0}' added to package '{1}' (repository '{2}', options {3})", cleanDocId, pckgId, arg_EntRepName, cleanSubmitType));
                        }
                        catch (Exception exp2)
                        {
                            DebugLogger.WriteError("AddDocumentToCollection error: " + exp2.Message);
                        }
                    }

                    using (ServiceClientWrapper<IBCDataPackageService> clPkg = m_svcHelp.GetClientContract<IBCDataPackageService>())
                    {
                        // m_JobName holds the value set by CreateNewPackage above.
                        String pckgOptions = "Send package from '" + arg_EntRepName + "' repository to Portal job '" + m_JobName + "'";
                        DebugLogger.WriteInformation("ExportDataPackage from '" + arg_EntRepName + "' repository to Portal by job '" + m_JobName + "'");
                        // The package is exported with AutoPickup status and -1 as the numeric
                        // argument, along with a text that names the source repository and the
                        // job.
                        clPkg.Client.ExportDataPackage(arg_EntRepName, pckgId, StaticCollectionStatus.AutoPickup, -1, pckgOptions);     // send new package to Portal
                    }
                }
            }
            catch (Exception exp3)
            {
                // Every failure not caught earlier ends here. The log entry is the only trace, and
                // the form still closes afterwards.
                DebugLogger.WriteError("SendToPortal error: " + exp3.Message);
            }
        }

        // ==================================================
        private Int32 CreateNewPackage(Int32 incContent, String packDescr, Int32 packOptions)
        {
            // The method finds an export job, creates or looks up a collection named after the
            // recipient and the current time, and then saves its attributes. It returns the
            // collection's ID, which SendToPortal uses to add documents and export.
            Int32 newPackageID = 0;

            // The export job must have ExportToDownload behavior, ENTERPRISE as source category
            // and PORTAL as target category. One of its source systems must also be named like the
            // enterprise repository, compared case-insensitively. The first match is used.
            using (ServiceClientWrapper<IBCDataPackageService> clPump = m_svcHelp.GetClientContract<IBCDataPackageService>())
            {
                // Find the right IDS job
                PublishingConfiguration exportJob = clPump.Client.GetAllDataPackageJobs()
                   .Where(job =>
                       job.Behavior == PublishBehavior.ExportToDownload
                       && job.SourceDmsCategory == DmsCategory.ENTERPRISE
                       && job.TargetDmsCategory == DmsCategory.PORTAL
                       && job.SourceSystems.Any(p => p.Name.Equals(this.arg_EntRepName, StringComparison.InvariantCultureIgnoreCase))).FirstOrDefault();
                // This exception is not handled here. SendToPortal's outer catch logs it, so no
                // documents are added and nothing is exported.
                if (exportJob == null)
                {
                    DebugLogger.WriteError("Export to IXMEFEN configuration not found");
                    throw new EnterpriseServiceException("Export to IXMEFEN configuration not found");
                }
                this.m_JobName = exportJob.Name;
            }

            // Prepare names for the new package
            String strDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", DateTimeFormatInfo.InvariantInfo);
            // When the recipient contains '|', only the text before the first '|' goes into the
            // package name. The full string is still stored in coll.Recipient below.
            String cleanRecipient = this.arg_Recipient;
            String[] listRecipient = cleanRecipient.Split(new Char[] { '|' });
            if (listRecipient.Length > 1)
                cleanRecipient = listRecipient[0];
            // The name is the recipient part, a space, and the local time in yyyy-MM-dd
            // HH:mm:ss.fff format. The millisecond precision makes each run's name distinct.
            String strPckName = cleanRecipient + " " + strDate;

            // Create new package in IDS Temporary repos
            CydetorCollection bc = new CydetorCollection
            {
                ID = -1,
                Name = strPckName,
                Type = StaticCollectionType.DataPackage,
                Shared = true,
                Options = packOptions,
            };

            using (ServiceClientWrapper<IBCCollectionsService> clColl = m_svcHelp.GetClientContract<IBCCollectionsService>())
            {
                // Create new package
                CydetorCollection coll = clColl.Client.CreateOrUpdateCollection(this.arg_EntRepName, bc);
                // A null result leads to fetching the collection with the same name from the same
                // repository.
                if (coll == null)  // in case it existed with the same name, then it should be empty...
                    coll = clColl.Client.GetPackageByName(this.arg_EntRepName, bc.Name);

                // Set attributes
                coll.Recipient = this.arg_Recipient;    // Portal profile name
                // A blank description is replaced with "Auto package", which is why
                // ValidateArguments does not require one.
                coll.Description = String.IsNullOrEmpty(packDescr) ? "Auto package" : packDescr;    // CYDETOR_COLLECTION.COLLECTION_DESCRIPTION;    Portal title
                coll.IncludeContent = incContent;       // 1 - no; 2 - latest version; 3 - latest version from Portal
                coll.JobName = this.m_JobName;          // export job name
                coll.ProjectID = -1;                    // MERIDIAN_PROJECTS.PROJECT_ID
                coll.ProjectName = this.arg_ProjID;     // MERIDIAN_PROJECTS.PROJECT_NAME
                coll.Options = packOptions;    // additional option (0-none; 1-EDv3,2-EDv4)
                DebugLogger.WriteInformation("Creating package '" + bc.Name + "' ('" + coll.Description + "') in '" + this.arg_EntRepName + "', Job '" + coll.JobName + "', Recipient '" + coll.Recipient + "'");

                // Update the package
                clColl.Client.CreateOrUpdateCollection(this.arg_EntRepName, coll);
                // The ID comes from coll as returned by the first create or the lookup. The return
                // value of the update call above is not read.
                newPackageID = coll.ID;
            }

            return newPackageID;
        }
    }
    internal static class PortalExportApp
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main(String[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Run blocks until the form closes itself at the end of its Shown handler.
            Application.Run(new PortalExportQueue(args));
        }
    }
}
