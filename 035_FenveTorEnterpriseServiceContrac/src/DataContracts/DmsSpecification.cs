/*
 * Defines the shared base for document-store connection specifications and a text encoding for
 * them. Each subclass sets its Category in its constructor and in its deserialization hook. Encode
 * writes that category plus a list of fields supplied by the subclass into an
 * <R><TYPE/><SPEC/></R> string. Decode reads the category back and hands the split field list to
 * the matching subclass decoder. Equals and GetHashCode treat two specs as the same when their
 * categories match and their names agree by the '@'-aware, case-insensitive rule in
 * s_fnIsTheSameDmsName.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
    /// <summary>
    /// The KnownType and XmlInclude lists name the same seven subclasses, so both the data-contract
    /// serializer and the XML serializer can handle them through this base type. A new subclass
    /// needs an entry in both lists and a case in both switches below.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = Constants.Namespace)]
    [KnownType(typeof(MeridianSpecification))]
    [KnownType(typeof(FileSystemSpecification))]
    [KnownType(typeof(ExplorerSpecification))]
    [KnownType(typeof(SharePointSpecification))]
    [KnownType(typeof(ProjectPortalSpecification))]
    [KnownType(typeof(DocumentumSpecification))]
    [KnownType(typeof(Meridian360Specification))]
    [XmlInclude(typeof(MeridianSpecification))]
    [XmlInclude(typeof(FileSystemSpecification))]
    [XmlInclude(typeof(ExplorerSpecification))]
    [XmlInclude(typeof(SharePointSpecification))]
    [XmlInclude(typeof(ProjectPortalSpecification))]
    [XmlInclude(typeof(DocumentumSpecification))]
    [XmlInclude(typeof(Meridian360Specification))]
    public abstract class DmsSpecification
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public bool Active { set; get; }

        /// <summary>
        /// Subclasses set this themselves. Encode and Decode pick the subclass codec from it, so a
        /// value that does not match the runtime type makes Encode's cast throw
        /// InvalidCastException.
        /// </summary>
        [DataMember]
        public DmsCategory Category { set; get; }

        [DataMember]
        public string Name { set; get; }

        [DataMember]
        public int SiteID { get; set; }

        /// <summary>
        /// Separates the fields inside the SPEC element. Decode splits a field value that itself
        /// contains this text into extra parts, which shifts every later index.
        /// </summary>
        public const string DATA_SEPERATOR = "[DATA_SEP_PATRN]";
        public override string ToString()
        {
            return Name;
        }
        /// <summary>
        /// These are virtual so a subclass can override them with its own data members, as the
        /// SharePoint spec does. In the base they are plain stored properties.
        /// </summary>
        [DataMember]
        public virtual string ClientID { set; get; }
        [DataMember]
        public virtual string ClientSecret { set; get; }
        [DataMember]
        public virtual string AuthenticationOAuth2 { set; get; }
        /// <summary>
        /// Builds
        /// &lt;R&gt;&lt;TYPE&gt;CATEGORY&lt;/TYPE&gt;&lt;SPEC&gt;part0[DATA_SEP_PATRN]part1...&lt;/SPEC&gt;&lt;/R&gt;.
        /// For a Meridian spec with Name V, DataStore DS and Server S, this gives
        /// &lt;R&gt;&lt;TYPE&gt;MERIDIAN&lt;/TYPE&gt;&lt;SPEC&gt;V[DATA_SEP_PATRN]DS[DATA_SEP_PATRN]S&lt;/SPEC&gt;&lt;/R&gt;.
        /// A null spec yields just &lt;R&gt;&lt;/R&gt;, which has no TYPE element for Decode to
        /// read.
        /// </summary>
        static string Encode(DmsSpecification spec)
        {
            // Note: Changing the structure or sequence of the fields in this model will affect the upgrade process.
            StringBuilder sb = new StringBuilder();
            if (spec != null)
            {
                sb.AppendFormat("<TYPE>{0}</TYPE>", spec.Category.ToString().ToUpperInvariant());

                List<string> lsParts = new List<string>();
                switch (spec.Category)
                {
                    case DmsCategory.Explorer:
                        lsParts.AddRange(ExplorerSpecification.EncodeExplorer((ExplorerSpecification)spec));
                        break;
                    case DmsCategory.Meridian:
                        lsParts.AddRange(MeridianSpecification.EncodeMeridian((MeridianSpecification)spec));
                        break;
                    case DmsCategory.SharePoint:
                        lsParts.AddRange(SharePointSpecification.Encode((SharePointSpecification)spec));
                        break;
                    case DmsCategory.FileSystem:
                        lsParts.AddRange(FileSystemSpecification.Encode((FileSystemSpecification)spec));
                        break;
                    case DmsCategory.ProjectPortal:
                        lsParts.AddRange(ProjectPortalSpecification.Encode((ProjectPortalSpecification)spec));
                        break;
                    case DmsCategory.Documentum:
                        lsParts.AddRange(DocumentumSpecification.Encode((DocumentumSpecification)spec));
                        break;
                    case DmsCategory.Meridian360:
                        lsParts.AddRange(Meridian360Specification.Encode((Meridian360Specification)spec));
                        break;
                    default:
                        throw new NotSupportedException(string.Format("The DMS \"{0}\" is not supported.", spec.Category));
                }
                // string.Join writes null parts as empty text, so a null field comes back from
                // Decode as an empty string rather than null.
                sb.AppendFormat("<SPEC>{0}</SPEC>", string.Join(DATA_SEPERATOR, lsParts.ToArray()));
            }
            return string.Format("<R>{0}</R>", sb);
        }
        /// <summary>
        /// Reverses Encode. XElement.Parse throws on text that is not well-formed XML. A missing
        /// TYPE or SPEC child makes the .Value read fail with a NullReferenceException before any
        /// category check.
        /// </summary>
        public static DmsSpecification Decode(string encodedString)
        {
            XElement rootElement = XElement.Parse(encodedString); // <R> element is the root element
            /// <TYPE></TYPE>
            DmsCategory dmsType;
            string strCategory = rootElement.Element("TYPE").Value;
            /// <SPEC></SPEC>
            string strEncodedSpec = rootElement.Element("SPEC").Value;

            // A TYPE value that does not parse to a DmsCategory stops decoding with an
            // ApplicationException.
            if (!EnumEx.TryParse(strCategory, true, out dmsType))
            {
                throw new System.ApplicationException("Invalid encoded string found while decoding DMS Specification");
            }

            // StringSplitOptions.None keeps empty parts, so every field keeps its index. For
            // example, V[DATA_SEP_PATRN][DATA_SEP_PATRN]S splits into "V", "" and "S", and the
            // server stays at [2].
            string[] detParts = strEncodedSpec.Split(new string[] { DATA_SEPERATOR }, StringSplitOptions.None);
            // The Explorer, Meridian, SharePoint, FileSystem, ProjectPortal and Meridian360
            // decoders check the part count themselves. When there are too few parts they return a
            // spec with only its defaults set instead of throwing.
            switch (dmsType)
            {
                case DmsCategory.Explorer:
                    /// [0] Provider Category [1] Explorer Name [2] Database Name [3] Server Name [4] Integrated Security [5] UserName [6] Password
                    return ExplorerSpecification.DecodeExplorer(detParts);

                case DmsCategory.Meridian:
                    /// [0] Meridian Vault Name [1] Data Store Name [2] Server Name
                    return MeridianSpecification.DecodeMeridian(detParts);

                case DmsCategory.SharePoint:
                    /// [0] Name [1] Site Url [2] LLibrary Title [3] Username [4] Password
                    return SharePointSpecification.Decode(detParts);

                case DmsCategory.FileSystem:
                    /// [0] Name [1] Root Path/Folder Name
                    return FileSystemSpecification.Decode(detParts);

                case DmsCategory.ProjectPortal:
                    /// [0] Site Address URL [1] Name [2] Username [3] Password [4] Workspace ID [5] Workspace Title
                    return ProjectPortalSpecification.Decode(detParts);

                case DmsCategory.Documentum:
                    /// [0] Name [1] Documentum repository name
                    return DocumentumSpecification.Decode(detParts);

                case DmsCategory.Meridian360:
                    /// [0] 360 Tenancy Sub-domain [1] User Name [2] Password
                    return Meridian360Specification.Decode(detParts);

                default:
                    throw new NotSupportedException(string.Format("The DMS \"{0}\" is not supported.", dmsType));
            }
        }

        /// <summary>
        /// When both names split on '@' into exactly two parts, the first parts must match ignoring
        /// case and the second parts go to MachineName.IsSameMachine. Otherwise the whole strings
        /// are compared ignoring case. Neither argument may be null, because Split is called on
        /// each.
        /// </summary>
        internal static bool s_fnIsTheSameDmsName(string vaultSpec1, string vaultSpec2)
        {
            bool isTheSame = false;
            //Case Insensitive Server and Datastore  name for Meridian in Repository
            string[] arrVault1 = vaultSpec1.Split('@');
            string[] arrVault2 = vaultSpec2.Split('@');
            // Example: "Docs@SRV1" and "docs@srv1" take this branch. "Docs" against "Docs@SRV1",
            // or a name with two '@' signs, falls to the whole-string comparison.
            if (arrVault1.Length == 2 && arrVault2.Length == 2)
            {
                if (string.Equals(arrVault1[0], arrVault2[0], StringComparison.OrdinalIgnoreCase))
                {
                    isTheSame = MachineName.IsSameMachine(arrVault1[1], arrVault2[1], true);
                }
            }
            else
            {
                isTheSame = string.Equals(vaultSpec1, vaultSpec2, StringComparison.OrdinalIgnoreCase);
            }

            return isTheSame;
        }

        /// <summary>
        /// ID, SiteID, Active and subclass fields play no part. Two specs of the same category
        /// whose names match by s_fnIsTheSameDmsName are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var specification = obj as DmsSpecification;
            return specification != null && Category == specification.Category && s_fnIsTheSameDmsName(specification.Name, Name);
        }

        /// <summary>
        /// The hash is built from the category and the case-insensitive name part that Equals
        /// compares, so specs that are Equal hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            string strName = Name ?? string.Empty;
            string[] arrName = strName.Split('@');
            // Example: "Docs@SRV1" hashes by "Docs", and so does plain "Docs". Those two are not
            // Equal, which a shared hash allows.
            string strKey = arrName.Length == 2 ? arrName[0] : strName;
            return Category.GetHashCode() ^ StringComparer.OrdinalIgnoreCase.GetHashCode(strKey);
        }
    }
}
