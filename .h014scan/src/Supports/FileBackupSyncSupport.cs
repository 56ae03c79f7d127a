namespace FenveTor.Hyperion.Supports
{
    using System.IO;
    using System.Web.Hosting;

    /// <summary>
    /// Keeps a copy of the generated theme stylesheets and of the customer's own images under
    /// App_Data/Backup, so that files generated or uploaded on this site survive a redeployment
    /// of the web folder: missing files are restored from the copy, new ones are copied to it.
    /// </summary>
    public static class FileBackupSyncSupport
    {
        public static void SyncCSS()
        {
            if (!HostingEnvironment.IsHosted)
                return;
            var root = HostingEnvironment.MapPath("~");
            Sync(Path.Combine(root, "Themes", "CSS"), Path.Combine(root, "App_Data", "Backup", "CSS"), "*.css");
        }

        public static void SyncCustomImages(string rootPath)
        {
            Sync(Path.Combine(rootPath, "Images", "Custom"), Path.Combine(rootPath, "App_Data", "Backup", "Images"), "*.*");
        }

        private static void Sync(string folder, string backupFolder, string pattern)
        {
            Directory.CreateDirectory(folder);
            Directory.CreateDirectory(backupFolder);
            foreach (var file in Directory.GetFiles(backupFolder, pattern))
            {
                var target = Path.Combine(folder, Path.GetFileName(file));
                if (!File.Exists(target))
                    File.Copy(file, target);
            }
            foreach (var file in Directory.GetFiles(folder, pattern))
            {
                var target = Path.Combine(backupFolder, Path.GetFileName(file));
                if (!File.Exists(target) || File.GetLastWriteTimeUtc(target) < File.GetLastWriteTimeUtc(file))
                    File.Copy(file, target, true);
            }
        }
    }
}
