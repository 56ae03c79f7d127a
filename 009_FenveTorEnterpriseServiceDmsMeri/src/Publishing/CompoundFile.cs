/*
 * Copies the streams of an OLE2 compound file into plain files under a destination folder, going
 * down into nested storages. ExtractRedlines checks the path is a storage file, opens the root
 * storage and passes it to ExtractFromStorage. That method walks the elements one at a time, skips
 * any named "Info" (case-insensitive), writes each stream out through ExtractFromStream and
 * recurses into sub-storages. Each method releases the COM objects it opened in a finally block.
 * The result lists the written paths in enumeration order, depth first.
 */
#region References

using FenveTor.EnterpriseService.Dms.Meridian.Interop;
using FenveTor.EnterpriseService.Dms.Meridian.Properties;
using FenveTor.Publisher;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

#endregion

namespace FenveTor.EnterpriseService.Dms.Meridian.Publishing
{
    /// <summary>
    /// The <see cref="CompoundFile"/> represents a MS-OLE2 compound file (http://msdn.microsoft.com/es-es/library/dd942138.aspx)
    /// </summary>
    internal static class CompoundFile
    {
        #region Unmanaged Methods

        /// <summary>
        /// StgIsStorageFile returns S_OK (0) only for a compound file, S_FALSE for an ordinary
        /// file, and an error HRESULT when the file can't be read.
        /// </summary>
        [DllImport("ole32.dll")]
        private static extern int StgIsStorageFile([MarshalAs(UnmanagedType.LPWStr)]string pwcsName);

        [DllImport("ole32.dll")]
        private static extern int StgOpenStorage(
            [MarshalAs(UnmanagedType.LPWStr)] string pwcsName, // pathname
            IStorage pstgPriority,                             // must be NULL
            STGM grfMode,                                      // use STGM
            IntPtr snbExclude,                                 // must be NULL
            uint reserved,                                     // must be 0
            out IStorage ppstgOpen);                           // receives the new storage object if success

        #endregion

        #region Helpers

        /// <summary>
        /// Determines whether is MS-OLE2 compound file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public static bool IsCompoundFile(string filePath)
        {
            // Any nonzero result gives false instead of an exception, whether S_FALSE or an error
            // code such as a missing file.
            return StgIsStorageFile(filePath) == 0;
        }

        /// <summary>
        /// Extracts the redlines.
        /// </summary>
        /// <param name="compoundFilePath">The compound file path.</param>
        /// <param name="destinationPath">The destination path.</param>
        /// <returns>The redline file being extracted from the compound file.</returns>
        public static Collection<string> ExtractRedlines(string compoundFilePath, string destinationPath)
        {
            // An empty path is rejected with the same exception as null; destinationPath is only
            // checked for null.
            if (string.IsNullOrEmpty(compoundFilePath))
            {
                throw new ArgumentNullException("compoundFilePath");
            }

            if (destinationPath == null)
            {
                throw new ArgumentNullException("destinationPath");
            }

            // Failure HRESULTs, such as a path that can't be opened, become exceptions here before
            // any storage is touched.
            int hr = StgIsStorageFile(compoundFilePath);
            if (hr != 0)
            {
                Marshal.ThrowExceptionForHR(hr);
            }

            IStorage storage = null;
            try
            {
                // The root is opened with exclusive sharing, so the call fails if another handle
                // already holds the file.
                hr = StgOpenStorage(
                    compoundFilePath,
                    null,
                    STGM.SHARE_EXCLUSIVE,
                    IntPtr.Zero,
                    0,
                    out storage);

                if (hr != 0)
                {
                    Marshal.ThrowExceptionForHR(hr);
                }

                IList<string> filesList = ExtractFromStorage(storage, destinationPath);
                return new Collection<string>(filesList);
            }
            finally
            {
                // storage stays null when the open call failed, so there is nothing to release in
                // that case.
                if (storage != null)
                {
                    Marshal.ReleaseComObject(storage);
                }
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Extracts the files from storage.
        /// </summary>
        /// <param name="storage">The storage.</param>
        /// <param name="destinationPath">The destination path.</param>
        /// <returns>The list of extracted files.</returns>
        private static List<string> ExtractFromStorage(IStorage storage, string destinationPath)
        {
            List<string> resultFiles = new List<string>();
            IEnumSTATSTG enumerator = null;
            IStorage innerStorage = null;
            try
            {
                // Check the current STORAGE information.
                System.Runtime.InteropServices.ComTypes.STATSTG element;
                // Stat fills element only to seed the one-slot buffer below; the first call to
                // Next overwrites it.
                storage.Stat(out element, 0);

                storage.EnumElements(0, IntPtr.Zero, 0, out enumerator);

                System.Runtime.InteropServices.ComTypes.STATSTG[] enumeratedElements = new[] { element };
                uint elementsFetched;
                // One element is requested per call; the loop ends at S_FALSE or when nothing was
                // fetched, which is the end of enumeration.
                while (enumerator.Next(1, enumeratedElements, out elementsFetched) == 0 && elementsFetched != 0)
                {
                    element = enumeratedElements[0];

                    // Meridian Audit Info. stream should be ignored.
                    if (string.Equals(element.pwcsName, "Info", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    // Element types other than stream and storage fall through the checks below
                    // and are ignored.
                    if (element.type == (int)STGTY.STGTY_STREAM)
                    {
                        // Each stream becomes one file, and a null path (no stream opened) adds
                        // nothing to the list.
                        string savedFilePath = ExtractFromStream(storage, element.pwcsName, destinationPath);
                        if (savedFilePath != null)
                        {
                            resultFiles.Add(savedFilePath);
                        }

                        continue;
                    }

                    if (element.type == (int)STGTY.STGTY_STORAGE)
                    {
                        try
                        {
                            // innerStorage is shared across loop iterations; if OpenStorage
                            // throws, it is still null and the finally block skips the release.
                            storage.OpenStorage(
                                element.pwcsName,
                                null,
                                STGM.SHARE_EXCLUSIVE,
                                IntPtr.Zero,
                                0,
                                out innerStorage);

                            // File names come from stream names alone. Two streams with the same
                            // name in different storages therefore map to one path: the later
                            // stream replaces the earlier file, and the path appears twice in the
                            // result.
                            var filePaths = ExtractFromStorage(innerStorage, destinationPath);
                            resultFiles.AddRange(filePaths);
                        }
                        finally
                        {
                            if (innerStorage != null)
                            {
                                Marshal.ReleaseComObject(innerStorage);
                                // Resetting to null stops a later iteration's finally block from
                                // releasing this object a second time.
                                innerStorage = null;
                            }
                        }

                        continue;
                    }
                }

                return resultFiles;
            }
            finally
            {
                if (enumerator != null)
                {
                    Marshal.ReleaseComObject(enumerator);
                }
            }
        }

        /// <summary>
        /// Extracts the files from stream.
        /// </summary>
        /// <param name="storage">The storage.</param>
        /// <param name="streamName">The stream name.</param>
        /// <param name="destinationPath">The destination path.</param>
        /// <returns>The extracted file path.</returns>
        private static string ExtractFromStream(IStorage storage, string streamName, string destinationPath)
        {
            IStream stream;
            // The stream is opened with exclusive sharing; the reserved arguments must be zero.
            storage.OpenStream(streamName, IntPtr.Zero, STGM.SHARE_EXCLUSIVE, 0, out stream);

            if (stream == null)
            {
                return null;
            }

            IntPtr bytesRead = IntPtr.Zero;
            try
            {
                // Stream "Sheet1" becomes "Sheet1.mrk" under destinationPath, after
                // PublishPath.GetSafeFileName has processed it.
                string filePath = Path.Combine(destinationPath, PublishPath.GetSafeFileName(streamName + ".mrk"));
                // IStream.Read reports its byte count through a pointer, so a 4-byte unmanaged
                // cell receives it.
                bytesRead = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(int)));

                // FileMode.OpenOrCreate does not truncate, so an existing longer file would keep
                // its trailing bytes unless it is deleted first.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                using (FileStream file = new FileStream(filePath, FileMode.OpenOrCreate))
                {
                    byte[] buffer = new byte[8192];
                    // Chunks are copied until a read returns zero bytes. A 20000-byte stream is
                    // read as 8192, 8192 and 3616 bytes, and then a read of 0 ends the loop.
                    do
                    {
                        // Read the source stream by chunks.
                        stream.Read(buffer, buffer.Length, bytesRead);

                        int currectlyReadBytes = Marshal.ReadInt32(bytesRead);

                        // Write bytes into file stream.
                        if (currectlyReadBytes > 0)
                        {
                            file.Write(buffer, 0, currectlyReadBytes);
                        }
                    }
                    while (Marshal.ReadInt32(bytesRead) > 0);
                }

                return filePath;
            }
            finally
            {
                if (bytesRead != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(bytesRead);
                }

                // The stream is released even if creating or writing the file throws.
                Marshal.ReleaseComObject(stream);
            }
        }

        #endregion
    }
}
