/*
 * Extends IDataReader with a settable WrappedReader, so the inner reader can be replaced after
 * construction.
 */
using System.Data;

namespace FenveTor.ExplorerServer.Data.Core
{
    public interface IDataReaderWrapper : IDataReader
    {
        IDataReader WrappedReader { get; set; }
    }
}
