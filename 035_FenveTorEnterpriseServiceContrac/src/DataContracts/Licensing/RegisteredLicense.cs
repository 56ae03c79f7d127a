/*
 * Holds one license entry as its key parts plus description, date and disabled flag; ParseString
 * splits text into the parts, FullLicenseKey joins them back, and the trial checks compare entries
 * by serial and part number.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Licensing
{
    /// <summary>
    /// HASP sentinel key return information
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class RegisteredLicense
    {
        [DataMember]
        public string Quantity { get; set; }

        [DataMember]
        public string PartNumber { get; set; }

        [DataMember]
        public string Serial { get; set; }

        [DataMember]
        public string LicenseKey { get; set; }

        [DataMember]
        public string AuthorizationKey { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public bool Disabled { get; set; }

        /// <summary>
        /// Joins the parts with dots and upper-cases the result; the authorization part and its dot
        /// appear only when that key is non-empty.
        /// </summary>
        public string FullLicenseKey
        {
            get
            {
                return string.Format("{0}.{1}.{2}.{3}{4}",
                    this.Quantity, this.PartNumber, this.Serial, this.LicenseKey,
                    string.IsNullOrEmpty(this.AuthorizationKey) ? string.Empty : ("." + this.AuthorizationKey)).ToUpperInvariant();
            }
        }

        public static RegisteredLicense ParseString(string text)
        {
            var license = new RegisteredLicense();
            if (!string.IsNullOrEmpty(text))
            {
                // Spaces and dots both separate parts, and empty pieces are dropped.
                string[] pieces = text.Trim().Split(new[] { ' ', '.' }, StringSplitOptions.RemoveEmptyEntries);
                if (pieces.Length >= 4)
                {
                    int quantity;
                    if (int.TryParse(pieces[0], out quantity))
                    {
                        // Pads to three digits, or to five above 999: 5 becomes "005" and 1234
                        // becomes "01234"; a non-numeric first piece leaves Quantity null.
                        license.Quantity = string.Format((quantity > 999) ? "{0:D5}" : "{0:D3}", quantity);
                    }

                    // A part of the wrong length becomes an empty string instead of being
                    // rejected.
                    license.PartNumber = (pieces[1].Length == 18) ? pieces[1].ToUpper() : string.Empty;
                    license.Serial = (pieces[2].Length == 8) ? pieces[2].ToUpper() : string.Empty;
                    license.LicenseKey = (pieces[3].Length == 8) ? pieces[3].ToUpper() : string.Empty;
                }
                if (pieces.Length > 4)
                {
                    license.AuthorizationKey = (pieces[4].Length == 10) ? pieces[4].ToUpper() : string.Empty;
                }
                license.Description = string.Empty;
                license.Disabled = false;
            }
            return license;
        }

        /// <summary>
        /// Matches on serial alone unless this entry is a trial, in which case other must also be a
        /// trial with equal part number and quantity; the check is not symmetric.
        /// </summary>
        public bool IsSameLicenseSerial(RegisteredLicense other)
        {
            if (!this.Serial.Equals(other.Serial, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            if (IsTrialLicense())
            {
                if (!other.IsTrialLicense())
                {
                    return false;
                }
                if (!this.PartNumber.Equals(other.PartNumber) || !this.Quantity.Equals(other.Quantity))
                {
                    return false;
                }
            }
            return true;
        }

        public bool IsTrialLicense()
        {
            if (string.IsNullOrEmpty(this.PartNumber))
            {
                return false;
            }
            // Characters 7 to 9 of the part number decide; a non-empty part number shorter than
            // nine characters makes Substring throw.
            return (this.PartNumber.ToUpper().Substring(6, 3).Equals("TRI"));
        }
    }
}
