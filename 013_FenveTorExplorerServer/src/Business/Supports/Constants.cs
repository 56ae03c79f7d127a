
/*
 * Holds fixed argument names and message texts for the business layer, all compile-time string
 * constants with no behaviour.
 */
namespace FenveTor.ExplorerServer.Business.Supports
{
    internal sealed class Constants
    {
        public const string Arg_Unspecified = "Unspecified";
        public const string Arg_RepositoryName = "RepositoryName";
        public const string Arg_DocumentType = "DocumentType";
        public const string Arg_DocumentID = "DocumentID";
        public const string Arg_RevisionID = "RevisionID";
        public const string Arg_ObjectTagID= "ObjectTagID";
        public const string Arg_FolderID = "FolderID";
        public const string Arg_PropertyName = "PropertyName";
        public const string Arg_PropertyNameCollection="PropertyNames";
        public const string Arg_ReferenceTypeCollection = "ReferenceTypes";

        /// <summary>
        /// These are format strings: String.Format fills {0} and {1}, so callers must pass the
        /// matching number of values or formatting throws.
        /// </summary>
        public const string InvalidCastExceptionMessage = "Current instance of type '{0}' can't be casted to the requested type '{1}'";
        public const string InvalidDocumentTypeMessage = "The given document type is invalid.";
        public const string InvalidRepositoryExceptionMessage = "The value '{0}' of argument 'repositoryName' is an invalid repository name.";

    }
}
