// Stand-in for the COM type library BCPropStorage (interop assembly FenveTor.IxvoRa.Interop.BCPropStorage): interfaces.
namespace FenveTor.IxvoRa.Interop.BCPropStorage
{
    public partial class CBCPropStorage
    {
    }

    public partial class CBCPSTable
    {
    }
}
