/*
 * Exposes this type's namespace as the prefix for embedded SQL script resource names.
 */
namespace FenveTor.ExplorerServer.Database.Sql.Scripts
{
    internal class SqlScriptNamespaceResolverType
    {
        internal static string ScriptNamespace
        {
            get { return typeof(SqlScriptNamespaceResolverType).Namespace; }
        }

        public SqlScriptNamespaceResolverType() { }
    }
}
