/*
 * Reads the built-in folder property definitions from an XML file embedded in the assembly.
 * GetFolderPropertyDefinitions gets a list from GetEmbeddedData, which deserializes it with
 * XmlSerializer, and copies each entry into a new DbPropertyDefinitionCollection.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using FenveTor.ExplorerServer.Data.DataTransferObjects;

namespace FenveTor.ExplorerServer.Data.Oracle.Resources
{
    internal class ResourceReader
    {
        private static string _OracleBuiltInFolderPropertyFileName = "OracleFolderProperties.xml";

        public static DbPropertyDefinitionCollection GetFolderPropertyDefinitions()
        {
            DbPropertyDefinitionCollection dpdc = new DbPropertyDefinitionCollection();
            var dpdList = GetEmbeddedData<List<DbPropertyDefinition>>(_OracleBuiltInFolderPropertyFileName);
            foreach (var dpd in dpdList)
            {
                dpdc.Add(dpd);
            }
            return dpdc;
        }

        private static T GetEmbeddedData<T>(string fileName) where T : new()
        {
            // The resource name is this class's namespace, a dot, then the file name. If no
            // resource has that name, the stream is null and the StreamReader constructor throws
            // ArgumentNullException.
            string resourceName = string.Format("{0}.{1}", typeof(ResourceReader).Namespace, fileName);
            using (StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName)))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
