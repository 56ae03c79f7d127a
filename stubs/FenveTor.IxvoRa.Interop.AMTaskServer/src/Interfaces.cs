// Stand-in for the vault's task-server COM type library AMTaskServer (interop assembly FenveTor.IxvoRa.Interop.AMTaskServer): interfaces.
namespace FenveTor.IxvoRa.Interop.AMTaskServer
{
    public partial interface IAMTaskServer
    {
        void ClearAll();
        void Pause();
        void Start();
        void SubmitTask(string p1, ref object p2, System.DateTime p3, int p4, string p5, string p6, string p7, string p8, string p9, string p10);
        int Count { get; }
    }

    /// <summary>Coclass interface of AMTaskServerClass.</summary>
    public partial interface AMTaskServer : IAMTaskServer
    {
    }
}
