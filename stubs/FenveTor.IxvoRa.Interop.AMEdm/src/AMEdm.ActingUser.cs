// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): the session's acting user, which the package part (010) sets before it imports.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    public partial interface IAMDocumentRepository14
    {
        void SetUser(string fullUserName);
    }

    public partial class AMDocumentRepositoryClass
    {
        private string _actingUser;

        /// <summary>Makes the session act as the given user; <see cref="User"/> reports it.</summary>
        public void SetUser(string fullUserName)
        {
            _actingUser = fullUserName;
        }
    }
}
