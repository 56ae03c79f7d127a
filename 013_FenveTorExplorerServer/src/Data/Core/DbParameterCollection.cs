/*
 * Keeps an ordered, provider-neutral list of ADO.NET parameters and leaves provider details to
 * subclasses: creating a parameter, setting its type, adding boolean and blob parameters, and
 * attaching a parameter to a command. The Add, AddOut, AddInOut, AddReturn, AddWithValue and
 * AddIDorNULL helpers all funnel into AddParameter, which fills in a parameter from
 * CreateParameterCore and appends it through AddParameterCore, turning a null value into DBNull. A
 * command callback calls AssociateToCommand to put clones of each parameter on the command,
 * executes it, then calls DissociateToCommand so that values written by the command can be read
 * back here by name with GetValue.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace FenveTor.ExplorerServer.Data.Core
{
    public abstract class DbParameterCollection : ICollection<IDataParameter>
    {
        /// <summary>
        /// Insertion order matters: it is the index used by this[int] and returned by Add(object),
        /// and the order in which AssociateToCommand attaches parameters.
        /// </summary>
        private List<IDataParameter> _underlyingCollection;

        protected DbParameterCollection()
        {
            _underlyingCollection = new List<IDataParameter>();
        }

        // must override
        protected abstract IDbDataParameter CreateParameterCore();

        /// <summary>
        /// Receives whatever Enum AddParameter was given; AddIDorNULL and the non-string, non-bool
        /// branch of AddWithValue pass null here, so the subclass decides what an untyped parameter
        /// becomes.
        /// </summary>
        protected abstract void AssignParameterType(IDbDataParameter parameter, Enum parameterType);

        /// <summary>
        /// AddParameter calls this only when isNullable is true; the base version does nothing.
        /// </summary>
        protected virtual void AssignIsNullable(Boolean isNullable, IDbDataParameter parameter) { }

        public abstract IDbDataParameter AddBlobWithValue(string name, byte[] parameterValue);

        /// <summary>
        /// Every add path ends here, including ICollection.Add, so an override that does not call
        /// the base leaves the parameter out of Count, both indexers, DissociateToCommand lookups
        /// and AssociateToCommand.
        /// </summary>
        protected virtual void AddParameterCore(IDataParameter item)
        {
            _underlyingCollection.Add(item);
        }

        /// <summary>
        /// Size and scale are set only when positive, so the -1 and 0 passed by the overloads keep
        /// the provider defaults. Precision is always set, even to 0. An empty or null sourceColumn
        /// is skipped. A null value is stored as DBNull.Value, which is why every Add, AddOut,
        /// AddInOut and AddReturn overload creates a parameter whose value is DBNull.
        /// </summary>
        public IDbDataParameter AddParameter(string name, Enum parameterType, int size, ParameterDirection direction, bool isNullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object parameterValue)
        {
            IDbDataParameter parm = this.CreateParameterCore();
            parm.ParameterName = name;
            this.AssignParameterType(parm, parameterType);
            if (size > 0)
            {
                parm.Size = size;
            }
            parm.Direction = direction;
            if (isNullable)
            {
                this.AssignIsNullable(isNullable, parm);
            }
            parm.Precision = precision;
            if (scale > 0)
            {
                parm.Scale = scale;
            }
            if ((sourceColumn != null) && (sourceColumn != string.Empty))
            {
                parm.SourceColumn = sourceColumn;
            }
            parm.SourceVersion = sourceVersion;
            parm.Value = parameterValue == null ? System.DBNull.Value : parameterValue;
            this.AddParameterCore(parm);
            return parm;
        }

        /// <summary>
        /// Adds an unnamed positional parameter and returns Count - 1 after the append, so the
        /// third parameter added to an empty collection returns 2.
        /// </summary>
        public int Add(object parameterValue)
        {
            IDbDataParameter parm = this.CreateParameterCore();
            parm.Value = parameterValue == null ? System.DBNull.Value : parameterValue;
            this.AddParameterCore(parm);
            return this._underlyingCollection.Count - 1;
        }

        // do not override in subclasses if possible
        public virtual IDbDataParameter AddWithValue(string name, object parameterValue)
        {
            // Picks the type from the runtime value: a string gets DbType.String, a bool goes to
            // the subclass's AddBooleanParameter, and anything else, including null (stored as
            // DBNull), gets a null type for AssignParameterType to resolve.
            if (parameterValue is string)
            {
                return this.AddParameter(name, DbType.String, -1, ParameterDirection.Input, false, 0, 0, null, DataRowVersion.Default, parameterValue);
            }
            else if (parameterValue is bool)
            {
                return this.AddBooleanParameter(name, parameterValue);
            }

            else
            {
                return this.AddParameter(name, null, -1, ParameterDirection.Input, false, 0, 0, null, DataRowVersion.Default, parameterValue);
            }
        }

        /// <summary>
        /// A null or empty id is sent as DBNull, so "" becomes SQL NULL while "42" is sent as the
        /// string "42".
        /// </summary>
        public virtual IDbDataParameter AddIDorNULL(string name, string id)
        {
            if (string.IsNullOrEmpty(id))
                return this.AddParameter(name, null, -1, ParameterDirection.Input, false, 0, 0, null, DataRowVersion.Default, DBNull.Value);

            return this.AddParameter(name, null, -1, ParameterDirection.Input, false, 0, 0, null, DataRowVersion.Default, id);
        }

        /// <summary>
        /// Zero and negative ids are sent as DBNull, so 0 and -5 both become NULL while 7 is sent
        /// as 7.
        /// </summary>
        public virtual IDbDataParameter AddIDorNULL(string name, int id)
        {
            if (id <= 0)
                return this.AddParameter(name, null, -1, ParameterDirection.Input, false, 0, 0, null, DataRowVersion.Default, DBNull.Value);

            return this.AddParameter(name, null, -1, ParameterDirection.Input, false, 0, 0, null, DataRowVersion.Default, id);
        }

        /// <summary>
        /// Adds an input parameter whose value starts as DBNull; set it later with SetValue.
        /// </summary>
        public IDbDataParameter Add(string name, Enum parameterType)
        {
            return this.AddParameter(name, parameterType, -1, ParameterDirection.Input, false, 0, 0, null, DataRowVersion.Default, null);
        }

        public IDbDataParameter Add(string name, Enum parameterType, int size)
        {
            return this.AddParameter(name, parameterType, size, ParameterDirection.Input, false, 0, 0, null, DataRowVersion.Default, null);
        }

        public IDbDataParameter Add(string name, Enum parameterType, int size, string sourceColumn)
        {
            return this.AddParameter(name, parameterType, size, ParameterDirection.Input, false, 0, 0, sourceColumn, DataRowVersion.Default, null);
        }

        /// <summary>
        /// After execution, DissociateToCommand copies the command's value back into this
        /// parameter, where GetValue can read it.
        /// </summary>
        public IDbDataParameter AddOut(string name, Enum parameterType)
        {
            return this.AddParameter(name, parameterType, -1, ParameterDirection.Output, false, 0, 0, null, DataRowVersion.Default, null);
        }

        public IDbDataParameter AddOut(string name, Enum parameterType, int size)
        {
            return this.AddParameter(name, parameterType, size, ParameterDirection.Output, false, 0, 0, null, DataRowVersion.Default, null);
        }

        public IDbDataParameter AddInOut(string name, Enum parameterType)
        {
            return this.AddParameter(name, parameterType, -1, ParameterDirection.InputOutput, false, 0, 0, null, DataRowVersion.Default, null);
        }

        public IDbDataParameter AddInOut(string name, Enum parameterType, int size)
        {
            return this.AddParameter(name, parameterType, size, ParameterDirection.InputOutput, false, 0, 0, null, DataRowVersion.Default, null);
        }

        public IDbDataParameter AddReturn(string name, Enum parameterType)
        {
            return this.AddParameter(name, parameterType, -1, ParameterDirection.ReturnValue, false, 0, 0, null, DataRowVersion.Default, null);
        }

        public IDbDataParameter AddReturn(string name, Enum parameterType, int size)
        {
            return this.AddParameter(name, parameterType, size, ParameterDirection.ReturnValue, false, 0, 0, null, DataRowVersion.Default, null);
        }

        /// <summary>
        /// Uses the name indexer, so an unknown name throws InvalidOperationException instead of
        /// returning null.
        /// </summary>
        public object GetValue(string name)
        {
            return this[name].Value;
        }

        /// <summary>
        /// The name lookup still throws for an unknown name; the silent skip only applies when the
        /// found parameter is not an IDbDataParameter.
        /// </summary>
        public void SetValue(string name, object parameterValue)
        {
            IDbDataParameter parm = this[name] as IDbDataParameter;
            if (parm != null)
            {
                parm.Value = parameterValue == null ? System.DBNull.Value : parameterValue;
            }
        }

        // GetParam by parameter name
        public IDataParameter this[string parameterName]
        {
            get
            {
                // Linear, case-insensitive ordinal search, so "@Id" matches "@ID"; if two
                // parameters share a name, the first one added wins.
                foreach (IDataParameter param in this._underlyingCollection)
                {
                    if (param.ParameterName.Equals(parameterName, StringComparison.OrdinalIgnoreCase))
                    {
                        return param;
                    }
                }
                throw new InvalidOperationException(String.Format("The parameter '{0}' was not found in the collection.", parameterName));
            }
        }

        public IDataParameter this[int paramIndex]
        {
            // An index outside 0..Count-1 throws from the backing List.
            get { return this._underlyingCollection[paramIndex]; }
        }

        #region ICollection<IDataParameter> Members

        /// <summary>
        /// Goes through AddParameterCore, so subclass overrides apply here too.
        /// </summary>
        public void Add(IDataParameter item)
        {
            AddParameterCore(item);
        }

        public void Clear()
        {
            _underlyingCollection.Clear();
        }

        public bool Contains(IDataParameter item)
        {
            return _underlyingCollection.Contains(item);
        }

        public void CopyTo(IDataParameter[] array, int arrayIndex)
        {
            _underlyingCollection.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _underlyingCollection.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(IDataParameter item)
        {
            return _underlyingCollection.Remove(item);
        }

        #endregion

        /// <summary>
        /// AddWithValue calls this for any bool value, so the subclass chooses the provider's
        /// boolean type.
        /// </summary>
        protected abstract IDbDataParameter AddBooleanParameter(string name, object parameterValue);

        #region IEnumerable<IDataParameter> Members

        public IEnumerator<IDataParameter> GetEnumerator()
        {
            return _underlyingCollection.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _underlyingCollection.GetEnumerator();
        }

        #endregion

        public virtual void AssociateToCommand(IDbCommand command)
        {
            // clone this object, so that we dont "consume" the values set by our caller in case
            // we are invoked multiple times (within a loop in the caller), etc...
            // otherwise, our associatedation of the parameter WILL remove it from our collection,
            // and ALSO, bomb out due to an already-present parameter in the command...easy to forget about this
            foreach (IDataParameter parm in this)
            {
                // Every parameter in the collection must implement ICloneable, otherwise this cast
                // throws InvalidCastException.
                IDataParameter clonedParm = (IDataParameter)((ICloneable)parm).Clone();
                AssociatedParameterToCommand(clonedParm, command);
            }
        }

        protected abstract void AssociatedParameterToCommand(IDataParameter parameter, IDbCommand command);

        /// <summary>
        /// Must be called after execution. Each parameter on the command is looked up here by name,
        /// so a command parameter whose name is missing from this collection makes the indexer
        /// throw.
        /// </summary>
        public virtual void DissociateToCommand(IDbCommand command)
        {
            // make sure we capture any values set by the command itself
            foreach (IDataParameter parm in command.Parameters)
            {
                this[parm.ParameterName].Value = parm.Value;
            }
        }

        /// <summary>
        /// Disposes only values that implement IDisposable, such as streams. The parameters stay in
        /// the collection, and their Value still references the disposed objects.
        /// </summary>
        public virtual void DisposeParameterValues()
        {
            foreach (IDataParameter param in _underlyingCollection)
            {
                IDisposable dispose = param.Value as IDisposable;
                if (dispose != null) // if it supports this interface
                {
                    dispose.Dispose();
                }
            }
        }

    }
}
