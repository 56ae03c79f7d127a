namespace FenveTor.MeridianServices.Properties
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.Reflection;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        private List<ConfigurationElement> m_CEList = new List<ConfigurationElement>();

        public Settings()
        {
            string sExecutingAssemblyPath = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
            string sEntryExe = Path.GetFileNameWithoutExtension(sExecutingAssemblyPath);
            ExeConfigurationFileMap CurrentConfigFile = new ExeConfigurationFileMap();
            CurrentConfigFile.ExeConfigFilename = sExecutingAssemblyPath + ".config";
            try
            {
                Configuration cofig = ConfigurationManager.OpenMappedExeConfiguration(CurrentConfigFile, ConfigurationUserLevel.None);
                ClientSettingsSection appSettingsSection = (ClientSettingsSection)cofig.GetSectionGroup("applicationSettings").Sections[sEntryExe + ".Properties.Settings"];
                m_CEList.AddRange(appSettingsSection.Settings.Cast<ConfigurationElement>());
                ConnectionStringsSection OfficeStore = cofig.Sections.OfType<ConfigurationSection>().Where(section => section.GetType() == typeof(ConnectionStringsSection)).FirstOrDefault() as ConnectionStringsSection;
                m_CEList.AddRange(OfficeStore.ConnectionStrings.Cast<ConfigurationElement>());
            }
            catch { }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Unknown")]
        public string SMTPHost {
            get {
                return ((string)(this["SMTPHost"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("25")]
        public int SMTPPort
        {
            get
            {
                return ((int)(this["SMTPPort"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SMTPEnableSSL {
            get {
                return ((bool)(this["SMTPEnableSSL"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SMTPAuthType {
            get {
                return ((string)(this["SMTPAuthType"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SMTPUserName {
            get {
                return ((string)(this["SMTPUserName"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SMTPPassword {
            get {
                return ((string)(this["SMTPPassword"]));
            }
        }

        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }

        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
        public override object this[string PropertyName]
        {
            get
            {
                try
                {
                    ConfigurationElement theConfElem = m_CEList.Where(item => Convert.ToString(item.ElementInformation.Properties["name"].Value) == PropertyName).First();
                    if (theConfElem != null)
                    {
                        if (theConfElem.ElementInformation.Type == typeof(ConnectionStringSettings))
                            return ((ConnectionStringSettings)theConfElem).ConnectionString;
                        else if (theConfElem.ElementInformation.Type == typeof(SettingElement))
                            return Convert.ChangeType(((SettingElement)theConfElem).Value.ValueXml.InnerText, base[PropertyName].GetType());
                    }
                }
                catch { }
                return base[PropertyName];
            }
            set
            {
                base[PropertyName] = value;
            }
        }

    }
}
