using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    /// <summary>
    /// Defines a single page range for postrendering actions
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public sealed class PageLayout
    {
        /// <summary>
        /// Returns a string representation of this object
        /// </summary>
        public override string ToString()
        {
            // All and Current ignore PageFrom and PageTo, so the bounds are left out. For example,
            // "Name (All)"; with an empty Name this gives " (All)".
            if (PageRange == PageRange.All || PageRange == PageRange.Current)
            {
                return string.Format("{0} ({1})", Name, PageRange);
            }
            // For a ranged value with an empty Name, the result looks like "Range, 2 - 5". With a
            // Name it becomes "Print (Range, 2 - 5)".
            return string.IsNullOrEmpty(Name) ?
                 string.Format("{0}, {1} - {2}", PageRange, PageFrom, PageTo) :
                 string.Format("{0} ({1}, {2} - {3})", Name, PageRange, PageFrom, PageTo);
        }

        /// <summary>
        /// Custom layout name
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Type of page range
        /// </summary>
        [DataMember]
        public PageRange PageRange { get; set; }

        /// <summary>
        /// If custom page range, gets or sets the starting page
        /// </summary>
        [DataMember]
        public int PageFrom { get; set; }

        /// <summary>
        /// If custom page range, gets or sets the ending page
        /// </summary>
        [DataMember]
        public int PageTo { get; set; }
    }
}
