using System;
using FenveTor.IxvoRa.Meridian.Internal;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// This class is a base for all the object types stored in FenveTor.IxvoRa.Meridian's UserDB.
    /// </summary>
    public abstract class BCUserDBObject : DisposableObject
    {
        /// <summary>
        /// Every user database object keeps its owning BCUserDB, which collections use to reach the
        /// shared factories.
        /// </summary>
        private readonly BCUserDB _userDB;

        /// <devdoc>
        /// This method is for internal use only.
        /// </devdoc>
        protected internal BCUserDBObject(object objectToWrap, BCUserDB userDB)
            : base(objectToWrap)
        {
            // Rejected here because members such as Groups and Users dereference UserDB without
            // checking it.
            if (userDB == null)
                throw new ArgumentNullException("userDB");
            _userDB = userDB;
        }

        /// <summary>
        /// Gets the <see cref="BCUserDB"/> object that owns this object.
        /// </summary>
        public BCUserDB UserDB
        {
            get { return _userDB; }
        }
    }
}
