namespace FenveTor.ExplorerServer.Business.Core.Proxy.Abstractions
{
    using System.Reflection;
    using System.Reflection.Emit;

    /// <summary>
    /// Represents contract that emits a method implementation. This is used for proxy generation for intrecepting all calls on this method and decide to which method to call
    /// </summary>
    public interface IMethodBodyEmitter
    {
        /// <summary>
        /// Emits the method body into IL. The field holds the object that the emitted code calls at
        /// run time.
        /// </summary>
        void EmitMethodBody(ILGenerator IL, MethodInfo method, FieldInfo field);
    }
}
