/*
 * Collects audit records from COM callers and stores them either in a SQL table through OLE DB
 * (MeridianAuditTrailer) or through the enterprise configuration service (ExplorerAuditTrailer).
 * Both derive from AuditTrailerBase, which buffers AddRecord calls in m_Records until Commit
 * writes them or Revoke discards them. COM+ passes the construction string to Construct, which
 * sets the default target; Init may then override it and sets the vault, login, context and full
 * name for the session. WriteRecord bypasses the buffer and sends one record at once. For the
 * table writer, ReadyToCommit inserts the buffer inside a transaction that stays open until Commit
 * or Revoke.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.EnterpriseServices;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.IxvoRa.Interop.BCEnterpriseServicesPS;
using AuditTrailRecord = FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail.AuditRecord;

namespace FenveTor.MeridianServices
{
	/// <summary>
	/// One buffered audit entry. Its timestamp is taken in UTC when the record is created, not when
	/// it is committed.
	/// </summary>
	public class AuditRecord
	{
    public string m_Action ;
    public object m_ActionArg1;
    public object m_ActionArg2;
    public object m_ActionArg3 ;
    public object m_ActionDate;
    public object m_ObjectID;
    public object m_ObjectName;
    public object m_ObjectPath;
    public object m_ObjectRevision ;
    
    public AuditRecord(
      string Action,
      object ActionArg1,
      object ActionArg2,
      object ActionArg3,
      object ObjectID,
      object ObjectName,
      object ObjectPath,
      object ObjectRevision
        )
    {
      m_Action = Action;
      m_ActionArg1 = ActionArg1;
      m_ActionArg2 = ActionArg2;
      m_ActionArg3 = ActionArg3;
      m_ObjectID = ObjectID;
      m_ObjectName = ObjectName;
      m_ObjectPath = ObjectPath;
      m_ObjectRevision = ObjectRevision;
      // Truncated to whole milliseconds to match the P_ActionDate parameter's Scale of 3, e.g.
      // 12:00:00.1234567 is stored as 12:00:00.123.
      m_ActionDate = DateTime.UtcNow.Truncate(TimeSpan.FromMilliseconds(1));
    }
    
    /// <summary>
    /// Fills only the per-record parameters; CreateCmd sets vault, context, login and full name
    /// once, so one prepared command can be reused for every record. It must receive a collection
    /// built by CreateCmd, because looking up a parameter name that is not present throws.
    /// </summary>
    public void SetCmdParameters(OleDbParameterCollection prms)
    {
      prms["P_Action"].Value = m_Action;
      prms["P_ActionArg1"].Value = Utils.CheckDBNull(m_ActionArg1);
      prms["P_ActionArg2"].Value = Utils.CheckDBNull(m_ActionArg2);
      prms["P_ActionArg3"].Value = Utils.CheckDBNull(m_ActionArg3);
      prms["P_ActionDate"].Value = m_ActionDate;
      prms["P_ObjectID"].Value = Utils.CheckDBNull(m_ObjectID);
      prms["P_ObjectName"].Value = Utils.CheckDBNull(m_ObjectName);
      prms["P_ObjectPath"].Value = Utils.CheckDBNull(m_ObjectPath);
      prms["P_ObjectRevision"].Value = Utils.CheckDBNull(m_ObjectRevision);
    }
	}

  public abstract class AuditTrailerBase : ServicedComponent
  {
    /// <summary>
    /// Set by Construct from the COM+ construction string. Init replaces it only when given a
    /// non-empty value, and the same holds for m_Table.
    /// </summary>
    protected string m_ConnectionString;
    protected string m_Table;
    protected string m_Vault;
    protected string m_LoginName;
    protected object m_Context;
    protected object m_UserFullName;

    /// <summary>
    /// Pending records, or null when nothing is pending; Commit and ReadyToCommit test for null to
    /// skip all work.
    /// </summary>
    protected List<AuditRecord> m_Records = null;
    

    /// <summary>
    /// An empty connection string or table name keeps the value from Construct. Vault, login,
    /// context and full name are always overwritten, even with null.
    /// </summary>
    protected virtual void Init(string ConnectionString, string Table, string Vault, string LoginName, ref object Context, ref object UserFullName)
    {
      if (!String.IsNullOrEmpty(ConnectionString)) m_ConnectionString = ConnectionString;
      if (!String.IsNullOrEmpty(Table)) m_Table = Table;
      m_Vault = Vault;
      m_LoginName = LoginName;
      m_Context = Context;
      m_UserFullName = UserFullName;
    }

    /// <summary>
    /// The ref arguments are only read and never written back. Their values are stored in a new
    /// AuditRecord, and the list is created on first use.
    /// </summary>
    public void AddRecord(string Action, ref object ActionArg1, ref object ActionArg2, ref object ActionArg3, ref object ObjectID, ref object ObjectName, ref object ObjectPath, ref object ObjectRevision)
    {
      if (m_Records == null) m_Records = new List<AuditRecord>();

      AuditRecord r = new AuditRecord(Action, ActionArg1, ActionArg2, ActionArg3, ObjectID, ObjectName, ObjectPath, ObjectRevision);

      m_Records.Add(r);
                    
    }

    public abstract void InternalCommitRecords();

    /// <summary>
    /// Does nothing when no record was added. On failure, the messages of the exception and of each
    /// inner exception are written one per line to the Application event log, and the exception is
    /// rethrown with the buffer kept, so a later Commit or Revoke can still act on it. The buffer
    /// is dropped only after a successful write.
    /// </summary>
    protected void Commit()
    {
      if (m_Records == null) return;
      try
      {
        InternalCommitRecords();
      }
      catch (Exception e)
      {
        // Errors while logging, such as lacking rights to create the event source, are swallowed
        // so they never replace the audit failure.
        try
        {
          if (!EventLog.SourceExists("FenveTor.MeridianServices.MeridianAuditTrailer"))
            EventLog.CreateEventSource("FenveTor.MeridianServices.MeridianAuditTrailer", "Application");

          StringBuilder errors = new StringBuilder();
          for (Exception exc = e; exc != null; exc = exc.InnerException)
            errors.AppendLine(exc.Message);

          EventLog.WriteEntry("FenveTor.MeridianServices.MeridianAuditTrailer", 
                              errors.ToString(), 
                              EventLogEntryType.Error);
        }
        catch
        { }
        throw;
      }

      m_Records.RemoveAll( ar => true );
      m_Records = null;
    }

    /// <summary>
    /// Discards pending records without writing them; calling it again has no effect.
    /// </summary>
    protected void Revoke()
    {
      if (m_Records != null)
      {
        m_Records.RemoveAll( ar => true );
        m_Records = null;
      }
    }
  }

  [System.Runtime.InteropServices.ComVisible(true)]
  [System.EnterpriseServices.ConstructionEnabled(Default = "Provider=SQLOLEDB.1;Data Source=(local);Initial Catalog=AuditTrail;Integrated Security=SSPI;Persist Security Info=False;")]
  [System.Runtime.InteropServices.GuidAttribute("0387B20C-F18E-4503-A1A6-9617ECDA0C24")]
  [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
  public class MeridianAuditTrailer : AuditTrailerBase, IBCAuditTrailer2, IBCAuditTrailer
  {
    /// <summary>
    /// Accepts dotted names whose parts are either bracketed, like [dbo].[Audit Log], or plain
    /// identifiers that start with a letter or underscore followed by word characters, @, # or $,
    /// like dbo.AuditTrail. Anything else, such as a space outside brackets or a semicolon, fails
    /// the match.
    /// </summary>
    private static readonly Regex TableNamePattern =
      new Regex(@"^(\[[^\[\]]+\]|[A-Za-z_][\w@#$]*)(\.(\[[^\[\]]+\]|[A-Za-z_][\w@#$]*))*$");

    /// <summary>
    /// Connection and transaction held open between ReadyToCommit and Commit or Revoke. Both are
    /// null when no two-phase write is in progress.
    /// </summary>
    OleDbConnection _con = null;
    OleDbTransaction _trn = null;
    
    public MeridianAuditTrailer() : base() {  }

    /// <summary>
    /// COM+ calls this with the construction string before Init. The string is the attribute
    /// default unless configured otherwise, and the table resets to AuditTrail.
    /// </summary>
    protected override void Construct(string s)
    {
      m_ConnectionString = s;
      m_Table = "AuditTrail";
    }
    
    public void Init(string connectionString, string table, string vault, string loginName, ref object context, ref object userFullName)
    {
      base.Init(connectionString, table, vault, loginName, ref context, ref userFullName);
    }

    /// <summary>
    /// Writes one record immediately on its own connection and transaction. This is independent of
    /// the buffer and of any transaction still held open by ReadyToCommit.
    /// </summary>
    public void WriteRecord(string Action, ref object ActionArg1, ref object ActionArg2, ref object ActionArg3, ref object ObjectID, ref object ObjectName, ref object ObjectPath, ref object ObjectRevision)
    {
      AuditRecord ar = new AuditRecord(Action, ActionArg1, ActionArg2, ActionArg3, ObjectID, ObjectName, ObjectPath, ObjectRevision);

      using (OleDbConnection con = new OleDbConnection(m_ConnectionString))
      {
        con.Open();
        using (OleDbTransaction trn = con.BeginTransaction())
        {
          using (OleDbCommand cmd = CreateCmd(con, trn))
          {
            OleDbParameterCollection prms = cmd.Parameters;
        
            ar.SetCmdParameters(prms);

            cmd.ExecuteNonQuery();
          }
          trn.Commit();
        }
      }
    }
    
    public void Commit()
    {
      base.Commit();
    }

    public void Revoke()
    {
      // Drops the buffer first, then rolls back inserts already made by ReadyToCommit. The finally
      // block closes the connection even if the rollback throws.
      base.Revoke();

      if (_trn != null)
      {
        try
        {
          _trn.Rollback();
        }
        finally
        {
          _trn.Dispose();
          _trn = null;
          if (_con != null)
          {
            _con.Dispose();
            _con = null;
          }
        }
      }
    }

    /// <summary>
    /// Builds a prepared INSERT with the session-wide values filled in here;
    /// AuditRecord.SetCmdParameters fills the per-record values later. OLE DB text commands bind ?
    /// markers by position, so parameters must be added in exactly the column-list order; their
    /// names serve only the lookups by name.
    /// </summary>
    private OleDbCommand CreateCmd(OleDbConnection con, OleDbTransaction trn)
    {
      //table AuditTrail / Columns: Vault, Context, LoginName, UserFullName, Action, ActionArg1, ActionArg2, ActionArg3,
      // ActionDate, ObjectID, ObjectName, ObjectPath, ObjectRevision
      if (!String.IsNullOrEmpty(m_Table) && !TableNamePattern.IsMatch(m_Table))
        throw new ArgumentException("Invalid audit trail table name.");

      OleDbCommand cmd = con.CreateCommand();
      cmd.Transaction = trn;
      cmd.CommandType = CommandType.Text;
      // A table name cannot be bound as a parameter, so it is concatenated into the text only
      // after the pattern check above.
      string cmdText = "insert into " + m_Table + " ( Vault, Context, LoginName, UserFullName, Action, ActionArg1, ActionArg2, ActionArg3, ActionDate, ObjectID, ObjectName, ObjectPath, ObjectRevision ) VALUES ( ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ? )";
      cmd.CommandText = cmdText;

      OleDbParameterCollection prms = cmd.Parameters;
      prms.Add(Utils.QueryPrm("P_Vault", OleDbType.VarWChar, 255, false));
      prms.Add(Utils.QueryPrm("P_Context", OleDbType.VarWChar, 255, true));
      prms.Add(Utils.QueryPrm("P_LoginName", OleDbType.VarWChar, 255, false));
      prms.Add(Utils.QueryPrm("P_UserFullName", OleDbType.VarWChar, 255, true));
      prms.Add(Utils.QueryPrm("P_Action", OleDbType.VarWChar, 255, false));
      prms.Add(Utils.QueryPrm("P_ActionArg1", OleDbType.VarWChar, 2000, true));
      prms.Add(Utils.QueryPrm("P_ActionArg2", OleDbType.VarWChar, 2000, true));
      prms.Add(Utils.QueryPrm("P_ActionArg3", OleDbType.VarWChar, 2000, true));
      // Scale 3 keeps millisecond precision, matching the truncation in AuditRecord.
      OleDbParameter p = Utils.QueryPrm("P_ActionDate", OleDbType.DBTimeStamp, 0, true);
      p.Scale = 3;
      prms.Add(p);
      prms.Add(Utils.QueryPrm("P_ObjectID", OleDbType.VarWChar, 38, true));
      prms.Add(Utils.QueryPrm("P_ObjectName", OleDbType.VarWChar, 255, true));
      prms.Add(Utils.QueryPrm("P_ObjectPath", OleDbType.VarWChar, 255, true));
      prms.Add(Utils.QueryPrm("P_ObjectRevision", OleDbType.VarWChar, 255, true));

      // Prepared once so the same command can run for each buffered record.
      cmd.Prepare();

      prms["P_Vault"].Value = m_Vault;
      prms["P_Context"].Value = Utils.CheckDBNull(m_Context);
      prms["P_LoginName"].Value = m_LoginName;
      prms["P_UserFullName"].Value = Utils.CheckDBNull(m_UserFullName);

      return cmd;
    }

    /////////////////////////////////////////////////////////////////
    // IBCAuditTrailer2
    /////////////////////////////////////////////////////////////////

    public void ReadyToCommit()
    {
      // First phase of a two-phase write: inserts every buffered record inside a transaction left
      // open for Commit or Revoke. It returns early when nothing is buffered or a transaction is
      // already open, so a second call inserts nothing twice. On failure the error chain is
      // logged, the transaction is rolled back, the connection is closed and the exception is
      // rethrown, with the buffer left intact.
      if (m_Records == null) return;
      if (_trn != null) return;

      try
      {
        _con = new OleDbConnection(m_ConnectionString);
        _con.Open();
        _trn = _con.BeginTransaction();
        using (OleDbCommand cmd = CreateCmd(_con, _trn))
        {
          OleDbParameterCollection prms = cmd.Parameters;
          foreach (AuditRecord ar in m_Records)
          {
            ar.SetCmdParameters(prms);
            cmd.ExecuteNonQuery();
          }
        }
      }
      catch (Exception e)
      {
        try
        {
          if (!EventLog.SourceExists("FenveTor.MeridianServices.MeridianAuditTrailer"))
            EventLog.CreateEventSource("FenveTor.MeridianServices.MeridianAuditTrailer", "Application");

          StringBuilder errors = new StringBuilder();
          for (Exception exc = e; exc != null; exc = exc.InnerException)
            errors.AppendLine(exc.Message);

          EventLog.WriteEntry("FenveTor.MeridianServices.MeridianAuditTrailer",
                              errors.ToString(),
                              EventLogEntryType.Error);
        }
        catch
        { }

        // _trn may still be null if opening the connection or beginning the transaction failed.
        if (_trn != null)
        {
          _trn.Rollback();
          _trn.Dispose();
          _trn = null;
        }
        if (_con != null)
        {
          _con.Dispose();
          _con = null;
        }
        throw e;
      }
    }

    /// <summary>
    /// Called from Commit. If ReadyToCommit left a transaction open, this only commits it;
    /// otherwise it inserts the whole buffer in a fresh transaction, so Commit works with or
    /// without ReadyToCommit. If the commit throws, the finally block still clears _trn, so a later
    /// Commit takes the second branch and inserts the kept buffer again.
    /// </summary>
    public override void InternalCommitRecords()
    {
      if (_trn != null)
      {
        try
        {
          _trn.Commit();
        }
        finally
        {
          _trn.Dispose();
          _trn = null;
          if (_con != null)
          {
            _con.Dispose();
            _con = null;
          }
        }
      }
      else
      {
        using (OleDbConnection con = new OleDbConnection(m_ConnectionString))
        {
          con.Open();
          using (OleDbTransaction trn = con.BeginTransaction())
          {
            using (OleDbCommand cmd = CreateCmd(con, trn))
            {
              OleDbParameterCollection prms = cmd.Parameters;
              foreach (AuditRecord ar in m_Records)
              {
                ar.SetCmdParameters(prms);
                cmd.ExecuteNonQuery();
              }
            }
            trn.Commit();
          }
        }
      }
    }
  }



  /// <summary>
  /// Sends audit records to the enterprise configuration service. The construction string is parsed
  /// as a BcesConnectionString and may carry a UserLogin2Name option.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(true)]
  [System.EnterpriseServices.ConstructionEnabled(Default = "localhost:8686")]
  [System.Runtime.InteropServices.GuidAttribute("26F41D34-3891-44CA-8690-D785490BB18D")]
  [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
  public class ExplorerAuditTrailer : AuditTrailerBase, IBCAuditTrailer2, IBCAuditTrailer
  {
    /// <summary>
    /// Configured in Init, which must run before any of the service calls below.
    /// </summary>
    private ServiceHelper _sh = new ServiceHelper();
    /// <summary>
    /// When true, login names are replaced by the registered user name from the user management
    /// service.
    /// </summary>
    bool _userLogin2Name = false;

    protected override void Construct(string s)
    {
      // Kept as the fallback connection string for Init.
      m_ConnectionString = s;
      m_Table = "BCAuditTrail";
    }

    public void Init(string ConnectionString, string Table, string Vault, string LoginName, ref object Context, ref object UserFullName)
    {
      // An empty argument falls back to the construction string.
      var connStr = new BcesConnectionString(String.IsNullOrEmpty(ConnectionString) ? m_ConnectionString : ConnectionString); 
      _sh.Init(connStr);

      object prop;
      if (connStr.TryGetValue("UserLogin2Name", out prop))
        bool.TryParse(prop.ToString(), out _userLogin2Name);

      base.Init(ConnectionString, Table, Vault, LoginName, ref Context, ref UserFullName);
    }

    public void WriteRecord(string ActionName, ref object ActionArg1, ref object ActionArg2, ref object ActionArg3, ref object ObjectID, ref object ObjectName, ref object ObjectPath, ref object ObjectRevision)
    {
      // Maps one record straight to the service contract and sends it at once, outside the buffer.
      // Its time is local time at the call, whereas buffered records convert their stored UTC time
      // to local.
      AuditTrailRecord ar = new AuditTrailRecord()
      {
        ActionType = Action2AuditActionType(ActionName),
        Action = ActionName,
        ActionArg1 = ArgumentToString(ActionArg1),
        ActionArg2 = ArgumentToString(ActionArg2),
        ActionArg3 = ArgumentToString(ActionArg3),

        ObjectID = ArgumentToString(ObjectID),
        ObjectName = ArgumentToString(ObjectName),
        ObjectPath = ArgumentToString(ObjectPath),
        ObjectRevision = ArgumentToString(ObjectRevision),
        ActionDate = DateTime.Now,
        RepositoryName = m_Vault,
        Context = ArgumentToString(m_Context),
        UserName = Login2Name(m_LoginName),
        UserFullName = ArgumentToString(m_UserFullName)

      };

      
      using (ServiceClientWrapper<IConfigurationService> wrapper = _sh.GetClientContract<IConfigurationService>())
      {
        wrapper.Client.Audit(new List<AuditTrailRecord> { ar });
      }
    }

    public void Commit()
    {
      base.Commit();
    }

    public void Revoke()
    {
      base.Revoke();
    }

    public void ReadyToCommit()
    {
      //Faz o ping no serviço
      using (ServiceClientWrapper<IConfigurationService> wrapper = _sh.GetClientContract<IConfigurationService>())
      {
        // Sends nothing from the buffer; it only pings the service. Buffered records go out later
        // in Commit.
        wrapper.Client.Ping("FenveTor.MeridianServices.ExplorerAuditTrailer");
      }
    }

    

    #region Utilidades

    /// <summary>
    /// Built on first use, mapping each AuditActionType member's Description text to its value.
    /// Every member needs a DescriptionAttribute with distinct text, or building the dictionary
    /// throws. The lookup is case-sensitive, and unknown actions map to default(AuditActionType).
    /// </summary>
    private Dictionary<string, AuditActionType> _dict;
    private AuditActionType Action2AuditActionType(string Action)
    {
      if (_dict == null) 
        _dict = Enum.GetValues(typeof(AuditActionType))
                  .Cast<AuditActionType>()
                  .ToDictionary(val => typeof(AuditActionType)
                                        .GetMember(val.ToString())[0]
                                        .GetCustomAttribute<System.ComponentModel.DescriptionAttribute>()
                                        .Description);

      AuditActionType atype;
      if (!_dict.TryGetValue(Action, out atype))
        atype = default(AuditActionType);

      return atype; 
    }
    
    /// <summary>
    /// Converts all buffered records and sends them in a single Audit call, resolving the login
    /// only once for the whole batch. Each m_ActionDate is the UTC time set by AuditRecord and is
    /// converted to local time here.
    /// </summary>
    public override void InternalCommitRecords()
    {
      string userName = Login2Name(m_LoginName);
      List<AuditTrailRecord> list = m_Records.Select((record) => new AuditTrailRecord()
      {
        ActionType = Action2AuditActionType(record.m_Action),
        Action = record.m_Action,
        ActionArg1 = ArgumentToString(record.m_ActionArg1),
        ActionArg2 = ArgumentToString(record.m_ActionArg2),
        ActionArg3 = ArgumentToString(record.m_ActionArg3),

        ObjectID = ArgumentToString(record.m_ObjectID),
        ObjectName = ArgumentToString(record.m_ObjectName),
        ObjectPath = ArgumentToString(record.m_ObjectPath),
        ObjectRevision = ArgumentToString(record.m_ObjectRevision),
        ActionDate = ((DateTime)record.m_ActionDate).ToLocalTime(),
        RepositoryName = m_Vault,
        Context = ArgumentToString(m_Context),
        UserName = userName,
        UserFullName = ArgumentToString(m_UserFullName)
      }).ToList();

      using (ServiceClientWrapper<IConfigurationService> wrapper = _sh.GetClientContract<IConfigurationService>())
      {
        wrapper.Client.Audit(list);
      }
    }

    /// <summary>
    /// Returns the login unchanged unless UserLogin2Name is enabled. Any service error also falls
    /// back to the login, so a failed lookup never stops the audit.
    /// </summary>
    private string Login2Name(string login)
    {
      if (!_userLogin2Name)
        return login;

      try
      {
        using (ServiceClientWrapper<IUserManagementService> wrapper 
                                      = _sh.GetClientContract<IUserManagementService>())
        {
          return wrapper.Client.GetRegisteredUserForWID(new WinIdentityInfo { Name = login }).Name;
        }
      }
      catch 
      { 
      }

      return login;
    }

    /// <summary>
    /// Passes the value through Utils.CheckDBNull first. A null result stays null; anything else
    /// becomes its ToString text.
    /// </summary>
    private string ArgumentToString(object argument)
    {
      string sArgument = null;
      object argumentRaw = Utils.CheckDBNull(argument);
      
      if (argumentRaw != null)
      {
        sArgument = argumentRaw.ToString();
      }

      return sArgument;
    }

    #endregion Utilidades
  }
}
