using System.Data;

namespace FenveTor.ExplorerServer.Data.Core
{
    /// <summary>
    ///		Interface used by <see cref="DaoBase" /> for processing a ADO.NET 
    ///		<see cref="IDataReader" />.
    /// </summary>
    /// <remarks>
    ///		<p>
    ///		Implementations of this interface perform the actual work of processing
    ///		a <see cref="IDataReader" /> -- they do not need to worry about
    ///		exception handling. <see cref="SqlException" />s will be
    ///		caught and handled correctly by the System.
    ///		</p>
    /// </remarks>
    /// <seealso cref="DaoBase.GetResult(IDbCommand, IResultSetExtractor{T})"/>
    public interface IResultSetExtractor<T>
	{
		/// <summary>
		///		Implementations must implement this method to process the entire 
		///		<see cref="IDataReader" />.
		/// </summary>
		/// <param name="reader"><see cref="IDataReader" /> returned from stored procedure execution.</param>
		/// <returns>An arbitrary result object, or <code>null</code> if none &amp; will be passed back by the  System.</returns>
		T ExtractData(IDataReader reader);
	}
}
