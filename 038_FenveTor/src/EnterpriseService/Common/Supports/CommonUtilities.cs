/*
 * Standalone helpers for temp paths under a shared "BCTemp" folder, path joining, XML and binary
 * serialization to strings, bytes and files, reading one XML document out of a zip archive,
 * trimming a domain from a user name, and reading a file's product version. The class keeps no
 * state. GetTempFilePath builds on GetTempDirectory, and ExtractFromZipFile hands the extracted
 * text to Deserialize. Serialize and Deserialize both use UTF-8 for the string and byte
 * conversion, so a string from one reads back with the other.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using Ionic.Zip;

namespace FenveTor.EnterpriseService.Common.Supports
{
    public static class CommonUtilities
    {
        #region Temporary Files

        /// <summary>
        /// Gets a temp file path. This will start out using the temp directory, and you must choose a prefix.
        /// </summary>
        public static string GetTempFilePath(string prefix)
        {
            // The result is the temp directory, the trimmed prefix, an underscore and a 32-digit
            // hex GUID with no extension; e.g. prefix " report " gives ...\BCTemp\report_ followed
            // by 32 hex digits. Only the directory is created; no file is. A null prefix throws at
            // Trim.
            return Path.Combine(GetTempDirectory(), $"{prefix.Trim()}_{Guid.NewGuid().ToString("N")}");
        }

        public static string GetTempDirectory()
        {
            // Every temp path from this class shares this one subfolder of the user's temp path,
            // and it is created on first use so callers can write into it directly.
            string tempDirectoryPath = Path.Combine(Path.GetTempPath(), "BCTemp");

            if (!Directory.Exists(tempDirectoryPath))
            {
                Directory.CreateDirectory(tempDirectoryPath);
            }

            return tempDirectoryPath;
        }

        public static string GetTempFileName()
        {
            // Returns only a file name, with no directory: 32 hex digits plus ".tmp". The caller
            // chooses where it lives.
            return Guid.NewGuid().ToString("N") + ".tmp";
        }

        #endregion

        #region Maintenance Trigger utility methods

        /// <summary>
        /// Takes the directory part of messages[1], the second element, and creates it if absent.
        /// The array must hold at least two elements or the indexing throws.
        /// </summary>
        private static void EnsureDirectoryExistance(string[] messages)
        {
            string folderPath = Path.GetDirectoryName(messages[1]);
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
        }

        public static string PathCombine(string path1, string path2)
        {
            // Leading backslashes are stripped from path2 because Path.Combine returns a rooted
            // second path on its own. For example, ("C:\data", "\sub\a.txt") gives
            // C:\data\sub\a.txt instead of \sub\a.txt.
            return Path.Combine(path1, path2.TrimStart('\\'));
        }

        #endregion

        #region Serialization Methods
        public static byte[] BinarySerialize(Object data)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(ms, data);
                return ms.ToArray();
            }
        }

        //XML
        public static string Serialize<TDataType>(TDataType data) where TDataType : class
        {
            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer xs = new XmlSerializer(typeof(TDataType));
                xs.Serialize(ms, data);

                // The XML bytes are decoded as UTF-8, the same encoding Deserialize uses to turn
                // the string back into bytes.
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        /// <summary>
        /// There is no class constraint here, unlike Serialize, so value types can be written too;
        /// the bytes are returned exactly as the serializer wrote them.
        /// </summary>
        public static byte[] SerializeToBytes<TDataType>(TDataType data)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer xs = new XmlSerializer(typeof(TDataType));
                xs.Serialize(ms, data);

                return ms.ToArray();
            }
        }

        public static void SerializeToFile<TDataType>(TDataType data, string path)
            where TDataType : class
        {

            // The append argument is false, so an existing file is overwritten.
            using (StreamWriter sw = new StreamWriter(path, false))
            {
                XmlSerializer xs = new XmlSerializer(typeof(TDataType));
                xs.Serialize(sw, data);
            }
        }

        public static Object BinaryDeserialize(Byte[] serializedData)
        {
            Object obj = null;
            using (MemoryStream ms = new MemoryStream(serializedData))
            {
                try
                {
                    // The simple assembly format lets the formatter resolve types by assembly name
                    // without needing the exact assembly version that wrote the data.
                    obj = new BinaryFormatter
                    {
                        AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple
                    }.Deserialize(ms);
                }
                catch (Exception)
                {
                    throw;
                }
            }

            return obj;
        }

        /// <summary>
        /// There is no class constraint, so value types work too; the input is read as the XML
        /// bytes that SerializeToBytes produces.
        /// </summary>
        public static TDataType DeserializeFromBytes<TDataType>(byte[] serializedBytes)
        {
            TDataType returnValue = default;
            using (MemoryStream ms = new MemoryStream(serializedBytes))
            {
                XmlSerializer xs = new XmlSerializer(typeof(TDataType));
                returnValue = (TDataType)xs.Deserialize(ms);
            }

            return returnValue;
        }

        public static TDataType DeserializeFromFile<TDataType>(string path)
            where TDataType : class
        {
            TDataType returnValue = default;
            using (StreamReader sr = new StreamReader(path))
            {
                XmlSerializer xs = new XmlSerializer(typeof(TDataType));
                returnValue = (TDataType)xs.Deserialize(sr);

            }

            return returnValue;
        }

        public static TDataType Deserialize<TDataType>(string serializedString)
            where TDataType : class
        {
            TDataType returnValue = default;
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(serializedString)))
            {
                XmlSerializer xs = new XmlSerializer(typeof(TDataType));
                returnValue = (TDataType)xs.Deserialize(ms);
            }

            return returnValue;
        }

        public static T ExtractFromZipFile<T>(string zipFile,string fileToExtract) where T:class
        {
            using (ZipFile z = new ZipFile(zipFile))
            {
                // Takes the first entry whose name ends with fileToExtract, ignoring case. Because
                // this is suffix matching, "a.xml" also matches "dir/a.xml" or "data.xml". Null is
                // returned when nothing matches.
                var zEntry = z.FirstOrDefault(item => item.FileName.EndsWith(fileToExtract, StringComparison.OrdinalIgnoreCase));
                if (zEntry == null)
                {
                    return null;
                }

                using (var ms = new MemoryStream())
                {
                    // The entry is unpacked into memory and its bytes are read as UTF-8 XML
                    // through Deserialize, so the entry must hold a serialized T.
                    zEntry.Extract(ms);
                    return CommonUtilities.Deserialize<T>(Encoding.UTF8.GetString(ms.ToArray()));
                }
            }
        }

        #endregion Serialization Methods

        public static string GetUserNameWithoutDomain(string userName)
        {
            if (string.IsNullOrWhiteSpace(userName))
            {
                throw new ArgumentException("User Name");
            }

            string returnStr = userName.Trim();
            // if there is domain in username (e.g. TEST\user1)
            if (returnStr.Contains('\\'))
            {
                return returnStr.Substring(returnStr.IndexOf('\\') + 1);
            }

            // if the user name is emailaddress with domain in the portion after @ (e.g. user1@domain.com)
            if (returnStr.Contains('@'))
            {
                return returnStr.Substring(0, returnStr.IndexOf('@'));
            }

            return returnStr;

        }

        public static string GetProductVersionString(string szFullPath)
        {
            // Returns an empty string, rather than throwing, when the path is empty or the file
            // does not exist.
            string returnVersion = "";
            if (!String.IsNullOrEmpty(szFullPath) && File.Exists(szFullPath))
            {
                returnVersion = FileVersionInfo.GetVersionInfo(szFullPath).ProductVersion;
            }

            return returnVersion;
        }

    }
}
