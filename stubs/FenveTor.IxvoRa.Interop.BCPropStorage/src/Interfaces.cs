// Stand-in for the COM type library BCPropStorage (interop assembly FenveTor.IxvoRa.Interop.BCPropStorage): interfaces.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
namespace FenveTor.IxvoRa.Interop.BCPropStorage
{
    public partial class CBCPropStorage
    {
    }

    public partial class CBCPSTable
    {
    }
}
