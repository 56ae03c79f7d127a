// Stand-in for the vault's task-server COM type library AMTaskServer (interop assembly FenveTor.IxvoRa.Interop.AMTaskServer): interfaces.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
namespace FenveTor.IxvoRa.Interop.AMTaskServer
{
    public partial interface IAMTaskServer
    {
        void ClearAll();
        void Pause();
        void Start();
        void SubmitTask(string progID, ref object argsObject, System.DateTime p3, int priority, string currentObjectID, string machineName, string dataStoreName, string vaultName, string workAreaID, string userName);
        int Count { get; }
    }

    /// <summary>Coclass interface of AMTaskServerClass.</summary>
    public partial interface AMTaskServer : IAMTaskServer
    {
    }
}
