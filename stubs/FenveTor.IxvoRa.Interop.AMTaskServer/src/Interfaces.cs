// Stand-in for the vault's task-server COM type library AMTaskServer (interop assembly FenveTor.IxvoRa.Interop.AMTaskServer): interfaces.
namespace FenveTor.IxvoRa.Interop.AMTaskServer
{
    public partial interface IAMTaskServer
    {
    }

    /// <summary>Coclass interface of AMTaskServerClass.</summary>
    public partial interface AMTaskServer : IAMTaskServer
    {
    }
}
