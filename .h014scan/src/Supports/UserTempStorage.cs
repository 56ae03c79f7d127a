namespace FenveTor.Hyperion.Supports
{
    using System;
    using System.IO;
    using System.Threading;

    /// <summary>
    /// Per-user temporary files (exports, uploads) under the system temp folder; a timer removes
    /// the files older than a day.
    /// </summary>
    public static class UserTempStorage
    {
        private static Timer _cleaner;

        public static string RootFolder => Path.Combine(Path.GetTempPath(), "Hyperion");

        public static string GetUserFolder(int userID)
        {
            var folder = Path.Combine(RootFolder, userID.ToString());
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static void StartCleaner()
        {
            if (_cleaner == null)
                _cleaner = new Timer(_ => Clean(TimeSpan.FromDays(1)), null, TimeSpan.Zero, TimeSpan.FromHours(1));
        }

        private static void Clean(TimeSpan maxAge)
        {
            if (!Directory.Exists(RootFolder))
                return;
            foreach (var file in Directory.GetFiles(RootFolder, "*", SearchOption.AllDirectories))
            {
                try
                {
                    if (DateTime.UtcNow - File.GetLastWriteTimeUtc(file) > maxAge)
                        File.Delete(file);
                }
                catch (IOException)
                {
                    // in use: removed on a later pass
                }
            }
        }
    }
}
