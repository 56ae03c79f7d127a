using System;
using System.Web;
using System.Text;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Owin.Security.OpenIdConnect;
using Microsoft.Owin.Security.Cookies;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.Hyperion.Business.WebApi;
using FenveTor.Hyperion.Supports;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Supports;
using ExcelDataReader;

namespace FenveTor.Hyperion.LocalDtos
{
    #region AuditTrailColumnDto class

    [Serializable]
    public class AuditTrailColumnDto
    {
        public AuditRecordProperty Property { get; set; }
        public string Name { get; set; }
        public string Caption { get; set; }
        public bool IsVisible { get; set; }
        public AuditTrailColumnDto() { }
    }

    #endregion

    #region DmsAgile class

    /// <summary>
    /// One flat shape for every repository kind, with Category choosing which fields count. Several
    /// fields change meaning by kind: Domain is the server for Explorer and Meridian, the workspace
    /// ID for ProjectPortal and the cabinet for Documentum. DataStore is the library title for
    /// SharePoint, the workspace title for ProjectPortal and the docbase for Documentum.
    /// </summary>
    [Serializable]
    public class DmsAgileSpec
    {
        //for file system repo
        public string FolderPath { get; set; }
        //for file system repo
        public string MetaDataExcelFilePath { get; set; }
        //for file system repo
        public FileSystemMetaDataKind MetaDataType { get; set; }
        //for file system repo
        public FileSystemDbMetaData MetaDataOleDb { get; set; }

        public string Name { get; set; }
        public string SiteUrl { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string ClientID { get; set; }
        public string ClientSecret { get; set; }
        public string AuthenticationOAuth2 { get; set; }

        //for explorer repository and meridian
        public string Domain { get; set; }
        //for meridian
        public string PrimaryPath { get; set; }
        //for explorer
        public string DatabaseName { get; set; }
        //for explorer
        public bool IntegratedSecurity { get; set; }
        //for explorer
        public DbProviderCategory DatabaseCategory { get; set; }

        //for sharepoint
        public SharePointAuthenticationKind AuthenticationMode { get; set; }

        //generic: sharepoint y meridian
        public string DataStore { get; set; }

        //discriminator
        public DmsCategory Category { get; set; }

        /// <summary>
        /// Strings start empty and enums start at Invalid, so unused fields serialize as empty
        /// values. The file-system fields and Category keep their type defaults.
        /// </summary>
        public DmsAgileSpec()
        {
            Name = string.Empty;
            SiteUrl = string.Empty;
            UserName = string.Empty;
            Password = string.Empty;
            Domain = string.Empty;
            PrimaryPath = string.Empty;
            DatabaseName = string.Empty;
            IntegratedSecurity = false;
            DatabaseCategory = DbProviderCategory.Invalid;
            AuthenticationMode = SharePointAuthenticationKind.Invalid;
            DataStore = string.Empty;
            PrimaryPath = String.Empty;
            ClientID = String.Empty;
            ClientSecret = String.Empty;
            AuthenticationOAuth2 = String.Empty;
        }

        /// <summary>
        /// Throws on null. spec is cast by its Category, so it must be the matching subclass or the
        /// cast throws. A category not listed here gives a result with only Category set.
        /// </summary>
        public static DmsAgileSpec ToBlackBox(DmsSpecification spec)
        {
            if (spec == null) throw new ArgumentNullException("spec");
            
            //Adaptar de acuerdo al tipo.
            var result = new DmsAgileSpec() { Category = spec.Category };
            if (spec.Category == DmsCategory.Explorer)
            {
                var bboxSpec = ((ExplorerSpecification)spec);
                result.Name = bboxSpec.Name;
                result.Domain = bboxSpec.ServerName;
                result.DatabaseCategory = bboxSpec.DatabaseCategory;
                result.DatabaseName = bboxSpec.DatabaseName;
                result.IntegratedSecurity = bboxSpec.IntegratedSecurity;
                result.UserName = bboxSpec.UserName;
                result.Password = bboxSpec.Password;
            }
            else if (spec.Category == DmsCategory.Meridian)
            {
                var bboxSpec = ((MeridianSpecification)spec);
                result.Name = bboxSpec.Name;
                result.Domain = bboxSpec.Server;
                result.DataStore = bboxSpec.DataStore;
                result.PrimaryPath = bboxSpec.StreamRoot;
            }
            else if (spec.Category == DmsCategory.Meridian360)
            {
                var bboxSpec = ((Meridian360Specification)spec);
                result.Name = bboxSpec.Name;
                result.UserName = bboxSpec.UserName;
                result.Password = bboxSpec.UnsafePassword;
            }
            else if (spec.Category == DmsCategory.SharePoint)
            {
                var bboxSpec = ((SharePointSpecification)spec);
                result.Name = bboxSpec.Name;
                result.SiteUrl = bboxSpec.SiteUrl;
                result.AuthenticationMode = bboxSpec.Authentication;
                result.UserName = bboxSpec.UserName;
                result.Password = bboxSpec.UnsafePassword;

                result.DataStore = bboxSpec.LibraryTitle;

                result.ClientID = bboxSpec.ClientID;
                result.ClientSecret = bboxSpec.ClientSecret;
                result.AuthenticationOAuth2 = bboxSpec.AuthenticationOAuth2;
            }
            else if (spec.Category == DmsCategory.ProjectPortal)
            {
                var bboxSpec = ((ProjectPortalSpecification)spec);
                result.Name = bboxSpec.Name;
                result.SiteUrl = bboxSpec.SiteAddress;
                result.UserName = bboxSpec.UserName;
                result.Password = bboxSpec.UnsafePassword;
                result.Domain = bboxSpec.WorkspaceId;
                result.DataStore = bboxSpec.WorkspaceTitle;
            }
            else if (spec.Category == DmsCategory.FileSystem)
            {
                var bboxSpec = ((FileSystemSpecification)spec);
                // A file-system spec has no name of its own here, so its folder path also serves
                // as Name.
                result.Name = bboxSpec.FolderPath;
                result.FolderPath = bboxSpec.FolderPath;
                result.MetaDataExcelFilePath = bboxSpec.MetaDataExcelFilePath;
                result.MetaDataType = bboxSpec.MetaDataType;
                result.MetaDataOleDb = bboxSpec.MetaDataOleDb;
            }
            else if (spec.Category == DmsCategory.Documentum)
            {
                var bboxSpec = (DocumentumSpecification) spec;
                result.Name = bboxSpec.Name;
                result.SiteUrl = bboxSpec.ServerUrl;
                result.Domain = bboxSpec.CabinetName;
                result.DataStore = bboxSpec.Docbase;
                result.UserName = bboxSpec.UserName;
                result.Password = bboxSpec.UnsafePassword;
            }

            return result;
        }
        /// <summary>
        /// Reverse of ToBlackBox, with the same field-to-meaning mapping. Returns null for any
        /// category not listed.
        /// </summary>
        public static DmsSpecification ToWhiteBox(DmsAgileSpec agile)
        {
            if (agile == null) throw new ArgumentNullException("agile");

            DmsSpecification result = null;

            if (agile.Category == DmsCategory.Explorer)
            {
                var newSpec = new ExplorerSpecification
                {
                    Category = DmsCategory.Explorer,
                    Name = agile.Name,
                    ServerName = agile.Domain,
                    DatabaseCategory = agile.DatabaseCategory,
                    DatabaseName = agile.DatabaseName,
                    IntegratedSecurity = agile.IntegratedSecurity,
                    UserName = agile.UserName,
                    Password = agile.Password,
                };
                result = newSpec;
            }
            else if (agile.Category == DmsCategory.Meridian)
            {
                var newSpec = new MeridianSpecification
                {
                    DataStore = agile.DataStore,
                    Server = agile.Domain,
                };
                // With no server given, the server is taken from the text after the first '@' in
                // Name. For example, "vault@srv01" gives "srv01" and "a@b@c" gives "b". A name
                // without '@' leaves the server empty.
                if(newSpec.Server.IsNullOrEmpty())
                {
                    var splitted = agile.Name.Split('@');
                    if (splitted.Length > 1)
                    {
                        newSpec.Server = splitted[1];
                    }
                }
                newSpec.Name = agile.Name;
                newSpec.StreamRoot = agile.PrimaryPath;
                result = newSpec;
            }
            else if (agile.Category == DmsCategory.Meridian360)
            {
                var newSpec = new Meridian360Specification
                {
                    Name = agile.Name,
                    UserName = agile.UserName,
                    UnsafePassword = agile.Password,
                };
                result = newSpec;
            }
            else if (agile.Category == DmsCategory.SharePoint)
            {
                var newSpec = new SharePointSpecification
                {
                    Name = agile.Name,
                    SiteUrl = agile.SiteUrl,
                    UserName = agile.UserName,
                    UnsafePassword = agile.Password,
                    LibraryTitle = agile.DataStore,
                    Authentication = agile.AuthenticationMode,
                    ClientID = agile.ClientID,
                    ClientSecret = agile.ClientSecret,
                    AuthenticationOAuth2 = agile.AuthenticationOAuth2
                };
                result = newSpec;
            }
            else if (agile.Category == DmsCategory.ProjectPortal)
            {
                var newSpec = new ProjectPortalSpecification
                {
                    Name = agile.Name,
                    SiteAddress = agile.SiteUrl,
                    UserName = agile.UserName,
                    UnsafePassword = agile.Password,
                    WorkspaceId = agile.Domain,
                    WorkspaceTitle = agile.DataStore
                };
                result = newSpec;
            }
            else if (agile.Category == DmsCategory.FileSystem)
            {
                var newSpec = new FileSystemSpecification
                {
                    Name = agile.Name,
                    FolderPath = agile.FolderPath,
                    MetaDataExcelFilePath = agile.MetaDataExcelFilePath,
                    MetaDataType = agile.MetaDataType,
                    MetaDataOleDb = agile.MetaDataOleDb
                };
                result = newSpec;
            }
            else if (agile.Category == DmsCategory.Documentum)
            {
                var newSpec = new DocumentumSpecification
                {
                    Name = agile.Name,
                    Docbase = agile.DataStore,
                    UserName = agile.UserName,
                    UnsafePassword = agile.Password,
                    CabinetName = agile.Domain,
                    ServerUrl = agile.SiteUrl
                };
                result = newSpec;
            }

            return result;
        }
        /// <summary>
        /// Writes the XML form as UTF-8. FromByteArray expects exactly these bytes.
        /// </summary>
        public static byte[] ToByteArray(DmsAgileSpec spec)
        {
            return Encoding.UTF8.GetBytes(SerializationHelper.XmlSerialize(spec));
        }
        public static DmsAgileSpec FromByteArray(byte[] buffer)
        {
            return SerializationHelper.XmlDeserialize<DmsAgileSpec>(Encoding.UTF8.GetString(buffer));
        }
        /// <summary>
        /// Same XML as ToByteArray, but kept as a string with no byte step.
        /// </summary>
        public static string Encode(DmsAgileSpec agile)
        {
            return SerializationHelper.XmlSerialize(agile);
        }
        public static DmsAgileSpec Decode(string encodedData)
        {
            return SerializationHelper.XmlDeserialize<DmsAgileSpec>(encodedData);
        }

        /// <summary>
        /// Identity is only Category plus the converted spec's display text. Fields that do not
        /// appear in that text do not affect equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            var p = obj as DmsAgileSpec;
            if ((object)p == null)
                return false;

            return UniqueID == p.UniqueID;
        }
        public bool Equals(DmsAgileSpec p)
        {
            if ((object)p == null)
                return false;

            return UniqueID == p.UniqueID;
        }
        /// <summary>
        /// Hashed from the same UniqueID, so equal specs always share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return UniqueID.GetHashCode();
        }
        /// <summary>
        /// Compares by UniqueID like Equals. Two nulls are equal; one null is not.
        /// </summary>
        public static bool operator ==(DmsAgileSpec a, DmsAgileSpec b)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            return a.UniqueID == b.UniqueID;
        }
        public static bool operator !=(DmsAgileSpec a, DmsAgileSpec b)
        {
            return !(a == b);
        }
        public override string ToString()
        {
            return UniqueID;
        }
        /// <summary>
        /// Rebuilds the full specification on every read. For a Meridian spec this yields
        /// "Meridian:" followed by its display text. Category must be one ToWhiteBox handles,
        /// because its result is dereferenced.
        /// </summary>
        public string UniqueID
        {
            get
            {
                var spec = ToWhiteBox(this);
                var specDisplayName = spec.ToString();
                return $"{Category.ToString()}:{specDisplayName}";
            }
        }
        public string DisplayName
        {
            get
            {
                var spec = ToWhiteBox(this);
                return spec.ToString();
            }
        }
    }

    #endregion

    #region EasyBag class
    [Serializable]
    public class EasyBag
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Images { get; set; }
        public string CssImages { get; set; }
        public EasyBag() { }
    }

    #endregion

    [Serializable]
    public class BCESLocDto
    {
        public const int DEFAULT_PORT = 8686;

        public BCESLocDto() { }
        public string MachineName { get; set; }
        public int Port { get; set; }
        public string UPN { get; set; }
    }
}
