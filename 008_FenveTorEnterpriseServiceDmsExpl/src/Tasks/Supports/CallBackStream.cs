/*
 * FileStream that creates or overwrites the file at the given path for writing, and also serves as
 * an IContentStreamCallback by forwarding its Write calls to the file.
 */
using System.IO;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Supports
{
    public class CallBackStream : FileStream, IContentStreamCallback
    {
        public CallBackStream(string path) : base(path, FileMode.Create, FileAccess.Write)
        {
        }
        void IContentStreamCallback.Write(byte[] buffer, int offset, int count)
        {
            Write(buffer, offset, count);
        }
    }
}
