// Stand-in for the vault's COM type library AMBot (interop assembly FenveTor.IxvoRa.Interop.AMBot): the AMShareTakerClass coclass, its state kept in memory.
namespace FenveTor.IxvoRa.Interop.AMBot
{
    using FenveTor.IxvoRa.Interop.AMEdm;

    public partial class AMShareTakerClass : AMShareTaker
    {
        private readonly StandInState State = new StandInState("AMShareTakerClass");

        public object GetSharedObject(string shareID)
        {
            throw State.NotKept("GetSharedObject");
        }
    }
}
