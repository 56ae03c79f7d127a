/*
 * Repository wrapper that BCTaskObject builds over the task server's session; its own disposal
 * only disposes traced objects, and Release runs that step and then the base repository teardown.
 */
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// An in-proc action repository.
    /// </summary>
    internal class BCRepositoryGhost : BCRepository
    {
        public BCRepositoryGhost(IAMDocumentRepository repository, IComTracer objectTracer, bool rollbackOnDispose) : base(repository, objectTracer, rollbackOnDispose)
        {
        }

        protected override void OnDispose()
        {
            if (!IsDisposed)
            {
                ObjectTracer.DisposeObjects();
            }
        }

        public void Release()
        {
            Dispose();
            // Called directly because the override above never reaches base.OnDispose.
            base.OnDispose();
        }
    }
}
