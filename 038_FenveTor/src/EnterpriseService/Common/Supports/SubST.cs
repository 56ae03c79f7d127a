namespace FenveTor.EnterpriseService.Common.Supports
{
    /// <summary>
    /// One substitution: the text <see cref="Ch"/> is replaced by <see cref="Rpl"/>.
    /// </summary>
    public class SubST<TChar, TReplacement>
    {
        public SubST(TChar ch, TReplacement rpl)
        {
            Ch = ch;
            Rpl = rpl;
        }

        public TChar Ch { get; private set; }

        public TReplacement Rpl { get; private set; }
    }
}
