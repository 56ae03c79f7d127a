using Flee.PublicTypes;

namespace FenveTor.ExpressionEngine
{
    /// <summary>
    /// Holds the variables and options that expressions are compiled against. The parsing and
    /// compiling are done by the Flee expression evaluator.
    /// </summary>
    public class ExpressionContext
    {
        private readonly Flee.PublicTypes.ExpressionContext _context = new Flee.PublicTypes.ExpressionContext();

        public VariableCollection Variables
        {
            get { return _context.Variables; }
        }

        public ExpressionOptions Options
        {
            get { return _context.Options; }
        }

        /// <summary>
        /// Compiles an expression whose result type is decided by the expression itself.
        /// </summary>
        public CompiledExpression CompileDynamic(string expression)
        {
            return new CompiledExpression(_context.CompileDynamic(expression));
        }
    }

    /// <summary>
    /// An expression compiled by <see cref="ExpressionContext.CompileDynamic"/>.
    /// </summary>
    public class CompiledExpression
    {
        private readonly IDynamicExpression _expression;

        internal CompiledExpression(IDynamicExpression expression)
        {
            _expression = expression;
        }

        public object Evaluate()
        {
            return _expression.Evaluate();
        }
    }
}
