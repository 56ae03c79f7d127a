// Stand-in for the vault's COM type library AMBot (interop assembly FenveTor.IxvoRa.Interop.AMBot): interfaces.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
namespace FenveTor.IxvoRa.Interop.AMBot
{
    /// <summary>Coclass interface of AMShareTakerClass.</summary>
    public partial interface AMShareTaker
    {
        object GetSharedObject(string shareID);
    }
}
