// Members of the AMOmlUI type library's interfaces that the vault API (015) calls and this part's declarations lacked.
using System.Runtime.CompilerServices;

namespace FenveTor.IxvoRa.Interop.AMOmlUI
{
    public partial interface IAMDataSource3
    {
        bool EnableChangeFPR { get; set; }
    }

    public partial class AMDataSourceClass
    {
        extern bool IAMDataSource3.EnableChangeFPR { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }
}
