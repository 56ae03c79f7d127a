using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;

namespace FenveTor.EnterpriseService.Data.Database
{
	/// <summary>
	/// Builds resource names for embedded SQL scripts from this type's namespace, so the scripts
	/// must sit under the same namespace path.
	/// </summary>
	internal static class ScriptNamespaceResolverType
	{
		internal static string ScriptNamespace
		{
			get
			{
				// NOTE always should be the namespace of this file.
				return typeof(ScriptNamespaceResolverType).Namespace;
			}
		}

		internal static string ScriptResourcePath(string fileName, DbProviderCategory provider)
		{
			// NOTE always should be the namespace of this file.
			var baseNamespace = typeof(ScriptNamespaceResolverType).Namespace;
			// Example: file "Create" with provider MSSQL gives
			// "FenveTor.EnterpriseService.Data.Database.MSSQL.Create.sql".
			return string.Format("{0}.{1}.{2}.sql", baseNamespace, provider, fileName);
		}
	}
}
