/*
 * Adds an extension method that turns an enum value into display text taken from its Description
 * attribute.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail
{
    public static class StringEnum
    {
        public static string GetEnumDescription(this Enum value)
        {
            DescriptionAttribute[] attributes = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
            if ((attributes != null) && (attributes.Length != 0))
            {
                // description attribute specified, return.
                return attributes[0].Description;
            }
            // Without a Description attribute it falls back to the member name, so a member
            // Created with no attribute returns "Created".
            return value.ToString();
        }
    }
}
