using System;

namespace FenveTor.MeridianToExplorer.Common.DataObjects
{
    /// <summary>
    /// A column of a DTable: its name (a vault property name in the data files, a table column
    /// name on the Explorer side), its type and, for text, its length (0: no fixed length).
    /// </summary>
    [Serializable]
    public class DColumn
    {
        public DColumn(string columnName, DataType dataType, int length = 0)
        {
            if (string.IsNullOrEmpty(columnName)) throw new ArgumentNullException(nameof(columnName));
            ColumnName = columnName;
            DataType = dataType;
            Length = length;
        }

        public string ColumnName { get; }

        public DataType DataType { get; }

        public int Length { get; }

        /// <summary>The name of the source property the values of this column come from.</summary>
        public virtual string SourcePropertyName => ColumnName;

        public override string ToString() => ColumnName;
    }

    /// <summary>
    /// A target table column whose values come from a source column of another name.
    /// </summary>
    [Serializable]
    public class MappedDColumn : DColumn
    {
        private readonly string _sourcePropertyName;

        public MappedDColumn(string columnName, DataType dataType, string sourcePropertyName)
            : this(new DColumn(columnName, dataType), sourcePropertyName)
        {
        }

        public MappedDColumn(DColumn column, string sourcePropertyName)
            : base(column.ColumnName, column.DataType, column.Length)
        {
            _sourcePropertyName = string.IsNullOrEmpty(sourcePropertyName) ? column.ColumnName : sourcePropertyName;
        }

        public override string SourcePropertyName => _sourcePropertyName;
    }

    /// <summary>
    /// A target table column that no source column fills: it starts empty (NULL) and is set by
    /// the statements run on the table afterwards.
    /// </summary>
    [Serializable]
    public class NullDColumn : MappedDColumn
    {
        public NullDColumn(string columnName, DataType dataType, int length = 0)
            : base(new DColumn(columnName, dataType, length), columnName)
        {
        }
    }
}
