using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.Hyperion.Supports;
using FenveTor.Hyperion.Abstracts;
using FenveTor.Hyperion.Business;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.Export;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.Supports;
using System.IO;

namespace FenveTor.Hyperion.Content
{
    public class ExcelExportDownload : BCHandlerBase, IHttpHandler
    {
        protected override void ProcessRequestCore(HttpContext context)
        {
            string fileName = "Excel.xls";
            using (var conf = ProxyFacade.GetDaldeVikConfigClientContract())
            {
                DataExportTaskOutput output = conf.Client.GetExportDataOutput(new TaskToken
                    {
                        ExecutionID = QueryStrings.ExecutionID
                    });

                if (output != null)
                {
                    if (output.AlertID > 0)
                    {
                        using (var cService = ProxyFacade.GetConfigurationClientContract())
                        {
                            var alert = cService.Client.GetAlerts(SecurityUtils.User, 0, 20, true, new List<EnterpriseService.Contracts.DataContracts.Alerts.AlertType>()
                                {
                                    EnterpriseService.Contracts.DataContracts.Alerts.AlertType.Task,
                                    EnterpriseService.Contracts.DataContracts.Alerts.AlertType.AuditExportCompleted,
                                    EnterpriseService.Contracts.DataContracts.Alerts.AlertType.LogExportCompleted
                                }).Items.FirstOrDefault(p => p.ID == output.AlertID);

                            if (alert != null)
                            {
                                List<EnterpriseService.Contracts.DataContracts.Alerts.Attachment> attachs = cService.Client.GetAttachments(output.AlertID);

                                if (attachs != null && attachs.Count > 1)
                                {
                                    if (attachs[1].Blob != null)
                                    {
                                        if (alert.Type == EnterpriseService.Contracts.DataContracts.Alerts.AlertType.Task)
                                        {
                                            var exportInput = SerializationHelper.DeserializeFromBytes<DataExportTaskInput>(attachs[1].Blob);
                                            if (exportInput != null)
                                            {
                                                fileName = exportInput.ExportSpec.FileName;
                                            }
                                        }
                                        else if (alert.Type == EnterpriseService.Contracts.DataContracts.Alerts.AlertType.AuditExportCompleted)
                                        {
                                            var exportInput = SerializationHelper.DeserializeFromBytes<EnterpriseService.Contracts.DataContracts.Configurations.AuditExportInput>(attachs[1].Blob);
                                            if (exportInput != null)
                                            {
                                                fileName = Path.GetFileName(exportInput.ExportPath);
                                            }
                                        }
                                        else if (alert.Type == EnterpriseService.Contracts.DataContracts.Alerts.AlertType.LogExportCompleted)
                                        {
                                            var exportInput = SerializationHelper.DeserializeFromBytes<EnterpriseService.Contracts.DataContracts.Configurations.LogExportInput>(attachs[1].Blob);
                                            if (exportInput != null)
                                            {
                                                fileName = Path.GetFileName(exportInput.ExportPath);
                                            }
                                        }
                                    }

                                    if (attachs[0].Blob != null)
                                    {
                                        byte[] bytes = attachs[0].Blob;

                                        context.Response.ClearContent();
                                        context.Response.ClearHeaders();
                                        context.Response.Buffer = true;
                                        context.Response.AppendHeader("Content-Type", "application/vnd.ms-excel");
                                        fileName = HttpUtility.UrlPathEncode(fileName);
                                        context.Response.AppendHeader("content-disposition", string.Format("attachment; filename={0}", fileName));
                                        if (bytes != null)
                                        {
                                            context.Response.BinaryWrite(bytes);
                                        }

                                        context.ApplicationInstance.CompleteRequest();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
