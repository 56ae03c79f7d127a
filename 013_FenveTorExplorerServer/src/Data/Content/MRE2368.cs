/*
 * Finds an import source's stream folder path in stored configuration, returning an empty string
 * on blank input, absent configuration, no match or error.
 */
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.Logging;
using System;
using System.Collections.Generic;

namespace FenveTor.ExplorerServer.Data.Content
{
	[Serializable]
	public class StreamFolder
	{
		public string SourceName { get; set; }

		public string FolderPath { get; set; }
	}

	[Serializable]
	public class MRE2368
	{
		public MRE2368() { }

		public List<StreamFolder> StreamFolders { get; set; }

		public static string GetStreamRoot(string importSourceName)
		{
			if (string.IsNullOrWhiteSpace(importSourceName))
			{
				return string.Empty;
			}

			if (!AppConfigManager.HasConfiguration<MRE2368>())
			{
				return string.Empty;
			}

			try
			{
				MRE2368 conf = AppConfigManager.GetConfiguration<MRE2368>();

				if (conf == null)
				{
					AppConfigManager.SetConfiguration<MRE2368>(new MRE2368());
					return string.Empty;
				}

				// The first case-insensitive match wins, so "cam1" finds a "CAM1" entry and
				// duplicate names resolve to the earliest.
				foreach (var stm in conf.StreamFolders)
				{
					if (importSourceName.Equals(stm.SourceName, StringComparison.OrdinalIgnoreCase))
					{
						return stm.FolderPath;
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception, including one from a null StreamFolders list, is logged and falls
				// through to the empty result.
				LogFacade.WriteError(ex, LogCategory.Application);
			}

			return string.Empty;
		}
	}
}
