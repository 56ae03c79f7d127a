using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Expressions
{
    /// <summary>
    /// A constant whose value is worked out when the query runs: a date relative to today or the
    /// name of the current user. <see cref="ConstantExpression.Value"/> holds the name of the
    /// <see cref="DynamicValue"/>, and <see cref="Offset"/> the number of days, weeks, months or
    /// years to shift by.
    /// </summary>
    [Serializable]
    public class DynamicConstantExpression : ConstantExpression
    {
        /// <summary>
        /// The values that are resolved at query time.
        /// </summary>
        public enum DynamicValue
        {
            TODAY,
            THIS_WEEK,
            THIS_MONTH,
            THIS_YEAR,
            USERNAME
        }

        /// <summary>
        /// For serialization.
        /// </summary>
        public DynamicConstantExpression()
        {
        }

        public DynamicConstantExpression(DynamicValue value, int offset)
            : base(value.ToString())
        {
            Offset = offset;
        }

        /// <summary>
        /// Gets or sets the shift applied to the dynamic value.
        /// </summary>
        public int Offset { get; set; }

        /// <summary>
        /// Reads the dynamic value from <see cref="ConstantExpression.Value"/>, ignoring case.
        /// </summary>
        public DynamicValue GetDynamicValue()
        {
            return (DynamicValue)Enum.Parse(typeof(DynamicValue), Convert.ToString(Value), true);
        }
    }
}
