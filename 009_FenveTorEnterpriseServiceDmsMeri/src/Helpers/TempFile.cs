using System;
using System.IO;

using FenveTor.EnterpriseService.Common.Supports;

namespace FenveTor.EnterpriseService.Dms.Meridian.Helpers
{
    /// <summary>
    /// A temporary file holding a copy of a stream; the file is deleted on dispose.
    /// </summary>
    internal sealed class TempFile : IDisposable
    {
        public TempFile(Stream source)
        {
            filePath = CommonUtilities.GetTempFilePath("DMS");
            using (var file = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                source.CopyTo(file);
            }
        }

        /// <summary>
        /// Full path of the temporary file.
        /// </summary>
        public string filePath { get; private set; }

        public void Dispose()
        {
            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch (IOException)
            {
            }
        }
    }
}
