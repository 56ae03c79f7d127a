/*
 * Keeps one BCRepository per data store and machine in the logical call context and hands each
 * caller a clone of it, creating the cached instance on first use. DisposeRepositoryInstance
 * disposes and clears that cached instance.
 */
using System;
using System.Runtime.Remoting.Messaging;
using BC = GALDALIA;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.EnterpriseService.Dms.Meridian.Publishing
{
	public static class BCMeridian
	{
		public static BCRepository CreateTransaction(string dataStoreName, string machineName, bool detectChangedDocuments = false)
		{
			var tokenName = GetRepositoryTokenName(dataStoreName, machineName);

			BCRepository bcRepository = CallContext.GetData(tokenName) as BCRepository;
			if (bcRepository == null)
			{
				BC.Tracer.TraceAction("Create BCRepository", () =>
				{
					bcRepository = new BCRepository(dataStoreName, machineName);
				});

				CallContext.SetData(tokenName, bcRepository);
			}


			return BC.Tracer.TraceFunction("Open BCRepository", () =>
			{
				BCRepository repository = null;

				try
				{
					repository = bcRepository.Clone();
				}
				catch (Exception)
				{
					// A failed clone drops the cached entry so the next call builds a fresh one,
					// while this call falls back to a new repository below.
					CallContext.SetData(tokenName, null);
					repository = null;
				}

				if (repository == null)
				{
					BC.Tracer.TraceAction("Create new BCRepository", () =>
					{
						repository = new BCRepository(dataStoreName, machineName);
					});
				}

				// A NotSupportedException from the setter is swallowed, so the repository is still
				// returned without the flag.
				try
				{
					repository.DetectChangedDocuments = detectChangedDocuments;
				}
				catch (NotSupportedException)
				{ }

				return repository;
			});
		}

		public static void DisposeRepositoryInstance(string dataStoreName, string machineName)
		{
			var tokenName = GetRepositoryTokenName(dataStoreName, machineName);

			try
			{
				(CallContext.GetData(tokenName) as BCRepository)?.Dispose();
				// Clearing the slot makes the next CreateTransaction construct a new instance
				// instead of cloning a disposed one.
				CallContext.SetData(tokenName, null);
			}
			catch (Exception)
			{ }
		}

		private static string GetRepositoryTokenName(string dataStoreName, string machineName)
		{
			// Keys are case-insensitive: ("Docs", "srv1") gives "BCREPOSITORY:DOCS@SRV1", the same
			// as ("DOCS", "SRV1").
			return ($"BCREPOSITORY:{dataStoreName}@{machineName}").ToUpperInvariant();
		}
	}
}
