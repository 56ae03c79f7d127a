using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.CompilerServices;

namespace FenveTor.EnterpriseService.Data.Abstract
{
    public class TableDefinition<T>
    {

        public TableDefinition(string name)
        {
            this.TableName = name;
            this.Columns = new Dictionary<string, ColumnDefinition>();
        }

        public string TableName { get; private set; }

        public Type DtoType { get; private set; }

        public Dictionary<string, ColumnDefinition> Columns { get; private set; }

        /// <summary>
        /// Registering the same property twice throws, since the map uses Dictionary.Add.
        /// </summary>
        public void AddColumn(string propertyName, string columnName, bool isAutoID = false, bool isPrimaryKey = false, bool isUniqueIndentifier = false)
        {
            this.Columns.Add(propertyName, new ColumnDefinition(columnName, isAutoID, isPrimaryKey, isUniqueIndentifier));
        }

        /// <summary>
        /// Marks the column as holding a DT object stored as XML bytes. Such a column is never a
        /// key, auto ID or unique identifier.
        /// </summary>
        public void AddColumn<DT>(string propertyName, string columnName) where DT : class
        {
            this.Columns.Add(propertyName, new ColumnDefinition(columnName, false, false, false, typeof(DT)));
        }

        /// <summary>
        /// Exclusion matches on column name, ignoring case, not on object identity, so a freshly
        /// built ColumnDefinition with the same name also excludes a column.
        /// </summary>
        public ColumnDefinition[] GetColumns(ColumnDefinition[] exclude)
        {
            if (exclude != null)
                return (from p in Columns.Values
                        where !exclude.Any(q => p.Name.Equals(q.Name, StringComparison.OrdinalIgnoreCase))
                        select p).ToArray();
            return Columns.Values.ToArray();
        }

        public string[] GetColumnNames(ColumnDefinition[] exclude = null)
        {
            return (from p in GetColumns(exclude) select p.Name).ToArray();
        }

        /// <summary>
        /// Uses the same case-insensitive column-name rule as GetColumns but returns the property
        /// names.
        /// </summary>
        public string[] GetPropertyNames(ColumnDefinition[] exclude)
        {
            if (exclude != null)
                return (from p in Columns.Keys
                        where !exclude.Any(q => Columns[p].Name.Equals(q.Name, StringComparison.OrdinalIgnoreCase))
                        select p).ToArray();
            return Columns.Keys.ToArray();
        }

        /// <summary>
        /// Throws ArgumentException naming the property when it was never registered.
        /// </summary>
        public ColumnDefinition GetColumn(string propertyName)
        {
            if (!Columns.ContainsKey(propertyName))
                throw new ArgumentException("propertyName:" + propertyName);
            return Columns[propertyName];
        }

        public string GetColumnName(string propertyName)
        {
            return GetColumn(propertyName).Name;
        }

        public string[] GetAutoIDPropertyNames()
        {
            return (from p in Columns.Keys where Columns[p].IsAutoID select p).ToArray().ToArray();
        }

        public ColumnDefinition[] GetAutoIDColumns()
        {
            return (from p in Columns.Values where p.IsAutoID select p).ToArray();
        }

        /// <summary>
        /// A table with no primary-key column throws, so callers can count on getting at least one
        /// name.
        /// </summary>
        public string[] GetPrimaryKeyPropertyNames()
        {
            var pks = (from p in Columns.Keys where Columns[p].IsPrimaryKey select p).ToArray();
            if (pks.Count() == 0)
                throw new Exception("No PK column specified.");
            return pks.ToArray();
        }

        public ColumnDefinition[] GetPrimaryKeyColumns()
        {
            var pks = from p in Columns.Values where p.IsPrimaryKey select p;
            if (pks.Count() == 0)
                throw new Exception("No PK column specified.");
            return pks.ToArray();
        }

        /// <summary>
        /// The column name is matched case-insensitively and the first registered match wins. An
        /// unknown column makes First throw InvalidOperationException, and a registered name with
        /// no such property on T throws.
        /// </summary>
        public void SetObjectValue(T obj, string colName, object value)
        {
            var pair = this.Columns.First(p => p.Value.Name.Equals(colName, StringComparison.OrdinalIgnoreCase));
            var propertyName = pair.Key;
            var property = typeof(T).GetProperty(propertyName);
            if (property == null)
                throw new Exception("Invalid property name " + propertyName + " for " + typeof(T).Name);
            var convertedValue = ConvertToDtoPropertyValue(value, pair.Value, propertyName, property);
            property.SetValue(obj, convertedValue);
        }

        /// <summary>
        /// The result is keyed by column name, not property name, and holds values already
        /// converted for storage. Excluded columns are left out, using the same rule as GetColumns.
        /// </summary>
        public Dictionary<string, object> GetColumnValues(T obj, ColumnDefinition[] exclude)
        {
            var columnValues = new Dictionary<string, object>();
            foreach (var propertyName in GetPropertyNames(exclude))
            {
                var property = typeof(T).GetProperty(propertyName);
                var value = property.GetValue(obj);
                var column = Columns[propertyName];
                value = ConvertDbComlumnValue(property, value, column);
                columnValues.Add(column.Name, value);
            }
            return columnValues;
        }

        /// <summary>
        /// Database null becomes "" for strings and the type's default for value types (0 for int).
        /// For serialized columns, a byte array is deserialized and anything else gives null. Enums
        /// are parsed from the stored text and Nullable&lt;T&gt; is unwrapped first, so a decimal 5
        /// bound for an int? property becomes 5. Any conversion failure is rethrown naming the
        /// property and value.
        /// </summary>
        static object ConvertToDtoPropertyValue(object value, ColumnDefinition column, string propertyName, PropertyInfo property)
        {
            if (value == null || value == DBNull.Value)
            {
                if (property.PropertyType == typeof(string))
                    return string.Empty;

                if (property.PropertyType.IsValueType)
                    return Activator.CreateInstance(property.PropertyType);

                return null;
            }
            try
            {
                if (column.Serializer != null)
                {
                    byte[] serialData = value as byte[];
                    if (serialData != null)
                    {
                        using (var stream = new MemoryStream(serialData))
                            return column.Serializer.Deserialize(stream);
                    }
                    return null;
                }
                bool isNullable;
                var returnType = GetPropertyInfoType(property, out isNullable);
                if (returnType.IsEnum)
                    return Enum.Parse(returnType, value.ToString());
                if (returnType == typeof(string))
                    return value.ToString();
                return Convert.ChangeType(value, returnType);
            }
            catch (Exception)
            {
                throw new Exception(String.Format("Invalid value type for '{0}' [{1}].", propertyName, value.ToString()));
            }

        }
        /// <summary>
        /// Null becomes null, not DBNull. Serialized columns become XML bytes. Unique identifiers
        /// become the GUID's standard text form, or DBNull when the text does not parse. Enums
        /// become their name, and everything else is returned unchanged.
        /// </summary>
        static object ConvertDbComlumnValue(PropertyInfo property, object value, ColumnDefinition column)
        {
            if (value == null || value == DBNull.Value)
                return null;

            if (column.Serializer != null)
            {
                using (var stream = new MemoryStream())
                {
                    column.Serializer.Serialize(stream, value);
                    return stream.ToArray();
                }
            }
            if (column.IsUniqueIndentifier)
            {
                Guid sIdentifier;
                if (Guid.TryParse(value.ToString(), out sIdentifier))
                    return sIdentifier.ToString();
                return DBNull.Value;
            }
            bool isNullable;
            var returnType = GetPropertyInfoType(property, out isNullable);
            if (returnType.IsEnum)
                return value.ToString();

            return value;
        }
        /// <summary>
        /// For int? it returns int and sets isNullable. Non-generic types come back as they are.
        /// </summary>
        static Type GetPropertyInfoType(PropertyInfo property, out bool isNullable)
        {
            isNullable = false;
            if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                isNullable = true;
                Type[] genericArguments = property.PropertyType.GetGenericArguments();
                if (genericArguments.Length == 1)
                    return genericArguments[0];
                throw new NotSupportedException("Unsupported data type. " + property.PropertyType.FullName);
            }
            return property.PropertyType;
        }

        public object GetPropertyValue(T obj, string propertyName)
        {
            var property = typeof(T).GetProperty(propertyName);
            return property.GetValue(obj);
        }
    }

    /// <summary>
    /// The XmlSerializer is built once, when the column is defined, and reused for every value of
    /// that column.
    /// </summary>
    public class ColumnDefinition
    {

        public ColumnDefinition(string name, bool isAutoID = false, bool isPrimaryKey = false, bool isUniqueIndentifier = false, Type serializedDataClass = null)
        {
            this.Name = name;
            this.IsAutoID = isAutoID;
            this.IsPrimaryKey = isPrimaryKey;
            this.Serializer = serializedDataClass != null ? new XmlSerializer(serializedDataClass) : null;
            this.IsUniqueIndentifier = isUniqueIndentifier;
        }

        public string Name;

        public bool IsAutoID;

        public bool IsPrimaryKey;

        public bool IsUniqueIndentifier;

        public XmlSerializer Serializer;
    }

}
