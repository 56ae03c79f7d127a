/*
 * Emits IL that pushes the given parameters and is told whether the method is static.
 */
namespace FenveTor.ExplorerServer.Business.Core.Proxy.Abstractions
{
    using System.Reflection;
    using System.Reflection.Emit;

    public interface IArgumentHandler
    {
        void PushArguments(ParameterInfo[] parameters, ILGenerator IL, bool isStatic);
    }
}
