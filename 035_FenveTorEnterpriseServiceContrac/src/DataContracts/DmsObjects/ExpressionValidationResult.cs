using System;
using System.Collections.Generic;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects
{
    /// <summary>
    /// The validation result for an expression.
    /// </summary>
    [Serializable]
    public class ExpressionValidationResult
    {
        /// <summary>
        /// Errors starts empty, so a valid result can report no errors without a null list.
        /// </summary>
        public ExpressionValidationResult()
        {
            Errors = new List<string>();
        }

        /// <summary>
        /// True if the expression is valid.
        /// </summary>
        public bool IsValid { get;set; }

        /// <summary>
        /// Any errors if the expression is invalid.
        /// </summary>
        public List<string> Errors { get; set; }
    }
}
