namespace FenveTor.MeridianProxy.Models
{
    /// <summary>
    /// The portal's side of a custom property: its description, icon, portal ID and the settings the
    /// portal manages (mandatory, multi-select, keyword). A setting left null is not managed by the
    /// portal, and the vault keeps its own value.
    /// </summary>
    public partial class Portal2MeridianPropertyDef
    {
        public string Description { get; set; }
        public byte[] Icon { get; set; }
        public PortalElementId PortalPropertyId { get; set; }
        public PortalManagedSetting IsMandatory { get; set; }
        public PortalManagedSetting IsMultiSelectable { get; set; }
        public PortalManagedSetting UseAsKeyword { get; set; }
    }

    /// <summary>The ID of a portal element, as its GUID string.</summary>
    public class PortalElementId
    {
        public string Value { get; set; }
    }

    /// <summary>A setting the portal manages; its element says whether it is in effect.</summary>
    public class PortalManagedSetting
    {
        public PortalManagedElement ManagedElement { get; set; }
    }

    public class PortalManagedElement
    {
        public ElementEffectivenesses ElementEffectiveness { get; set; }
    }

    public enum ElementEffectivenesses
    {
        NotEffective,
        Effective
    }
}
