namespace IXMEFEN.MeridianEdm.Domain.Models
{
    /// <summary>
    /// How an <see cref="ExpressionValue"/> compares with a property value.
    /// </summary>
    public enum ExpressionOperator
    {
        Equals,
        Contains
    }
}
