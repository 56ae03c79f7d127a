// Stand-in for the vault's COM type library AMBot (interop assembly FenveTor.IxvoRa.Interop.AMBot): interfaces.
namespace FenveTor.IxvoRa.Interop.AMBot
{
    /// <summary>Coclass interface of AMShareTakerClass.</summary>
    public partial interface AMShareTaker
    {
        object GetSharedObject(string shareID);
    }
}
