using FenveTor.ExplorerServer.Data.Common;

namespace FenveTor.ExplorerServer.Data
{
    /// <summary>
    /// Constants used in the context of the DB Data Access-Layer
    /// </summary>
    public sealed class DbConstants
    {
        #region Messages

        /// <summary>
        /// An exception to be thrown, if some errors occur while handling Data !!
        /// </summary>
        public const string DataAccessException = "An error has occured while handling data.";

        /// <summary>
        /// Message signaling DAO factory was not initalized. 
        /// </summary>
        public const string DaoFactoryNotInitialized = "The DAO factory has not been initialized property. Please use the init-method of DI to invoke the Initalize() method of IDaoFacade.";

        /// <summary>
        /// An exception to be thrown, if the given DAO is not found!
        /// </summary>
        public const string InvalidDataAccessObjectRequested = "The requested DAO was not found.";


        /// <summary>
        /// Generate a message to be sent to the user, if the given user property is not valid ! 
        /// Generally this happens when validateProperty utility is used to check for a valid property!
        /// </summary>
        /// <param name="propertyName">The name of the user property, which was found to be invalid </param>
        public static string GetInvalidPropertySuppliedException(string propertyName)
        {
            // The property name is inserted verbatim; a null name yields empty quotes.
            return string.Format("The given property '{0}' is not valid for the working repository.", propertyName);
        }

        /// <summary>
        /// Generate a message to be sent to the user, if the given argument is not valid ! 
        /// Generally this happens when the validateArgument utility is used to check for a valid argument!
        /// </summary>
        /// <param name="argumentName">The name of the user property, which was found to be invalid </param>
        public static string GetInvalidArgumentSuppliedException(string argumentName)
        {
            // Used as the message text when an argument check fails.
            return string.Format("The given argument '{0}' is not valid. Either it's null, if collection may be empty or contains invalid data.", argumentName);
        }

        /// <summary>
        /// Used as the message text when a lookup by group name finds nothing.
        /// </summary>
        public static string GetGroupDoesnotExistMessage(string groupName)
        {
            return string.Format("The given group '{0}' doesn't exist.", groupName);
        }

        /// <summary>
        /// Used as the message text when inserting a new group fails.
        /// </summary>
        public static string GetGroupCreationErrorMessage(string groupName)
        {
            return string.Format("The group '{0}' creation failed.", groupName);
        }

        /// <summary>
        /// The id is taken as a string so any raw input can be echoed back as given.
        /// </summary>
        public static string GetInvalidUserIDSuppliedException(string id)
        {
            return string.Format("The given user ID '{0}' is invalid!", id);
        }

        /// <summary>
        /// Used as the message text when a user name is rejected.
        /// </summary>
        public static string GetInvalidUserNameSuppliedException(string name)
        {
            return string.Format("The given user Name '{0}' is invalid!", name);
        }
        /// <summary>
        /// An exception to be thrown, if the argument cannot be used to locate the storage
        /// </summary>
        public const string InvalidArgumentDecoratedWithStorageLocatorAttribute = "The argument decorated with 'StorageLocatorAttribute' is invalid to locate a underlying storage model.";
        #endregion
    }
}
