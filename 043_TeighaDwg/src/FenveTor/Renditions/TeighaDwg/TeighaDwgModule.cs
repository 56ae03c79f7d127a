/*
 * Renders DWG-family and DWF drawings to PDF through the Teigha libraries as a publishing module.
 * Initialize must run first to supply the job and module settings, and CanProcess filters work
 * items by extension. Process checks the source, starts the Teigha runtime once, then runs
 * doRender either inline or on a background thread bounded by the job timeout. doRender loads or
 * imports the drawing into m_curDb, picks layouts, configures the PDF export, writes the file into
 * a temporary folder and can add bookmarks. Shared fields carry the work item, open database and
 * memory transactions between these steps; CloseTransaction releases them after a render and
 * Dispose tears down the runtime.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.TeighaDwg;
using FenveTor.Publisher;
using FenveTor.Publisher.Configurations;
using FenveTor.Publisher.Renditions;
using FenveTor.Renditions.AutoCADUtils;
using FenveTor.Renditions.TeighaDwg.Properties;
using FenveTor.Supports;
using FenveTor.UpdateUtl;
using Teigha.Core;
using Teigha.TD;

namespace FenveTor.Renditions.TeighaDwg
{
    /// <summary>
    /// Registers the class as the rendering module for the OdTeighaProcess engine kind. One
    /// instance keeps the Teigha runtime, loaded modules and the cached PRC class alive across work
    /// items until Dispose, while per-render state such as m_curDb and mWorkTrans is reset by
    /// CloseTransaction.
    /// </summary>
    [RenderingModule(RenderingEngineKind.OdTeighaProcess)]
    public class TeighaDwgModule : IRenderModule
    {
        /// <summary>
        /// Set only by Initialize; the JobConfiguration and Configuration properties throw
        /// InvalidOperationException while these are null.
        /// </summary>
        JobConfiguration _jobConfiguration;
        TeighaDwgConfiguration _configuration;

        /// <summary>
        /// Cached temporary output folder; TempPath rebuilds it when it is empty or when the
        /// directory no longer exists.
        /// </summary>
        internal string _tempPath;

        internal PaperSettings      m_paperSettings;
        internal MyHostServices     m_hostApp;

        internal MySystemServices   m_sysSrv;
        /// <summary>
        /// Database of the drawing being rendered. doRender sets it after load or import, and
        /// CloseTransaction disposes and nulls it, so it is null between renders.
        /// </summary>
        internal OdDbDatabase       m_curDb;
        internal MemoryManager      m_mMan;
        internal PublishWorkItem    m_WorkItem;
        /// <summary>
        /// mStartTrans spans the module's lifetime: it is opened in TdInitialize and stopped in
        /// Dispose. mWorkTrans spans one render: it is opened at the start of doRender and stopped
        /// by CloseTransaction.
        /// </summary>
        internal MemoryTransaction  mStartTrans;
        internal MemoryTransaction  mWorkTrans;

        /// <summary>
        /// Teigha modules are loaded on first need in doRender and reused by later renders;
        /// m_fOdPRCModuleLoaded records that both PRC modules loaded, so they are not loaded again.
        /// </summary>
        internal OdRxModule m_modPDF;
        internal OdRxModule m_modPlot;
        internal OdRxModule m_modDWF;
        internal bool       m_fOdPRCModuleLoaded;

        internal bool       m_fDisposed = false;
        internal bool       m_fUseExtendedLog = false;

        /// <summary>
        /// doRender refuses a DWG-family drawing before loading it when its detected version
        /// compares greater than this.
        /// </summary>
        const AcadDrawingVersion m_eSupportedVersion = AcadDrawingVersion.eACAD2007;
        const string m_szDgnDict = "ACAD_DGNDEFINITIONS";

        /// <summary>
        /// PRC context class, looked up once by name and kept for later renders; while it is
        /// non-null, each export creates a fresh context object from it.
        /// </summary>
        OdRxClass m_pRxCls;

        internal TeighaDwgSettings TeighaDwgSettings
        {
            // Casts the Configuration property, so it throws InvalidOperationException before
            // Initialize, as Configuration does.
            get { return ((TeighaDwgConfiguration)Configuration).TeighaDwgSettings; }
        }

        public JobConfiguration JobConfiguration
        {
            get
            {
                if (_jobConfiguration == null)
                    throw new InvalidOperationException(String.Format(Resources.InvalidOperation_Module_NotInitialized, Name));

                return _jobConfiguration;
            }
        }

        public string Name
        {
            get
            {
                return Resources.Module_DisplayName;
            }
        }

        public ModuleConfigurationBase Configuration
        {
            get
            {
                if (_configuration == null)
                    throw new InvalidOperationException(String.Format(Resources.InvalidOperation_Module_NotInitialized, Name));
                return _configuration;
            }
        }

        /// <summary>
        /// Must be called before any member that reads configuration. A null jobConfiguration
        /// throws ArgumentNullException; settings is cast directly, so settings of another type
        /// throw InvalidCastException.
        /// </summary>
        public void Initialize(JobConfiguration jobConfiguration, ModuleSettings settings)
        {
            if (jobConfiguration == null)
                throw new ArgumentNullException("jobConfiguration");

            _jobConfiguration = jobConfiguration;
            _configuration = new TeighaDwgConfiguration((TeighaDwgSettings)settings);
        }

        /// <summary>
        /// Accepts a work item only when two checks pass. Its source extension, lowered and without
        /// the dot, must be among the application extensions of the module's file type group, and
        /// the work item must allow rendering with the configured input extensions. Example:
        /// "Plan.DWG" gives ".DWG", then "dwg" for the lookup. A name without an extension, or a
        /// missing group, returns false.
        /// </summary>
        public bool CanProcess(PublishWorkItem workItem)
        {
            var extension = Path.GetExtension(workItem.Source.Name);
            var groupFileTypeDefinitionGroup = TeighaDwgConfiguration.GetModuleCapabilities().Item2;
            if (!string.IsNullOrEmpty(extension) && groupFileTypeDefinitionGroup != null)
            {
                extension = extension.Substring(1).ToLower();
                if (TeighaDwgConfiguration.ApplicationFileExtensions(groupFileTypeDefinitionGroup).Contains(extension))
                {
                    return workItem.CanRender(TeighaDwgSettings.InputFileExtensions, false);
                }
            }
            return false;
        }

        /// <summary>
        /// Starts the Teigha runtime only once per instance, guarded by m_sysSrv. It creates the
        /// system and host services, initializes the database library with them and opens
        /// mStartTrans. Any failure is rethrown as InvalidOperationException carrying the original
        /// message.
        /// </summary>
        void TdInitialize()
        {
            if (m_sysSrv == null)
            {
                try
                {
                    m_sysSrv = new MySystemServices();
                    m_hostApp = new MyHostServices();

                    TD_Db.odInitialize(m_sysSrv);

                    // Our MemoryManager class is used by the RDF service as well, so we need to start a transaction here
                    // so that our implementation of the MemoryManager is used by the database
                    //
                    m_mMan = MemoryManager.GetMemoryManager();
                    mStartTrans = m_mMan.StartTransaction();
                }
                catch (Exception e)
                {
                    throw new InvalidOperationException(string.Format(Resources.Log_CannotInitialize, e.Message));
                }
            }
        }

        /// <summary>
        /// Runs one render and publishes its result on the work item. The work item and
        /// extended-log flag are stored in fields first because doRender and ErrorToLog read them
        /// from there. The target is deleted so a stale file is not taken for output, and
        /// TdInitialize runs before doRender needs m_mMan. doRender reports failures through
        /// prmRender.ErrorDescription, and they are rethrown here as InvalidOperationException.
        /// </summary>
        public void Process(PublishWorkItem workItem)
        {
            m_WorkItem = workItem;
            // Extended logging comes from the job's publishing capability and is handed on to the
            // host services inside doRender.
            m_fUseExtendedLog = _jobConfiguration.PublishingCapability.AutoCADRenderExtendedLog;

            var fileName = Path.GetFileName(workItem.Source.Name);

            RenderParam prmRender = new RenderParam();
            prmRender.SourcePath = workItem.Source.ContentFilePath;

            // The target lives in the module's temp folder under the source file name with the
            // configured extension. Example: "A1.dwg" with extension "pdf" becomes TempPath plus
            // "A1.pdf".
            prmRender.TargetPath = Path.Combine(TempPath, Path.ChangeExtension(fileName, TeighaDwgSettings.TargetExtension));
            prmRender.TargetPath.SafeDeleteFile();

            if (string.IsNullOrEmpty(prmRender.SourcePath) || !File.Exists(prmRender.SourcePath))
            {
                string description = string.Format(Resources.Render_Error, string.Format(Resources.Log_NoFileExist, prmRender.SourcePath));
                workItem.WriteLog(this, description);
                throw new InvalidOperationException(description);
            }
            workItem.WriteLog(this, string.Format(Resources.Log_Publishing, fileName));

            string str_user = WindowsIdentity.GetCurrent().Name;
            workItem.WriteLog(this, string.Format(Resources.Log_CurrentAccount, str_user));

            TdInitialize();

            // Use a different thread so that we can abort it should there be a time-out
            //
            var secondsTimeout = JobConfiguration.Publishing.CommonJobSettings.SecondsTimeout;

            // The timeout is taken as whole seconds. Any nonzero value starts a background thread
            // so the wait below can give up after that many seconds.
            if (secondsTimeout == 0)
            {
                // a zero timeout means it is infinite
                //
                doRender(prmRender);
            }
            else
            {
                Thread renderingThread = new Thread(new ParameterizedThreadStart(doRender));
                // As a background thread it does not keep the process alive if an aborted render
                // never finishes.
                renderingThread.IsBackground = true;
                renderingThread.Start(prmRender);

                // Join only waits; on timeout the thread is aborted and, once it has ended, the open
                // database and mWorkTrans are cleaned up here before TimeoutException is thrown.
                // The abort lands only when the thread is back in managed code, so a render stuck
                // inside the library is not waited for and keeps its database.
                if (!renderingThread.Join(new TimeSpan(0, 0, secondsTimeout)))
                {
                    renderingThread.Abort();
                    if (renderingThread.Join(new TimeSpan(0, 0, 5)))
                    {
                        CloseTransaction();
                    }
                    workItem.WriteLog(this, string.Format(Resources.Render_Error, string.Format(Resources.Log_Timeout, secondsTimeout)));
                    throw new TimeoutException();
                }
            }

            // Clears per-document information the shared host services hold between work items. It
            // runs after both inline and threaded renders, but not after a timeout, which throws
            // first.
            if (m_hostApp != null)
            {
                m_hostApp.ClearDocInfo();
            }

            // doRender reports failures only through ErrorDescription. An empty description with
            // no output file therefore falls to the missing-file branch below, which is what
            // happens when a drawing is refused for its version.
            if (!string.IsNullOrEmpty(prmRender.ErrorDescription))
            {
                workItem.WriteLog(this, string.Format(Resources.Render_Error, prmRender.ErrorDescription));
                throw new InvalidOperationException(prmRender.ErrorDescription);
            }

            // doRender may have replaced TargetPath with the bookmarked copy, so the published
            // path and extension come from prmRender at this point.
            if (File.Exists(prmRender.TargetPath))
            {
                workItem.Target.ChangeExtension(Path.GetExtension(prmRender.TargetPath));
                workItem.Target.ContentFilePath = prmRender.TargetPath;
                workItem.WriteLog(this, string.Format(Resources.Log_PublishedAs, workItem.Target.Name));
            }
            else
            {
                workItem.WriteLog(this, string.Format(Resources.Render_Error, string.Format(Resources.Log_NoFileExist, prmRender.TargetPath)));
                throw new InvalidOperationException(string.Format(Resources.Log_NoFileExist, prmRender.TargetPath));
            }
        }

        public RenderingEngineCapability GetCapability()
        {
            return TeighaDwgConfiguration.GetModuleCapabilities().Item1; 
        }

        /// <summary>
        /// Writes to the current work item's log, wrapping the message in "{FAIL}" markers. It does
        /// nothing before the first Process call or for an empty message.
        /// </summary>
        void ErrorToLog(string szMsg)
        {
            if (m_WorkItem != null && !string.IsNullOrEmpty(szMsg))
            {
                m_WorkItem.WriteLog(this, "{FAIL}" + szMsg + "{FAIL}");
            }
        }

        /// <summary>
        /// Body of one render, run inline or on the timeout thread, with a RenderParam as its only
        /// argument. It opens a work transaction, checks the extension, sets up the host services
        /// and rejects unsupported DWG versions. It then loads modules, optionally updates
        /// titleblocks, loads or imports the drawing, resolves the plot style, and configures and
        /// runs the PDF export. Each failure stores its message in ErrorDescription and ends with
        /// CloseTransaction; bookmarks follow only after the transaction closes with no error
        /// recorded.
        /// </summary>
        void doRender(object stateInfo)
        {
            RenderParam renderParam = (RenderParam)stateInfo;

            mWorkTrans = m_mMan.StartTransaction();
            List<string> bookmarkLayouts = new List<string>();
            // Local helper that logs plain messages to the current work item. It is passed as a
            // delegate to PaperSettings, LoadDwg, UpdateUtil and the bookmark code.
            void writeLog(string message) => m_WorkItem.WriteLog(this, message);

            try
            {
                var extension = Path.GetExtension(renderParam.SourcePath);
                var groupFileTypeDefinitionGroup = TeighaDwgConfiguration.GetModuleCapabilities().Item2;
                // Repeats the extension check of CanProcess. Returning here leaves
                // ErrorDescription empty, so Process then reports the missing target file.
                if (string.IsNullOrEmpty(extension) || groupFileTypeDefinitionGroup == null)
                {
                    CloseTransaction();
                    return;
                }
                extension = extension.Substring(1).ToLower();
                if (TeighaDwgConfiguration.ApplicationFileExtensions(groupFileTypeDefinitionGroup).Contains(extension))
                {
                    // The shared host services are pointed at this document, this log and the
                    // search paths before any drawing is read.
                    m_hostApp.m_szRootDoc = renderParam.SourcePath;
                    m_hostApp.m_Log = m_WorkItem.Log;
                    m_hostApp.m_fExtendedLog = m_fUseExtendedLog;
                    m_hostApp.m_cSearchPaths = TeighaDwgSettings.SearchPaths;
                    m_hostApp.CreateAcadUtil();

                    string sVer = m_hostApp.versionString();
                    bool isDwf = (string.Compare(extension, "dwf", StringComparison.OrdinalIgnoreCase) == 0);

                    writeLog(string.Format(Resources.Log_Version, sVer));
                    if (!isDwf)
                    {
                        // The version is read from the source file before the drawing is opened,
                        // and only drawings comparing at or below eACAD2007 continue. The
                        // rejection is written to the log through ErrorToLog.
                        if (m_hostApp.m_AcadUtils.GetDrawingVersion(renderParam.SourcePath) > m_eSupportedVersion)
                        {
                            ErrorToLog(Resources.Log_VerNotSupported);
                            CloseTransaction();
                            return;
                        }
                    }
                    else if (m_modDWF == null)
                    {
                        // DWF input needs the import module; it is loaded once and kept in
                        // m_modDWF for later DWF renders.
                        m_modDWF = Globals.odrxDynamicLinker().loadApp("TD_Dwf7Import");
                        if (m_modDWF == null)
                        {
                            var description = string.Format(Resources.InvalidOperation_CannotLoadModule, "TD_Dwf7Import");
                            writeLog(description);
                            renderParam.ErrorDescription = description;
                            CloseTransaction();
                            return;
                        }
                    }

                    // Paper size, layout choice, color mode and plot style come from the job and
                    // module settings. The current work item may then replace the layout choice
                    // with a single named custom layout; an empty name is only logged as a
                    // failure.
                    m_paperSettings = PaperSettings.GetPaperSettings(JobConfiguration, TeighaDwgSettings, writeLog);

                    if (m_WorkItem.UseCurrentDrawingLayoutName())
                    {
                        var szLayName = m_WorkItem.GetCurrentDrawingLayoutName();
                        if (!string.IsNullOrEmpty(szLayName))
                        {
                            m_paperSettings.Layout = LayoutType.eLayoutCustom;
                            m_paperSettings.CustomLayout = szLayName;
                        }
                        else
                        {
                            ErrorToLog(Resources.strWrongLayoutName);
                        }
                    }

                    if (m_modPDF == null)
                    {
                        // The PDF export module is needed for both DWG and DWF input and is loaded
                        // on the first render, then reused.
                        m_modPDF = Globals.odrxDynamicLinker().loadApp("TD_PdfExport");
                        if (m_modPDF == null)
                        {
                            var description = string.Format(Resources.InvalidOperation_CannotLoadModule, "TD_PdfExport");
                            writeLog(description);
                            renderParam.ErrorDescription = description;
                            CloseTransaction();
                            return;
                        }
                    }

                    // Titleblock properties are written back into the source file only for
                    // DWG-family input that is not an outdated revision, and only when the setting
                    // is on. With external update enabled, the work runs in a separate process
                    // bounded by the same job timeout, and the log callback is detached
                    // afterwards. Otherwise the host's AutoCAD utilities set the modifying user's
                    // name and update the document in this process.
                    if (!isDwf && !m_WorkItem.IsOutdatedRevision && _configuration.TeighaDwgSettings.UpdateTitleblocks)
                    {
                        if (m_hostApp.CreateAcadUtil())
                        {
                            if (_jobConfiguration.PublishingCapability.ExternalUpdateProperties)
                            {
                                var timeout = JobConfiguration.Publishing.CommonJobSettings.SecondsTimeout;

                                using (var up = new UpdateUtil())
                                {
                                    up.SetLog(Resources.Module_DisplayName, writeLog, false);
                                    up.UpdatePropInExtProcess(renderParam.SourcePath, timeout);
                                    up.SetLog(null, null, false);
                                }
                            }
                            else
                            {
                                var szName = String.Empty;

                                szName = m_WorkItem.ExtendedData.ModifiedByUserName;
                                m_hostApp.m_AcadUtils.SetModifiedBy(szName);
                                m_hostApp.m_AcadUtils.UpdatePropertiesToDoc(renderParam.SourcePath);
                            }
                        }
                    }

                    // Done once per host. The Teigha folder beside this assembly becomes the plot
                    // style search path in both the process environment and the host's own
                    // environment. It is also the folder where plot style files are looked up
                    // below.
                    if (string.IsNullOrEmpty(m_hostApp.m_TeighaPath))
                    {
                        m_hostApp.m_TeighaPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Teigha.NET\\");
                        Environment.SetEnvironmentVariable("DDPLOTSTYLEPATHS", m_hostApp.m_TeighaPath);
                        m_hostApp.setEnv("DDPLOTSTYLEPATHS", m_hostApp.m_TeighaPath);
                    }

                    // DWF input is imported into a fresh database. Other formats are read, and
                    // recovered if reading throws. Both paths return null on failure.
                    if (isDwf)
                        m_curDb = ImportDwf(renderParam);
                    else
                        m_curDb = LoadDwg(renderParam, writeLog);

                    if (m_curDb == null)
                    {
                        writeLog(renderParam.ErrorDescription);
                        CloseTransaction();
                        return;
                    }

                    // Plot styles start off for every render and are switched on only when a
                    // matching style file is found.
                    m_hostApp.m_fUsePlotStyle = false;
                    if (!string.IsNullOrEmpty(m_paperSettings.PlotStyleName))
                    {
                        if (m_modPlot == null)
                        {
                            try
                            {
                                // PlotSettingsValidator is required only when a plot style is
                                // configured. It is loaded once, and a load exception ends the
                                // render with the module name and message.
                                m_modPlot = Globals.odrxDynamicLinker().loadApp("PlotSettingsValidator");
                            }
                            catch (Exception ex)
                            {
                                var moduleName = String.Format("{0} ({1})", "PlotSettingsValidator", ex.Message);

                                var description = string.Format(Resources.InvalidOperation_CannotLoadModule, moduleName);
                                writeLog(description);
                                renderParam.ErrorDescription = description;
                                CloseTransaction();
                                return;
                            }
                        }

                        // The table type follows the drawing's plot style mode: true selects a
                        // .ctb file, false a .stb file, keeping only the base name of the
                        // configured style. Example: a configured "Mono.ctb" in a drawing whose
                        // mode is false becomes "Mono.stb". A missing file clears the style name,
                        // so CheckAndAddLayout applies no style.
                        bool fUsesPlotStyles = m_curDb.getPSTYLEMODE();
                        string sSheetName = Path.GetFileNameWithoutExtension(m_paperSettings.PlotStyleName);
                        if (fUsesPlotStyles)
                            m_paperSettings.PlotStyleName = sSheetName + ".ctb";
                        else
                            m_paperSettings.PlotStyleName = sSheetName + ".stb";

                        sSheetName = Path.Combine(m_hostApp.m_TeighaPath, m_paperSettings.PlotStyleName);
                        if (File.Exists(sSheetName))
                        {
                            writeLog(String.Format(Resources.Log_UsePlotStyle, m_paperSettings.PlotStyleName));
                            m_hostApp.m_fUsePlotStyle = true;
                        }
                        else
                        {
                            ErrorToLog(String.Format(Resources.Log_PlotStyleNotFound, m_paperSettings.PlotStyleName));
                            m_paperSettings.PlotStyleName = "";
                        }
                    }

                    bool fEmbedFonts            = TeighaDwgSettings.EmbeddedTTF;
                    bool fTTFTextAsGeometry     = TeighaDwgSettings.TTFTextAsGeometry;
                    bool fSHXTextAsGeometry     = TeighaDwgSettings.SHXTextAsGeometry;
                    bool fSimpleGeomOptimization= TeighaDwgSettings.SimpleGeomOptimization;

                    double dPageWidth           = m_paperSettings.PaperWidth;
                    double dPageHeight          = m_paperSettings.PaperHeight;

                    bool fEncoded               = TeighaDwgSettings.Encoded;
                    // Off layers are included only when PDF layers are enabled; otherwise that
                    // setting is ignored.
                    bool fOffLayers             = false;
                    bool fSupportPDFLayers = TeighaDwgSettings.SupportLayerPdf;
                    if (fSupportPDFLayers)
                        fOffLayers = TeighaDwgSettings.IncludeOffLayers;

                    using (var pdfExportParams = new PDFExportParams())
                    {
                        // Configure the required PDF Export parameters
                        pdfExportParams.setDatabase(m_curDb);
                        pdfExportParams.setVersion(PDFExportParams.PDFExportVersions.kPDFv1_7);

                        var szPath = Path.GetDirectoryName(renderParam.TargetPath);
                        // The target folder is created here if it does not exist yet.
                        if (!Directory.Exists(szPath)) Directory.CreateDirectory(szPath);

                        PDFExportParams.PRCSupport prcMode = PDFExportParams.PRCSupport.kDisabled;
                        int iPrcMode = TeighaDwgSettings.PRCSupport;

                        // PRCSupport 1 embeds 3D content as B-rep and 2 as mesh. Any other value
                        // leaves PRC disabled and writes no log line.
                        switch (iPrcMode)
                        {
                            case 1:
                                prcMode = PDFExportParams.PRCSupport.kAsBrep;
                                writeLog(string.Format(Resources.Log_PRCMode, "BREP"));
                                break;
                            case 2:
                                prcMode = PDFExportParams.PRCSupport.kAsMesh;
                                writeLog(string.Format(Resources.Log_PRCMode, "MESH"));
                                break;
                        }

                        // The two PRC modules and the context class are resolved on the first
                        // PRC-enabled render only. A failed load names whichever of the two
                        // modules is missing, plus any exception message, and ends the render.
                        // Example: if only OdDwg2PrcExport comes back null, the message names just
                        // that module.
                        if (prcMode != PDFExportParams.PRCSupport.kDisabled && !m_fOdPRCModuleLoaded)
                        {
                            string strExceptionMess = "";
                            OdRxModule prcModule = null;
                            OdRxModule dwg2PrcModule = null;
                            try
                            {
                                prcModule = Globals.odrxDynamicLinker().loadApp("OdPrcModule");
                                dwg2PrcModule = Globals.odrxDynamicLinker().loadApp("OdDwg2PrcExport");
                                m_fOdPRCModuleLoaded = true;
                            }
                            catch (Exception exSystem)
                            {
                                strExceptionMess = exSystem.Message;
                            }

                            if (prcModule == null || dwg2PrcModule == null)
                            {
                                string strModuleName = "";
                                if (prcModule == null)
                                {
                                    strModuleName = "OdPrcModule";
                                    if (dwg2PrcModule == null)
                                    {
                                        strModuleName +=", "+ "OdDwg2PrcExport";
                                    }
                                }
                                else if (dwg2PrcModule == null)
                                    strModuleName = "OdDwg2PrcExport";

                                if (!string.IsNullOrEmpty(strExceptionMess))
                                    strModuleName += String.Format(" ({0})", strExceptionMess);

                                strExceptionMess = String.Format(Resources.InvalidOperation_CannotLoadModule, strModuleName);
                                writeLog(strExceptionMess);
                                renderParam.ErrorDescription = strExceptionMess;
                                CloseTransaction();
                                return;
                            }

                            // The context class name depends on SingleViewMode and is fetched from
                            // the runtime class dictionary. A missing class ends the render with
                            // the class name and any exception message.
                            string strContextName = null;
                            if (TeighaDwgSettings.SingleViewMode)
                                strContextName = "OdPrcContextForPdfExport_AllInSingleView";
                            else
                                strContextName = "OdPrcContextForPdfExport_Default";


                            strExceptionMess = "";
                            try
                            {
                                OdRxObject obj = Globals.odrxClassDictionary().getAt(strContextName);
                                m_pRxCls = OdRxClass.cast(obj);
                            }
                            catch (Exception exSystem)
                            {
                                strExceptionMess = exSystem.Message;
                            }

                            if (m_pRxCls == null)
                            {
                                string strClassName = "";
                                if (string.IsNullOrEmpty(strExceptionMess))
                                    strClassName = strContextName;
                                else
                                    strClassName = String.Format("{0} ({1})", strContextName, strExceptionMess);

                                strExceptionMess = String.Format(Resources.InvalidOperation_CannotLoadObject, strClassName);
                                writeLog(strExceptionMess);
                                renderParam.ErrorDescription = strExceptionMess;

                                CloseTransaction();
                                return;
                            }
                        }

                        // setPRCContext runs whenever m_pRxCls was resolved in this or an earlier
                        // render, creating a new context object from the class each time.
                        pdfExportParams.setPRCMode(prcMode);
                        if (m_pRxCls != null)
                            pdfExportParams.setPRCContext(m_pRxCls.create());

                        // Create an output stream to receive the exported PDF data
                        using (OdStreamBuf pOut = Globals.odrxSystemServices().createFile(renderParam.TargetPath, FileAccessMode.kFileWrite, FileShareMode.kShareDenyNo, FileCreationDisposition.kCreateAlways))
                        {
                            // Set the output and values for other members of the PDFExportParams class
                            pdfExportParams.setOutput(pOut);

                            // Zoom to extents is always set; each other flag is added only when
                            // its setting is on. Encoded turns on Flate compression and ASCII hex
                            // encoding together. Example: with only EmbeddedTTF and
                            // SupportLayerPdf on, the result is kZoomToExtentsMode, kEmbededTTF
                            // and kEnableLayers.
                            PDFExportParams.PDFExportFlags eFlags = PDFExportParams.PDFExportFlags.kZoomToExtentsMode
                                | (fEmbedFonts          ? PDFExportParams.PDFExportFlags.kEmbededTTF            : 0)
                                | (fSHXTextAsGeometry   ? PDFExportParams.PDFExportFlags.kSHXTextAsGeometry     : 0)
                                | (fTTFTextAsGeometry   ? PDFExportParams.PDFExportFlags.kTTFTextAsGeometry     : 0)
                                | (fSimpleGeomOptimization ? PDFExportParams.PDFExportFlags.kSimpleGeomOptimization : 0)
                                | (fSupportPDFLayers    ? PDFExportParams.PDFExportFlags.kEnableLayers          : 0)
                                | (fOffLayers           ? PDFExportParams.PDFExportFlags.kIncludeOffLayers      : 0)
                                | (fEncoded             ? PDFExportParams.PDFExportFlags.kFlateCompression      : 0)
                                | (fEncoded             ? PDFExportParams.PDFExportFlags.kASCIIHexEncoding      : 0)
                                ;
                            pdfExportParams.setExportFlags(eFlags);

                            PDFExportParams.ColorPolicy eColorPolicy = PDFExportParams.ColorPolicy.kNoPolicy;

                            // Monochrome and grayscale map to their color policies; any other
                            // color mode keeps kNoPolicy and is logged as color.
                            switch (m_paperSettings.ColorMode)
                            {
                                case TeighaDwgColorMode.MonochromeMode:
                                    eColorPolicy = PDFExportParams.ColorPolicy.kMono;
                                    writeLog(Resources.Log_UseMonochromeMode);
                                    break;
                                case TeighaDwgColorMode.GrayScaleMode:
                                    eColorPolicy = PDFExportParams.ColorPolicy.kGrayscale;
                                    writeLog(Resources.Log_UseGrayScaleMode);
                                    break;
                                default:
                                    writeLog(Resources.Log_UseColorMode);
                                    break;
                            }
                            pdfExportParams.setColorPolicy(eColorPolicy);

                            // FillLayoutList fills both the export's layout array and
                            // bookmarkLayouts with the same names in tab order. It throws when no
                            // layout qualifies, and the outer catch turns that into
                            // ErrorDescription.
                            OdStringArray aLayouts = new OdStringArray();
                            FillLayoutList(aLayouts, bookmarkLayouts, TeighaDwgSettings.LineWeights, TeighaDwgSettings.ScaleLineWeights);
                            pdfExportParams.setLayouts(aLayouts);
                            int nLayout = aLayouts.Count;

                            // One page size is repeated once per layout so the page parameter
                            // array lines up with the layout array. Every page gets the configured
                            // paper width and height.
                            OdGsPageParams pageParam = new OdGsPageParams();
                            OdGsPageParamsArray pageParams = new OdGsPageParamsArray();
                            pageParam.set(dPageWidth, dPageHeight);
                            for (int i = 0; i < nLayout; i++)
                                pageParams.Add(pageParam);

                            pdfExportParams.setPageParams(pageParams);

                            // The light palette is used, and its first entry also serves as the
                            // page background.
                            uint[] palette = AllPalettes.getLightPalette();
                            pdfExportParams.Palette = palette;
                            pdfExportParams.setBackground(palette[0]);

                            // Both SHX and TrueType text are exported as searchable text.
                            pdfExportParams.setSearchableTextType(PDFExportParams.SearchableTextType.kSHX | PDFExportParams.SearchableTextType.kTTF);

                            PDFExportParams.ExportHatchesType eHatchesType = PDFExportParams.ExportHatchesType.kDrawing;
                            string sHatchType = "";
                            string szType = "";
                            // For each hatch kind, a positive setting is mapped through
                            // ConvertToHatchType and applied. Zero or less keeps the exporter's
                            // default, reads it back for the log and tags the log line with
                            // Log_Default. szType starts empty for the gradient case.
                            if (TeighaDwgSettings.GradientHatchesType > 0)
                            {
                                eHatchesType = ConvertToHatchType(TeighaDwgSettings.GradientHatchesType);
                                pdfExportParams.setGradientHatchesExportType(eHatchesType);
                            }
                            else
                            {
                                eHatchesType = pdfExportParams.gradientHatchesExportType();
                                szType = Resources.Log_Default;
                            }
                            sHatchType = ConvertHT_ToString(eHatchesType);                            
                            writeLog(string.Format(Resources.Log_GradientHType, szType, sHatchType));

                            if (TeighaDwgSettings.SolidHatchesType > 0)
                            {
                                // szType is cleared here because the gradient block may have left
                                // it set to Log_Default; the other-hatches block below does the
                                // same for the same reason.
                                szType = "";
                                eHatchesType = ConvertToHatchType(TeighaDwgSettings.SolidHatchesType);
                                pdfExportParams.setSolidHatchesExportType(eHatchesType);
                            }
                            else
                            {
                                eHatchesType = pdfExportParams.solidHatchesExportType();
                                szType = Resources.Log_Default;
                            }
                            sHatchType = ConvertHT_ToString(eHatchesType);
                            writeLog(string.Format(Resources.Log_SolidHType, szType, sHatchType));

                            if (TeighaDwgSettings.OtherHatchesType > 0)
                            {
                                szType = "";
                                eHatchesType = ConvertToHatchType(TeighaDwgSettings.OtherHatchesType);
                                pdfExportParams.setOtherHatchesExportType(eHatchesType);
                            }
                            else
                            {
                                eHatchesType = pdfExportParams.otherHatchesExportType();
                                szType = Resources.Log_Default;
                            }
                            sHatchType = ConvertHT_ToString(eHatchesType);
                            writeLog(string.Format(Resources.Log_OtherHType, szType, sHatchType));

                            // The DPI settings are cast to ushort, so values above 65535 wrap
                            // around, and 0 keeps the exporter's default.
                            ushort dpi  = (ushort)TeighaDwgSettings.HatchDPI;

                            if (dpi > 0)
                            {
                                szType = "";
                                pdfExportParams.setHatchDPI(dpi);
                            }
                            else
                            {
                                dpi = pdfExportParams.hatchDPI();
                                szType = Resources.Log_Default;
                            }
                            writeLog(string.Format(Resources.Log_HBMPRes, szType, dpi));

                            // The dpi variable is reused for geometry resolution with the same
                            // cast and the same default rule as hatch resolution.
                            dpi = (ushort)TeighaDwgSettings.GeomDPI;
                            if ((dpi > 0))
                            {
                                szType = "";
                                pdfExportParams.setGeomDPI(dpi);
                            }
                            else
                            {
                                dpi = pdfExportParams.geomDPI();
                                szType = Resources.Log_Default;
                            }
                            writeLog(string.Format(Resources.Log_GeomRes, szType, dpi));

                            // The export module wrapper is built over the already loaded m_modPDF
                            // handle without taking ownership, and create yields the exporter
                            // object. A null exporter ends the render.
                            PdfExportModule pdfMod = 
                                new PdfExportModule(OdRxModule.getCPtr(m_modPDF).Handle, false);
                            if (pdfMod == null)
                            {
                                string description = string.Format(Resources.InvalidOperation_CannotCreateModule, "TD_PdfExport");
                                writeLog(description);
                                renderParam.ErrorDescription = description;
                                CloseTransaction();
                                return;
                            }

                            OdPdfExport pdfExport = pdfMod.create();
                            if (pdfExport == null)
                            {
                                string description = string.Format(Resources.InvalidOperation_CannotCreateModule, "TD_PdfExport");
                                writeLog(description);
                                renderParam.ErrorDescription = description;
                                CloseTransaction();
                                return;
                            }

                            // exportPdf returns zero on success. A nonzero code is turned into
                            // text by the exporter, and an exception's message is kept as it is.
                            // The output stream and parameters are disposed by the using blocks in
                            // either case.
                            uint nRes = 0;
                            try
                            {
                                nRes = pdfExport.exportPdf(pdfExportParams);
                            }
                            catch (Exception ex)
                            {
                                renderParam.ErrorDescription = ex.Message;
                                nRes = 0;
                            }
                            if (nRes != 0)
                            {
                                string szErrDesc = pdfExport.exportPdfErrorCode(nRes);
                                renderParam.ErrorDescription = szErrDesc;
                            }
                        }
                    }
                }
                else
                {
                    // Extensions outside the module's file type group reach here and are reported
                    // as an unknown format.
                    renderParam.ErrorDescription = string.Format(Resources.Log_UnknownFormat, extension);
                }
            }
            catch (Exception exc)
            {
                // Any exception escaping the steps above becomes the render's error description,
                // including the layout errors thrown by FillLayoutList.
                renderParam.ErrorDescription = exc.Message;
            }

            // Runs on the normal path after the try; early returns close the transaction
            // themselves. The database is disposed here, before any bookmark work, so that step
            // touches only the written PDF file.
            CloseTransaction();

            // When enabled, a successful export gets one bookmark per exported layout. The
            // bookmarked PDF is written under a fresh temporary name, with the target's extension,
            // in the same folder. TargetPath then switches to it so Process publishes that copy. A
            // bookmarking failure is only logged, and the unbookmarked file stays the result.
            if (string.IsNullOrEmpty(renderParam.ErrorDescription) && TeighaDwgSettings.CreatePdfBookmarks && bookmarkLayouts.Count > 0)
            {
                writeLog(String.Format(Resources.Log_CreatePdfBookmarks, String.Join(", ", bookmarkLayouts)));
                try
                {
                    var szFileName = Path.ChangeExtension(Path.GetFileName(CommonUtilities.GetTempFileName()), Path.GetExtension(renderParam.TargetPath));
                    var szNewPath = Path.Combine(Path.GetDirectoryName(renderParam.TargetPath), szFileName);

                    PDFTronUtils.CreateBookmarks(renderParam.TargetPath, szNewPath, bookmarkLayouts, writeLog);
                    renderParam.TargetPath = szNewPath;
                }
                catch (Exception exc)
                {
                    ErrorToLog(exc.Message);
                }
            }
        }

        /// <summary>
        /// Creates an empty database through the host and fills it by running the DWF import. The
        /// import's settings, including the configured paper size, go into the importer's property
        /// dictionary. Only ImportResult.success keeps the database. On any other result, or an
        /// exception, the database is disposed, null is returned and ErrorDescription is set to
        /// errDfwImport formatted with the mapped reason.
        /// </summary>
        OdDbDatabase ImportDwf(RenderParam renderParam)
        {
            OdDbDatabase odDb = m_hostApp.createDatabase();
            bool fResult = false;
            string szMess = "";

            try
            {
                OdDwfImport dwfImport = new OdDwfImportModule(OdRxModule.getCPtr(m_modDWF).Handle, false).create();
                OdRxDictionary dictionary = dwfImport.properties();
                dictionary.putAt("Database", odDb);
                dictionary.putAt("DwfPath", new OdRxVariantValue(renderParam.SourcePath));
                dictionary.putAt("PreserveColorIndices", new OdRxVariantValue(false));
                dictionary.putAt("Password", new OdRxVariantValue("dwfin"));
                dictionary.putAt("PaperWidth", new OdRxVariantValue(m_paperSettings.PaperWidth));
                dictionary.putAt("PaperHeight", new OdRxVariantValue(m_paperSettings.PaperHeight));
                dictionary.putAt("LayoutNumber", new OdRxVariantValue(-1));
                dictionary.putAt("ImportW3d", new OdRxVariantValue(true));

                switch (dwfImport.import())
                {
                    case OdDwfImport.ImportResult.success:
                        fResult = true;
                        break;

                    case OdDwfImport.ImportResult.bad_database:
                        szMess = Resources.errBadDB;
                        break;

                    case OdDwfImport.ImportResult.bad_file:
                        szMess = String.Format(Resources.errBadFile, renderParam.SourcePath);
                        break;

                    case OdDwfImport.ImportResult.bad_password:
                        szMess = Resources.errBadPSW;
                        break;

                    case OdDwfImport.ImportResult.encrypted_file:
                        szMess = Resources.errEcrypted;
                        break;

                    case OdDwfImport.ImportResult.fail:                    
                    default:
                        szMess = Resources.errFail;
                        break;
                }
            }
            catch (Exception exc)
            {
                renderParam.ErrorDescription = exc.Message;
            }

            if (!fResult)
            {
                OdRxObject odObject = odDb;
                odObject.Dispose();

                odDb = null;
                renderParam.ErrorDescription = String.Format(Resources.errDfwImport,szMess); 
            }

            return odDb;
        }

        /// <summary>
        /// Reads the drawing through the host services and logs when it opens. Only an exception
        /// from the read triggers TryToRecover. A recovered database is returned and, with extended
        /// logging, a note about the open problem is logged. When recovery also fails,
        /// ErrorDescription carries the source path and the original read error.
        /// </summary>
        OdDbDatabase LoadDwg(RenderParam renderParam, Action<string> log)
        {
            OdDbDatabase odDb = null;
            bool fException = false;
            string szException = "";

            try
            {
                odDb = m_hostApp.readFile(renderParam.SourcePath);

                if (odDb != null)
                {
                    log.Invoke(string.Format(Resources.Log_FileOpened, renderParam.SourcePath));
                }
            }
            catch (Exception exc)
            {
                szException = exc.Message;
                fException = true;
            }

            if (fException)
            {
                odDb = TryToRecover(renderParam.SourcePath);
                if (odDb == null)
                {
                    renderParam.ErrorDescription = String.Format(Resources.InvalidOperation_CannotReadFile, renderParam.SourcePath, szException);
                }
                else if (_jobConfiguration.PublishingCapability.AutoCADRenderExtendedLog)
                {
                    log.Invoke(Resources.Log_OpenProblem);
                }
            }
            return odDb;
        }

        /// <summary>
        /// Opens the file as a Teigha stream and runs the host's recovery on it. Exceptions from
        /// either step are swallowed and yield null, as does an empty name.
        /// </summary>
        OdDbDatabase TryToRecover(string szName)
        {
            OdDbDatabase odDb = null;
            if (!string.IsNullOrEmpty(szName))
            {
                OdStreamBuf odFile = null;
                try
                {
                    odFile = TD_Db.odSystemServices().createFile(szName);
                }
                catch
                {
                }

                if (odFile != null)
                {
                    try
                    {
                        odDb = m_hostApp.recoverFile(odFile);
                    }
                    catch
                    {
                    }
                }
            }
            return odDb;
        }

        /// <summary>
        /// kDrawing and kPdfPaths get their own labels; kBitmap and any other value are described
        /// as bitmap.
        /// </summary>
        string ConvertHT_ToString(PDFExportParams.ExportHatchesType eType)
        {
            string sRes = Resources.Log_AsBitmap;
            switch(eType)
            {
                case PDFExportParams.ExportHatchesType.kDrawing: sRes = Resources.Log_AsDrawing; break;
                case PDFExportParams.ExportHatchesType.kPdfPaths: sRes = Resources.Log_AsPdfPaths; break;
            }
            return sRes;
        }

        /// <summary>
        /// Maps the numeric setting: 2 to kDrawing, 3 to kPdfPaths, and every other value,
        /// including 1, to kBitmap. The callers here pass only positive values.
        /// </summary>
        PDFExportParams.ExportHatchesType ConvertToHatchType(int iType)
        {
            PDFExportParams.ExportHatchesType eType = PDFExportParams.ExportHatchesType.kBitmap;
            switch (iType)
            {
                case 2: eType = PDFExportParams.ExportHatchesType.kDrawing; break;
                case 3: eType = PDFExportParams.ExportHatchesType.kPdfPaths; break;
            }
            return eType;
        }

        /// <summary>
        /// Adds a layout only when its block table record holds at least one entity, so empty
        /// layouts are skipped without error. Entries stay sorted by tab order: a new one goes
        /// before the first entry with an equal or larger order. Example: with orders 0 and 2
        /// present, a layout with order 1 or 2 is inserted at index 1. Line weight flags are
        /// written to the layout, which is why callers open layouts for write.
        /// </summary>
        private void CheckAndAddLayout(OdDbLayout pLayout, List<KeyValuePair<long, string>> lstLayouts, bool fLineWeights, bool fScaleLineWeights)
        {
            if (pLayout != null)
            {
                OdDbObject btrObj = pLayout.getBlockTableRecordId().safeOpenObject();
                if (!((OdDbBlockTableRecord)btrObj).newIterator().done())
                {
                    string szLay = pLayout.getLayoutName();
                    long lTabOrder = pLayout.getTabOrder();
                    
                    KeyValuePair<long, string> lay = new KeyValuePair<long, string>(lTabOrder, szLay);

                    int i, count = lstLayouts.Count;
                    for (i = 0; i < count; i++)
                    {
                        if (lTabOrder <= lstLayouts[i].Key)
                        {
                            lstLayouts.Insert(i, lay);
                            break;
                        }
                    }
                    if (i >= count)
                    {
                        lstLayouts.Add(lay);
                    }

                    pLayout.setPrintLineweights(fLineWeights);
                    pLayout.setScaleLineweights(fScaleLineWeights);

                    // We have to set this property only in case of using PlotStyle table
                    //
                    if (m_hostApp.m_fUsePlotStyle && !string.IsNullOrEmpty(m_paperSettings.PlotStyleName))
                    {
                        // The validator lists are refreshed before and after plot styles are
                        // switched on, then the style sheet is assigned by name. A failure clears
                        // m_fUsePlotStyle, so later layouts in the same render skip the style.
                        OdDbPlotSettingsValidator validator = m_hostApp.plotSettingsValidator();
                        validator.refreshLists(pLayout);
                        pLayout.setPlotPlotStyles(true);
                        pLayout.setShowPlotStyles(true);
                        validator.refreshLists(pLayout);
                        OdResult res = validator.setCurrentStyleSheet(pLayout, m_paperSettings.PlotStyleName);
                        if (res != OdResult.eOk)
                        {
                            ErrorToLog(string.Format(Resources.Log_CannotSetPlotStyle, m_paperSettings.PlotStyleName));
                            m_hostApp.m_fUsePlotStyle = false;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Chooses layouts by m_paperSettings.Layout and passes each candidate through
        /// CheckAndAddLayout. Current takes only the active layout, Model only model space, Custom
        /// the layouts named in CustomLayout and All every layout. Any other value takes every
        /// layout except the model space one. The sorted names are copied into both output lists
        /// and logged, numbered from 1; no qualifying layout throws errNoLayout.
        /// </summary>
        private void FillLayoutList(OdStringArray aLayouts, List<string> strLayouts, bool fLineWeights, bool fScaleLineWeights)
        {
            OdDbLayout pCurLayoutObject = null;
            List<KeyValuePair<long, string>> lstLayouts = new List<KeyValuePair<long, string>>();

            OpenMode openMode = OpenMode.kForWrite;

            // Line weight scaling is kept only when line weights are printed.
            if (fLineWeights == false)
                fScaleLineWeights = false;

            if (m_paperSettings.Layout == LayoutType.eLayoutCurrent)
            {
                pCurLayoutObject = (OdDbLayout)((OdDbBlockTableRecord)m_curDb.getActiveLayoutBTRId().safeOpenObject()).getLayoutId().safeOpenObject(openMode);
                CheckAndAddLayout(pCurLayoutObject, lstLayouts,fLineWeights,fScaleLineWeights);
            }
            else
            {
                List<string> lstReqLayouts = null;
                string szLay = null;   
                
                if (m_paperSettings.Layout != LayoutType.eLayoutAll)
                {
                    if (m_paperSettings.Layout == LayoutType.eLayoutCustom)
                    {
                        if (string.IsNullOrEmpty(m_paperSettings.CustomLayout))
                        {
                            throw new InvalidOperationException(Resources.errCustomNotDefined);
                        }
                        // Names are upper-cased and split on semicolons with empty parts dropped,
                        // so matching ignores case. Example: "Sheet1;;a2" gives SHEET1 and A2. An
                        // empty value, or one made only of separators, throws errCustomNotDefined.
                        lstReqLayouts = new List<string>(m_paperSettings.CustomLayout.ToUpper().Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
                        if (lstReqLayouts.Count == 0)
                        {
                            throw new InvalidOperationException(Resources.errCustomNotDefined);
                        }
                    }
                    else
                    {
                        pCurLayoutObject = OdDbLayout.cast(OdDbBlockTableRecord.cast(m_curDb.getModelSpaceId().safeOpenObject()).getLayoutId().safeOpenObject(openMode));
                        if (m_paperSettings.Layout == LayoutType.eLayoutModel)
                        {
                            CheckAndAddLayout(pCurLayoutObject, lstLayouts, fLineWeights, fScaleLineWeights);
                        }
                        else
                        {
                            szLay = pCurLayoutObject.getLayoutName();
                        }
                    }
                }
                // Every mode except Model walks the layout dictionary. Layouts are opened for
                // write because CheckAndAddLayout changes their settings.
                if (m_paperSettings.Layout != LayoutType.eLayoutModel)
                {
                    OdDbDictionaryIterator pItr = ((OdDbDictionary)m_curDb.getLayoutDictionaryId().safeOpenObject()).newIterator();
                    while (!pItr.done())
                    {
                        pCurLayoutObject = OdDbLayout.cast(pItr.objectId().safeOpenObject(openMode));
                        if (pCurLayoutObject != null)
                        {
                            string sLayName = pCurLayoutObject.getLayoutName();
                            //
                            // Decide whether we need this layout or not
                            //
                            if (m_paperSettings.Layout == LayoutType.eLayoutAll)
                            {
                                CheckAndAddLayout(pCurLayoutObject, lstLayouts,fLineWeights,fScaleLineWeights);
                            }
                            else if (m_paperSettings.Layout == LayoutType.eLayoutCustom)
                            {
                                if (lstReqLayouts != null && lstReqLayouts.Contains(sLayName.ToUpper()))
                                {
                                    CheckAndAddLayout(pCurLayoutObject, lstLayouts, fLineWeights, fScaleLineWeights);
                                    // The walk stops once as many layouts were added as names were
                                    // requested. Empty layouts are not added, so the walk may also
                                    // run to the end.
                                    if (lstLayouts.Count >= lstReqLayouts.Count)
                                        break;
                                }
                            }
                            else if (string.Compare(sLayName, szLay, StringComparison.OrdinalIgnoreCase) != 0)
                            {
                                // Reached in the remaining mode, where szLay holds the model space
                                // layout name, so every other layout is added.
                                CheckAndAddLayout(pCurLayoutObject, lstLayouts,fLineWeights,fScaleLineWeights);
                            }
                        }
                        pItr.next();
                    }
                }
            }
            
            int nLayout = lstLayouts.Count;
            if (nLayout == 0)
                throw new InvalidOperationException (Resources.errNoLayout);

            m_WorkItem.WriteLog(this, Resources.Msg_LayoutToPlot);
            for (int i = 0; i < nLayout; i++)
            {
                string sLay = lstLayouts[i].Value;
                aLayouts.Add(sLay);
                strLayouts.Add(sLay);
                m_WorkItem.WriteLog(this, string.Format(Resources.ToPlotFormat, (i + 1).ToString(), sLay));
            }
        }

        /// <summary>
        /// Returns the module's temporary folder. It rebuilds the folder under the job's temporary
        /// path when it is unset or its directory has gone, and CreateEmptyDirectory is applied
        /// only then.
        /// </summary>
        private string TempPath
        {
            get
            {
                if ((!string.IsNullOrEmpty(_tempPath)) && !Directory.Exists(_tempPath))
                    _tempPath = "";
                if (string.IsNullOrEmpty(_tempPath))
                {
                    _tempPath = Path.Combine(JobConfiguration.TemporaryPath, "TeighaRender\\");
                    _tempPath.CreateEmptyDirectory();
                }
                return _tempPath;
            }
        }

        /// <summary>
        /// Ends one render's state and may run more than once. It detaches the host log, disposes
        /// m_curDb and stops mWorkTrans, nulling each so a second call does nothing. A failure to
        /// stop the transaction is logged and the handle is still cleared. Process calls it after a
        /// timed-out thread has ended, and Dispose calls it first.
        /// </summary>
        private void CloseTransaction()
        {
            if (m_hostApp != null)
            {
                m_hostApp.m_Log = null;
            }

            // Close any existing database before disposing the transaction
            if (m_curDb != null)
            {
                m_curDb.Dispose();
                m_curDb = null;
            }

            if (mWorkTrans != null && m_mMan != null)
            {
                try
                {
                    m_mMan.StopTransaction(mWorkTrans);
                }
                catch (Exception exc)
                {
                    if (m_WorkItem != null)
                    {
                        m_WorkItem.WriteLog(this, string.Format(Resources.Render_Error, exc.Message));
                    }
                }
                mWorkTrans = null;
            }
        }

        /// <summary>
        /// Releases per-render state, then the plot module and host services, then the start
        /// transaction with all remaining memory transactions, then the Teigha runtime and the
        /// system services. Each step swallows its own exceptions so later steps still run. The PDF
        /// and DWF module references are dropped without disposing them. A forced collection that
        /// waits for finalizers comes last, and m_fDisposed makes repeated calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (!m_fDisposed)
            {
                CloseTransaction();
                try
                {
                    if (m_modPlot != null) m_modPlot.Dispose();
                    if (m_hostApp != null)
                    {
                        m_hostApp.ClearAll();
                        m_hostApp.Dispose();
                    }
                }
                catch
                {
                }
                m_modPDF = null;
                m_modPlot = null;
                m_hostApp = null;
                m_pRxCls = null;
                m_modDWF = null;

                if (m_mMan != null)
                {
                    try
                    {
                        // StopAll runs only when the start transaction was still open.
                        if (mStartTrans != null)
                        {
                            m_mMan.StopTransaction(mStartTrans);
                            mStartTrans = null;
                            m_mMan.StopAll();
                        }
                    }
                    catch
                    {
                    }
                    m_mMan = null;
                }

                if (m_sysSrv != null)
                {
                    try
                    {
                        TD_Db.odUninitialize();
                    }
                    catch
                    {
                    }

                    try
                    {
                        m_sysSrv.Dispose();
                    }
                    catch
                    {
                    }
                    
                    m_sysSrv = null;
                }

                GC.Collect();
                GC.WaitForPendingFinalizers();

                m_fDisposed = true;
            }
        }
    }

}
