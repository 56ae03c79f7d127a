/*
 * Rendering module that turns a publish work item's source file into a PDF. Initialize must run
 * first: it stores the job configuration and wraps the Aspose settings, and the JobConfiguration
 * and Configuration getters throw until then. CanProcess checks the extension against both the
 * module's capability list and the configured input extensions. Process renders on a background
 * thread bounded by the job timeout, checks that a PDF was written to the job's temporary folder,
 * and then points the work item's target at that file.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Aspose;
using FenveTor.Publisher;
using FenveTor.Publisher.Configurations;
using FenveTor.Publisher.Renditions;
using FenveTor.Renditions.Aspose.Properties;
using ModuleSettings = FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.ModuleSettings;

namespace FenveTor.Renditions.Aspose
{
    /// <summary>
    /// Renders Office, Visio, e-mail and image files into PDF with the Aspose libraries.
    /// </summary>
    [RenderingModule(RenderingEngineKind.Aspose)]
    public class AsposeModule : IRenderModule
    {
        /// <summary>
        /// Name handed to Aspose's SetLicense at the start of every render.
        /// </summary>
        private const string LicenseName = "Aspose.Total.NET.lic";

        private JobConfiguration _jobConfiguration;
        private AsposeConfiguration _configuration;

        public string Name => RenditionsAsposeResources.Module_DisplayName;

        public JobConfiguration JobConfiguration
        {
            get
            {
                if (_jobConfiguration == null)
                    throw new InvalidOperationException(string.Format(RenditionsAsposeResources.InvalidOperation_Module_NotInitialized, Name));
                return _jobConfiguration;
            }
        }

        public ModuleConfigurationBase Configuration
        {
            get
            {
                if (_configuration == null)
                    throw new InvalidOperationException(string.Format(RenditionsAsposeResources.InvalidOperation_Module_NotInitialized, Name));
                return _configuration;
            }
        }

        public void Initialize(JobConfiguration jobConfiguration, ModuleSettings settings)
        {
            if (jobConfiguration == null)
                throw new ArgumentNullException(nameof(jobConfiguration));

            _jobConfiguration = jobConfiguration;
            // The settings are cast to AsposeSettings, so settings of another type make the cast
            // throw InvalidCastException.
            _configuration = new AsposeConfiguration((AsposeSettings)settings);
        }

        /// <summary>
        /// The source extension must be one of the capability's input types and pass the
        /// settings' input extension list.
        /// </summary>
        public bool CanProcess(PublishWorkItem workItem)
        {
            var extension = Path.GetExtension(workItem.Source.Name);
            if (string.IsNullOrEmpty(extension))
                return false;

            // Path.GetExtension keeps the dot and the case, so "Plan.DOCX" gives ".DOCX", and this
            // line turns it into "docx" for comparison with the capability extensions.
            extension = extension.Substring(1).ToLower();
            var supported = AsposeConfiguration.GetModuleCapabilities().InputFileTypes.SelectMany(g => g.Items).Any(t => t.Extension == extension);
            return supported && workItem.CanRender(_configuration.AsposeSettings.InputFileExtensions);
        }

        public RenderingEngineCapability GetCapability()
        {
            return AsposeConfiguration.GetModuleCapabilities();
        }

        public void Process(PublishWorkItem workItem)
        {
            var sourcePath = workItem.Source.ContentFilePath;
            if (string.IsNullOrEmpty(sourcePath) || !File.Exists(sourcePath))
            {
                // A missing source is logged on the work item before the exception is thrown, so
                // the log also records the reason.
                var description = string.Format(RenditionsAsposeResources.Render_Error, string.Format(RenditionsAsposeResources.Log_NoFileExist, sourcePath));
                workItem.WriteLog(this, description);
                throw new InvalidOperationException(description);
            }
            workItem.WriteLog(this, string.Format(RenditionsAsposeResources.Log_Publishing, workItem.Source.Name));

            var tempPath = Path.Combine(JobConfiguration.TemporaryPath, "AsposeRender");
            Directory.CreateDirectory(tempPath);
            // The PDF is named after the source, so "plan.vsdx" becomes "plan.pdf" in the
            // AsposeRender subfolder. A leftover file of that name is deleted so that the
            // existence check after rendering reflects this run only.
            var targetPath = Path.Combine(tempPath, Path.ChangeExtension(Path.GetFileName(workItem.Source.Name), ".pdf"));
            if (File.Exists(targetPath))
                File.Delete(targetPath);

            // The render runs on its own thread, so that a hung conversion can be given up after
            // the job's timeout; zero waits without limit.
            Exception error = null;
            // Exceptions from the render are caught inside the thread and stored in error, since
            // an exception on that thread would not reach this caller; they are rethrown below
            // once Join returns.
            var thread = new Thread(() =>
            {
                try
                {
                    Render(workItem, sourcePath, targetPath);
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            // A background thread does not keep the process alive if it is still running.
            thread.IsBackground = true;
            thread.Start();

            var secondsTimeout = JobConfiguration.Publishing.CommonJobSettings.SecondsTimeout;
            // A timeout of 90 waits 90 seconds. Join returns false when the time runs out; the
            // thread is then aborted and a TimeoutException is raised.
            if (!thread.Join(secondsTimeout == 0 ? Timeout.InfiniteTimeSpan : TimeSpan.FromSeconds(secondsTimeout)))
            {
                thread.Abort();
                var message = string.Format(RenditionsAsposeResources.ErrMsg_Timeout, Name);
                workItem.WriteLog(this, message);
                throw new TimeoutException(message);
            }
            if (error != null)
            {
                workItem.WriteLog(this, string.Format(RenditionsAsposeResources.Render_Error, error.Message));
                throw new InvalidOperationException(error.Message, error);
            }
            // A render that ended without error but left no file is still treated as a failure.
            if (!File.Exists(targetPath))
            {
                var description = string.Format(RenditionsAsposeResources.Log_NoFileExist, targetPath);
                workItem.WriteLog(this, string.Format(RenditionsAsposeResources.Render_Error, description));
                throw new InvalidOperationException(description);
            }

            // The target keeps its name with a .pdf extension, and its content now comes from the
            // temporary file.
            workItem.Target.ChangeExtension(".pdf");
            workItem.Target.ContentFilePath = targetPath;
            workItem.WriteLog(this, string.Format(RenditionsAsposeResources.Log_PublishedAs, workItem.Target.Name));
        }

        /// <summary>
        /// Converts the source into the PDF at targetPath and logs the size and orientation of
        /// its pages. The licence is set first; without it nothing is converted.
        /// </summary>
        private void Render(PublishWorkItem workItem, string sourcePath, string targetPath)
        {
            new global::Aspose.Pdf.License().SetLicense(LicenseName);

            global::Aspose.Pdf.Document document;
            try
            {
                // The source is opened as an Aspose.Pdf document; any load failure is reported as
                // a NotSupportedException with the original exception as its inner exception.
                document = new global::Aspose.Pdf.Document(sourcePath);
            }
            catch (Exception e)
            {
                throw new NotSupportedException(RenditionsAsposeResources.Error_NotSupported, e);
            }

            using (document)
            {
                var pages = document.Pages;
                // Aspose.Pdf page collections are indexed from 1, so the loop runs from 1 to Count
                // inclusive. The first page's size is also logged once as the document size.
                for (int i = 1; i <= pages.Count; i++)
                {
                    var rect = pages[i].GetPageRect(true);
                    if (i == 1)
                        workItem.WriteLog(this, string.Format(RenditionsAsposeResources.Log_SizeFromPage, rect.Width, rect.Height));
                    workItem.WriteLog(this, string.Format(RenditionsAsposeResources.Log_PageInfo, i, rect.Width, rect.Height));
                    // A width greater than the height logs landscape; a square page counts as
                    // portrait.
                    workItem.WriteLog(this, string.Format(rect.Width > rect.Height ? RenditionsAsposeResources.Log_Landscape : RenditionsAsposeResources.Log_Portrait, i));
                }
                document.Save(targetPath, global::Aspose.Pdf.SaveFormat.Pdf);
            }
        }

        /// <summary>
        /// The module holds no resources of its own to free.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
