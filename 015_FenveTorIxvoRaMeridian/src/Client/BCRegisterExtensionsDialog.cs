/*
 * A dialog that registers file extensions for one file in a repository. The constructor rejects a
 * null repository or an empty path. OnShowDialog calls RegisterExtensions and always returns true,
 * so ShowDialog returns false only through the base class's cancellation handling.
 */
namespace FenveTor.IxvoRa.Meridian.Client {
    using System;
    using System.Windows.Forms;

    using FenveTor.IxvoRa.Interop.AMEdmUI;

    using FenveTor.IxvoRa.Meridian.Server;

    public class BCRegisterExtensionsDialog : BCCommonDialog {
        private readonly BCRepository _repository;
        private readonly string _filePath;

        public BCRegisterExtensionsDialog(BCRepository repository, string filePath) {
            if(repository == null) {
                throw new ArgumentNullException("repository");
            }
            if(string.IsNullOrEmpty(filePath)) {
                throw new ArgumentException("filePath");
            }

            _repository = repository;
            _filePath = filePath;
        }

        protected override bool OnShowDialog(IWin32Window owner) {
            this.TheCommonDialog.RegisterExtensions(Utils.GetOwnerHandle(owner), (FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository)_repository.TheRepository, _filePath);
            return true;
        }
    }
}
