/*
 * Implements the Meridian 360 manager contract on the shared business-manager base, which receives
 * the DAO facade and logger; none of its members reads those dependencies or any stored data, and
 * each returns a fixed value.
 */
using System.Collections.Generic;
using FenveTor.ExplorerServer.Business.Core;
using FenveTor.ExplorerServer.Data;
using C = FenveTor.ExplorerServer.Business.Supports.Constants;
using M = FenveTor.ExplorerServer.Business.Core;
using FenveTor.ExplorerServer.Data.Transactions;

namespace FenveTor.ExplorerServer.Business.IXMEFEN
{
    internal class Meridian360Manager : BusinessManagerBase
            ,IMeridian360Manager
    {
 
        #region Internal Constructors

        /// <summary>
        /// Creates an instance of this type.
        /// </summary>
        internal Meridian360Manager(IDaoFacade daoFacade, FenveTor.Logging.ILogger logger)
            : base(daoFacade, logger)
        {
        }
        #endregion


        #region IMeridian360Manager Members

        public string GetM360TenancyName()
        {
            return "";
        }

        /// <summary>
        /// projectType defaults to 0 and is not read; the result is null, not an empty list, so
        /// callers must check for null before enumerating it.
        /// </summary>
        public List<string> GetM360Projects(int projectType = 0)
        {
            return null;
        }

        /// <summary>
        /// projectNumber is not read, and the result is null for any input.
        /// </summary>
        public List<string> GetM360ProjectUsers(string projectNumber)
        {
            return null;
        }

        /// <summary>
        /// Like the project-users lookup, this ignores projectNumber and yields null.
        /// </summary>
        public List<string> GetM360ProjectMembers(string projectNumber)
        {
            return null;
        }

        #endregion
    }
}
