/*
 * Maps a directory user's attributes to named fields. GetADUserMappedFieldValue looks up a
 * configured field mapping by its target key and reads the AD attribute that its source field
 * names. GetDefaultADFieldValue uses a fixed key-to-attribute table instead. Both resolve address
 * keys through GetComputedAddressValue, which joins the address parts into one comma-separated
 * string.
 */
using System;
using System.Collections.ObjectModel; 
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;


namespace FenveTor.EnterpriseService.Dms.Meridian.Tasks.UserManagement
{
    using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
    using FenveTor.EnterpriseService.Contracts.DataContracts.MicrosoftDirectory;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
    using FenveTor.EnterpriseService.Contracts.Dms;
    using FenveTor.EnterpriseService.Data;
    using FenveTor.EnterpriseService.Data.Security;
    using FenveTor.EnterpriseService.Data.UserPreferences;
    using FenveTor.EnterpriseService.ServerUtility.Persistance;
    using FenveTor.EnterpriseService.TaskManagement.Tasks;
    using FenveTor.MeridianToExplorer.Explorer;
    using FenveTor.MeridianToExplorer.Meridian;
    
    internal class UserMappedField
    {
        /// <summary>
        /// Only the first mapping whose TargetField equals mapKey, ignoring case, counts. No match
        /// returns an empty string, while a match whose SourceField is none of the cases below
        /// returns null, so the two outcomes differ.
        /// </summary>
        public static string GetADUserMappedFieldValue(MicrosoftDirectoryUser adUser, Collection<UserFieldMap> fieldMappings, string mapKey)
        {
            string value = null;
            UserFieldMap first = fieldMappings.Where<UserFieldMap>(delegate (UserFieldMap m) {
                return m.TargetField.Equals(mapKey, StringComparison.OrdinalIgnoreCase);
            }).FirstOrDefault<UserFieldMap>();
            if (first != null)
            {
                // SourceField is compared exactly and case-sensitively: "email" matches no case
                // here, unlike the case-insensitive TargetField lookup above.
                switch (first.SourceField)
                {
                    case "Account Name":
                        value = adUser.AccountName;
                        break;

                    case "Principal Name":
                        value = adUser.PrincipalName;
                        break;

                    case "NT4 Name":
                        value = adUser.NetBiosName;
                        break;

                    // "Personal Title" reads Title, while "Job Title" further down reads the
                    // separate JobTitle attribute.
                    case "Personal Title":
                        value = adUser.Title;
                        break;

                    case "Street Address":
                        value = adUser.StreetAddress;
                        break;

                    case "Post Office Box":
                        value = adUser.PostOfficeBox;
                        break;

                    case "City":
                        value = adUser.City;
                        break;

                    case "Country":
                        value = adUser.Country;
                        break;

                    case "Description":
                        value = adUser.Description;
                        break;

                    case "EMail":
                        value = adUser.EMail;
                        break;

                    case "Full Name":
                        value = adUser.FullName;
                        break;

                    case "Display Name":
                        value = adUser.DisplayName;
                        break;

                    case "Initials":
                        value = adUser.Initials;
                        break;

                    case "Postal Code":
                        value = adUser.PostalCode;
                        break;

                    case "State":
                        value = adUser.State;
                        break;

                    // Unlike the other cases, this builds its value from several attributes rather
                    // than reading one.
                    case "Computed Address":
                        value = GetComputedAddressValue(adUser);
                        break;

                    case "Job Title":
                        value = adUser.JobTitle;
                        break;

                    case "Department":
                        value = adUser.Department;
                        break;

                    case "Company":
                        value = adUser.Company;
                        break;

                    case "Organization Unit":
                        value = adUser.OrgUnit;
                        break;
                }
            }
            else
            {
                value = string.Empty;
            }
            return value;
        }

        /// <summary>
        /// Keys are matched exactly and case-sensitively, and any key outside this list, including
        /// null, gives an empty string. A matched key whose attribute is null returns null.
        /// </summary>
        public static string GetDefaultADFieldValue(MicrosoftDirectoryUser adUser, string mapKey)
        {
            string fieldValue = string.Empty;
            // The "Account" key reads PrincipalName, not AccountName.
            if (mapKey == "Account")
            {
                fieldValue = adUser.PrincipalName;
            }
            else if (mapKey == "Description")
            {
                fieldValue = adUser.Description;
            }
            else if (mapKey == "Full Name")
            {
                fieldValue = adUser.FullName;
            }
            else if (mapKey == "Title")
            {
                fieldValue = adUser.Title;
            }
            else if (mapKey == "Email Address")
            {
                fieldValue = adUser.EMail;
            }
            else if (mapKey == "Address")
            {
                fieldValue = GetComputedAddressValue(adUser);
            }
            else if (mapKey == "Initials")
            {
                fieldValue = adUser.Initials;
            }
            else if (mapKey == "Organization Unit")
            {
                fieldValue = adUser.OrgUnit;
            }
            else if (mapKey == "Department")
            {
                fieldValue = adUser.Department;
            }
            return fieldValue;
        }

        /// <summary>
        /// Appends post office box, city, state, postal code and country to the street address in
        /// that order, skipping null or empty parts and putting a comma only between parts that are
        /// present. With no street address, city "Leeds" and postal code "LS1", the result is
        /// "Leeds,LS1".
        /// </summary>
        private static string GetComputedAddressValue(MicrosoftDirectoryUser adUser)
        {
            string address = adUser.StreetAddress;
            string adUserPropValue = adUser.PostOfficeBox;
            if (!string.IsNullOrEmpty(adUserPropValue))
            {
                // String concatenation treats a null address as empty, so the first present part
                // starts the string without a leading comma.
                address += !string.IsNullOrEmpty(address) ? ("," + adUserPropValue) : adUserPropValue;
            }
            adUserPropValue = adUser.City;
            if (!string.IsNullOrEmpty(adUserPropValue))
            {
                address += !string.IsNullOrEmpty(address) ? ("," + adUserPropValue) : adUserPropValue;
            }
            adUserPropValue = adUser.State;
            if (!string.IsNullOrEmpty(adUserPropValue))
            {
                address += !string.IsNullOrEmpty(address) ? ("," + adUserPropValue) : adUserPropValue;
            }
            adUserPropValue = adUser.PostalCode;
            if (!string.IsNullOrEmpty(adUserPropValue))
            {
                address += !string.IsNullOrEmpty(address) ? ("," + adUserPropValue) : adUserPropValue;
            }
            adUserPropValue = adUser.Country;
            if (!string.IsNullOrEmpty(adUserPropValue))
            {
                address += !string.IsNullOrEmpty(address) ? ("," + adUserPropValue) : adUserPropValue;
            }
            // If the street address is null and every other part is empty, the result is null
            // rather than an empty string.
            return address;
        }
    }
}
