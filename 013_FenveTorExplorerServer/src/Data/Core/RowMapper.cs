using System.Reflection.Emit;
using System.Data;

namespace FenveTor.ExplorerServer.Data.Core
{
    /// <summary>
    ///		Interface used by <see cref="DaoBase" /> for mapping rows of a 
    ///		<c>IDataReader</c>.
    /// </summary>
    /// <remarks>
    ///		<p>
    ///		Implementations of this interface perform the actual work of
    ///		mapping each row to a result object, but don't need to worry
    ///		about  System's responsibilities. <see cref="SqlException" />s will be 
    ///		caught and handled correctly by the System.
    ///		</p>
    /// </remarks>
    public interface IRowMapper<T>
	{
		/// <summary>
		///		Implementations must implement this method to map each row of the 
		///		supplied <see cref="IDataReader" />.
		/// </summary>
		/// <remarks>
		///		<p>
		///		This method should not call Read() on the supplied
		///		<see cref="IDataReader" />;  it is only supposed to map 
		///		values of the current row.
		///		</p>
		/// </remarks>
		/// <param name="reader">The <see cref="IDataReader" /> to map.</param>
		/// <param name="rowNum">The number of the current row.</param>
		/// <returns>A result object for the current row.</returns>
        T MapRow(IDataReader reader, int rowNum);
	}

    /// <summary>
    /// Delegate form of IRowMapper.MapRow, for callers that pass a lambda instead of implementing
    /// the interface. Like MapRow, it must not call Read on the reader.
    /// </summary>
    public delegate T RowMapperDelegate<T>(IDataReader dataReader, int rowNum);
    /// <summary>
    /// Delegate form of IResultSetExtractor.ExtractData. Unlike a row mapper, it handles the whole
    /// reader itself.
    /// </summary>
    public delegate T ResultSetExtractorDelegate<T>(IDataReader reader);
}
