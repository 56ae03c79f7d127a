using System;

namespace FenveTor.Accessor.ModuleLoader
{
    /// <summary>
    /// Base of the document accessors: a derived class says which files it reads and fills a
    /// target file activity with what it reads from one.
    /// </summary>
    public abstract class AbstractDocumentAccessor : IDisposable
    {
        public void Initialize(IDocumentAccessActivityManifest documentAccessManifest)
        {
            InitializeStart(documentAccessManifest);
        }

        public bool CanRead(string filePath)
        {
            return IsFileSupported(filePath);
        }

        /// <summary>
        /// Reads the activity's file: sets the reference types the accessor reports, then reads
        /// the file data. A file the accessor does not support is refused.
        /// </summary>
        public bool Read(ITargetFileActivity targetFile)
        {
            if (targetFile == null)
                throw new ArgumentNullException("targetFile");
            if (!IsFileSupported(targetFile.Path))
                throw new NotSupportedException(string.Format("The file '{0}' is not supported by {1}.", targetFile.Path, GetType().Name));

            SupportedRefTypes(targetFile);
            return ReadFileData(targetFile);
        }

        protected abstract bool IsFileSupported(string filePath);

        protected abstract void InitializeStart(IDocumentAccessActivityManifest documentAccessManifest);

        protected abstract void SupportedRefTypes(ITargetFileActivity targetFile);

        protected abstract bool ReadFileData(ITargetFileActivity targetFile);

        public virtual void Dispose()
        {
        }
    }
}
