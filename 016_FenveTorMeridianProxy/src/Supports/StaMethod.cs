using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace FenveTor.MeridianProxy.Supports
{
    /// <summary>
    /// Runs vault work on a single-threaded apartment thread, as the vault's COM objects require.
    /// On an STA thread the action runs in place; otherwise it runs on a new STA thread, the caller
    /// waits for it, and an exception thrown by the action is rethrown to the caller unchanged.
    /// </summary>
    public static class StaMethod
    {
        public static void StaInvoke(Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                action();
                return;
            }

            ExceptionDispatchInfo error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ExceptionDispatchInfo.Capture(ex);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();

            if (error != null)
            {
                error.Throw();
            }
        }
    }
}
