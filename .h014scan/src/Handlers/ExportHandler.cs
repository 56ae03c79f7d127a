using FenveTor.Hyperion.Abstracts;
using FenveTor.Hyperion.Business;
using FenveTor.Hyperion.Supports;
using FenveTor.Logging;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web;

namespace FenveTor.Hyperion.Handlers
{
	public class ExportHandler : BCHandlerBase, IHttpHandler
	{
		#region Method
		protected override void ProcessRequestCore(HttpContext context)
		{
			try
			{
				var exportDef = HttpRuntime.Cache[GetContextQueryString(QueryString.ID)] as LayoutExportSpec;

				// An unknown or expired key ends the request with an empty response.
				if (exportDef == null)
					return;

				string fileName = "Unknown.zip";
				byte[] result = null;

				switch (exportDef.ExportMode)
				{
					// Documentation and Views both produce Views.zip and differ only in the flag
					// passed.
					case LayoutExportSpec.Mode.Documentation:
						fileName = "Views.zip";
						result = AdminFacade.GetExportedLayoutResult(exportDef.ExportNames, true, fileName);
						break;

					case LayoutExportSpec.Mode.Views:
						fileName = "Views.zip";
						result = AdminFacade.GetExportedLayoutResult(exportDef.ExportNames, false, fileName);
						break;

					// AuditLog, like Unknown, leaves result null, so the response stays empty.
					case LayoutExportSpec.Mode.AuditLog:
						break;

					case LayoutExportSpec.Mode.Jobs:
						fileName = "Jobs.zip";
						result = AdminFacade.GetExportedJobsResult(exportDef.ExportNames, fileName);
						break;

					case LayoutExportSpec.Mode.ImportProfiles:
						fileName = "ImportProfiles.zip";
						result = AdminFacade.GetExportedImportProfilesResult(exportDef.ExportNames, fileName);
						break;

					case LayoutExportSpec.Mode.RepositoryConfig:
						// RepositoryConfig, UserGroups and UserGroupsMapping use only the first
						// name. An empty list throws here, and the catch below logs it.
						fileName = "Configuration_" + exportDef.ExportNames[0] + ".zip";
						result = AdminFacade.GetExportRepositoryConfiguration(exportDef.ExportNames[0], fileName);
						break;

					case LayoutExportSpec.Mode.UserGroups:
						fileName = "UserGroups.zip";
						result = AdminFacade.GetExportedUserGroupsResult(exportDef.ExportNames[0], fileName);
						break;

					case LayoutExportSpec.Mode.UserGroupsMapping:
						fileName = "UserGroupsMapping.zip";
						result = AdminFacade.GetExportedUserGroupsMappingResult(exportDef.ExportNames[0], fileName);
						break;

					case LayoutExportSpec.Mode.LayerTranslations:
						fileName = "LayerTranslations.zip";
						result = AdminFacade.GetExportedLayerTranslationsResult(exportDef.ExportNames, fileName);
						break;
				}

				if (result != null)
				{
					context.Response.ClearContent();
					context.Response.ClearHeaders();
					context.Response.Buffer = true;

					// The repository name can enter the file name, so spaces and similar
					// characters are percent-encoded for the header.
					fileName = HttpUtility.UrlPathEncode(fileName);

					context.Response.AppendHeader("Content-Type", "application/force-download");
					context.Response.AppendHeader("Content-disposition", "attachement; filename=" + fileName);
					context.Response.BinaryWrite(result);
					// Skips the remaining pipeline events without throwing ThreadAbortException,
					// unlike Response.End.
					context.ApplicationInstance.CompleteRequest();
				}
			}
			catch (ThreadAbortException ex)
			{
				// Errors are only logged, so the client receives whatever was written before the
				// failure.
				LogFacade.WriteError(ex, LogCategory.Application);
			}
			catch (Exception ex)
			{
				LogFacade.WriteError(ex, LogCategory.Application);
			}
		}

		internal static string GetQuickExpiredExportUrl(List<string> exportNames, string exportMode)
		{
			// 32 uppercase hex characters without hyphens, used both as the cache key and as the
			// ID query value.
			var key = Guid.NewGuid().ToString("N").ToUpperInvariant();
			LayoutExportSpec.Mode mode = LayoutExportSpec.Mode.Unknown;
			// Matches the enum name case-insensitively. An unmatched string stays Unknown, which
			// downloads nothing.
			foreach (var item in Enum.GetValues(typeof(LayoutExportSpec.Mode)))
			{
				if (item.ToString().Equals(exportMode, StringComparison.OrdinalIgnoreCase))
				{
					mode = (LayoutExportSpec.Mode)item;
					break;
				}
			}

			// Absolute expiry 30 minutes after creation, with no sliding. The entry is not removed
			// on download, so the link can be reused until it expires.
			HttpRuntime.Cache.Insert(key, new LayoutExportSpec() { Guid = key, ExportNames = exportNames, ExportMode = mode },
				null, DateTime.Now.AddMinutes(30), TimeSpan.Zero);

			return string.Format("Handlers/{0}.ashx?{1}={2}", typeof(ExportHandler).Name, QueryString.ID, key);
		}

		#endregion
	}

	[Serializable]
	internal class LayoutExportSpec
	{
		#region Enum
		public enum Mode
		{
			Unknown = 0,
			Documentation = 1,
			Views = 2,
			Jobs = 3,
			ImportProfiles = 4,
			AuditLog = 5,
			UserGroups = 6,
			UserGroupsMapping = 7,
			RepositoryConfig = 8,
			LayerTranslations = 9,
		}
		#endregion

		#region Property
		public string Guid { get; set; }
		public List<string> ExportNames { get; set; }
		public Mode ExportMode { get; set; }
		#endregion
	}
}
