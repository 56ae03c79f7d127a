/*
 * Turns license file text into RegisteredLicense entries and applies them to LicenseManager's
 * registry. ReadLicenseFile is the entry point: it wraps ParseLicenseFile, which scans the lines
 * for one "Customer" line holding the organization and site ID, and for license code tokens.
 * RegisterNewLicenses then adds new or newly authorized licenses and drops any registered serial
 * the new set leaves out. WriteLicenseFile writes licenses back out, one full key per line.
 * HasFlag tests bits in a registration state flag word.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Licensing;
using FenveTor.EnterpriseService.ServerUtility.Licensing;

namespace FenveTor.EnterpriseService.Services.Licensing
{
    /// <summary>
    /// Class for license registry
    /// </summary>
    internal static class LicenseTools
    {
        /// <summary>
        /// Read licens file
        /// </summary>
        /// <param name="lines"></param>
        /// <param name="newSiteID"></param>
        /// <param name="newOrganization"></param>
        /// <returns></returns>
        internal static List<RegisteredLicense> ReadLicenseFile(string[] lines, out string newSiteID, out string newOrganization)
        {
            // The out values start empty so callers get empty strings when lines is null. Because
            // out parameters are passed by reference, a site ID or organization parsed before an
            // exception stays set even though the list is thrown away.
            newSiteID = string.Empty;
            newOrganization = string.Empty;
            if (lines != null)
            {
                try
                {
                    return ParseLicenseFile(lines, out newSiteID, out newOrganization);
                }
                catch (Exception)
                {
                }
            }
            // This result covers both null input and any exception from parsing, so callers never
            // receive null.
            return new List<RegisteredLicense>();
        }
        /// <summary>
        /// Parsing Licens file
        /// </summary>
        /// <param name="lines"></param>
        /// <param name="newSiteID"></param>
        /// <param name="newOrganization"></param>
        /// <returns></returns>
        private static List<RegisteredLicense> ParseLicenseFile(string[] lines, out string newSiteID, out string newOrganization)
        {
            // The parse keeps no state across lines, except that a later Customer line overwrites
            // the site ID and organization from an earlier one.
            List <RegisteredLicense> resultLicences = new List<RegisteredLicense>();

            newSiteID = string.Empty;
            newOrganization = string.Empty;
            foreach (string line in lines)
            {
                if (!string.IsNullOrEmpty(line))
                {
                    if (line.Trim().StartsWith("Customer"))
                    {
                        //extracting site ID and name:
                        try
                        {
                            // Everything after the last ':' is taken, for example "Customer:
                            // Example Org (S123)" gives "Example Org (S123)", then organization
                            // "Example Org" and site ID "S123". A line with no "(" throws on
                            // Substring(0, -1). The catch leaves both values as they were.
                            string fullSiteCode = line.Substring(line.LastIndexOf(":") + 1).Trim();
                            newOrganization = fullSiteCode.Substring(0, fullSiteCode.LastIndexOf("(")).Trim();
                            newSiteID = fullSiteCode.Substring(fullSiteCode.LastIndexOf("(") + 1, fullSiteCode.LastIndexOf(")") - (fullSiteCode.LastIndexOf("(") + 1));
                        }
                        catch (Exception)
                        {
                        }
                        // Customer lines never yield license codes, even when they contain dotted
                        // tokens.
                        continue;
                    }
                    //extracting license codes:
                    else
                    {
                        RegisteredLicense newLic = new RegisteredLicense();
                        bool licFound = false;
                        // A line may carry several space-separated tokens. Each token is split
                        // further on dots, so "5.<18 chars>.<8 chars>.<key>" becomes four parts.
                        string[] fields = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (fields != null)
                        {
                            foreach (string field in fields)
                            {
                                string[] values = field.Split(new char[] { '.', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                                if (values.Length >= 4)
                                {
                                    int licQuantity = 0;
                                    Int32.TryParse(values[0], out licQuantity);
                                    // Quantity is zero-padded to three digits, or to five above
                                    // 999. For example, 5 becomes "005" and 1500 becomes "01500".
                                    // A non-numeric quantity parses as 0, and the check below
                                    // rejects it.
                                    newLic.Quantity = string.Format(licQuantity > 999 ? "{0:D5}" : "{0:D3}", licQuantity);
                                    newLic.PartNumber = values[1].ToUpperInvariant();
                                    newLic.Serial = values[2].ToUpperInvariant();
                                    newLic.LicenseKey = values[3].ToUpperInvariant();
                                    newLic.AuthorizationKey = string.Empty;
                                    if (values.Length >= 5) //we have the authorization key:
                                    {
                                        newLic.AuthorizationKey = values[4].ToUpperInvariant();
                                    }

                                    // A token is accepted only if the quantity is 1 to 99999, the
                                    // part number has 18 characters, the serial has 8, and the
                                    // authorization key is missing or has 10. Otherwise it is
                                    // dropped without any error.
                                    if (licQuantity > 0 && licQuantity <= 99999 && newLic.PartNumber.Length == 18 && newLic.Serial.Length == 8 &&
                                        (newLic.AuthorizationKey.Length == 0 || newLic.AuthorizationKey.Length == 10))
                                    {
                                        resultLicences.Add(newLic);
                                        licFound = true;
                                    }
                                }
                                else if (values.Length == 1 && values[0].Length == 10 && licFound && newLic.AuthorizationKey != null && newLic.AuthorizationKey.Length == 0)
                                {
                                    // We have found the authorization key of the license:
                                    newLic.AuthorizationKey = values[0];
                                }
                            }
                        }
                    }

                }
            }

            return resultLicences;
        }

        /// <summary>
        /// Method to register new license
        /// </summary>
        /// <param name="newSiteId"></param>
        /// <param name="newLicenses"></param>
        internal static void RegisterNewLicenses(string newSiteId, List<RegisteredLicense> newLicenses)
        {
            // A null list is treated as empty. An empty list adds nothing and, because of the
            // Count check below, deletes nothing either.
            if (newLicenses == null)
            {
                newLicenses = new List<RegisteredLicense>();
            }

            // This snapshot is taken before any adds, so both the delete selection and the lookup
            // below compare against the registry as it was on entry.
            List<RegisteredLicense> registeredLicenses = LicenseManager.Instance.GetRegisteredLicenses();
            List<RegisteredLicense> licensesToDelete = new List<RegisteredLicense>();

            //identify licenses to delete:
            if (newLicenses.Count > 0)
            {
                foreach (RegisteredLicense oldLic in registeredLicenses)
                {
                    // Licenses are matched by serial via IsSameLicenseSerial. Any registered
                    // serial missing from a non-empty new set is scheduled for removal.
                    if (newLicenses.FirstOrDefault(p => p.IsSameLicenseSerial(oldLic)) == null)
                    {
                        licensesToDelete.Add(oldLic);
                    }
                }
            }

            //Update the authorization key for existing licenses and add new licenses:
            foreach (RegisteredLicense newLic in newLicenses)
            {
                if (newLic != null)
                {
                    RegisteredLicense registeredLicense = registeredLicenses.FirstOrDefault(p => p.IsSameLicenseSerial(newLic));
                    if (registeredLicense == null)
                    {
                        LicenseManager.Instance.AddLicense(newLic);
                    }
                    else
                    {
                        // An already registered license is passed to AddLicense again only when it
                        // has no authorization key and the new one supplies one. A matching
                        // license that already has a key is left as it is.
                        if (string.IsNullOrEmpty(registeredLicense.AuthorizationKey) && !string.IsNullOrEmpty(newLic.AuthorizationKey))
                        {
                            LicenseManager.Instance.AddLicense(newLic);
                        }
                    }
                }
            }

            // Deletions run after every add and update has been applied.
            foreach (RegisteredLicense rLicense in licensesToDelete)
            {
                LicenseManager.Instance.DeleteLicense(rLicense);
            }

            //Updating Site ID:
            if (!string.IsNullOrEmpty(newSiteId))
            {
                // Setting Site ID:
                LicenseManager.Instance.SetSiteID(newSiteId);
            }
        }

        internal static void WriteLicenseFile(string filePath, List<RegisteredLicense> licenses)
        {
            // OrderBy on a bool puts false first, so licenses without an authorization key come
            // before those with one. OrderBy is stable, so each group keeps its input order.
            string[] licenseKeyArray = licenses.OrderBy(p => !string.IsNullOrEmpty(p.AuthorizationKey)).ToList().Select(p => p.FullLicenseKey).ToArray();

            // WriteAllLines creates or overwrites the file.
            System.IO.File.WriteAllLines(filePath, licenseKeyArray);
        }
        internal static bool HasFlag(uint flags, BCLIC_STATEFLAGS flag)
        {
            // This is true when any bit of flag is set in flags. For example, flags 0b0110 tested
            // against a flag of 0b0100 gives true.
            return (flags & (uint)flag) != 0;
        }
    }
}
