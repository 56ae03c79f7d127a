using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.Export;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Dms.DataPackage.Services;
using FenveTor.EnterpriseService.Dms.Explorer.Services;
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.Business;
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.DataExport;
using FenveTor.EnterpriseService.TaskManagement;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Publisher.Services;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Enterprise.Tests.DmsExplorer
{
    public class DmsExplorerTests
    {
        private static TaskProgressInfo WaitFor(TaskToken token)
        {
            var watch = Stopwatch.StartNew();
            var state = TaskExecution.Engine.QueryNotification(token);
            while (!state.Status.IsCompleted() && watch.Elapsed < TimeSpan.FromSeconds(20))
            {
                Thread.Sleep(20);
                state = TaskExecution.Engine.QueryNotification(token);
            }
            return state;
        }

        // ES.Explorer.BatchOperation as the Explorer application service starts it: the Explorer
        // server is configured from the stored database settings, then ExplorerCommands asks each
        // command (EditPropertyCommand) whether it can run, which starts the Explorer server on
        // that database. There is no database here, so the run ends Failed with the server's reason.
        [Fact]
        public void BatchOperationStartsTheExplorerServerForItsCommands()
        {
            var previous = AppConfigManager.DataPath;
            AppConfigManager.DataPath = Path.Combine(Path.GetTempPath(), "dms-explorer-" + Guid.NewGuid().ToString("N"));
            try
            {
                AppConfigManager.SetConfiguration(new DbConnectionConfig { Provider = DbProviderCategory.Sql, ConnectionString = "Data Source=127.0.0.1,1;Initial Catalog=explorer;Connect Timeout=1" });
                var items = new[] { "11", "12" }.Select(p => new BatchOperationItem { ID = p, Name = p });
                var input = new ExplorerOperationTaskInput { Repository = "Plant", Category = BusinessObjectCategory.Document, CommandName = "Renumber" };
                foreach (var item in items) input.Items.Add(item);

                var state = WaitFor(new DaldeVikApplicationService().ExecuteCommand(input));

                Assert.Equal(TaskExecutionStatus.Failed, state.Status);
                Assert.StartsWith("Meridian Explorer Business Server failed to start!", state.Msg);
                Assert.Contains("The database connection settings are invalid.", state.Msg);
            }
            finally
            {
                try { Directory.Delete(AppConfigManager.DataPath, true); } catch { }
                AppConfigManager.DataPath = previous;
            }
        }

        // The engine finds a task by its definition id: the hierarchy update and the security
        // profile assignment each resolve to their own task, which reads its own input.
        [Fact]
        public void HierarchyUpdateAndProfileAssignmentResolveToTheirOwnTasks()
        {
            foreach (var task in new[] { typeof(HierarchyUpdateTask), typeof(AssignSecurityProfileTask) })
                Assert.Equal(task, TaskCatalog.FindTaskType(TaskCatalog.GetDefinition(task).ID));
        }

        // The workbook the data export task sends out: one header row of column captions, one row
        // per exported item, the URL column as hyperlinks; the reference pair comes first.
        [Fact]
        public void DataExportWritesTheTableAsAWorkbook()
        {
            var table = new DataTable("ExcelExportTable");
            table.Columns.Add(new DataColumn("Title") { Caption = "Title" });
            table.Columns.Add(new DataColumn(NPOIHelper.ReferenceName) { Caption = "Ref" });
            table.Columns.Add(new DataColumn(NPOIHelper.ReferenceTypeDisplayName) { Caption = "Ref type" });
            var url = new DataExportTask.CustomizedDataColumn("URL", new PropertyDefinition { DisplayName = "Link" });
            table.Columns.Add(url);
            table.Rows.Add("Pump", "P-1", "Drawing", "http://127.0.0.1/home.aspx?REVISIONID=7");
            var items = new List<ItemBase> { new Document { Name = "Pump" } };
            var context = new CustomExecutionContext(new DataExportTaskInput());

            byte[] bytes = NPOIHelper.ConvertToExcelFile(context, items, 1, url, table);

            var sheet = new XSSFWorkbook(new MemoryStream(bytes)).GetSheet("Explorer");
            var header = sheet.GetRow(0).Cells.Select(c => c.StringCellValue).ToArray();
            Assert.Equal(new[] { "Reference", "ReferenceType", "Title", "Ref", "Ref type", "Link" }, header);
            var row = sheet.GetRow(1);
            Assert.Equal("P-1", row.GetCell(0).StringCellValue);
            Assert.Equal("Pump", row.GetCell(2).StringCellValue);
            Assert.Equal("http://127.0.0.1/home.aspx?REVISIONID=7", row.GetCell(5).Hyperlink.Address);
            Assert.Null(row.GetCell(2).Hyperlink);
        }
    
        // The data package service's check of a package destination: a folder that exists passes,
        // one that does not is refused with a PackageException naming it.
        [Fact]
        public void PackageDestinationMustBeReachable()
        {
            var service = new BCDataPackageService();
            service.TestPackageUri(Path.GetTempPath(), null, null);

            var missing = Path.Combine(Path.GetTempPath(), "dms-explorer-" + Guid.NewGuid().ToString("N"));
            var refused = Assert.Throws<PackageException>(() => service.TestPackageUri(missing, null, null));
            Assert.Contains(missing, refused.Message);
        }
    }
}
