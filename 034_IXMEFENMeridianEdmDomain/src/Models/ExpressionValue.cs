/*
 * Pairs a string value with the operator applied to it in an expression.
 */
namespace IXMEFEN.MeridianEdm.Domain.Models
{
    public class ExpressionValue
    {
        public string Value { get; set; }
        public ExpressionOperator Operator { get; set; }
    }
}
