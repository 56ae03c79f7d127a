using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages
{
    /// <summary>
    /// One property shown on a page or grid, found by PropertyName. It is also the base of
    /// ResultColumnSchema.
    /// </summary>
    [Serializable]
    public class PropertyDisplaySchema : BusinessEntity
    {
        public string PropertyName
        {
            get;
            set;
        }

        /// <summary>
        /// Niteliðin çok satýrlý olup olmadýðýný belirten özellik.
        /// </summary>
        public bool IsMultiLineProperty { get; set; }
    }
}
