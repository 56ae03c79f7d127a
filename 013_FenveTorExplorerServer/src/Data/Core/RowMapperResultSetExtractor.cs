/*
 * Turns each row of an open data reader into a T, using either an IRowMapper or a
 * RowMapperDelegate, and returns the results in read order. The rowsExpected and dataReaderWrapper
 * constructor arguments are accepted but not stored. RelationalBaseDao's row-mapping helpers
 * create this class through the delegate constructor.
 */
using System.Collections.Generic;
using System.Data;

namespace FenveTor.ExplorerServer.Data.Core
{
    public class RowMapperResultSetExtractor<T> : IResultSetExtractor<IList<T>>
    {
        // one of these is null...
        private IRowMapper<T> rowMapper;
        private RowMapperDelegate<T> rowMapperDelegate;

        public RowMapperResultSetExtractor(IRowMapper<T> rowMapper) : this(rowMapper, 0, null)
        {
        }

        public RowMapperResultSetExtractor(IRowMapper<T> rowMapper, int rowsExpected) : this(rowMapper, rowsExpected, null)
        {
        }

        public RowMapperResultSetExtractor(IRowMapper<T> rowMapper, int rowsExpected, IDataReaderWrapper dataReaderWrapper)
        {
            this.rowMapper = rowMapper;
        }

        public RowMapperResultSetExtractor(RowMapperDelegate<T> rowMapperDelegate) : this(rowMapperDelegate, 0, null)
        {
        }

        public RowMapperResultSetExtractor(RowMapperDelegate<T> rowMapperDelegate, int rowsExpected) : this(rowMapperDelegate, rowsExpected, null)
        {
        }

        public RowMapperResultSetExtractor(RowMapperDelegate<T> rowMapperDelegate, int rowsExpected, IDataReaderWrapper dataReaderWrapper)
        {
            this.rowMapperDelegate = rowMapperDelegate;
        }

        public IList<T> ExtractData(IDataReader reader)
        {
            IList<T> results = new List<T>();
            int rowNum = 0;

            // The mapper object is checked first. Row numbers start at 0 and rise by one per row,
            // so the third row is mapped with 2. A reader with no rows yields an empty list. The
            // reader is read to its end but not closed here; QueryCallback closes it.
            if (this.rowMapper != null)
            {
                while (reader.Read())
                {
                    results.Add(rowMapper.MapRow(reader, rowNum++));
                }
            }
            else
            {
                while (reader.Read())
                {
                    results.Add(rowMapperDelegate(reader, rowNum++));
                }
            }

            return results;
        }
    }
}
