// Stand-in for the vault's script object type library AMAutoSO (interop assembly FenveTor.IxvoRa.Interop.AMAutoSO): the HasPrivilege accessor by privilege kind, as the vault API (015) calls it beside the one by name.
namespace FenveTor.IxvoRa.Interop.AMAutoSO
{
    public partial interface IASUser
    {
        bool get_HasPrivilege(int privilegeKind, object p2);
    }
}
