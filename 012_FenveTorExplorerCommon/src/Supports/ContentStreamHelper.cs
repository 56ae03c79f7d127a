/*
 * Streams content into a newly created file: the constructor opens the path with
 * FileMode.CreateNew, so an existing file makes it throw, and each IContentStreamCallback.Write
 * call passes bytes through to FileStream.
 */
using System;
using System.IO;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;

namespace FenveTor.Explorer.Common.Supports
{
    public class ContentStreamHelper : FileStream, IContentStreamCallback
    {
        public ContentStreamHelper(String path)
            : base(path, FileMode.CreateNew)
        {
        }

        #region IContentStreamCallback Members

        void IContentStreamCallback.Write(byte[] buffer, int offset, int count)
        {
            base.Write(buffer, offset, count);
        }

        #endregion
    }
}
