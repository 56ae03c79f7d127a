/*
 * Represents a user name with an optional domain, joining them as domain\name and splitting such a
 * string back apart.
 */
using System;

namespace IXMEFEN.MeridianEdm.Domain.Models
{
    public class EdmUser
    {
        public string IdentityName
        {
            get
            {
                if (string.IsNullOrEmpty(Domain))
                    return Name;

                return Domain + @"\" + Name;
            }
        }

        public string Name { get; set; }

        public string Domain { get; set; }

        public override string ToString()
        {
            return IdentityName ?? "";
        }

        public static EdmUser Parse(string value)
        {
            if (string.IsNullOrEmpty(value))
                throw new ArgumentNullException("value");

            var result = new EdmUser { Name = value };

            // Splits only at the first backslash, so "a\b\c" yields Domain "a" and Name "b\c";
            // with no backslash Domain stays null.
            var i = value.IndexOf('\\');
            if (i != -1)
            {
                result.Domain = value.Substring(0, i);
                result.Name = value.Substring(i + 1, value.Length - i - 1);
            }
            return result;
        }
    }
}
