namespace FenveTor.ExplorerServer.Business.Core.Proxy.Abstractions
{
    using System.Reflection;
    using System.Reflection.Emit;

    /// <summary>
    /// Represents the standard implementation of a proxy method
    /// </summary>
    public interface IProxyMethodBuilder
    {
        /// <summary>
        /// Creates the proxied method
        /// </summary>
        /// <param name="field">The method body emmiter implementation. This field is passed as a constructor parameter to the proxy class for storing the method body emitter implementation</param>
        /// <param name="method">The method metadata</param>
        /// <param name="typeBuilder">The type builder for generating the proxy class</param>
        void CreateProxiedMethod(FieldInfo field, MethodInfo method, TypeBuilder typeBuilder);
    }
}
