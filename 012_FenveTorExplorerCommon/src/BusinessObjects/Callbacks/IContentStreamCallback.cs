namespace FenveTor.Explorer.Common.BusinessObjects.Callbacks
{
    /// <summary>
    /// Contract to be implemented by all classes consuming IContentStream.Read() methods.
    /// It is required to process a stream response from the server.
    /// </summary>
    public interface IContentStreamCallback
    {
        /// <summary>
        /// Implementers of this function has the content piece of a stream assigned.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="count">The count.</param>
        void Write(byte[] buffer, int offset, int count);
    }
}
