// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): module constants.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    /// <summary>Task argument names of the type library's module.</summary>
    public abstract partial class Constants
    {
    }
}
