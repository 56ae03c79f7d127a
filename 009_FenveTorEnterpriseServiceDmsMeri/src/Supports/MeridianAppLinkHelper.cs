namespace FenveTor.EnterpriseService.Dms.Meridian.Supports
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Xml;
    using FenveTor.IxvoRa.Meridian.Client;
    using FenveTor.IxvoRa.Meridian.Server;

    /// <summary>
    /// Reads CAD add-in INI files kept in the vault and the per-document "MultiTB" stream to list
    /// and look up sheet and title-block properties.
    /// </summary>
    public static class MeridianAppLinkHelper
    {
        #region Multiple sheet & Multiple title blocks

        private const string AutocadLink_ConfigFileName = "AMAcad.ini";
        private const string AutocadLink_ConfigSectionSettings = "Settings";
        private const string AutocadLink_ConfigKeyMultiTitles = "MultipleTitleBlocks";
        private const string AutocadLink_ConfigKeyAliases = "Aliases";
        private const string RevitLink_ConfigFileName = "AMRevit.ini";
        private const string RevitLink_ConfigSectionPropMap = "PropertyMap";
        private const string RevitLink_ConfigMultipleSheets = "Multiple Sheets";
        // MultiTB stream name in amdocument storage file
        private const string PropStorage_MultiTBStreamName = "MultiTB";
        private const string PropStorage_TagNameProperties = "Properties";
        private const string PropStorage_AttributeLayoutName = "Layout";

        /// <summary>
        /// Get Multiple Title block property display name list of specified product datastore
        /// </summary>
        /// <param name="repository">datastore connection to use</param>
        /// <returns>list of property names</returns>
        public static List<string> GetACADLayoutPropertyNames (BCRepository repository)
        {
            var propValueList = new List<string>();
            string strConfigFile = null;
            using (var utility = new BCFileInVault(repository))
            {
                //Read configuration file from datastore
                strConfigFile = utility.ReadFromVault(AutocadLink_ConfigFileName);
            }

            //Analysis configuration file
            var configFile = new ConfigurationFile(strConfigFile);
            // The value is a comma-separated list of section names, one section per title block.
            var titleBlocks = configFile.ReadKeyValue(AutocadLink_ConfigSectionSettings, AutocadLink_ConfigKeyMultiTitles);
            if (string.IsNullOrWhiteSpace(titleBlocks))
            {
                return propValueList;
            }

            // string.Split never returns null or an empty array, so the two checks below never
            // return early.
            var sections = titleBlocks.Split(',');
            if (sections == null)
            {
                return propValueList;
            }
            if (sections.Length == 0)
            {
                return propValueList;
            }

            // for each title block, read Aliases value and convert to the first property name
            foreach (string section in sections)
            {
                if (!string.IsNullOrWhiteSpace(section))
                {
                    var strSection = section.Trim();
                    // title block section
                    var keys = configFile.ReadSectionKeys(strSection);
                    if (keys != null)
                    {
                        foreach (var key in keys)
                        {
                            // The Aliases key holds aliases, not a property mapping, so it must
                            // not add a property name.
                            if (string.Compare(key, AutocadLink_ConfigKeyAliases, true) == 0)
                            {
                                // skip "Aliases" key
                                continue;
                            }
                            // Only the text before the first comma is kept as the property name;
                            // for "Title, Drawing title" the name is "Title".
                            var pairs = configFile.ReadKeyValue(strSection, key);
                            if (!string.IsNullOrWhiteSpace(pairs))
                            {
                                // comma (,) is separator of value list.
                                int iEndOfItem = pairs.IndexOf(',');
                                if (iEndOfItem >= 0)
                                {
                                    pairs = pairs.Remove(iEndOfItem).Trim();
                                }
                                // A value that starts with a comma leaves an empty name, which is
                                // dropped.
                                if (!string.IsNullOrWhiteSpace(pairs))
                                {
                                    // property name
                                    propValueList.Add(pairs);
                                }
                            }
                        }
                    }
                }
            }

            // Duplicates across title blocks are kept, and order follows the section list, then
            // the key order in the file.
            return propValueList;
        }

        /// <summary>
        /// Get Revit Multiple sheet property names
        /// </summary>
        /// <param name="repository">datastore connection to use</param>
        /// <returns>list of property names</returns>
        public static List<string> GetRevitLayoutPropertyNames (BCRepository repository)
        {
            // Returns an empty list, never null, when the PropertyMap section is missing.
            var propValueList = new List<string>();
            string strConfigFile = null;
            using (var utility = new BCFileInVault(repository))
            {
                //Read configuration file from datastore
                strConfigFile = utility.ReadFromVault(RevitLink_ConfigFileName);
            }

            //Analysis configuration file
            var configFile = new ConfigurationFile(strConfigFile);
            // section key
            var keys = configFile.ReadSectionKeys(RevitLink_ConfigSectionPropMap);
            if (keys == null)
            {
                return propValueList;
            }

            // for each key, find out 'multiple sheets' element
            foreach (var key in keys)
            {
                if (!string.IsNullOrWhiteSpace(key))
                {
                    // Only keys of the form "Multiple Sheets.<name>" count; a key with no dot is
                    // skipped.
                    var splits = key.Split('.');
                    // check section name
                    if (splits != null && splits.Length >= 2)
                    {
                        // The section prefix is matched ignoring case and surrounding spaces.
                        if (string.Compare(splits[0].Trim(), RevitLink_ConfigMultipleSheets, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // multiple sheet section
                            string pairs = configFile.ReadKeyValue(RevitLink_ConfigSectionPropMap, key);
                            // convert pines
                            var propnames = pairs == null ? null : pairs.Split('.');
                            // found property name
                            if (propnames != null && propnames.Length >= 1 && !string.IsNullOrWhiteSpace(propnames[0]))
                            {
                                // Only the part of the value before the first dot is used,
                                // trimmed; for "Sheet Title.Value" the name is "Sheet Title".
                                propValueList.Add(propnames[0].Trim());
                            }
                        }
                    }
                }
            }

            return propValueList;
        }

        /// <summary>
        /// Get list of multiple sheet/multiple titlebock property names
        /// </summary>
        /// <param name="repository">datastore connection to use</param>
        /// <returns>list of property names</returns>
        public static List<string> GetLayoutPropertyNames (BCRepository repository)
        {
            // The AutoCAD list is never null, so the Revit names are always appended after the
            // AutoCAD names, and duplicates are not removed.
            List<string> propValueList = GetACADLayoutPropertyNames(repository);
            if (propValueList == null)
            {
                propValueList = GetRevitLayoutPropertyNames(repository);
            }
            else
            {
                propValueList.AddRange(GetRevitLayoutPropertyNames(repository));
            }

            return propValueList;
        }
        #endregion

        #region Inner class

        /// <summary>
        /// Analysis INI configurationfile 
        /// </summary>
        public class ConfigurationFile
        {
            #region field

            /// <summary>
            /// INI Path name
            /// </summary>
            private string m_iniPath;
            #endregion

            #region DllImport

            /// <summary>
            /// Read Configuration key values
            /// </summary>
            /// <param name="section">section name</param>
            /// <param name="key">key</param>
            /// <param name="defaults">if key value is empty then use this value</param>
            /// <param name="buffer">value char[]</param>
            /// <param name="bufSize">char[] size</param>
            /// <param name="iniPath">configfile path</param>
            /// <returns>char size of readed string</returns>
            [DllImport("kernel32", CharSet = CharSet.Unicode)]
            static extern int GetPrivateProfileString (
                string section,
                string key,
                string defaults,
                IntPtr buffer,
                int bufSize,
                string iniPath
               );
            #endregion

            #region constructor

            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="iniPath">Configfile name</param>
            public ConfigurationFile (string iniPath)
            {
                // Fails early so that GetPrivateProfileString is never pointed at an empty or
                // missing path.
                if (string.IsNullOrWhiteSpace(iniPath))
                {
                    throw new ArgumentNullException("iniPath");
                }

                if (!File.Exists(iniPath))
                {
                    throw new FileNotFoundException(iniPath);
                }

                this.m_iniPath = iniPath;
            }
            #endregion

            #region Configuration file methods

            /// <summary>
            /// Read all keys from section
            /// </summary>
            /// <param name="section">section name</param>
            /// <returns>all key arrays</returns>
            public string[] ReadSectionKeys (string section)
            {
                // A null key would make the read return every key of the section, so the section
                // itself must be named.
                if (string.IsNullOrWhiteSpace(section))
                {
                    throw new ArgumentException("section");
                }

                // With a null key the buffer holds the key names separated by NUL characters,
                // which the split below turns into an array.
                string value = this.ReadLargeProfileString(section, null);
                if (value == null)
                {
                    return null;
                }

                // Trailing NULs can leave an empty last entry; callers skip blank keys.
                var keys = value.Split('\0');
                for (int i = 0; i < keys.Length; i++)
                {
                    keys[i] = keys[i].Trim();
                }

                return keys;
            }

            /// <summary>
            /// Read values from section.key
            /// </summary>
            /// <param name="section">section name</param>
            /// <param name="key">key name</param>
            /// <returns>value of section.key</returns>
            public string ReadKeyValue (string section, string key)
            {
                // A null key would switch the read into key-list mode, so both names are required
                // here.
                if (string.IsNullOrWhiteSpace(section) || string.IsNullOrWhiteSpace(key))
                {
                    throw new ArgumentException("section or key");
                }

                return this.ReadLargeProfileString(section, key);
            }

            /// <summary>
            /// Load ini and fetch values
            /// </summary>
            /// <param name="section">Section name</param>
            /// <param name="key">key name</param>
            /// <returns></returns>
            private string ReadLargeProfileString (string section, string key)
            {
                // GetPrivateProfileString reports a full buffer as size-1 for one value and size-2
                // for a double-NUL key list, so the reserve tells a complete read from a truncated
                // one.
                int reserveLength = (section != null) && (key != null) ? 1 : 2;

                // Counts are in characters; the buffer is allocated at 2 bytes per char for the
                // Unicode call.
                int iBufferLen = 256;
                IntPtr ptr = Marshal.AllocCoTaskMem(iBufferLen * 2);
                string value = null;
                try
                {
                    int iReadLen = 0;
                    // Repeats the read with a buffer 256 characters larger each time until the
                    // result fits below the truncation mark.
                    while ((iReadLen = ConfigurationFile.GetPrivateProfileString(
                        section,
                        key,
                        string.Empty,
                        ptr,
                        iBufferLen,
                        this.m_iniPath)) >= iBufferLen - reserveLength)
                    {
                        // Defensive exit; a zero result is already below the loop condition.
                        if (iReadLen == 0)
                        {
                            break;
                        }

                        // max configuration size is 25600 characters. so over this size, it means configuration file is invalid	
                        if (iBufferLen >= 25600)
                        {
                            iReadLen = 0;
                            break;
                        }
                        // retry
                        ptr = Marshal.ReAllocCoTaskMem(ptr, (iBufferLen += 256) * 2);
                    }

                    // A missing key or section returns the empty default with length 0, and the
                    // method then returns null.
                    if (iReadLen > 0)
                    {
                        // convert ptr to string
                        value = Marshal.PtrToStringUni(ptr, iReadLen - reserveLength + 1).Trim();
                    }
                }
                finally
                {
                    // free memroy
                    Marshal.FreeCoTaskMem(ptr);
                }

                return value;
            }
            #endregion
        }

        /// <summary>
        /// Analysis publishing redlines layout properties(document file "MultiTB" structure).
        /// </summary>
        public class DocumentLayoutProperties
        {
            #region field

            /// <summary>
            /// layout properties Node in XmlDocment
            /// </summary>
            private XmlNode m_layoutProperties;
            #endregion

            #region public method

            /// <summary>
            /// Get Layout redlines file
            /// </summary>
            /// <param name="bcDocument">Document to publish redlines</param>
            /// <returns>true:success load , false:fail</returns>
            public bool LoadFromBCDocument (BCDocument bcDocument)
            {
                // Cleared first so a failed load leaves GetLayoutPropertyValue returning null.
                this.m_layoutProperties = null;
                string xmlPath = null;

                using (var utility = new BCDocumentUI(bcDocument))
                {
                    // get "MultiTB" strage stream to local
                    xmlPath = utility.GetStreamFile(PropStorage_MultiTBStreamName);
                }

                // MualtiTB stream not found
                if (string.IsNullOrWhiteSpace(xmlPath))
                {
                    return false;
                }

                if (!File.Exists(xmlPath))
                {
                    return false;
                }

                // set the properties Node of MultiTB
                XmlDocument document = new XmlDocument();
                // External entities and DTDs are not resolved while loading the stream copy.
                document.XmlResolver = null;
                document.Load(xmlPath);
                // read-only protection
                System.IO.FileAttributes attributes = System.IO.File.GetAttributes(xmlPath);
                // The extracted stream file may be read-only, and File.Delete would throw without
                // clearing the flag.
                if ((attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                {
                    File.SetAttributes(xmlPath, attributes & ~System.IO.FileAttributes.ReadOnly);
                }

                // The temporary copy is removed once parsed; the node tree stays in memory.
                File.Delete(xmlPath);
                XmlNodeList xmlNodeList = document.GetElementsByTagName(PropStorage_TagNameProperties);
                if (xmlNodeList.Count < 1)
                {
                    return false;
                }

                // Get 'Properties' node
                this.m_layoutProperties = xmlNodeList[0];
                return true;
            }

            /// <summary>
            /// Fetch layout property value
            /// </summary>
            /// <param name="layoutName">Layout name</param>
            /// <param name="propDefName">Property Definition name</param>
            /// <returns></returns>
            public string GetLayoutPropertyValue (string layoutName, string propDefName)
            {
                if (string.IsNullOrWhiteSpace(layoutName))
                {
                    throw new ArgumentException("layoutName");
                }

                if (string.IsNullOrWhiteSpace(propDefName))
                {
                    throw new ArgumentException("propDefName");
                }

                if (this.m_layoutProperties == null)
                {
                    return null;
                }

                string resultValue = null;

                //Roop into child nodes
                foreach (XmlNode xmlNode in m_layoutProperties.ChildNodes)
                {
                    //Check attribute value of "Layout"
                    XmlAttributeCollection attributes = xmlNode.Attributes;
                    XmlAttribute layoutAttribute = attributes[PropStorage_AttributeLayoutName];
                    // Layout names compare ignoring case; blank Layout attributes never match.
                    if (layoutAttribute != null && !string.IsNullOrWhiteSpace(layoutAttribute.Value) && string.Compare(layoutAttribute.Value, layoutName, true) == 0)
                    {
                        //layout name == attribute name
                        XmlAttribute attribute = attributes[propDefName];
                        // If the first matching layout lacks the property, later layouts with the
                        // same name are still searched.
                        if (attribute != null)
                        {
                            //Found property attribute
                            resultValue = attribute.Value;
                            break;
                        }
                    }
                }

                // Null means no loaded data, no matching layout, or no such attribute.
                return resultValue;
            }
            #endregion
        }
        #endregion

    }
}
