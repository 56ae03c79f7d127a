/*
 * Supplies the namespace that prefixes embedded Oracle script resource names for lookup.
 */
namespace FenveTor.ExplorerServer.Database.Oracle.Scripts
{
    internal class OracleScriptNamespaceResolverType
    {
        internal static string ScriptNamespace
        {
            get { return typeof(OracleScriptNamespaceResolverType).Namespace; }
        }
    }
}
