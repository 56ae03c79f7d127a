/*
 * Holds string constants naming user fields, so callers refer to a field through a constant
 * instead of repeating the literal. Each value equals its constant's name except EMail, whose
 * value is "Email" with a lowercase m. A lookup built on these keys depends on that exact spelling
 * and casing.
 */
using System;
using FenveTor.IxvoRa.Meridian.Server;
using BciOISS = FenveTor.IxvoRa.Meridian.Server;
using BCIxvoRa = FenveTor.IxvoRa.Meridian.Server;
using TypeCode = System.TypeCode;
using Hashtable = System.Collections.Hashtable;

namespace FenveTor.EnterpriseService.Dms.Meridian.Services
{
    static class UserFieldName
    {
        public const string FullName = "FullName";
        public const string DisplayName = "DisplayName";
        public const string Initials = "Initials";
        public const string Title = "Title";
        public const string Description = "Description";
        public const string EMail = "Email";
        public const string PrincipalName = "PrincipalName";
        public const string JobTitle = "JobTitle";
        public const string Department = "Department";
        public const string Company = "Company";
        public const string StreetAddress = "StreetAddress";
        public const string PostOfficeBox = "PostOfficeBox";
        public const string City = "City";
        public const string State = "State";
        public const string PostalCode = "PostalCode";
        public const string Country = "Country";
    }
}
