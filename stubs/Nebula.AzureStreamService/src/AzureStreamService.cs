// Stand-in for the stream-storage COM server (ProgID "Nebula.AzureStreamService"): keeps the streams in files under a local folder.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Nebula.StreamService.Client;

namespace Nebula
{
    /// <summary>
    /// Streams of an item live in LocalFolderPath\&lt;datastore&gt;\&lt;item id&gt;\&lt;stream name&gt;; the blob
    /// of a stream is that file, named &lt;datastore&gt;/&lt;item id&gt;/&lt;stream name&gt;. Updates, deletions and copies are held until Commit and dropped on
    /// Rollback. Read-only files handed out are copies, so the stored streams stay untouched.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Nebula.AzureStreamService")]
    public class AzureStreamService : IAzureStreamService
    {
        private readonly List<Action> _pending = new List<Action>();

        public AzureStreamService()
        {
            LocalFolderPath = Path.Combine(Path.GetTempPath(), "Nebula.AzureStreamService");
            DefaultDatastore = "Default";
        }

        public void OpenConnection(string datastore)
        {
            Datastore = string.IsNullOrEmpty(datastore) ? DefaultDatastore : datastore;
            Directory.CreateDirectory(DatastoreFolder);
            IsOpen = true;
        }

        public bool IsOpen { get; private set; }
        public string Datastore { get; private set; }

        public long GetStreamSize(Guid amItemId, string streamName)
        {
            var file = new FileInfo(StreamPath(amItemId, streamName));
            return file.Exists ? file.Length : 0;
        }

        public string GetStreamBlobName(Guid amItemId, string streamName)
        {
            return string.Format("{0}/{1}/{2}", Datastore, amItemId.ToString("D"), streamName);
        }

        /// <summary>
        /// The names as a string array (a SAFEARRAY of BSTR over COM).
        /// </summary>
        public object GetStreamNamesForItem(Guid amItemId)
        {
            string folder = ItemFolder(amItemId);
            return Directory.Exists(folder) ? Directory.GetFiles(folder).Select(Path.GetFileName).ToArray() : new string[0];
        }

        public string GetReadOnlyFileForStream(Guid amItemId, string streamName)
        {
            string source = StreamPath(amItemId, streamName);
            if (!File.Exists(source))
            {
                throw new FileNotFoundException(string.Format("Item {0} has no stream {1}.", amItemId, streamName), source);
            }
            return ReadOnlyCopy(source);
        }

        public string GetReadOnlyFileForBlob(string blobName, long size)
        {
            string source = Path.Combine(LocalFolderPath, blobName.Replace('/', Path.DirectorySeparatorChar).Replace('\\', Path.DirectorySeparatorChar));
            if (!File.Exists(source))
            {
                throw new FileNotFoundException(string.Format("No blob {0}.", blobName), source);
            }
            if (size >= 0 && new FileInfo(source).Length != size)
            {
                throw new InvalidDataException(string.Format("Blob {0} has {1} bytes, not {2}.", blobName, new FileInfo(source).Length, size));
            }
            return ReadOnlyCopy(source);
        }

        public string GetCopyOfStreamForUpdate(Guid amItemId, string streamName)
        {
            string copy = TempFile();
            string source = StreamPath(amItemId, streamName);
            if (File.Exists(source))
            {
                File.Copy(source, copy, true);
            }
            else
            {
                File.WriteAllBytes(copy, new byte[0]);
            }
            return copy;
        }

        public void UpdateStream(Guid amItemId, string streamName, string sourceFile, bool deleteSourceFile)
        {
            byte[] content = File.ReadAllBytes(sourceFile);
            if (deleteSourceFile)
            {
                File.Delete(sourceFile);
            }
            string target = StreamPath(amItemId, streamName);
            _pending.Add(() =>
            {
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.WriteAllBytes(target, content);
            });
        }

        public void DeleteItem(Guid amItemId)
        {
            string folder = ItemFolder(amItemId);
            _pending.Add(() =>
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            });
        }

        public void CopyItem(Guid sourceItemId, Guid destinationItemId)
        {
            string source = ItemFolder(sourceItemId);
            string target = ItemFolder(destinationItemId);
            _pending.Add(() =>
            {
                Directory.CreateDirectory(target);
                if (Directory.Exists(source))
                {
                    foreach (string file in Directory.GetFiles(source))
                    {
                        File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
                    }
                }
            });
        }

        public void Commit()
        {
            foreach (var change in _pending)
            {
                change();
            }
            _pending.Clear();
        }

        public void Rollback()
        {
            _pending.Clear();
        }

        public void UpdateConfiguration(string defaultDatastore, string localFolderPath, string sqlConnectionString, string storageConnectionString, string storageContainerName)
        {
            DefaultDatastore = defaultDatastore;
            LocalFolderPath = localFolderPath;
            SqlConnectionString = sqlConnectionString;
            StorageConnectionString = storageConnectionString;
            StorageContainerName = storageContainerName;
        }

        public string DefaultDatastore { get; private set; }
        public string LocalFolderPath { get; private set; }
        public string SqlConnectionString { get; private set; }
        public string StorageConnectionString { get; private set; }
        public string StorageContainerName { get; private set; }

        public int ProcessId
        {
            get { return Process.GetCurrentProcess().Id; }
        }

        private string DatastoreFolder
        {
            get
            {
                if (!IsOpen && Datastore == null)
                {
                    throw new InvalidOperationException("OpenConnection has not been called.");
                }
                return Path.Combine(LocalFolderPath, Datastore);
            }
        }

        private string ItemFolder(Guid amItemId)
        {
            return Path.Combine(DatastoreFolder, amItemId.ToString("D"));
        }

        private string StreamPath(Guid amItemId, string streamName)
        {
            return Path.Combine(ItemFolder(amItemId), streamName);
        }

        private string TempFile()
        {
            string folder = Path.Combine(LocalFolderPath, "temp");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, Guid.NewGuid().ToString("N"));
        }

        private string ReadOnlyCopy(string source)
        {
            string copy = TempFile();
            File.Copy(source, copy);
            File.SetAttributes(copy, FileAttributes.ReadOnly);
            return copy;
        }
    }
}
