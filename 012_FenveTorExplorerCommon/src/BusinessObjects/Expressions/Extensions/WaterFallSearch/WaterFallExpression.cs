using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Expressions.Extensions.WaterFallSearch
{
    /// <summary>
    /// A sequence of expressions which are groupped together and treated as a single expression in an advanced search expression list.
    /// </summary>
    [Serializable]
    public class WaterFallExpression
    {
        /// <summary>
        /// Gets or sets the expression category.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        public ExpressionCategory Category { get; set; }

        /// <summary>
        /// Gets or sets the overall filter expression.
        /// </summary>
        /// <value>
        /// The filter.
        /// </value>
        public Expression Filter { get; set; }

        /// <summary>
        /// Gets or sets the name of the reference type used to travel from <see cref="Expressions.Extensions.WaterFallSearch.ExpressionCategory.Document"/>
        /// to <see cref="Expressions.Extensions.WaterFallSearch.ExpressionCategory.ObjectTag"/> or vice versa.
        /// </summary>
        /// <value>
        /// The name of the reference type. Only used when there is at least 2
        /// sets of filter in the collection which are from different category.
        /// </value>
        /// <remarks>
        /// When this property has value a query traveling from 1 category to 
        /// another will follow this reference type, rather than using <see cref="ReferenceDirection.Any"/>.
        /// 
        /// When there are more than 2 sets of filter in the collection, this property is ignored.
        /// </remarks>
        public string ReferenceTypeName { get; set; }

        /// <summary>
        /// Gets a value indicating whether the result of this search criteria is related to
        /// document rather than ObjectTag.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is document search; otherwise, <c>false</c>.
        /// </value>
        public bool IsDocumentMode
        {
            // True for Document, ObjectTagToDocument, IncomingDocuments and OutgoingDocuments.
            // False only for the four object-tag categories listed below.
            get
            {
                // The list names the object-tag categories rather than the document ones. Any
                // category added to ExpressionCategory later reports document mode unless it is
                // added here.
                return Category == ExpressionCategory.DocumentToObjectTag
                    || Category == ExpressionCategory.ObjectTag
                    || Category == ExpressionCategory.IncomingObjectTags
                    || Category == ExpressionCategory.OutgoingObjectTags
                    ? false : true;
            }
        }
    }
}
