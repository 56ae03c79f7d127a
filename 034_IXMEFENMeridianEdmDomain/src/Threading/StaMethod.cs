using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace IXMEFEN.MeridianEdm.Domain.Threading
{
    /// <summary>
    /// Runs vault work on a single-threaded apartment thread, as the vault's COM objects require.
    /// On an STA thread the action runs in place; otherwise on a new STA thread that the caller
    /// waits for, and the action's exception is rethrown to the caller.
    /// </summary>
    public static class StaMethod
    {
        public static void StaInvoke(Action action)
        {
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                action();
                return;
            }

            ExceptionDispatchInfo error = null;
            var thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception ex) { error = ExceptionDispatchInfo.Capture(ex); }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            error?.Throw();
        }
    }
}
