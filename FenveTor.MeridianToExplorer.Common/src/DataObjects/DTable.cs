using System;
using System.Collections.Generic;
using System.Linq;

namespace FenveTor.MeridianToExplorer.Common.DataObjects
{
    /// <summary>
    /// A table of the export data: columns and records, written by the vault side into the data
    /// files and read by the Explorer side. A record holds its values in column order.
    /// </summary>
    [Serializable]
    public class DTable
    {
        private readonly List<DColumn> _columns = new List<DColumn>();
        private readonly List<DRecord> _records = new List<DRecord>();

        public DTable()
        {
        }

        public DTable(IEnumerable<DColumn> columns)
        {
            SetColumns(columns);
        }

        public IReadOnlyList<DColumn> Columns => _columns;

        public IReadOnlyList<DRecord> DataRecords => _records;

        public int RowCount => _records.Count;

        /// <summary>Replaces the columns; the records are cleared, as they belong to the old columns.</summary>
        public void SetColumns(IEnumerable<DColumn> columns)
        {
            _columns.Clear();
            _records.Clear();
            if (columns != null)
            {
                _columns.AddRange(columns);
            }
        }

        public void AddColumn(DColumn column)
        {
            if (column == null) throw new ArgumentNullException(nameof(column));
            _columns.Add(column);
        }

        /// <summary>
        /// Adds a column and fills it in every record with the value calculated from that record.
        /// The column goes at the given position, or at the end for -1.
        /// </summary>
        public void AddCalculatedColumnWithValues(DColumn column, Func<DRecord, object> calculateValue, int position = -1)
        {
            if (column == null) throw new ArgumentNullException(nameof(column));
            var index = position < 0 || position > _columns.Count ? _columns.Count : position;
            var values = _records.Select(calculateValue).ToList();
            _columns.Insert(index, column);
            for (var i = 0; i < _records.Count; i++)
            {
                var record = _records[i].Values;
                // Records shorter than the columns get empty values up to the new column.
                while (record.Count < index) record.Add(null);
                record.Insert(index, values[i]);
            }
        }

        public void AppendRecord(DRecord record)
        {
            if (record == null) throw new ArgumentNullException(nameof(record));
            _records.Add(record);
        }

        public void AppendRecords(IEnumerable<DRecord> records)
        {
            if (records == null) return;
            _records.AddRange(records.Where(r => r != null));
        }

        /// <summary>Removes the records and keeps the columns.</summary>
        public void Clear()
        {
            _records.Clear();
        }

        public int GetSourcePropertyIndex(string propertyName) => _columns.GetSourcePropertyIndex(propertyName);

        public int GetSourcePropertyIndexIfAvailable(string propertyName) => _columns.GetSourcePropertyIndexIfAvailable(propertyName);
    }
}
