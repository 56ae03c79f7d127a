/*
 * Wraps a vault's automation objects (mail recipients and attachments, queries, tables, users and
 * the vault itself) as script-facing classes built on BCScriptObject. Each wrapper keeps its typed
 * interop interface in a readonly field and hands it out only through an internal property that
 * first calls ThrowIfDisposed, so every public member runs that check. Public overloads funnel
 * into private do* helpers that turn null arguments into Missing.Value, the COM marker for an
 * omitted optional parameter, and pass them by ref. Null array results become empty arrays.
 * Returned child objects are wrapped through Metadata.GetWrapper or a collection's ObjectFactory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;

using FenveTor.IxvoRa.Meridian;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Factory;
using FenveTor.IxvoRa.Interop.AMAutoEx;
using FenveTor.IxvoRa.Interop.AMAutoSO;
using FenveTor.IxvoRa.Interop.AMItemObj;
using FenveTor.IxvoRa.Interop.AMOMObj;

namespace FenveTor.IxvoRa.Meridian.Scripting
{
    /// <summary>
    /// Script wrapper for one recipient of a mail message; the constructor is private, so no code
    /// outside this class can construct it with new.
    /// </summary>
    public class BCSMailRecipient : BCSMailItem
    {
        /// <summary>
        /// Same argument that the base constructor receives, kept here under the recipient
        /// interface so Address and Type need no cast.
        /// </summary>
        private readonly IASMailRecipient _theMailRecipient;
        internal IASMailRecipient TheMailRecipient
        {
            get
            {
                // Runs before every read, so Address and Type go through the disposal check on
                // each access, not just once.
                ThrowIfDisposed();
                return _theMailRecipient;
            }
        }

        private BCSMailRecipient(IASMailRecipient objectToWrap, BCSMetadata metadata)
            : base(objectToWrap, metadata)
        {
            _theMailRecipient = objectToWrap;
        }

        public string Address
        {
            get { return TheMailRecipient.Address; }
            set { TheMailRecipient.Address = value; }
        }

        public SMailMessageRecipientKind Type
        {
            // Enum casts in C# do no range check, so an int the interop object returns that no
            // member of SMailMessageRecipientKind matches still comes through as that raw value,
            // and the setter sends any enum value back as its int.
            get { return (SMailMessageRecipientKind)TheMailRecipient.Type; }
            set { TheMailRecipient.Type = (int)value; }
        }
    }

    /// <summary>
    /// Shared base of the recipient and attachment wrappers, holding the Name member both expose.
    /// </summary>
    public abstract class BCSMailItem : BCScriptObject
    {
        private readonly IASMailItem _theMailItem;
        internal IASMailItem TheMailItem
        {
            get
            {
                ThrowIfDisposed();
                return _theMailItem;
            }
        }

        [CLSCompliant(false)]
        protected internal BCSMailItem(IASMailItem objectToWrap, BCSMetadata metadata)
            : base(objectToWrap, metadata)
        {
            // Obtains the mail-item view through Utils.QueryInterface, while the derived classes
            // store objectToWrap directly in their own fields, so each wrapper keeps two typed
            // references built from the same argument.
            _theMailItem = Utils.QueryInterface<IASMailItem>(objectToWrap);
        }

        public string Name
        {
            get { return TheMailItem.Name; }
            set { TheMailItem.Name = value; }
        }
    }

    /// <summary>
    /// Collection of recipient wrappers; Add and both indexers hand every interop result to
    /// ObjectFactory.CreateInstance instead of returning the raw interface.
    /// </summary>
    public class BCSMailRecipientCollection : BCSCollection<BCSMailRecipient>
    {
        private readonly IASMailRecipients _theRecipientCollection;
        internal IASMailRecipients TheRecipientCollection
        {
            get
            {
                ThrowIfDisposed();
                return _theRecipientCollection;
            }
        }

        internal BCSMailRecipientCollection(IASMailRecipients collection, BCScriptObjectFactory<BCSMailRecipient> objectFactory)
            : base(collection, objectFactory)
        {
            _theRecipientCollection = collection;
        }

        /// <summary>
        /// Shortest overload: the recipient kind defaults to AS_MMRT_TO and the name to an empty
        /// string, so Add("x") equals Add("x", AS_MMRT_TO, "").
        /// </summary>
        public BCSMailRecipient Add(string address)
        {
            return Add(address, SMailMessageRecipientKind.AS_MMRT_TO, string.Empty);
        }

        public BCSMailRecipient Add(string address, SMailMessageRecipientKind type)
        {
            return Add(address, type, string.Empty);
        }

        public BCSMailRecipient Add(string address, SMailMessageRecipientKind type, string name)
        {
            // The kind travels to the interop call as its int value; the call's return value goes
            // straight to the factory with no null check here.
            IASMailRecipient recipient = TheRecipientCollection.Add(address, (int)type, name);
            return ObjectFactory.CreateInstance(recipient);
        }

        public BCSMailRecipient this[int index]
        {
            get
            {
                // The index is boxed into an object local because get_Recipient takes its key by
                // ref as object; the same interop getter also serves the string-key indexer below.
                object safeIndex = index;
                IASMailRecipient recipient = TheRecipientCollection.get_Recipient(ref safeIndex);
                return ObjectFactory.CreateInstance(recipient);
            }
        }

        public BCSMailRecipient this[string key]
        {
            get
            {
                // Same call as the int indexer, with the string boxed instead, so which lookup
                // happens is decided by the key's runtime type inside get_Recipient.
                object safeKey = key;
                IASMailRecipient recipient = TheRecipientCollection.get_Recipient(ref safeKey);
                return ObjectFactory.CreateInstance(recipient);
            }
        }
    }

    /// <summary>
    /// Script wrapper for one mail attachment, exposing its file path next to the inherited Name.
    /// </summary>
    public class BCSMailAttachment : BCSMailItem
    {
        private readonly IASMailAttachment _theMailAttachment;
        internal IASMailAttachment TheMailAttachment
        {
            get
            {
                ThrowIfDisposed();
                return _theMailAttachment;
            }
        }

        private BCSMailAttachment(IASMailAttachment objectToWrap, BCSMetadata metadata)
            : base(objectToWrap, metadata)
        {
            _theMailAttachment = objectToWrap;
        }

        public string FilePath
        {
            get { return TheMailAttachment.FilePath; }
            set { TheMailAttachment.FilePath = value; }
        }
    }

    public class BCSMailAttachmentCollection : BCSCollection<BCSMailAttachment>
    {
        private readonly IASMailAttachments _theAttachmentCollection;
        internal IASMailAttachments TheAttachmentCollection
        {
            get
            {
                ThrowIfDisposed();
                return _theAttachmentCollection;
            }
        }

        internal BCSMailAttachmentCollection(IASMailAttachments collection, BCScriptObjectFactory<BCSMailAttachment> objectFactory)
            : base(collection, objectFactory)
        {
            _theAttachmentCollection = collection;
        }

        /// <summary>
        /// Defaults the attachment name to an empty string and forwards to the two-argument Add.
        /// </summary>
        public BCSMailAttachment Add(string filePath)
        {
            return Add(filePath, string.Empty);
        }

        public BCSMailAttachment Add(string filePath, string name)
        {
            IASMailAttachment attachment = TheAttachmentCollection.Add(filePath, name);
            return ObjectFactory.CreateInstance(attachment);
        }

        public BCSMailAttachment this[int index]
        {
            get
            {
                // Boxed into an object local because get_Attachment takes its key by ref; the
                // string indexer below passes its key through the same getter.
                object safeIndex = index;
                IASMailAttachment attachment = TheAttachmentCollection.get_Attachment(ref safeIndex);
                return ObjectFactory.CreateInstance(attachment);
            }
        }

        public BCSMailAttachment this[string key]
        {
            get
            {
                object safeKey = key;
                IASMailAttachment attachment = TheAttachmentCollection.get_Attachment(ref safeKey);
                return ObjectFactory.CreateInstance(attachment);
            }
        }
    }

    /// <summary>
    /// Wraps a query with two read paths: the column-match GetValues overloads go through
    /// doGetValues to IASQuery.GetValues, and the clause-based Select overloads go through doSelect
    /// to IASQuery.GetValuesEx.
    /// </summary>
    public class BCSQuery : BCScriptObject
    {
        private readonly IASQuery _theQuery;
        internal IASQuery TheQuery
        {
            get
            {
                ThrowIfDisposed();
                return _theQuery;
            }
        }

        [CLSCompliant(false)]
        protected internal BCSQuery(IASQuery objectToWrap, BCSMetadata metadata)
            : base(objectToWrap, metadata)
        {
            _theQuery = objectToWrap;
        }

        public string Name
        {
            get { return TheQuery.Name; }
        }

        public object DBConnection
        {
            get { return TheQuery.DBConnection; }
        }

        public string DisplayName
        {
            get { return TheQuery.DisplayName; }
        }

        /// <summary>
        /// No criteria: all five optional arguments arrive at doGetValues as null and leave it as
        /// Missing.Value.
        /// </summary>
        public Array GetValues()
        {
            Array fieldsInfo;
            return doGetValues(matchColumns: null, matchValues: null, outColumns: null, distinct: null, orderByColumns: null, fieldsInfo: out fieldsInfo, getFieldsInfo: false);
        }

        /// <summary>
        /// A single column and value are passed as a plain string and object; only the IEnumerable
        /// overloads build arrays through Utils.ConvertCollectionToArray.
        /// </summary>
        public Array GetValues(string matchColumn, object matchValue)
        {
            Array fieldsInfo;
            return doGetValues(matchColumns: matchColumn, matchValues: matchValue, outColumns: null, distinct: null, orderByColumns: null, fieldsInfo: out fieldsInfo, getFieldsInfo: false);
        }

        public Array GetValues(string matchColumn, object matchValue, string outColumn)
        {
            Array fieldsInfo;
            return doGetValues(matchColumns: matchColumn, matchValues: matchValue, outColumns: outColumn, distinct: null, orderByColumns: null, fieldsInfo: out fieldsInfo, getFieldsInfo: false);
        }

        public Array GetValues(IEnumerable<string> matchColumns, IEnumerable<object> matchValues)
        {
            Array fieldsInfo;
            return doGetValues(matchColumns: Utils.ConvertCollectionToArray(matchColumns), matchValues: Utils.ConvertCollectionToArray(matchValues), outColumns: null, distinct: null, orderByColumns: null, fieldsInfo: out fieldsInfo, getFieldsInfo: false);
        }

        public Array GetValues(IEnumerable<string> matchColumns, IEnumerable<object> matchValues, string outColumn)
        {
            Array fieldsInfo;
            return doGetValues(matchColumns: Utils.ConvertCollectionToArray(matchColumns), matchValues: Utils.ConvertCollectionToArray(matchValues), outColumns: outColumn, distinct: null, orderByColumns: null, fieldsInfo: out fieldsInfo, getFieldsInfo: false);
        }

        public Array GetValues(IEnumerable<string> matchColumns, IEnumerable<object> matchValues, IEnumerable<string> outColumns)
        {
            Array fieldsInfo;
            return doGetValues(matchColumns: Utils.ConvertCollectionToArray(matchColumns), matchValues: Utils.ConvertCollectionToArray(matchValues), outColumns: Utils.ConvertCollectionToArray(outColumns), distinct: null, orderByColumns: null, fieldsInfo: out fieldsInfo, getFieldsInfo: false);
        }

        /// <summary>
        /// The bool is boxed into the object distinct parameter; overloads without it pass null,
        /// which doGetValues turns into Missing.Value.
        /// </summary>
        public Array GetValues(IEnumerable<string> matchColumns, IEnumerable<object> matchValues, IEnumerable<string> outColumns, bool distinct, IEnumerable<string> orderByColumns)
        {
            Array fieldsInfo;
            return doGetValues(matchColumns: Utils.ConvertCollectionToArray(matchColumns), matchValues: Utils.ConvertCollectionToArray(matchValues), outColumns: Utils.ConvertCollectionToArray(outColumns), distinct: distinct, orderByColumns: Utils.ConvertCollectionToArray(orderByColumns), fieldsInfo: out fieldsInfo, getFieldsInfo: false);
        }

        /// <summary>
        /// Only this overload sets getFieldsInfo to true, so it is the only GetValues path that can
        /// hand back field info from the interop call.
        /// </summary>
        public Array GetValues(IEnumerable<string> matchColumns, IEnumerable<object> matchValues, IEnumerable<string> outColumns, bool distinct, IEnumerable<string> orderByColumns, out Array fieldsInfo)
        {
            return doGetValues(matchColumns: Utils.ConvertCollectionToArray(matchColumns), matchValues: Utils.ConvertCollectionToArray(matchValues), outColumns: Utils.ConvertCollectionToArray(outColumns), distinct: distinct, orderByColumns: Utils.ConvertCollectionToArray(orderByColumns), fieldsInfo: out fieldsInfo, getFieldsInfo: true);
        }

        /// <summary>
        /// Parameters are typed object so a scalar, an array or null can reach the interop call;
        /// each null is replaced by Missing.Value so the call sees that argument as omitted.
        /// </summary>
        private Array doGetValues(object matchColumns, object matchValues, object outColumns, object distinct, object orderByColumns, out Array fieldsInfo, bool getFieldsInfo)
        {
            object missing = Missing.Value;

            fieldsInfo = null;
            object safeMatchColumns = matchColumns ?? missing;
            object safeMatchValues = matchValues ?? missing;
            object safeOutColumns = outColumns ?? missing;
            object safeDistinct = distinct ?? missing;
            object safeOrderByColumns = orderByColumns ?? missing;
            // When field info is wanted, a null is passed by ref for the callee to fill; otherwise
            // Missing.Value marks the argument as omitted.
            object safeFieldsInfo = getFieldsInfo ? fieldsInfo : missing;

            Array result = (Array)TheQuery.GetValues(ref safeMatchColumns, ref safeMatchValues, ref safeOutColumns, ref safeDistinct, ref safeOrderByColumns, ref safeFieldsInfo);

            // The out value is never null: with getFieldsInfo true and a non-null return it is
            // that array, otherwise an empty object[,]; when getFieldsInfo is false it is always
            // empty, whatever the callee wrote.
            fieldsInfo = safeFieldsInfo != null && getFieldsInfo ? (Array)safeFieldsInfo : new object[,] { };

            // A null result becomes a zero-by-zero object[,], so callers can read Length without a
            // null check.
            return result ?? new object[,] { };
        }

        /// <summary>
        /// With error set to true, any compiled call to this member fails to build; the body throws
        /// NotSupportedException only for callers that reach it late-bound.
        /// </summary>
        [Obsolete("This method is deprecated. Use the \"Select\" method.", error: true)]
        public void GetValuesEx()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The five clause strings default to string.Empty rather than Missing.Value; only the
        /// parameters and field info use the omitted marker.
        /// </summary>
        public Array Select()
        {
            Array fieldsInfo;
            return doSelect(selectList: string.Empty, whereFilter: string.Empty, groupBy: string.Empty, having: string.Empty, orderBy: string.Empty, parameters: null, fieldsInfo: out fieldsInfo, getFieldsInfo: false);
        }

        public Array Select(string selectList)
        {
            Array fieldsInfo;
            return doSelect(selectList: selectList, whereFilter: string.Empty, groupBy: string.Empty, having: string.Empty, orderBy: string.Empty, parameters: null, fieldsInfo: out fieldsInfo, getFieldsInfo: false);
        }

        public Array Select(string selectList, string whereFilter)
        {
            Array fieldsInfo;
            return doSelect(selectList: selectList, whereFilter: whereFilter, groupBy: string.Empty, having: string.Empty, orderBy: string.Empty, parameters: null, fieldsInfo: out fieldsInfo, getFieldsInfo: false);
        }

        public Array Select(string selectList, string whereFilter, string groupBy, string having, string orderBy)
        {
            Array fieldsInfo;
            return doSelect(selectList: selectList, whereFilter: whereFilter, groupBy: groupBy, having: having, orderBy: orderBy, parameters: null, fieldsInfo: out fieldsInfo, getFieldsInfo: false);
        }

        public Array Select(string selectList, string whereFilter, string groupBy, string having, string orderBy, IEnumerable<object> parameters)
        {
            Array fieldsInfo;
            // The parameter sequence becomes an array through Utils.ConvertCollectionToArray; a
            // null array is turned into Missing.Value in doSelect.
            return doSelect(selectList: selectList, whereFilter: whereFilter, groupBy: groupBy, having: having, orderBy: orderBy, parameters: Utils.ConvertCollectionToArray(parameters), fieldsInfo: out fieldsInfo, getFieldsInfo: false);
        }

        public Array Select(string selectList, string whereFilter, string groupBy, string having, string orderBy, IEnumerable<object> parameters, out Array fieldsInfo)
        {
            return doSelect(selectList: selectList, whereFilter: whereFilter, groupBy: groupBy, having: having, orderBy: orderBy, parameters: Utils.ConvertCollectionToArray(parameters), fieldsInfo: out fieldsInfo, getFieldsInfo: true);
        }

        private Array doSelect(string selectList, string whereFilter, string groupBy, string having, string orderBy, object[] parameters, out Array fieldsInfo, bool getFieldsInfo)
        {
            object missing = Missing.Value;

            fieldsInfo = null;
            object safeParameters = parameters ?? missing;
            // Same field-info handshake as doGetValues: null by ref when requested, Missing.Value
            // otherwise.
            object safeFieldsInfo = getFieldsInfo ? fieldsInfo : missing;

            // The public GetValuesEx is blocked, so this interop GetValuesEx is reached only
            // through Select.
            Array result = (Array) TheQuery.GetValuesEx(selectList, whereFilter, groupBy, having, orderBy, ref safeParameters, ref safeFieldsInfo);

            // Out value follows the same rule as in doGetValues: the returned array when requested
            // and non-null, an empty object[,] in every other case.
            fieldsInfo = safeFieldsInfo != null && getFieldsInfo ? (Array) safeFieldsInfo : new object[,] { };

            return result ?? new object[,] { };
        }

        public SQueryKind Type
        {
            get { return (SQueryKind)TheQuery.Type; }
        }
    }

    /// <summary>
    /// Adds write operations to the query wrapper: AddValues and DeleteValues by column match,
    /// Delete and Update by where-filter with parameters, and column changes through the
    /// lookup-list designer interface.
    /// </summary>
    public class BCSTable : BCSQuery
    {
        private readonly IASTable _theTable;
        internal IASTable TheTable
        {
            get
            {
                ThrowIfDisposed();
                return _theTable;
            }
        }

        /// <summary>
        /// Not cached: every read queries TheTable again, so it also passes the disposal check in
        /// TheTable.
        /// </summary>
        private IAELookupListDesigner theLookupListDesigner
        {
            get { return Utils.QueryInterface<IAELookupListDesigner>(TheTable); }
        }

        private BCSTable(IASTable objectToWrap, BCSMetadata metadata)
            : base(objectToWrap, metadata)
        {
            _theTable = objectToWrap;
        }

        public void Clean()
        {
            TheTable.Clean();
        }

        public Array ColumnsInfo
        {
            // Null column info becomes an empty object[,].
            get { return (Array) TheTable.ColumnsInfo ?? new object[,] { }; }
        }

        public void AddValues(string column, object value)
        {
            doAddValues(columns: column, values: value);
        }

        public void AddValues(IEnumerable<string> columns, IEnumerable<object> values)
        {
            doAddValues(columns: Utils.ConvertCollectionToArray(columns), values: Utils.ConvertCollectionToArray(values));
        }

        /// <summary>
        /// Scalar or array columns and values pass through unchanged; nulls become Missing.Value
        /// before the by-ref call.
        /// </summary>
        private void doAddValues(object columns, object values)
        {
            object missing = Missing.Value;
            
            object safeColumns = columns ?? missing;
            object safeValues = values ?? missing;

            TheTable.AddValues(ref safeColumns, ref safeValues);
        }

        public void DeleteValues()
        {
            // Passes Missing.Value for both match arguments; what an unfiltered delete does is
            // left to IASTable.DeleteValues.
            doDeleteValues(matchColumns: null, matchValues: null);
        }

        public void DeleteValues(string matchColumn, object matchValue)
        {
            doDeleteValues(matchColumns: matchColumn, matchValues: matchValue);
        }

        public void DeleteValues(IEnumerable<string> matchColumns, IEnumerable<object> matchValues)
        {
            doDeleteValues(matchColumns: Utils.ConvertCollectionToArray(matchColumns), matchValues: Utils.ConvertCollectionToArray(matchValues));
        }

        private void doDeleteValues(object matchColumns, object matchValues)
        {
            object missing = Missing.Value;

            object safeMatchColumns = matchColumns ?? missing;
            object safeMatchValues = matchValues ?? missing;

            TheTable.DeleteValues(ref safeMatchColumns, ref safeMatchValues);
        }

        [Obsolete("This method is deprecated. Use the \"Delete\" method.", error: true)]
        public void DeleteValuesEx()
        {
            throw new NotSupportedException();
        }

        public void Delete(string whereFilter)
        {
            doDelete(whereFilter, parameters: null);
        }

        public void Delete(string whereFilter, IEnumerable<object> parameters)
        {
            doDelete(whereFilter, Utils.ConvertCollectionToArray(parameters));
        }

        /// <summary>
        /// Only parameters is optional here; whereFilter goes to DeleteValuesEx as given.
        /// </summary>
        private void doDelete(string whereFilter, object[] parameters)
        {
            object missing = Missing.Value;

            object safeParameters = parameters ?? missing;

            TheTable.DeleteValuesEx(whereFilter, ref safeParameters);
        }

        public void UpdateValues(string matchColumn, object matchValue, string setColumn, object setValue)
        {
            doUpdateValues(matchColumns: matchColumn, matchValues: matchValue, setColumns: setColumn, setValues: setValue);
        }

        public void UpdateValues(IEnumerable<string> matchColumns, IEnumerable<object> matchValues, string setColumn, object setValue)
        {
            doUpdateValues(matchColumns: Utils.ConvertCollectionToArray(matchColumns), matchValues: Utils.ConvertCollectionToArray(matchValues), setColumns: setColumn, setValues: setValue);
        }

        public void UpdateValues(IEnumerable<string> matchColumns, IEnumerable<object> matchValues, IEnumerable<string> setColumns, IEnumerable<object> setValues)
        {
            doUpdateValues(matchColumns: Utils.ConvertCollectionToArray(matchColumns), matchValues: Utils.ConvertCollectionToArray(matchValues), setColumns: Utils.ConvertCollectionToArray(setColumns), setValues: Utils.ConvertCollectionToArray(setValues));
        }

        /// <summary>
        /// Unlike the other helpers, the arguments go to UpdateValues exactly as given, with no
        /// Missing.Value substitution for nulls.
        /// </summary>
        private void doUpdateValues(object matchColumns, object matchValues, object setColumns, object setValues)
        {
            object safeMatchColumns = matchColumns;
            object safeMatchValues = matchValues;
            object safeSetColumns = setColumns;
            object safeSetValues = setValues;

            TheTable.UpdateValues(ref safeMatchColumns, ref safeMatchValues, ref safeSetColumns, ref safeSetValues);
        }

        [Obsolete("This method is deprecated. Use the \"Update\" method.", error: true)]
        public void UpdateValuesEx()
        {
            throw new NotSupportedException();
        }

        public void Update(string whereFilter, IEnumerable<object> parameters, string setColumn, object setValue)
        {
            doUpdate(whereFilter, Utils.ConvertCollectionToArray(parameters), setColumns: setColumn, setValues: setValue);
        }

        public void Update(string whereFilter, IEnumerable<object> parameters, IEnumerable<string> setColumns, IEnumerable<object> setValues)
        {
            doUpdate(whereFilter, Utils.ConvertCollectionToArray(parameters), setColumns: Utils.ConvertCollectionToArray(setColumns), setValues: Utils.ConvertCollectionToArray(setValues));
        }

        private void doUpdate(string whereFilter, object[] parameters, object setColumns, object setValues)
        {
            // Parameters and the set arguments go by ref as given; this helper does no
            // Missing.Value substitution either.
            object safeParameters = parameters;

            TheTable.UpdateValuesEx(whereFilter, ref safeParameters, ref setColumns, ref setValues);
        }

        /// <summary>
        /// Names to delete are copied one by one into an object[] before the call; null leaves the
        /// argument null. For example, ["A", "B"] becomes object[] { "A", "B" }.
        /// </summary>
        public void AlterColumns(IEnumerable<string> deleteColumnNames, object[,] appendColumnsInfo)
        {
            object safeAppendColumnsInfo = appendColumnsInfo;
            object safeDeleteColumnNames = null;
            if (deleteColumnNames != null)
            {
                var deleteColumnNamesList = new List<object>();
                foreach (string columnName in deleteColumnNames) deleteColumnNamesList.Add(columnName);
                safeDeleteColumnNames = deleteColumnNamesList.ToArray();
            }
            // The appended column info is passed as the caller's two-dimensional array, unchanged,
            // next to the converted delete list.
            theLookupListDesigner.AlterColumns(ref safeDeleteColumnNames, ref safeAppendColumnsInfo);
        }
    }

    /// <summary>
    /// Script wrapper for a vault user, exposing profile fields and privilege and role checks.
    /// </summary>
    public class BCSUser : BCScriptObject
    {
        private readonly IASUser _theUser;
        internal IASUser TheUser
        {
            get
            {
                ThrowIfDisposed();
                return _theUser;
            }
        }

        private BCSUser(IASUser objectToWrap, BCSMetadata metadata)
            : base(objectToWrap, metadata)
        {
            _theUser = objectToWrap;
        }

        public Array AllEMails
        {
            // A null e-mail list becomes an empty object[,].
            get { return (Array) TheUser.AllEMails ?? new object[,] { }; }
        }

        public string EmailAddress
        {
            get { return TheUser.EmailAddress; }
            set { TheUser.EmailAddress = value; }
        }

        public string FullName
        {
            get { return TheUser.FullName; }
        }

        public string Initials
        {
            get { return TheUser.Initials; }
            set { TheUser.Initials = value; }
        }

        public string Name
        {
            get { return TheUser.Name; }
        }

        /// <summary>
        /// The privilege checks come in two forms, by SPrivilegeKind (sent as int) or by name, each
        /// with an optional enclosing object; the one-argument forms pass null for it.
        /// </summary>
        public bool HasPrivilege(SPrivilegeKind type)
        {
            return HasPrivilege(type, null);
        }

        public bool HasPrivilege(SPrivilegeKind type, DisposableObject enclosure)
        {
            // A null enclosure is passed as null; otherwise its UnderlyingObject, not the wrapper
            // itself, is handed to get_HasPrivilege.
            return TheUser.get_HasPrivilege((int)type, enclosure != null ? enclosure.UnderlyingObject : null);
        }

        public bool HasPrivilege(string privilegeName)
        {
            return HasPrivilege(privilegeName, null);
        }

        public bool HasPrivilege(string privilegeName, DisposableObject enclosure)
        {
            return TheUser.get_HasPrivilege(privilegeName, enclosure != null ? enclosure.UnderlyingObject : null);
        }

        public bool HasRole(string name)
        {
            return HasRole(name, null);
        }

        public bool HasRole(string name, DisposableObject enclosure)
        {
            // Same enclosure handling as HasPrivilege: null stays null, otherwise the wrapped
            // UnderlyingObject is passed.
            return TheUser.get_HasRole(name, enclosure != null ? enclosure.UnderlyingObject : null);
        }
    }

    /// <summary>
    /// Script wrapper for the vault, the entry point that yields queries, tables, users, sequences,
    /// work areas, folders and remote calls, wrapping each returned interop object through
    /// Metadata.GetWrapper.
    /// </summary>
    public class BCSVault : BCScriptObject
    {
        private readonly IASVault _theVault;
        internal IASVault TheVault
        {
            get
            {
                ThrowIfDisposed();
                return _theVault;
            }
        }

        private BCSVault(IASVault objectToWrap, BCSMetadata metadata)
            : base(objectToWrap, metadata)
        {
            _theVault = objectToWrap;

            // Built once per vault and bound to it; the private setter keeps scripts from swapping
            // it.
            Arguments = new VaultArgumentCollection(this);
        }

        public object CallRemote(string url, string username, string password, string remoteVault, string expression)
        {
            return doCallRemote(url, username, password, remoteVault, expression, null);
        }

        public object CallRemote(string url, string username, string password, string remoteVault, string expression, object arg)
        {
            return doCallRemote(url, username, password, remoteVault, expression, arg);
        }

        public object CallRemote(string url, string username, string password, string remoteVault, string expression, object[] args)
        {
            return doCallRemote(url, username, password, remoteVault, expression, args);
        }

        /// <summary>
        /// args may be null, a single value or an object[]; null becomes Missing.Value for the
        /// call, while the flags are computed by BCXServer.GetCallRemoteFlags from the original
        /// args, null included, and sent as an int.
        /// </summary>
        private object doCallRemote(string url, string username, string password, string remoteVault, string expression, object args)
        {
            object missing = Missing.Value;

            object safeArgs = args ?? missing;
            AS_CALLREMOTE_FLAGSS callRemoteFlags = BCXServer.GetCallRemoteFlags(args);

            return TheVault.CallRemote(url, username, password, remoteVault, expression, ref safeArgs, (int) callRemoteFlags);
        }

        public string ComposeURL(BCScriptObject anObject)
        {
            return ComposeURL(anObject, SUrlMode.AS_URL_FULLPATH);
        }

        public string ComposeURL(BCScriptObject anObject, SUrlMode mode)
        {
            // Checked before the vault is touched, so a null object fails with
            // ArgumentNullException rather than inside the interop call.
            if (anObject == null) throw new ArgumentNullException("anObject");

            return TheVault.ComposeURL(anObject.UnderlyingObject, (int)mode);
        }

        public BCSWorkArea CurrentWorkArea
        {
            get
            {
                IASWorkArea workArea = TheVault.CurrentWorkArea;
                // A null work area returns null without calling GetWrapper; GetSubWorkArea does
                // the same, while Task, Query, Table, User and Sequence pass the result to
                // GetWrapper directly.
                if (workArea == null) return null;
                return Metadata.GetWrapper<BCSWorkArea>(workArea);
            }
        }

        public Array ExecSQL(string connectionString, string query, IEnumerable<object> parameters)
        {
            return doExecSQL(connectionString, query, Utils.ConvertCollectionToArray(parameters));
        }

        private Array doExecSQL(string connectionString, string query, object[] parameters)
        {
            object missing = Missing.Value;

            object safeParameters = parameters ?? missing;

            // A null result set becomes an empty object[,].
            return (Array) TheVault.ExecSQL(connectionString, query, ref safeParameters) ?? new object[,] { };
        }

        public Array GetGroups()
        {
            return GetGroups(SGroupColumnFlags.AS_GRCOL_ALL);
        }

        public Array GetGroups(SGroupColumnFlags flags)
        {
            return GetGroups(flags, null);
        }

        /// <summary>
        /// When the call returns null, the empty result depends on flags: flags equal to 0 give a
        /// zero-by-zero object[,], and any other value gives a one-dimensional object[0]. A
        /// non-null result is returned as is.
        /// </summary>
        public Array GetGroups(SGroupColumnFlags flags, string userName)
        {
            Array groups = (Array) TheVault.GetGroups((int)flags, userName);

            if (groups == null && flags != 0)
                return new object[] {};

            return groups ?? new object[,] {};
        }

        public Array GetUsers()
        {
            return GetUsers(SUserColumnFlags.AS_UCOL_ALL);
        }

        public Array GetUsers(SUserColumnFlags flags)
        {
            return GetUsers(flags, null);
        }

        public Array GetUsers(SUserColumnFlags flags, string groupName)
        {
            // Same null handling as GetGroups: object[0] for non-zero flags, an empty object[,]
            // for flags equal to 0.
            Array users = (Array) TheVault.GetUsers((int)flags, groupName);

            if (users == null && flags != 0)
                return new object[] {};

            return users ?? new object[,] {};
        }

        public BCSWorkArea GetSubWorkArea(string name)
        {
            IASWorkArea workArea = TheVault.GetSubWorkArea(name);
            if (workArea == null) return null;
            return Metadata.GetWrapper<BCSWorkArea>(workArea);
        }

        public DateTime? Moment
        {
            // An unboxing cast: a null from the vault gives a null DateTime?, a boxed DateTime
            // gives its value, and any other boxed type throws InvalidCastException.
            get { return (DateTime?) TheVault.Moment; }
        }

        public string Name
        {
            get { return TheVault.Name; }
        }

        public string RootURL
        {
            get { return TheVault.RootURL; }
        }

        public BCSFolder RootFolder
        {
            // Queries the IASVault2 interface on every read to reach RootFolder, then wraps the
            // result.
            get { return Metadata.GetWrapper<BCSFolder>(Utils.QueryInterface<IASVault2>(TheVault).RootFolder); }
        }

        public string ServerName
        {
            get { return TheVault.ServerName; }
        }

        public string ServerProductCode
        {
            get { return TheVault.ServerProductCode; }
        }

        public DateTime ServerTimeGMT
        {
            get { return TheVault.ServerTimeGMT; }
        }

        public BCSTask Task
        {
            get { return Metadata.GetWrapper<BCSTask>(TheVault.Task); }
        }

        public string WebAccessLocationID
        {
            get { return TheVault.WebAccessLocationID; }
        }

        public bool WorkIsolationMode
        {
            get { return TheVault.WorkIsolationMode; }
        }

        public BCSQuery Query(string name)
        {
            return Metadata.GetWrapper<BCSQuery>(TheVault.get_Query(name));
        }

        /// <summary>
        /// Hidden from the debugger and editor lists and a build error when used; both accessors
        /// throw NotSupportedException if reached late-bound.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This property is deprecated. Use the \"Arguments\" property.", error: true)]
        public object Argument
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public VaultArgumentCollection Arguments { get; private set; }

        public BCSSequence Sequence()
        {
            // The parameterless form passes a null name to get_Sequence.
            return Sequence(null);
        }

        public BCSSequence Sequence(string name)
        {
            return Metadata.GetWrapper<BCSSequence>(TheVault.get_Sequence(name));
        }

        public BCSTable Table(string name)
        {
            return Metadata.GetWrapper<BCSTable>(TheVault.get_Table(name));
        }

        public BCSUser User(string name)
        {
            return Metadata.GetWrapper<BCSUser>(TheVault.get_User(name));
        }

        /// <summary>
        /// Indexer over the vault's named arguments with no storage of its own; every get and set
        /// goes through _vault.TheVault, so it runs the vault's disposal check.
        /// </summary>
        public sealed class VaultArgumentCollection
        {
            private readonly BCSVault _vault;

            internal VaultArgumentCollection(BCSVault vault)
            {
                if (vault == null) throw new ArgumentNullException("vault");

                _vault = vault;
            }

            public object this[string name]
            {
                get { return _vault.TheVault.get_Argument(name); }
                // set_Argument takes the value by ref, and the setter's implicit value parameter
                // is passed directly as that ref argument.
                set { _vault.TheVault.set_Argument(name, ref value); }
            }
        }
    }
}
