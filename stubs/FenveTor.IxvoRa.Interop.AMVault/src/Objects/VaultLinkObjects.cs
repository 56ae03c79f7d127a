// Stand-in for the vault's COM type library AMVault (interop assembly FenveTor.IxvoRa.Interop.AMVault): what the vault link does with its settings.
namespace FenveTor.IxvoRa.Interop.AMVault
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using FenveTor.IxvoRa.Interop.AMEdm;

    /// <summary>
    /// The vault link opens the vault that its settings name, on the in-memory vault server, and
    /// keeps its settings in a file as "name=value" lines.
    /// </summary>
    public partial class AmVaultLinkClass
    {
        private static readonly string[] Settings = { "MachineName", "DataStoreName", "VaultName", "VaultDisplayName", "SectionAddress", "BaseLineID", "BaseLineDisplayName", "WorkPackageID", "WorkPackageDisplayName" };

        public object CreateVault(object options)
        {
            AMDocumentRepositoryClass repository = new AMDocumentRepositoryClass();
            object moment = !string.IsNullOrEmpty(BaseLineID) ? (object)BaseLineID : (DateTimeUTC.HasValue ? (object)DateTimeUTC.Value : Missing.Value);
            object workArea = WorkPackageID;
            repository.OpenRepositoryEx(DataStoreName, VaultName, ref moment, ref workArea, true, null, default(FenveTor.IxvoRa.Interop.AMOm.TRANSACTIONMODE), options);
            return repository;
        }

        public void SaveToFile(string fileName)
        {
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                foreach (string name in Settings)
                {
                    writer.WriteLine(name + "=" + State.Get<string>(name));
                }
                writer.WriteLine("WorkMode=" + WorkMode);
                if (DateTimeUTC.HasValue)
                {
                    writer.WriteLine("DateTimeUTC=" + DateTimeUTC.Value.ToString("o", CultureInfo.InvariantCulture));
                }
            }
        }

        public void LoadFromFile(string fileName)
        {
            DateTimeUTC = null;
            foreach (string line in File.ReadAllLines(fileName))
            {
                int separator = line.IndexOf('=');
                if (separator <= 0) continue;
                string name = line.Substring(0, separator);
                string value = line.Substring(separator + 1);
                if (name == "WorkMode") WorkMode = bool.Parse(value);
                else if (name == "DateTimeUTC") DateTimeUTC = DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                else if (Array.IndexOf(Settings, name) >= 0) State.Set(name, value.Length == 0 ? null : value);
            }
        }

        public bool IsBaseline
        {
            get { return !string.IsNullOrEmpty(BaseLineID); }
        }

        public bool IsWorkPackage
        {
            get { return !string.IsNullOrEmpty(WorkPackageID); }
        }

        public bool IsWorkMode
        {
            get { return WorkMode; }
        }

        public string get_DateTimeAsText(bool forCommandLine)
        {
            if (!DateTimeUTC.HasValue) return string.Empty;
            return forCommandLine ? DateTimeUTC.Value.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) : DateTimeUTC.Value.ToLocalTime().ToString(CultureInfo.CurrentCulture);
        }
    }

    /// <summary>The open-vault dialog: there is no window here, so showing it is cancelled.</summary>
    public partial class AMOpenVaultClass
    {
        public bool Show(int parentWindow)
        {
            return false;
        }
    }

    /// <summary>The context dialogs: there is no window here, so showing them is cancelled.</summary>
    public partial class AmContextDlgClass
    {
        public bool ShowDateTimeDlg(int parentWindow)
        {
            return false;
        }

        public bool ShowWorkAreaDlg(int parentWindow)
        {
            return false;
        }
    }
}
