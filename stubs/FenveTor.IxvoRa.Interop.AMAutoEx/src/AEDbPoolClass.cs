// Stand-in for the vault's COM type library AMAutoEx (interop assembly FenveTor.IxvoRa.Interop.AMAutoEx): the AEDbPoolClass coclass, its state kept in memory.
namespace FenveTor.IxvoRa.Interop.AMAutoEx
{
    using FenveTor.IxvoRa.Interop.AMEdm;

    public partial class AEDbPoolClass : AEDbPool
    {
        private readonly StandInState State = new StandInState("AEDbPoolClass");

        public void AlterTable(string Name, ref object DeleteColumns, ref object AppendColumnsInfo)
        {
            throw State.NotKept("AlterTable");
        }

        public void BackupDefaultDB(string ToFile)
        {
            throw State.NotKept("BackupDefaultDB");
        }

        public void CreateTable(string Name, ref object ColumnsInfo)
        {
            throw State.NotKept("CreateTable");
        }

        public void DeleteDefaultDB()
        {
            throw State.NotKept("DeleteDefaultDB");
        }

        public object ExecProc(string Connection, string Procedure, ref object ArgNames, ref object ArgValues, ref object FieldsInfo)
        {
            throw State.NotKept("ExecProc");
        }

        public object ExecSQL(string Connection, string Query, ref object Parameters, ref object FieldsInfo)
        {
            throw State.NotKept("ExecSQL");
        }

        public object get_DBConnection(string ConnectionString)
        {
            throw State.NotKept("get_DBConnection");
        }

        public object GetColumnsInfo(string Connection, string Table)
        {
            throw State.NotKept("GetColumnsInfo");
        }

        public object GetParamsInfo(string Connection, string Procedure)
        {
            throw State.NotKept("GetParamsInfo");
        }

        public void RenameTable(string Name, string NewName)
        {
            throw State.NotKept("RenameTable");
        }

        public void RestoreDefaultDB(string FromFile)
        {
            throw State.NotKept("RestoreDefaultDB");
        }

        public string DefaultDB
        {
            get { return State.Get<string>("DefaultDB"); }
            set { State.Set("DefaultDB", value); }
        }
    }
}
