/*
 * Wraps an ordinary exception message together with an ImportSkipped reason, so a handler can tell
 * why an import was skipped.
 */
namespace FenveTor.EnterpriseService.Packages.Meridian
{
    using System;

    using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;

    public class PackageImporterException : Exception
    {
        public ImportSkipped ImportSkippedReason { get; private set; }

        /// <summary>
        /// An empty message is passed rather than null, so Message returns an empty string instead
        /// of the default exception text.
        /// </summary>
        public PackageImporterException(ImportSkipped reason) : this(reason, string.Empty) { }

        public PackageImporterException(ImportSkipped reason, string message)
            : this(reason, message, null) { }

        /// <summary>
        /// Both shorter constructors chain here, which is the only place the reason is set.
        /// </summary>
        public PackageImporterException(ImportSkipped reason, string message, Exception innerException) : base(message, innerException)
        {
            ImportSkippedReason = reason;
        }
    }
}
