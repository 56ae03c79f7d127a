/*
 * Exception type for package-import failures. It offers the usual constructor set: a fixed default
 * message, a custom message, or a message wrapping an inner exception. The protected constructor
 * rebuilds an instance from SerializationInfo when a serialized copy is read back.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;

namespace FenveTor.EnterpriseService.Packages.Services
{
    [Serializable]
    public class ImportPackageException : Exception
    {
        public ImportPackageException()
            : base("Generic import package error.")
        { }

        public ImportPackageException(string message)
            : base(message)
        { }

        public ImportPackageException(string message, Exception innerException)
            : base(message, innerException)
        { }

        protected ImportPackageException(SerializationInfo info,
            StreamingContext context) : base(info, context)
        { }
    }
}
