/*
 * Describes one license a job needs: product code, user, domain and whether it is permanent, plus
 * a Claimed flag. Equality compares code, user and domain without case together with Permanent,
 * and ignores Claimed.
 */
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Licensing
{
    public class RequiredLicense
    {
        public RequiredLicense()
        {
            ProductCode = string.Empty;
            User = string.Empty;
            Domain = string.Empty;
            Permanent = false;
        }

        public RequiredLicense(string productCode, string user, bool permanent, string domain = null)
        {
            this.ProductCode = productCode;
            this.User = user;
            // Appending an empty string turns a null domain into an empty one, so Equals and
            // ToString can use Domain without a null check.
            this.Domain = domain + "";
            this.Permanent = permanent;
        }

        public string ProductCode { get; set; }
        public string User { get; set; }
        public string Domain { get; set; }
        public bool Claimed { get; set; }
        public bool Permanent { get; set; }

        /// <summary>
        /// Compares only the first six characters without case, so a code matches its
        /// VersionedLicense form; null, empty or shorter codes never match.
        /// </summary>
        public bool SameProductCode(string pc)
        {
            if (!string.IsNullOrEmpty(pc) && !string.IsNullOrEmpty(ProductCode) && pc.Length >= 6 &&
                ProductCode.Length >= 6 && pc.Substring(0, 6).Equals(ProductCode.Substring(0, 6), StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }

        public override bool Equals(object obj)
        {
            if (obj is RequiredLicense)
            {
                var other = (RequiredLicense)obj;
                return this.ProductCode.Equals(other.ProductCode, StringComparison.OrdinalIgnoreCase)
                    && this.User.Equals(other.User, StringComparison.OrdinalIgnoreCase)
                    && this.Domain.Equals(other.Domain, StringComparison.OrdinalIgnoreCase)
                    && this.Permanent == other.Permanent;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        public override string ToString()
        {
            // Joins non-empty parts with dashes: "M--PUS", user "svc" and domain "CORP" give
            // "M--PUS-svc-CORP", and an empty user is skipped.
            string text = ProductCode;
            if (!string.IsNullOrEmpty(User))
            {
                text = text + "-" + User;
            }
            if (!string.IsNullOrEmpty(Domain))
            {
                text = text + "-" + Domain;
            }
            return text;
        }

    }
}
