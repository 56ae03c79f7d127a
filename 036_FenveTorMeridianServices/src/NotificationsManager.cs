/*
 * Buffers notification records handed in over COM, then, on a thread-pool thread, works out who
 * should receive each one and queues an e-mail row per recipient group in a SQL database. Callers
 * call Init, then any number of AddNotification calls, then Commit to send or Revoke to discard,
 * and all of these share the m_Records list with the background job. CommitAsync opens the vault,
 * adds profile subscribers, drops records with nobody to notify and groups the rest by note name,
 * group and recipient string before calling SendMessage for owners, managers and subscribers.
 * SendMessage builds the subject and body from the notification profile, then writes attachments
 * and the message into the EmailQueue tables, creating them on first use. SMTPSettings reads a
 * repository's mail server parameters as key-value pairs with fallbacks.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.EnterpriseServices;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Runtime.Serialization.Formatters;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Data.OleDb;

using FenveTor.IxvoRa.Interop.AMAutoEx;
using FenveTor.IxvoRa.Interop.AMEdmUI;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Interop.BCEnterpriseServicesPS;
using Polly.Retry;
using Polly;
using System.Net.Configuration;
using System.Runtime.Remoting.Messaging;
using System.Configuration;
using ConfigurationManager = System.Configuration.ConfigurationManager;
using System.ServiceModel.Configuration;
using System.Net.Mail;
using System.IO;
using Server = FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.MeridianServices
{
	/// <summary>
	/// COM+ component whose ConstructionEnabled default becomes the connection string handed to
	/// Construct unless the catalog configures another; Init can still replace it.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
		[ConstructionEnabled(Default = @"Provider=SQLOLEDB.1;Data Source=(local);Initial Catalog=MeridianSubscriptions;Integrated Security=SSPI;")]
	[Guid("EC5D2066-5675-4043-AF80-56D676FF52F4")]
	public class NotificationsManager : ServicedComponent, IBCNotificationsManager2, IBCNotificationsManager
	{
		/// <summary>
		/// Connection string for the subscription and e-mail queue database, set by Construct and
		/// optionally overridden by Init.
		/// </summary>
		private string m_ConnectionString;
		private string m_Vault;
		private string m_LoginName;
		/// <summary>
		/// Kept from Init; when it is a string, CommitAsync passes it to the four-argument
		/// BCRepository constructor, otherwise the two-argument one is used.
		/// </summary>
		private object m_Context;
		/// <summary>
		/// Pending records, null until the first AddNotification and again after the commit job or
		/// Revoke finishes; that null is how Commit and CommitAsync know there is nothing to send.
		/// </summary>
		private List<NoteRecord> m_Records;

		#region ServicedComponent methods

		/// <summary>
		/// Receives the COM+ construction string when the object is activated and takes it as the
		/// connection string.
		/// </summary>
		protected override void Construct(string s)
		{
			this.m_ConnectionString = s;
		}

		#endregion

		#region IBCNotificationsManager methods

		/// <summary>
		/// Must run before Commit, because CommitAsync splits Vault and SendMessage looks up
		/// LoginName. A null or empty ConnectionString keeps the value from Construct.
		/// </summary>
		public void Init(string ConnectionString, string Vault, string LoginName, ref object Context)
		{
			if (!string.IsNullOrEmpty(ConnectionString))
			{
				this.m_ConnectionString = ConnectionString;
			}
			this.m_Vault = Vault;
			this.m_LoginName = LoginName;
			this.m_Context = Context;
		}

		/// <summary>
		/// Same as AddNotification2 with no explicit subscribers.
		/// </summary>
		public void AddNotification(string NoteName, object ObjectID, object GroupID, object ToDoPersons, object Managers)
		{
			AddNotification2(NoteName, ObjectID, GroupID, ToDoPersons, Managers, null);
		}

		/// <summary>
		/// Lazily creates the list and appends one record; nothing is sent until Commit.
		/// </summary>
		public void AddNotification2(string NoteName, object ObjectID, object GroupID, object ToDoPersons, object Managers, object Subscribers)
		{
			if (m_Records == null)
			{
				m_Records = new List<NoteRecord>();
			}
			NoteRecord NR = new NoteRecord(NoteName, ObjectID, GroupID, ToDoPersons, Managers, Subscribers);
			m_Records.Add(NR);
		}

		/// <summary>
		/// Behaves exactly like AddNotification2, exposed as an overload that also takes
		/// Subscribers.
		/// </summary>
		public void AddNotification(string NoteName, object ObjectID, object GroupID, object ToDoPersons, object Managers, object Subscribers)
		{
			if (m_Records == null)
			{
				m_Records = new List<NoteRecord>();
			}
			NoteRecord NR = new NoteRecord(NoteName, ObjectID, GroupID, ToDoPersons, Managers, Subscribers);
			m_Records.Add(NR);
		}

		/// <summary>
		/// Returns at once and leaves the work to a thread-pool thread. The job reads m_Records
		/// when it runs, not when Commit is called, and with no records added nothing is queued.
		/// </summary>
		public void Commit()
		{
			if (m_Records == null)
			{
				return;
			}
			ThreadPool.QueueUserWorkItem(new WaitCallback(WorkerJob));
		}

		/// <summary>
		/// Drops every pending record and resets the list to null so a later Commit does nothing.
		/// </summary>
		public void Revoke()
		{
			if (m_Records != null)
			{
				m_Records.RemoveAll(NR => { return true; });
				m_Records = null;
			}
		} 
		#endregion

		/// <summary>
		/// Thread-pool entry point that catches everything, so an error in CommitAsync goes to the
		/// event log instead of escaping the worker thread.
		/// </summary>
		[OneWay]
		private void WorkerJob(object so)
		{
			try
			{
				CommitAsync(so);
			}
			catch (Exception e) 
			{
				LogException(e);
			}
		}

		/// <summary>
		/// Does the actual send, returning at once if Revoke or an earlier run has already set the
		/// list to null.
		/// </summary>
		private void CommitAsync(object so)
		{
			if (m_Records == null)
			{
				return;
			}
            // The vault string is split on backslashes into two parts; for parts A and B,
            // BCRepository receives B first and A second. Fewer than two non-empty parts makes the
            // index throw, which WorkerJob logs.
            string[] VaultNameParts = m_Vault.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            // Repository, service provider and metadata stay open for the whole commit, and
            // SendMessage uses rep and sp while they are still open.
            using (FenveTor.IxvoRa.Meridian.Server.BCRepository rep = (m_Context is string ? new FenveTor.IxvoRa.Meridian.Server.BCRepository(VaultNameParts[1], VaultNameParts[0], true, (string)m_Context) : new FenveTor.IxvoRa.Meridian.Server.BCRepository(VaultNameParts[1], VaultNameParts[0])))
            using (FenveTor.IxvoRa.Meridian.Client.BCServiceProvider sp = new FenveTor.IxvoRa.Meridian.Client.BCServiceProvider(rep))
			{
				using (FenveTor.IxvoRa.Meridian.Scripting.BCSMetadata md = new FenveTor.IxvoRa.Meridian.Scripting.BCSMetadata(sp))
				{
					SubscriptionsManager _sbm = null;
					// Subscriber lookup runs once per distinct note name, because EnableProfiles
					// belongs to the notification definition rather than to a record.
					foreach (var NG in from gn in m_Records group gn by gn.m_NoteName)
					{
						int EnableProfiles = 0;
						try
						{
							// If the notification cannot be read, EnableProfiles stays 0, so
							// subscribers are skipped for this group instead of the commit
							// stopping.
							IAENotification note = ((IAEMetaData9)((IAMMetaDataService)md.UnderlyingObject).MetaData).GetNotification(NG.Key, false);
							EnableProfiles = note.EnableProfiles;
						}
						catch (Exception e)
						{
							LogException(e);
						}
						// Bit 1 of EnableProfiles turns on the subscriber profile; the
						// SubscriptionsManager is created for the first such group only and reused
						// afterwards.
						if ((EnableProfiles & 1) == 1)
						{
							if (_sbm == null)
							{
								_sbm = new SubscriptionsManager();
								_sbm.Init(m_ConnectionString, m_Vault);
							}
							foreach (NoteRecord rec in NG)
							{
								object Subscribers = null;
								// A GroupID of Missing means the caller left it out, so the lookup
								// uses the object ID alone; otherwise the pair of object ID and
								// group ID is the key.
								if (rec.m_GroupID is Missing)
								{
									Subscribers = _sbm.GetSubscribers(rec.m_NoteName, rec.m_ObjectID);
								}
								else
								{
									Subscribers = _sbm.GetSubscribers(rec.m_NoteName, new object[] { rec.m_ObjectID, rec.m_GroupID });
								}
								// Recipients are kept as a '*'-separated string, and subscribers
								// found here are appended to those the caller gave; caller value a
								// plus lookup result R becomes a*R.
								if (string.IsNullOrEmpty(rec.m_Subscribers))
								{
									rec.m_Subscribers = NoteRecord.CheckPeople(Subscribers);
								}
								else
								{
									rec.m_Subscribers = rec.m_Subscribers + "*" + NoteRecord.CheckPeople(Subscribers);
								}
							}
						}
					}
				}

				// remove all notes with no subscribers/managers/people assigned to do tasks
				m_Records.RemoveAll(nr => !nr.HasPeople());

				// Nested grouping makes one SendMessage call per distinct recipient string within
				// each note name and group, so records sharing the same people are merged into one
				// message listing all their objects.
				foreach (var NG in from gn in m_Records group gn by gn.m_NoteName)
				{
					foreach (var gpr in from gId in NG group gId by gId.m_GroupID)
					{
						// Each record is grouped three times, once per profile, so it can yield an
						// owner, a manager and a subscriber message; SendMessage returns early
						// when the key resolves to no address.
						foreach (var rcds in from r2 in gpr group r2 by r2.m_ToDoPersons)
						{
							SendMessage(rep, sp, rcds, NG.Key, gpr.Key, AE_EMN_PROFILE.EMPROFILE_OWNER);
						}
                        foreach (var rcds in from r2 in gpr group r2 by r2.m_Managers)
                        {
                            SendMessage(rep, sp, rcds, NG.Key, gpr.Key, AE_EMN_PROFILE.EMPROFILE_MANAGER);
                        }
                        foreach (var rcds in from r2 in gpr group r2 by r2.m_Subscribers)
                        {
                            SendMessage(rep, sp, rcds, NG.Key, gpr.Key, AE_EMN_PROFILE.EMPROFILE_SUBSCRIBER);
                        }
                    }
				}
			}
			// Clears the list so a second Commit on the same object sends nothing unless new
			// records were added.
			m_Records.RemoveAll(nr => { return true; });
			m_Records = null;
		}

		/// <summary>
		/// Completion callback for an asynchronous CommitAsyncDelegate call; EndInvoke rethrows any
		/// exception from that call, which is then logged.
		/// </summary>
		[OneWay]
		private void CommitAsyncResult(IAsyncResult ar)
		{
			try
			{
				CommitAsyncDelegate x = (CommitAsyncDelegate)((AsyncResult)ar).AsyncDelegate;
				x.EndInvoke(ar);
			}
			catch (Exception e)
			{
				LogException(e);
			}
		}

		/// <summary>
		/// Writes the message of the exception and of each inner exception, one per line, to the
		/// Application event log. If any event-log call throws, the same text plus that error goes
		/// to Trace instead.
		/// </summary>
		private void LogException(Exception e)
		{
            try
            {
                string sSource = "FenveTor.MeridianServices.NotificationsManager";
                string sLog = "Application";

                // The source is registered under Application on first use so WriteEntry has a
                // source to write under.
                if (!System.Diagnostics.EventLog.SourceExists(sSource))
                {
                    System.Diagnostics.EventLog.CreateEventSource(sSource, sLog);
                }

                System.Text.StringBuilder sb =
                    new System.Text.StringBuilder();
                for (Exception x = e; x != null; x = x.InnerException)
                {
                    sb.AppendLine(x.Message);
                }

                System.Diagnostics.EventLog.WriteEntry(sSource, sb.ToString(),
                    System.Diagnostics.EventLogEntryType.Error); }
            catch (Exception e2)
            {
                System.Text.StringBuilder sb =
    new System.Text.StringBuilder();
                for (Exception x = e; x != null; x = x.InnerException)
                {
                    sb.AppendLine(x.Message);
                }

                System.Diagnostics.Trace.WriteLine(sb.ToString());
                System.Diagnostics.Trace.WriteLine(
                    string.Format("+ Error on EventLog: {0}", e2.Message));
            }

		}

        /// <summary>
        /// Line break in the body: &lt;br/&gt; for HTML profiles, a newline otherwise.
        /// </summary>
        private static void AddLine(System.Text.StringBuilder sb, bool IsHtml)
        {
            if (IsHtml)
            {
                sb.AppendLine("<br/>");
                return;
            }
            sb.AppendLine();
        }

        /// <summary>
        /// HTML output gets a link whose href is the HTML-encoded URL and whose text is txt; plain
        /// text gets only the bare URL, dropping txt.
        /// </summary>
        private static void AddUrlLine(System.Text.StringBuilder sb, string url, string txt, bool IsHtml)
        {
            if (IsHtml)
            {
                sb.AppendLine("<a href=\"" + System.Web.HttpUtility.HtmlEncode(url) + "\">" + txt + "</a><br/>");
                return;
            }
            sb.AppendLine(url);
        }

        /// <summary>
        /// PeopleObjects.Key is the '*'-separated recipient string shared by every record in the
        /// group, and prf selects which notification profile supplies subject, message, format and
        /// link options. The finished mail and any attachments are stored in the queue database
        /// rather than sent.
        /// </summary>
        private void SendMessage(Server.BCRepository rep, FenveTor.IxvoRa.Meridian.Client.BCServiceProvider sp, IGrouping<string, NoteRecord> PeopleObjects, string NoteName, object GroupID, FenveTor.IxvoRa.Interop.AMAutoEx.AE_EMN_PROFILE prf)
        {
            string EmailAddress = "";
            string DisplayName = "";
            string Body = "";
            string Subject = "";
            string Message = "";

            Server.BCUserDB userDB = rep.AMServer.UserDB;
            Attachment DocumentAttachment = null;
            Attachment RenditionAttachment = null;
            // Each name is resolved to a user, with addresses and display names joined by ';', so
            // two users give E1;E2 and N1;N2. Empty entries from doubled '*' are dropped, and a
            // failed lookup is logged and skipped so the other recipients still get the mail.
            foreach (string wl in PeopleObjects.Key.Split(new char[] { '*' }, StringSplitOptions.RemoveEmptyEntries))
            {
                try
                {
                    FenveTor.IxvoRa.Meridian.Server.BCUser user = userDB.GetUser(wl);
                    string dn = user.DisplayName;
                    string em = user.Email;

                    if (EmailAddress.Length == 0)
                    {
                        EmailAddress = em;
                    }
                    else
                    {
                        EmailAddress = string.Concat(EmailAddress, ";", em);
                    }

                    if (DisplayName.Length == 0)
                    {
                        DisplayName = dn;
                    }
                    else
                    {
                        DisplayName = string.Concat(DisplayName, ";", dn);
                    }

                }
                catch (Exception e)
                {

                    string InnerMessage = e.InnerException == null ? "" : e.InnerException.Message;
                    string InnerStackTrace = e.InnerException == null ? "" : e.InnerException.StackTrace;
                    LogException(new Exception(string.Format("GetUser failed {0}, {1}, {2}, {3}",
                    e.Message, InnerMessage, e.StackTrace, InnerStackTrace)));
   
                }
            }

            // No resolvable recipient means no queued mail.
            if(EmailAddress.Length==0)
            {
                return;
            }

            StringBuilder sb = new StringBuilder();

            int BehaviorFlags = 0;
            int IncludeLinks = 0;
            bool IsHtml = false;
            string itemScript = "";

            using (FenveTor.IxvoRa.Meridian.Scripting.BCSMetadata md = new FenveTor.IxvoRa.Meridian.Scripting.BCSMetadata(sp))
            {
                // Reads the notification again by name; an exception here is not caught locally,
                // so it ends CommitAsync along with its remaining sends and is logged by
                // WorkerJob.
                IAENotification note = ((IAEMetaData9)((IAMMetaDataService)md.UnderlyingObject).MetaData).GetNotification(NoteName, false);
                BehaviorFlags = note.BehaviorFlags;
                IAENotificationProfile prof = note.GetProfile(prf);
                IncludeLinks = prof.IncludeLinks;
                IsHtml = prof.Format == AE_EMN_FORMAT.EMFORMAT_HTML;
                // Bit 32 of IncludeLinks asks for a per-item script. A profile that does not
                // implement IAENotificationProfile2 throws on the cast, which is ignored and
                // leaves the script empty.
                if((IncludeLinks & 32)==32)
                {
                    try
                    {
                        itemScript = ((IAENotificationProfile2)prof).ItemScript;
                    }
                    catch
                    {

                    }
                }

                Subject = prof.Subject ?? "";
                Message = prof.Message ?? "";
                // Placeholders are replaced the same way in Subject and Message: the vault display
                // name, the current user's display name (falling back to the work list name) and,
                // for project-scoped notifications, the project path.
                Subject = Subject.Replace("<%currentvault%>", rep.DisplayName);
                Message = Message.Replace("<%currentvault%>", rep.DisplayName);
                string wl = m_LoginName;
                // m_LoginName is mapped to its work list, and that to the user whose name fills
                // <%currentuser%>.
                var u = userDB.GetUser(userDB.GetWorkList(wl));
                string dn = u.DisplayName;
                if (string.IsNullOrEmpty(dn))
                {
                    dn = u.WorkList;
                }
                Subject = Subject.Replace("<%currentuser%>", dn);
                Message = Message.Replace("<%currentuser%>", dn);
                // The second nibble of BehaviorFlags is the scope, and only a value of 1 with a
                // string GroupID fills <%currentproject%>; flags 0x12 mask to 0x10 and match,
                // flags 0x22 do not.
                if (GroupID is string && (BehaviorFlags & 0x00F0) == 0x0010)
                {
                    string projectPath = rep.GetFSObject((string)GroupID).Path;
                    Subject = Subject.Replace("<%currentproject%>", projectPath);
                    Message = Message.Replace("<%currentproject%>", projectPath);
                }
            }

            // IncludeLinks bits are 1 path, 2 open link, 4 web access link, 8 document file, 16
            // rendition file and 32 item script. With none set the body stays empty; otherwise
            // each record in the group adds its own block starting with a line break.
            if(IncludeLinks!=0)
            {
                foreach (var k in PeopleObjects)
                {
                    AddLine(sb, IsHtml);
                    try
                    {
                        // The low nibble of BehaviorFlags picks the object kind the record IDs
                        // refer to: 0 document, 1 folder, 2 work package. Any other value adds
                        // only the line break.
                        if ((BehaviorFlags & 0x000F) == 0)
                        {
                            using (var d = (Server.BCDocument)rep.GetFSObject((string)k.m_ObjectID))
                            {
                                if ((IncludeLinks & 1) == 1)
                                {
                                    sb.Append(d.Path);
                                    AddLine(sb, IsHtml);
                                }
                                // Script metadata is opened only when a URL or the item script is
                                // needed.
                                if ((IncludeLinks & 0x0006) != 0 || !string.IsNullOrEmpty(itemScript))
                                {
                                    using (FenveTor.IxvoRa.Meridian.Scripting.BCSMetadata md = new FenveTor.IxvoRa.Meridian.Scripting.BCSMetadata(sp, d))
                                    {
                                        var v = md.Vault;
                                        var sd = md.Document;
                                        if ((IncludeLinks & 2) == 2)
                                        {
                                            AddUrlLine(sb, v.ComposeURL(sd, FenveTor.IxvoRa.Meridian.Scripting.SUrlMode.MODE_OPEN), "PowerUser: " + d.DisplayName, IsHtml);
                                        }
                                        if ((IncludeLinks & 4) == 4)
                                        {
                                            AddUrlLine(sb, v.ComposeURL(sd, FenveTor.IxvoRa.Meridian.Scripting.SUrlMode.MODE_WEBACCESS), "Web access: " + d.DisplayName, IsHtml);
                                        }
                                        if (!string.IsNullOrEmpty(itemScript))
                                        {
                                            IAEMetaData2 md2 = (IAEMetaData2)((IAMMetaDataService)md.UnderlyingObject).MetaData;
                                            // The item script is evaluated against the metadata
                                            // bound to this document, and its result is appended
                                            // as text.
                                            sb.Append(md2.EvaluateExp(itemScript, 0).ToString());
                                            AddLine(sb, IsHtml);
                                        }
                                    }
                                }
                                // Bits 8 and 16 attach the file from documentUI.Location and the
                                // rendition when one exists. Each attachment variable holds one
                                // value, so with several document records the last one set is what
                                // gets queued.
                                if ((IncludeLinks & 0x0018) != 0)
                                {
                                    using (FenveTor.IxvoRa.Meridian.Client.BCDocumentUI documentUI = new FenveTor.IxvoRa.Meridian.Client.BCDocumentUI(d, sp))
                                    {
                                        documentUI.Options = FenveTor.IxvoRa.Meridian.Client.StorageOptionFlags.flags_Default;
                                        if ((IncludeLinks & 0x0008) == 0x0008)
                                        {
                                            DocumentAttachment=new Attachment(documentUI.Location(FenveTor.IxvoRa.Meridian.Client.CacheSyncKind.csk_Update));
                                        }
                                        if ((IncludeLinks & 0x0010) == 0x0010)
                                        {
                                            string f = documentUI.Rendition;
                                            if (!string.IsNullOrEmpty(f))
                                            {
                                                RenditionAttachment=new Attachment(f);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if ((BehaviorFlags & 0x000F) == 1)
                        {
                            using (var f = (Server.BCFolder)rep.GetFSObject((string)k.m_ObjectID))
                            {
                                if ((IncludeLinks & 1) == 1)
                                {
                                    sb.Append(f.Path);
                                    AddLine(sb, IsHtml);
                                }

                                if ((IncludeLinks & 0x0006) != 0 || !string.IsNullOrEmpty(itemScript))
                                {
                                    using (FenveTor.IxvoRa.Meridian.Scripting.BCSMetadata md = new FenveTor.IxvoRa.Meridian.Scripting.BCSMetadata(sp, f))
                                    {
                                        var v = md.Vault;
                                        var sf = md.Folder;
                                        if ((IncludeLinks & 2) == 2)
                                        {
                                            AddUrlLine(sb, v.ComposeURL(sf, FenveTor.IxvoRa.Meridian.Scripting.SUrlMode.MODE_OPEN), "PowerUser: " + f.DisplayName, IsHtml);
                                        }
                                        if ((IncludeLinks & 4) == 4)
                                        {
                                            AddUrlLine(sb, v.ComposeURL(sf, FenveTor.IxvoRa.Meridian.Scripting.SUrlMode.MODE_WEBACCESS), "Web access: " + f.DisplayName, IsHtml);
                                        }
                                        if (!string.IsNullOrEmpty(itemScript))
                                        {
                                            IAEMetaData2 md2 = (IAEMetaData2)((IAMMetaDataService)md.UnderlyingObject).MetaData;
                                            sb.Append(md2.EvaluateExp(itemScript, 0).ToString());
                                            AddLine(sb, IsHtml);
                                        }
                                    }
                                }
                            }
                        }
                        else if ((BehaviorFlags & 0x000F) == 2)
                        {
                            // Work packages support only the path option.
                            using (var w = rep.GetAnyWorkPackage((string)k.m_ObjectID))
                            {
                                if ((IncludeLinks & 1) == 1)
                                {
                                    sb.Append(w.Path);
                                    AddLine(sb, IsHtml);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Errors for one object are written into the body as their messages, so
                        // the mail still goes out with the other objects.
                        for (Exception x = e; x != null; x = x.InnerException)
                        {
                            sb.AppendLine(x.Message);
                        }
                    }
                }
            }


            Body = sb.ToString();
            // From here on everything goes to the queue database; any failure is logged with its
            // message only, and no row is queued.
            using (OleDbConnection connection = new OleDbConnection(m_ConnectionString))
            {
                try
                {
                    connection.Open();
                    // Both tables are created on first use; attachments live in their own table
                    // and are referenced by ID from EmailQueue.
                    if (!CheckIfTableExists(connection, "EmailQueue"))
                    {
                        using (OleDbCommand CreateQueueCommand = new OleDbCommand(@"
						CREATE TABLE EmailQueue (
						Id INT IDENTITY(1,1) PRIMARY KEY,
						SentDate DATETIME,
						ObjectId varchar(max),
						DisplayName varchar(max),
						EmailAddress varchar(max),
						Subject varchar(max),
						Message varchar(max),
						Body varchar(max),
						DocumentAttachmentID INT,
						RenditionAttachmentID INT,
						IsHTML BIT
						);
						", connection))
                        {
                            CreateQueueCommand.ExecuteNonQuery();
                        }
                    }
                    if (!CheckIfTableExists(connection, "EmailQueueAttachments"))
                    {
                        using (OleDbCommand CreateEmailQueueAttachments = new OleDbCommand(@"
						CREATE TABLE EmailQueueAttachments (
						AttachmentID INT  IDENTITY(1,1) PRIMARY KEY,
						ContentType varchar(max),
						FileName varchar(max), 
						Data VARBINARY(MAX)
						);
						", connection))
                        {
                            CreateEmailQueueAttachments.ExecuteNonQuery();
                        }
                    }

                    // 0 in an ID column means no attachment of that kind.
                    int DocumentAttachmentID = 0;
                    int RenditionAttachmentID = 0;

                    // Prepare the command to insert the attachment data
                    using (OleDbCommand insertAttachmentCommand = new OleDbCommand(@"INSERT INTO EmailQueueAttachments (FileName, ContentType, Data) OUTPUT INSERTED.AttachmentID
						VALUES ( ?, ?, ?)", connection))
                    {

                        // OleDb binds positional ? markers, so the parameter names are ignored and
                        // the AddWithValue order must match FileName, ContentType, Data in the
                        // statement; the OUTPUT clause makes ExecuteScalar return the new
                        // AttachmentID.
                        if (DocumentAttachment != null)
                        {

                            byte[] attachmentBytes;
                            using (MemoryStream ms = new MemoryStream())
                            {
                                // The whole file is read into memory and stored as VARBINARY data.
                                DocumentAttachment.ContentStream.CopyTo(ms);
                                attachmentBytes = ms.ToArray();

                                insertAttachmentCommand.Parameters.AddWithValue("@FileName", DocumentAttachment.Name);
                                insertAttachmentCommand.Parameters.AddWithValue("@ContentType", DocumentAttachment.ContentType.ToString());

                                insertAttachmentCommand.Parameters.AddWithValue("@Data", attachmentBytes);

                                DocumentAttachmentID = (int) insertAttachmentCommand.ExecuteScalar();
                                DocumentAttachment.Dispose();

                            }
                        }
                    }

                    // Prepare the command to insert the attachment data
                    using (OleDbCommand insertAttachmentCommand = new OleDbCommand(@"INSERT INTO EmailQueueAttachments (FileName,ContentType, Data) OUTPUT INSERTED.AttachmentID
						VALUES (?, ?, ?)", connection))
                    {
                        if (RenditionAttachment != null)
                        {
                            byte[] attachmentBytes;
                            using (MemoryStream ms = new MemoryStream())
                            {
                                RenditionAttachment.ContentStream.CopyTo(ms);

                                attachmentBytes = ms.ToArray();
                                insertAttachmentCommand.Parameters.AddWithValue("@FileName", RenditionAttachment.Name);
                                insertAttachmentCommand.Parameters.AddWithValue("@ContentType", RenditionAttachment.ContentType.ToString());

                                insertAttachmentCommand.Parameters.AddWithValue("@Data", attachmentBytes);

                                RenditionAttachmentID=(int)insertAttachmentCommand.ExecuteScalar();
                                RenditionAttachment.Dispose();

                            }
                        }
                    }

                    // Ten values bound in column-list order. SentDate is the local time the row
                    // was queued, and ObjectId comes from the first record only, even when the
                    // group holds several.
                    using (OleDbCommand CreateQueueCommand = new OleDbCommand(@"
					INSERT INTO EmailQueue (SentDate, ObjectId, DisplayName, EmailAddress, Subject, Message, Body, DocumentAttachmentID, RenditionAttachmentID, IsHTML)
					VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", connection))
                    {

                        CreateQueueCommand.Parameters.AddWithValue("@SentDate", DateTime.Now);
                        CreateQueueCommand.Parameters.AddWithValue("@ObjectId", (string) PeopleObjects.First().m_ObjectID);
                        CreateQueueCommand.Parameters.AddWithValue("@DisplayName", DisplayName);
                        CreateQueueCommand.Parameters.AddWithValue("@EmailAddress", EmailAddress);
                        CreateQueueCommand.Parameters.AddWithValue("@Subject", Subject);
                        CreateQueueCommand.Parameters.AddWithValue("@Message", Message);
                        CreateQueueCommand.Parameters.AddWithValue("@Body", Body);
                        CreateQueueCommand.Parameters.AddWithValue("@DocumentAttachmentID", DocumentAttachmentID);
                        CreateQueueCommand.Parameters.AddWithValue("@RenditionAttachmentID", RenditionAttachmentID);
                        CreateQueueCommand.Parameters.AddWithValue("@IsHTML", IsHtml);
                        CreateQueueCommand.ExecuteNonQuery();

                    }
                }
                catch (Exception ex)
                {
                    LogException(new Exception("An error occurred: " + ex.Message));
                }

            }
        }

        /// <summary>
        /// Looks the name up in INFORMATION_SCHEMA.TABLES on the already open connection. A failed
        /// query is logged and reported as false, so the caller then tries CREATE TABLE, and any
        /// error from that reaches SendMessage's handler.
        /// </summary>
        bool CheckIfTableExists(OleDbConnection connection, Object tableName)
        {
            using (OleDbCommand command = new OleDbCommand(
                "SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = ?", connection))
            {
                command.Parameters.AddWithValue("@TableName", tableName);
                try
                {
                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        // If the reader has rows, the table exists
                        return reader.HasRows;
                    }
                }
                catch (Exception ex)
                {
                    LogException(new Exception("An error occurred while checking the table existence: " + ex.Message));
                    return false;
                }
            }
        }
    }

    /// <summary>
    /// Parses the server's mail parameters as a semicolon-separated key=value string and exposes
    /// typed values, with fallbacks when a key is absent.
    /// </summary>
    sealed class SMTPSettings : System.Data.Common.DbConnectionStringBuilder
    {
        public SMTPSettings(Server.BCRepository rep)
        {
            // The parameter string is read for the repository's data store, and every property
            // below reads from it.
            this.ConnectionString = ((IAMServer17)rep.AMServer.UnderlyingObject).get_MailServerParamsEx(rep.DataStoreName);
        }

        public string Host
        {
            get
            {
                object obj;
                // Values parsed from a connection string are stored as strings, so the cast holds;
                // a missing key yields the fallback.
                if (TryGetValue("Host", out obj))
                {
                    return (string)obj;
                }
                return "Unknown";
            }
        }

        [System.ComponentModel.DefaultValue(25)]
        public int Port
        {
            get 
            {
                object obj;
                int i;
                // A missing or non-numeric Port gives 25, so Port=587 gives 587 and Port=abc gives
                // 25.
                if (TryGetValue("Port", out obj) && int.TryParse((string)obj, out i))
                {
                    return i;
                }
                return 25;
            }
        }

        public bool EnableSSL
        {
            get
            {
                object obj;
                bool b;
                // Parsed with bool.TryParse, so only true or false in any letter case count; any
                // other text gives false.
                if (TryGetValue("EnableSSL", out obj) && bool.TryParse((string)obj, out b))
                {
                    return b;
                }
                return false;
            }
        }

        public string AuthType
        {
            get
            {
                object obj;
                if (TryGetValue("AuthType", out obj))
                {
                    return (string)obj;
                }
                return "";
            }
        }

        public string UserName
        {
            get
            {
                object obj;
                if (TryGetValue("UserName", out obj))
                {
                    return (string)obj;
                }
                return "";
            }
        }

        public string Password
        {
            get
            {
                object obj;
                if (TryGetValue("Password", out obj))
                {
                    return (string)obj;
                }
                return "";
            }
        }
        public string SenderName
        {
            get
            {
                object obj;
                if (TryGetValue("SenderName", out obj))
                {
                    return (string)obj;
                }
                return "FenveTor.MeridianServices.NotificationsManager";
            }
        }


        public string SenderAddress
        {
            get
            {
                object obj;
                if (TryGetValue("SenderAddress", out obj))
                {
                    return (string)obj;
                }
                return "NotificationsManager@mailer.example";
            }
        }


    }
}
