/*
 * Wraps a COM database pool in a serviced component and passes each IAEDbPool member on to an
 * inner AEDbPoolClass instance. The constructor creates that instance and Dispose releases it.
 * ExecSQL is the only member that does more: it retries on one HResult and writes failures to the
 * Windows event log. NoteRecord turns people values given as strings, string arrays or object
 * arrays into strings joined with "*". Utils builds OleDb parameters and prepares values for
 * binding: Missing and null become DBNull, and arrays and long strings are shortened to 2000
 * characters.
 */
using System;
using System.Runtime.InteropServices;
using System.EnterpriseServices;
using FenveTor.IxvoRa.Interop.AMAutoEx;
using System.Data.OleDb;
using System.Reflection;
using System.Xml.Serialization;
using System.Web;
using System.Linq;
using System.Diagnostics;
using System.Text;
using Polly;
using Polly.Retry;

namespace FenveTor.MeridianServices
{
    /// <summary>
    /// Holds a note's name, its two ids exactly as passed, and three people lists stored as
    /// strings.
    /// </summary>
    public class NoteRecord
    {
        public string m_NoteName;

        public object m_ObjectID;

        public object m_GroupID;
      

        public string m_ToDoPersons;

        public string m_Managers;

        public string m_Subscribers;


        public NoteRecord(string NoteName, object ObjectID, object GroupID,object ToDoPersons, object Managers, object Subscribers)
        {
            m_NoteName = NoteName;
            m_ObjectID = ObjectID;
            m_GroupID = GroupID;
            // Each people argument goes through CheckPeople, so these fields are never null; an
            // absent or null argument becomes "".
            m_ToDoPersons = CheckPeople(ToDoPersons);
            m_Managers = CheckPeople(Managers);
            m_Subscribers = CheckPeople(Subscribers);

        }

        public bool HasPeople()
        {
            // True when at least one list is non-empty; since CheckPeople never returns null, the
            // checks only detect empty strings.
            if (!string.IsNullOrEmpty(m_ToDoPersons) || !string.IsNullOrEmpty(m_Managers) || !string.IsNullOrEmpty(m_Subscribers))
            {
                return true;
            }
            return false;
        }

        
        
        /// <summary>
        /// Examples: {"a","b"} gives "a*b", "x" stays "x", and null or Reflection.Missing (an
        /// omitted COM optional argument) gives "".
        /// </summary>
        public static string CheckPeople(object InPeople = null)
        {
            string m_People = "";

            if (InPeople is string[])
            {
                m_People = string.Join("*", (string[])InPeople);
            }
            else if (InPeople is string)
            {
                m_People = InPeople.ToString();
            }
            else if (InPeople is object[])
            {
                string[] tmpPeople = new string[((object[])InPeople).Length];
                // Array.Copy from object[] into string[] throws InvalidCastException if any
                // element is not a string or null; null elements join as empty, so {"a", null}
                // gives "a*".
                Array.Copy((Array)InPeople, tmpPeople, tmpPeople.Length);

                m_People = string.Join("*", tmpPeople);
            }
            else if (InPeople != null && !(InPeople is Missing))
            {
                // Any other non-null value, such as a boxed number, is stored in its ToString
                // form.
                m_People = InPeople.ToString();
            }

            return m_People;
        }
    }


    /// <summary>
    /// Because parameter types for DbPool are object, we had to cast manually to OleDbParameter type
    /// in the other classes that use this one. To avoid change all the code we just create a proxy that handles it.
    /// </summary>
    static class Utils
    {
        public static OleDbParameter QueryPrm(string Name, OleDbType Type, int size, bool IsNullable)
        {
            return new OleDbParameter(Name, Type, size) { IsNullable = IsNullable };
        }

        /// <summary>
        /// <para>This function will check for casting incompatibilities for the OracleDb pool data access</para>
        /// <para>It will also check for string overflows</para>
        /// </summary>
        public static object CheckDBNull(object Value)
        {
            // Missing and null both map to DBNull.Value, so omitted or null arguments bind as
            // database NULL.
            if (Value is Missing)
                Value = DBNull.Value;
            else if (Value == null)
                Value = DBNull.Value;
            else if (Value is string[])
            {
                // The items are joined with ", " and then cut, so a join of 3000 characters keeps
                // only its first 2000.
                string valStr = string.Join(", ", (string[])Value);
                if (valStr.Length > 2000)
                    Value = valStr.Substring(0, 2000);
                else Value = valStr;
            }
            else if (Value is byte[])
            {
                byte[] valBytes = (byte[])Value;
                // The bytes are cut to 2000 and then hex-encoded as two uppercase digits each, so
                // the result can reach 4000 characters. For example, {0x0A, 0xFF} becomes "0AFF".
                // Array.Resize allocates a new array, so the caller's array is left as it was.
                if (((byte[])Value).Length > 2000)
                    Array.Resize(ref valBytes, 2000);
                Value = valBytes.Aggregate(
                    new StringBuilder(valBytes.Length * 2),
                    (StringBuilder sb, byte b) => sb.Append(b.ToString("X2"))
                    ).ToString();
            }
            else if (Value is object[])
            {
                string[] valStrings = new string[(((object[])Value)).Length];
                // Convert.ToString turns null elements into "", so {1, null, "x"} becomes "1, ,
                // x".
                for (var i = 0; i < valStrings.Length; i++) valStrings[i] = Convert.ToString(((object[])Value)[i]);
                string valString = string.Join(", ", valStrings);
                if (valString.Length > 2000)
                    Value = valString.Substring(0, 2000);
                else Value = valString;
            }
            else if ((Value is string) && (((string)Value).Length > 2000))
                Value = ((string)Value).Substring(0, 2000);

            return Value;
        }
    }

    /// <summary>
    /// Base database pool class
    /// That handles common functionality
    /// </summary>
    [
        System.Runtime.InteropServices.ComVisible(true),
        ClassInterface(ClassInterfaceType.None),
        Guid("931F75E7-8FCB-40B3-99E2-E9E9E1A29F00")
    ]
    public class DbPool : ServicedComponent, IAEDbPool, AEDbPool
    {
        #region Declarations
        /// <summary>
        /// The inner COM pool that every interface member delegates to; it is null after Dispose.
        /// </summary>
        protected IAEDbPool _dbp;
        /// <summary>
        /// Shared by the logging helpers, which create this source in the Application log the first
        /// time it is missing.
        /// </summary>
        const string logSource = "FenveTor.MeridianServices.DbPool";
        const string logName = "Application";
        #endregion

        #region COM Constructor and Destructor
        public DbPool()
        {
            _dbp = new AEDbPoolClass();
        }

        string IAEDbPool.DefaultDB
        {
            get { return _dbp.DefaultDB; }
            set { _dbp.DefaultDB = value; }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // The COM reference is released only if it really is one, and the field is cleared
                // so a second Dispose does nothing; the finally block makes sure base.Dispose runs
                // even if the release throws.
                if (_dbp != null && Marshal.IsComObject(_dbp))
                    Marshal.ReleaseComObject(_dbp);
                _dbp = null;
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion

        #region Referenced methods
        void IAEDbPool.AlterTable(string Name, ref object DeleteColumns, ref object AppendColumnsInfo)
        {
            _dbp.AlterTable(Name, ref DeleteColumns, ref AppendColumnsInfo);
        }

        void IAEDbPool.BackupDefaultDB(string ToFile)
        {
            _dbp.BackupDefaultDB(ToFile);
        }

        void IAEDbPool.CreateTable(string Name, ref object ColumnsInfo)
        {
            _dbp.CreateTable(Name, ref ColumnsInfo);
        }

        void IAEDbPool.DeleteDefaultDB()
        {
            _dbp.DeleteDefaultDB();
        }

        /// <summary>
        /// Passed straight through, with no retry or logging, unlike ExecSQL.
        /// </summary>
        object IAEDbPool.ExecProc(string Connection, string Procedure, ref object ArgNames, ref object ArgValues, ref object FieldsInfo)
        {
            return _dbp.ExecProc(Connection, Procedure, ref ArgNames, ref ArgValues, ref FieldsInfo);
        }

        object IAEDbPool.ExecSQL(string Connection, string Query, ref object Parameters, ref object FieldsInfo)
        {
            try
            {
                // The ref parameters are copied to locals because a lambda cannot capture ref
                // parameters. Fields is copied back into FieldsInfo after the call so the caller
                // sees its output; Parameters is not written back.
                object Params = Parameters, Fields = FieldsInfo;
                // The policy allows three retries after the first try, so at most four calls.
                // Random.Next excludes its upper bound, so the waits fall in 400–1399 ms for the
                // first retry, 400–1799 ms for the second and 400–2199 ms for the third.
                // Exceptions with any other HResult are not retried and propagate at once.
                var policy = Policy
                  .Handle<Exception>(ex => ex.HResult == -2147467259 /* DB Deadlock */)
                  .WaitAndRetry(3, retryAttempt => TimeSpan.FromMilliseconds(new Random().Next(400, 1000 + retryAttempt * 400)));
                var result = policy
                  .Execute(() => _dbp.ExecSQL(Connection, Query, ref Params, ref Fields));
                FieldsInfo = Fields;
                return result;
            }
            catch (Exception ex)
            {
                // This is reached only after the retries run out or a non-matching exception
                // occurs; "throw;" then rethrows it with its original stack trace.
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Write exception to application event log
        /// </summary>
        /// <param name="e">Exception object</param>
        private void LogException(Exception e)
        {
            try
            {
                // Creating an event source can fail without enough rights; the empty catch
                // swallows any logging failure so it never replaces the exception being reported.
                if (!EventLog.SourceExists(logSource)) EventLog.CreateEventSource(logSource, logName);

                var eventBuilder = new StringBuilder();
                // Walks the InnerException chain and writes one line per exception: the HResult in
                // hex, then the message.
                for (Exception ex = e; ex != null; ex = ex.InnerException)
                {
                    /* Error Code e.g. for out of memory: E0000009 80004005 */
                    eventBuilder.AppendLine(string.Format("{0:X} {1}", ex.HResult, ex.Message));
                }
                EventLog.WriteEntry(logSource, eventBuilder.ToString(), EventLogEntryType.Error);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Write retry info to application event log
        /// </summary>
        /// <param name="methodName">The method been retried</param>
        /// <param name="attempt">The attempt number</param>
        /// <param name="afterMs">How many milliseconds we are going to wait before re-trying the method</param>
        private void LogAttempt(string methodName, int attempt, int afterMs)
        {
            try
            {
                if (!EventLog.SourceExists(logSource)) EventLog.CreateEventSource(logSource, logName);

                // Written as a Warning entry, for example "ExecSQL, retry 2 after 850 ms".
                EventLog.WriteEntry(logSource, string.Format("{0}, retry {1} after {2} ms", methodName,  attempt, afterMs), EventLogEntryType.Warning);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Write raw query to application event log
        /// </summary>
        /// <param name="query">Raw query string with input parameters</param>
        private void LogQueryInfo(string query)
        {
            try
            {
                if (!EventLog.SourceExists(logSource)) EventLog.CreateEventSource(logSource, logName);

                // The query text is written unchanged as an Information entry.
                EventLog.WriteEntry(logSource, query, EventLogEntryType.Information);
            }
            catch
            {
            }
        }

        object IAEDbPool.get_DBConnection(string ConnectionString)
        {
            // The connection string is forwarded as is, and the inner pool's result is returned
            // untouched.
            return _dbp.get_DBConnection(ConnectionString);
        }

        object IAEDbPool.GetColumnsInfo(string Connection, string Table)
        {
            return _dbp.GetColumnsInfo(Connection, Table);
        }

        object IAEDbPool.GetParamsInfo(string Connection, string Procedure)
        {
            return _dbp.GetParamsInfo(Connection, Procedure);
        }

        void IAEDbPool.RenameTable(string Name, string NewName)
        {
            _dbp.RenameTable(Name, NewName);
        }

        void IAEDbPool.RestoreDefaultDB(string FromFile)
        {
            _dbp.RestoreDefaultDB(FromFile);
        }
        #endregion
    }
}
