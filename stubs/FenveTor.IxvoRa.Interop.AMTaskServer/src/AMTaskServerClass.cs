// Stand-in for the vault's task-server COM type library AMTaskServer (interop assembly FenveTor.IxvoRa.Interop.AMTaskServer): the AMTaskServerClass coclass, its state kept in memory.
namespace FenveTor.IxvoRa.Interop.AMTaskServer
{
    using FenveTor.IxvoRa.Interop.AMEdm;

    public partial class AMTaskServerClass : AMTaskServer
    {
        private readonly StandInState State = new StandInState("AMTaskServerClass");

        public void ClearAll()
        {
            throw State.NotKept("ClearAll");
        }

        public int Count
        {
            get { return State.Get<int>("Count"); }
        }

        public void Pause()
        {
            throw State.NotKept("Pause");
        }

        public void Start()
        {
            throw State.NotKept("Start");
        }

        public void SubmitTask(string progID, ref object argsObject, System.DateTime p3, int priority, string currentObjectID, string machineName, string dataStoreName, string vaultName, string workAreaID, string userName)
        {
            throw State.NotKept("SubmitTask");
        }
    }
}
