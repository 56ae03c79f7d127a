/*
 * Saves a Package manifest either as an Excel file through ExcelManifestWriter or as XML through
 * XmlSerializer, and reads manifests back only from XML. Reading chooses its path by file
 * extension: .manifest and .xml are deserialized, and any other extension is rejected.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages.MetaData;
using FenveTor.EnterpriseService.Packages.Properties;
using System;
using System.IO;
using System.Xml.Serialization;

namespace FenveTor.EnterpriseService.Packages.Support {
    public static class ManifestIO {
        /// <summary>
        /// Write package manifest to a file
        /// </summary>
        /// <param name="manifest">manifest object</param>
        /// <param name="filePath">file path</param>
        /// <param name="outputAsExcel">output as excel</param>
        /// <returns>a path to the output file</returns>
        public static string WriteManifestToFile(Package manifest, string filePath, bool outputAsExcel) {
            // Write failures on either path are rethrown with the target path in the message and
            // the original as inner exception.
            try {
                if (outputAsExcel) {
                    var cfw = new ExcelManifestWriter();
                    // The Excel writer returns its own output path, which is passed back to the
                    // caller in place of the requested one.
                    filePath = cfw.WriteToExcelFile(filePath, manifest);
                    return filePath;
                }

                // FileMode.Create replaces any existing file at the path.
                using (var fs = new FileStream(filePath, FileMode.Create)) {
                    XmlSerializer serializer = new XmlSerializer(typeof(Package));
                    serializer.Serialize(fs, manifest);
                }

                return filePath;
            } catch (Exception ex) {
                throw new Exception(string.Format(ImportPackageResources.ERR_WriteManifestToFile, filePath, ex.Message), ex);
            }
        }

        /// <summary>
        /// Load File Package previously created
        /// Use Extension to determine type
        /// </summary>
        /// <param name="filePath">package file path</param>
        /// <param name="profile">import profile</param>
        /// <returns></returns>
        public static Package ReadManifestFromFile(string filePath, ImportProfile profile) {
            // Existence is checked before the extension, so a missing file of any type raises
            // FileNotFoundException.
            if (!System.IO.File.Exists(filePath)) {
                throw new FileNotFoundException(filePath);
            }

            // The extension comparison ignores case, so ".XML" and ".Manifest" are accepted.
            if (".manifest".Equals(Path.GetExtension(filePath), StringComparison.OrdinalIgnoreCase) ||
                ".xml".Equals(Path.GetExtension(filePath), StringComparison.OrdinalIgnoreCase)) {
                try {
                    using (var sr = new FileStream(filePath, FileMode.Open, FileAccess.Read)) {
                        XmlSerializer serializer = new XmlSerializer(typeof(Package));
                        return serializer.Deserialize(sr) as Package;
                    }
                } catch (Exception ex) {
                    // Only deserialization errors are wrapped here; the exceptions for a missing
                    // file and an unsupported extension reach the caller unwrapped.
                    throw new Exception(string.Format(ImportPackageResources.ERR_ReadManifestFromFile, ex.Message), ex);
                }
            }

            // Excel files are not read back here, even though WriteManifestToFile can produce
            // them.
            throw new NotSupportedException("Unsupported file format. " + filePath);
        }
    }
}
