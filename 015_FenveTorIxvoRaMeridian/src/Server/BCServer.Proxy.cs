// Members of a later vault version that the meridian proxy (016) uses; reached late bound where the
// interop type libraries of this version do not declare them.
using System;
using System.Collections.Generic;
using FenveTor.IxvoRa.Meridian.Client;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>Portal flags of a property definition.</summary>
    [Flags]
    public enum PortalPropertyFlagsEx
    {
        ppfeNone = 0,
        ppfMandatory = 0x1,
        ppfeHiddenInMenuView = 0x100,
        ppfeHiddenInMetadataDlg = 0x200,
    }

    public partial class BCRepository
    {
        /// <summary>Switches the repository to act as the given user (full user name).</summary>
        public void SetUser(string fullUserName)
        {
            LateBound.Call(TheRepository, "SetUser", fullUserName);
        }

        public BCServiceProvider CreateServiceProvider(int serviceProviderType)
        {
            return CreateServiceProvider((BCServiceProviderType)serviceProviderType);
        }

        /// <summary>The repository's service provider of the given kind (client and server, or server only).</summary>
        public BCServiceProvider CreateServiceProvider(BCServiceProviderType serviceProviderType)
        {
            return new BCServiceProvider((FenveTor.IxvoRa.Interop.AMUI.DAMServiceProvider)LateBound.Call(TheRepository, "CreateServiceProvider", (int)serviceProviderType));
        }
    }

    public partial class BCCollection<T>
    {
        /// <summary>Adds an object by its name, as collections of definitions accept.</summary>
        public void Add(string name)
        {
            object addObject = name;
            object addKeyObject = null;
            object addPositionObject = null;
            object addLocalNameObject = null;
            TheCollection.Add(ref addObject, ref addKeyObject, ref addPositionObject, ref addLocalNameObject);
        }
    }

    public partial class BCPropertySet
    {
        public BCPropertyDef CreateNewPropertyDef(string name)
        {
            return Repository.GetWrapper<BCPropertyDef>(LateBound.Call(ThePropertySet, "CreateNewPropertyDef", name));
        }
    }

    public partial class BCPropertyDef
    {
        public string InternalName { get { return (string)LateBound.Get(ThePropertyDef, "InternalName"); } }
        public string Description { get { return (string)LateBound.Get(ThePropertyDef, "Description"); } set { LateBound.Set(ThePropertyDef, "Description", value); } }
        public PropertyValueKind DataType { get { return (PropertyValueKind)LateBound.Get(ThePropertyDef, "DataType"); } set { LateBound.Set(ThePropertyDef, "DataType", (int)value); } }
        public bool IsMultiValued { get { return (bool)LateBound.Get(ThePropertyDef, "IsMultiValued"); } set { LateBound.Set(ThePropertyDef, "IsMultiValued", value); } }
        public bool TrackHistory { get { return (bool)LateBound.Get(ThePropertyDef, "TrackHistory"); } set { LateBound.Set(ThePropertyDef, "TrackHistory", value); } }
        public int PortalPropertyFlags { get { return (int)LateBound.Get(ThePropertyDef, "PortalPropertyFlags"); } set { LateBound.Set(ThePropertyDef, "PortalPropertyFlags", value); } }
        public PortalPropertyFlagsEx PortalPropertyFlagsEx { get { return (PortalPropertyFlagsEx)LateBound.Get(ThePropertyDef, "PortalPropertyFlagsEx"); } set { LateBound.Set(ThePropertyDef, "PortalPropertyFlagsEx", (int)value); } }
        public Guid GroupID { get { return new Guid((string)LateBound.Get(ThePropertyDef, "GroupID")); } }
        public Guid GroupMemberID { get { return new Guid((string)LateBound.Get(ThePropertyDef, "GroupMemberID")); } }
        public BCIcon Icon { get { return new BCIcon(LateBound.Get(ThePropertyDef, "Icon")); } }
    }

    /// <summary>The icon of a definition, bound as bytes.</summary>
    public class BCIcon
    {
        private readonly object _icon;
        internal BCIcon(object icon) { _icon = icon; }
        public byte[] BindAsBytes { get { return (byte[])LateBound.Get(_icon, "BindAsBytes"); } set { LateBound.Set(_icon, "BindAsBytes", value); } }
    }

    public partial class BCEnvironment
    {
        /// <summary>
        /// Finds a definition by "Set.Name"; a name without a set is looked up in the set "Custom".
        /// Returns null when the set does not exist.
        /// </summary>
        public BCPropertyDef GetPropertyDefByName(string fullName)
        {
            if (string.IsNullOrEmpty(fullName)) throw new ArgumentNullException("fullName");
            string[] parts = fullName.Split(new[] { '.' }, 2);
            string setName = parts.Length == 2 ? parts[0] : "Custom";
            string name = parts.Length == 2 ? parts[1] : parts[0];
            BCPropertySet set;
            if (!PropertySets.TryGetValue(setName, out set))
            {
                return null;
            }
            return set.GetPropertyDefWithName(name);
        }

        /// <summary>The portal's property ID as the vault names it ("{GUID}").</summary>
        public static string AM2PortalPropID(Guid portalPropertyId)
        {
            return portalPropertyId.ToString("B").ToUpperInvariant();
        }

        public BCCustomColumnWidthCollection CustomColumnWidthCollection { get { return new BCCustomColumnWidthCollection(LateBound.Get(TheEnvironment, "CustomColumnWidthCollection")); } }

        public object SmallIconSystemImageList { get { return LateBound.Get(TheEnvironment, "SmallIconSystemImageList"); } }

        public BCMetadataSchema MetadataSchema { get { return new BCMetadataSchema(LateBound.Get(TheEnvironment, "MetadataSchema")); } }
    }

    /// <summary>Column widths of properties, shared by a property and the portal property it maps to.</summary>
    public class BCCustomColumnWidthCollection
    {
        private readonly object _collection;
        internal BCCustomColumnWidthCollection(object collection) { _collection = collection; }

        /// <summary>Maps each vault property (key) to the property whose width it takes (value).</summary>
        public void AddProperties(Dictionary<string, string> map)
        {
            foreach (var pair in map)
            {
                LateBound.Call(_collection, "AddProperty", pair.Key, pair.Value);
            }
        }
    }

    /// <summary>The panels of the metadata dialog.</summary>
    public class BCMetadataSchema
    {
        private readonly object _schema;
        internal BCMetadataSchema(object schema) { _schema = schema; }

        public BCPanelEntry FindPanelEntry(string name)
        {
            object entry = LateBound.Call(_schema, "FindPanelEntry", name);
            return entry == null ? null : new BCPanelEntry(entry);
        }
    }

    public class BCPanelEntry
    {
        private readonly object _entry;
        internal BCPanelEntry(object entry) { _entry = entry; }
        public string DisplayName { get { return (string)LateBound.Get(_entry, "DisplayName"); } set { LateBound.Set(_entry, "DisplayName", value); } }
    }
}

namespace FenveTor.IxvoRa.Meridian.Client
{
    public enum BCServiceProviderType
    {
        ServiceProviderTypeClientAndServer = 0,
        ServiceProviderTypeServer = 0x80,
    }
}

namespace FenveTor.IxvoRa.Meridian.Scripting
{
    using System.Drawing;

    public partial class BCSMetadata
    {
        /// <summary>The vault's named properties (settings of the vault script) by name.</summary>
        public BCSNamedProperties NamedProperties { get { return new BCSNamedProperties(TheMetaData); } }

        /// <summary>Drops the object the scripts see as current.</summary>
        public void ClearContext()
        {
            TheMetadataService.SetContext(null, 0, null);
        }
    }

    public class BCSNamedProperties
    {
        private readonly object _metaData;
        internal BCSNamedProperties(object metaData) { _metaData = metaData; }
        public object this[string name] { get { return LateBound.Get(_metaData, "NamedProperties", name); } }
    }

    public partial class BCSViewer
    {
        public BCSWatermark WaterMark { get { return new BCSWatermark(LateBound.Get(UnderlyingObject, "WaterMark")); } }
    }

    /// <summary>The watermark the viewer prints, as the vault script set it.</summary>
    public class BCSWatermark
    {
        private readonly object _w;
        internal BCSWatermark(object watermark) { _w = watermark; }
        public string Text { get { return (string)LateBound.Get(_w, "Text"); } }
        public string Font { get { return (string)LateBound.Get(_w, "Font"); } }
        public int Size { get { return (int)LateBound.Get(_w, "Size"); } }
        /// <summary>The stored OLE color value (0x00BBGGRR) as is, so R holds blue and B holds red.</summary>
        public Color Color { get { return Color.FromArgb((int)LateBound.Get(_w, "Color")); } }
        public int Angle { get { return (int)LateBound.Get(_w, "Angle"); } }
        public int Style { get { return (int)LateBound.Get(_w, "Style"); } }
        public int FrameWidth { get { return (int)LateBound.Get(_w, "FrameWidth"); } }
        public string TitleText { get { return (string)LateBound.Get(_w, "TitleText"); } }
        public string TitleFont { get { return (string)LateBound.Get(_w, "TitleFont"); } }
        public int TitleFontSize { get { return (int)LateBound.Get(_w, "TitleFontSize"); } }
        public int TitleStyle { get { return (int)LateBound.Get(_w, "TitleStyle"); } }
        public int Transparency { get { return (int)LateBound.Get(_w, "Transparency"); } }
    }
}
