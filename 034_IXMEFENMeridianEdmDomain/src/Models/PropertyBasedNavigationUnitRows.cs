/*
 * Serializable row of a property-based navigation unit: a selection flag and an untyped UI value.
 */
using System;

namespace IXMEFEN.MeridianEdm.Domain.Models
{
    [Serializable]
    public class PropertyBasedNavigationUnitRows
    {
        public bool Selected { get; set; }

        public object UIDataValue { get; set; }
    }
}
