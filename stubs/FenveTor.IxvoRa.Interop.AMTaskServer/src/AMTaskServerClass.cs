// Stand-in for the vault's task-server COM type library AMTaskServer (interop assembly FenveTor.IxvoRa.Interop.AMTaskServer): the AMTaskServerClass coclass, its state kept in memory.
namespace FenveTor.IxvoRa.Interop.AMTaskServer
{
    using FenveTor.IxvoRa.Interop.AMEdm;

    public partial class AMTaskServerClass : AMTaskServer
    {
        private readonly StandInState State = new StandInState("AMTaskServerClass");

    }
}
