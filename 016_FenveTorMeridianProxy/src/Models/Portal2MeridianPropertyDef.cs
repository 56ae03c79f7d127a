/*
 * Describes one property: internal and display names, value type and lookup list name. The type
 * values are fixed numbers, 1 and 8.
 */
using System;

namespace FenveTor.MeridianProxy.Models
{
    public partial class Portal2MeridianPropertyDef
    {
        public string InternalName { get; set; }
        public string DisplayName { get; set; }
        public PropertyType Type { get; set; }
        public string LookupListName { get; set; }

        /// <summary>
        /// The explicit values are not sequential. Casting any other integer gives an unnamed
        /// value.
        /// </summary>
        public enum PropertyType
        {
            // Meridian unicode text type.
            PT_Text = 1,
            // Meridian Date Time type.
            PT_Date = 8,
        }
    }
}
