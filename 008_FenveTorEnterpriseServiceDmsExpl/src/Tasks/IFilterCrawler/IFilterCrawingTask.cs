/*
 * Records which IFilter components are registered by writing them as XML to a per-bitness file
 * under the application data path, and reads that file back as a report. ExecuteCore builds the
 * list from PersistantHandler and writes it to the path from GetCrawledFilePath.
 * LoadRegisteredIFilters reads the same path, so both must pass the same bitness flag to meet on
 * one file.
 */
namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.IFilterCrawler;

using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.IFilterCrawler;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.Supports;
using FenveTor.SyncUtilLib.IndexingSupports;

using System;
using System.Collections.Generic;
using System.IO;

[TaskDefinition("ES.DaldeVik.IFilterCrawler", typeof(IFilterCrawlerInput))]
public sealed class IFilterCrawingTask : TaskBase
{
    public IFilterCrawingTask() { }

    /// <summary>
    /// The flag picks the subfolder, so true gives DataPath\IFilters\x86\IFilters.xml and false
    /// gives the x64 folder.
    /// </summary>
    public static string GetCrawledFilePath(bool is32Bit)
    {
        return Path.Combine(AppConfigManager.DataPath, string.Format(@"IFilters\{0}\{1}", is32Bit ? "x86" : "x64", "IFilters.xml"));
    }

    public static FullTextFilteReportDto LoadRegisteredIFilters(bool is32Bit)
    {
        // NeverDiscovered stays true only when no crawl file exists, and Filters starts empty so
        // callers never receive a null list.
        FullTextFilteReportDto report = new FullTextFilteReportDto
        {
            Filters = new List<FullTextFilterDto>(),
            NeverDiscovered = true,
        };

        string iFilterPath = GetCrawledFilePath(is32Bit);
        if (File.Exists(iFilterPath))
        {
			report.NeverDiscovered = false;
            // A read or deserialize error is logged and swallowed. The report then has
            // NeverDiscovered false and an empty Filters list, because the whole list is
            // deserialized before any item is added.
            try
            {
                foreach (var f in File.ReadAllText(iFilterPath).XmlDeserialize<List<FullTextFilterDto>>())
                {
                    report.Filters.Add(f);

                }
            }
            catch(Exception ex)
            {
                LogFacade.WriteError(ex, FenveTor.Logging.LogCategory.CommonServerError);
                
            }
        }

        return report;
    }

    protected override void ExecuteCore(FenveTor.EnterpriseService.TaskManagement.Tasks.ExecutionContext context)
    {
        // Bitness follows the running process, so a 32-bit host writes the x86 file and a 64-bit
        // host the x64 file.
        bool is32Bit = !ExecutionEnvironment.Is64BitProcess; 
        string iFilterPath = GetCrawledFilePath(is32Bit);
        try
        {
            var inputPayload = (IFilterCrawlerInput)context.InputPayload;
            context.Progress.ReportProgress(20);
            var iFilters = new List<FullTextFilterDto>();

            var loadedComponents = PersistantHandler.LoadRegisteredIFilterComponents();
            foreach (var f in loadedComponents)
            {
                // Copies each component's fields into a DTO so that the list can be
                // XML-serialized.
                iFilters.Add(new FullTextFilterDto 
                { 
                    DisplayName = f.DisplayName,
                    DllName = f.DllName,
                    Extension = f.Extension,
                    Found = f.Found,
                    IFilterClassID = f.IFilterClassID,
                    Is32bit = f.Is32bit
                });
            }
            context.Progress.ReportProgress(80);
            var directory = Path.GetDirectoryName(iFilterPath);
            // Creates the bitness folder on the first run, since WriteAllText needs the directory
            // to exist.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            // Replaces any earlier crawl result in full.
            File.WriteAllText(iFilterPath, iFilters.XmlSerialize());
        }
        catch (Exception ex)
        {
            // Progress 100 is reported only on this failure path, while a successful run ends at
            // 80. The error goes to the event log and is not rethrown.
            context.Progress.ReportProgress(100);
            WriteErrorToEvenLog(ex);
        }
        // FileName is set even when the crawl failed, so the file it names may be missing or hold
        // an earlier result.
        context.OutputPayload = new IFilterCrawlerOutput
        {
            FileName = iFilterPath
        };
    }
}
