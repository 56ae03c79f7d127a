using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Collections
{
    /// <summary>
    /// A structure of values to specify control over returned items.
    /// </summary>
    [Serializable]
    public class Paging
    {
        /// <summary>
        /// Gets or sets the index of the page.
        /// </summary>
        /// <value>The index of the page.</value>
        public int PageIndex { get; set; }

        /// <summary>
        /// Gets or sets the size of the page.
        /// </summary>
        /// <value>The size of the page.</value>
        public int PageSize { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to return actual count not only the results in a page.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [return all]; otherwise, <c>false</c>.
        /// </value>
        public bool ReturnActualCount { get; set; }

        /// <summary>
        /// Clamps the arguments. A negative index becomes 0, and a zero or negative size becomes
        /// int.MaxValue, meaning no limit. For example, OnePage(-3, 0, true) gives index 0 and size
        /// int.MaxValue.
        /// </summary>
        public static Paging OnePage(int pageIndex, int pageSize, bool returnActualCount)
        {
            return new Paging
                        {
                            PageIndex = pageIndex > 0 ? pageIndex : 0,
                            PageSize = pageSize > 0 ? pageSize : int.MaxValue,
                            ReturnActualCount = returnActualCount
                        };
        }

        /// <summary>
        /// Always starts at page 0 and always asks for the total count.
        /// </summary>
        public static Paging FirstPage(int pageSize)
        {
            return new Paging
                        {
                            PageIndex = 0,
                            PageSize = pageSize > 0 ? pageSize : int.MaxValue,
                            ReturnActualCount = true
                        };
        }

        /// <summary>
        /// A single page of unlimited size, without asking for the total count.
        /// </summary>
        public static Paging All()
        {
            return new Paging
                        {
                            PageIndex = 0,
                            PageSize = int.MaxValue,
                            ReturnActualCount = false
                        };
        }
    }
}
