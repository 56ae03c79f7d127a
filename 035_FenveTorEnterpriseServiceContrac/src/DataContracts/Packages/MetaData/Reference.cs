using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages.MetaData
{
    [Serializable]
    public class Reference
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string TypeName { get; set; }

        [DataMember]
        public string SourceDocumentNumber { get; set; }

        [DataMember]
        public string TargetDocumentNumber { get; set; }

        [DataMember]
        public string SourceRevisionNumber { get; set; }

        [DataMember]
        public string TargetRevisionNumber { get; set; }


        /// <summary>
        /// Equality goes through operator ==, which compares five fields ignoring case and leaves
        /// Name out.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as Reference);
        }

        public virtual bool Equals(Reference obj)
        {
            // quick check for null
            if (obj == null)
            {
                return false;
            }

            // quick check for ref equal
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Both operands are typed Reference, so this calls the overloaded operator, not
            // reference equality.
            return obj == this;
        }

        /// <summary>
        /// Hash function.
        /// </summary>
        /// <remarks>
        /// Using XOR it is inconsistent if there are two identical object, but different order in the properties.
        /// Therefore, all properties of this class should be keeped in exactly the same ordering in any object.
        /// </remarks>
        public override int GetHashCode()
        {
            var allProperties = GetType().GetProperties();

            // prime number seed
            var hash = 31;

            foreach (var pi in allProperties)
            {
                // Name is left out, matching operator ==.
                if (pi != null && pi.Name != "Name")
                {
                    var value = pi.GetValue(this, null);

                    // Null values are skipped. Multiplication binds tighter than XOR: from seed
                    // 31, a value hashing to 5 gives (29*31)^5 = 899^5 = 902.
                    if (value != null)
                    {
                        // prime number multiplier
                        hash = 29 * hash ^ (value is string
                            ? StringComparer.OrdinalIgnoreCase.GetHashCode((string) value)
                            : value.GetHashCode());
                    }
                }
            }

            return hash;
        }

        public static bool operator ==(Reference item1, Reference item2)
        {
            if (ReferenceEquals(item1, item2))
            {
                return true;
            }

            // The casts to object keep these null checks from calling this operator again and
            // recursing without end.
            if ((object) item1 == null || (object) item2 == null)
            {
                return false;
            }

            // string.Equals treats two nulls as equal, so references whose matching fields are
            // both unset compare equal.
            return string.Equals(item1.TypeName, item2.TypeName, StringComparison.OrdinalIgnoreCase)
                && string.Equals(item1.SourceDocumentNumber, item2.SourceDocumentNumber, StringComparison.OrdinalIgnoreCase)
                && string.Equals(item1.TargetDocumentNumber, item2.TargetDocumentNumber, StringComparison.OrdinalIgnoreCase)
                && string.Equals(item1.SourceRevisionNumber, item2.SourceRevisionNumber, StringComparison.OrdinalIgnoreCase)
                && string.Equals(item1.TargetRevisionNumber, item2.TargetRevisionNumber, StringComparison.OrdinalIgnoreCase);
        }

        public static bool operator !=(Reference item1, Reference item2)
        {
            return !(item1 == item2);
        }
    }

}
