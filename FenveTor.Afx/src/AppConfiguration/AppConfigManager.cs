using System;
using System.IO;
using System.Text;
using System.Web.Script.Serialization;

namespace FenveTor.Afx.Extensions.AppConfiguration
{
    /// <summary>
    /// Typed settings store: one settings object per type (and optional key), kept as JSON in
    /// the file "&lt;TypeName&gt;[.&lt;key&gt;].dat" under <see cref="DataPath"/>.
    /// </summary>
    public static class AppConfigManager
    {
        private static readonly object SyncRoot = new object();
        private static string _dataPath;

        /// <summary>
        /// Folder of the settings files; <see cref="ExecutionEnvironment.AppDataPath"/> unless set.
        /// </summary>
        public static string DataPath
        {
            get { return _dataPath ?? ExecutionEnvironment.AppDataPath; }
            set { _dataPath = value; }
        }

        public static bool HasConfiguration<T>(string key = null)
        {
            return File.Exists(GetFilePath(typeof(T), key));
        }

        /// <summary>
        /// Reads the stored settings; throws when none are stored.
        /// </summary>
        public static T GetConfiguration<T>(string key = null)
        {
            string path = GetFilePath(typeof(T), key);
            string json;
            lock (SyncRoot)
            {
                if (!File.Exists(path))
                {
                    throw new InvalidOperationException(string.Format("No configuration '{0}' is stored ({1}).", typeof(T).Name, path));
                }
                json = File.ReadAllText(path, Encoding.UTF8);
            }
            return new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Deserialize<T>(json);
        }

        /// <summary>
        /// Reads the stored settings, or returns new default settings when none are stored.
        /// </summary>
        public static T GetConfigurationOrDefault<T>(string key = null) where T : new()
        {
            return HasConfiguration<T>(key) ? GetConfiguration<T>(key) : new T();
        }

        public static void SetConfiguration<T>(T configuration, string key = null)
        {
            string path = GetFilePath(typeof(T), key);
            string json = new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Serialize(configuration);
            lock (SyncRoot)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // Written beside the file and moved over it, so a reader never sees half a file.
                string temp = path + ".tmp";
                File.WriteAllText(temp, json, Encoding.UTF8);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                File.Move(temp, path);
            }
        }

        private static string GetFilePath(Type type, string key)
        {
            string name = string.IsNullOrEmpty(key) ? type.Name : type.Name + "." + key;
            return Path.Combine(DataPath, name + ".dat");
        }
    }
}
