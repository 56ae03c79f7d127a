using System.Data;

namespace FenveTor.ExplorerServer.Data.Core
{
    ///<summary>
    /// Interface to be implemented by classes that wish to provide or calculate the value to return from DaoBase.Execute 
    ///</summary>
    /// <remarks>
    /// <p>The very important thing here is that your lovely new data access
    /// code might throw <code>IDbException</code>s, but if you catch them, then make
    /// sure you throw them again, otherwise all Db Exceptions 
    /// will be treated as unrecoverable by the System.</p>
    /// </remarks>
    /// <seealso cref="DaoBase.Execute{TResult}" />
    public interface IDbCommandCallback<T>
    {
        ///<summary>
        /// Callback that gets executed with a <c>IDbCommand</c> and performs some business logic
        /// which most commonly consists of preparing the <c>ICommand</c> with some 
        /// parameters and then having it execute.
        ///</summary>
        /// <remarks>
        ///<p>You have all of the resources of the underlying data access implementation
        /// to make your changes on this connection.</p>
        ///</remarks>
        ///<param name="command">The <c>ICommand</c></param>
        ///<returns>A suitable return value to be returned back to the caller by the System classes</returns>
        T DoInCommand(IDbCommand command);
    }

}
