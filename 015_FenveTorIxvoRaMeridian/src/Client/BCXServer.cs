using System;
using System.Reflection;
using FenveTor.IxvoRa.Interop.AMAutoSO;
using FenveTor.IxvoRa.Interop.AMMInetObjects;

namespace FenveTor.IxvoRa.Meridian.Client
{
    /// <summary>
    /// Wraps the <see cref="IAMXServer"/> interface.
    /// </summary>
    public class BCXServer : BCXObject
    {
        /// <summary>
        /// The same COM object as the base class's TheObject, seen through the server interface.
        /// </summary>
        private readonly IAMXServer _theServer;

        internal IAMXServer TheServer
        {
            get
            {
                ThrowIfDisposed();
                return this._theServer;
            }
        }

        internal BCXServer(IAMXServer objectToWrap, BCHttpProvider provider)
            : base(objectToWrap, provider)
        {
            this._theServer = objectToWrap;
        }

        #region Methods

        /// <summary>
        /// Executes the specified script remotely in the context of the specified vault.
        /// </summary>
        /// <param name="vaultName">The vault name for the vault context.</param>
        /// <param name="expression">The script expression.</param>
        /// <returns>Script return value.</returns>
        public object CallRemote(string vaultName, string expression)
        {
            return DoCallRemote(vaultName, expression, null, null);
        }

        /// <summary>
        /// Executes the specified script remotely in the context of the specified vault.
        /// </summary>
        /// <param name="vaultName">The vault name for the vault context.</param>
        /// <param name="expression">The script expression.</param>
        /// <param name="globalID">The id of the object on which to call the specified method.</param>
        /// <returns>Script return value.</returns>
        public object CallRemote(string vaultName, string expression, string globalID)
        {
            return DoCallRemote(vaultName, expression, globalID, null);
        }

        /// <summary>
        /// Executes the specified script remotely in the context of the specified vault.
        /// </summary>
        /// <param name="vaultName">The vault name for the vault context.</param>
        /// <param name="expression">The script expression.</param>
        /// <param name="globalID">The id of the object on which to call the specified method.</param>
        /// <param name="arg">An argument object to be allocated to inside the script.</param>
        /// <returns>Script return value.</returns>
        public object CallRemote(string vaultName, string expression, string globalID, object arg)
        {
            return DoCallRemote(vaultName, expression, globalID, arg);
        }

        /// <summary>
        /// Executes the specified script remotely in the context of the specified vault.
        /// </summary>
        /// <param name="vaultName">The vault name for the vault context.</param>
        /// <param name="expression">The script expression.</param>
        /// <param name="globalID">The id of the object on which to call the specified method.</param>
        /// <param name="args">An argument objects to be allocated to inside the script.</param>
        /// <returns>Script return value.</returns>
        public object CallRemote(string vaultName, string expression, string globalID, object[] args)
        {
            return DoCallRemote(vaultName, expression, globalID, args);
        }

        private object DoCallRemote(string vaultName, string expression, string globalID, object args)
        {
            // Default value for args.
            var missing = Missing.Value;
            // COM expects Missing.Value, not null, when there are no arguments.
            object tempargs = args ?? missing;

            // Store previous context values to restore.
            string oldVaultName = this.TheObject.WebVaultContext;
            // The context is saved here because the call below changes it and the finally block
            // restores it, so one call never leaves its vault or object id on the shared server
            // object.
            string oldGlobalID = this.TheObject.ID;
            int oldObjectFlags = this.TheObject.ObjectFlags;

            // Change context as necessary.
            try
            {
                this.TheObject.WebVaultContext = vaultName;
                if (!String.IsNullOrEmpty(globalID))
                {
                    // Flag value 1 is set together with the id, and only when a global id is
                    // given.
                    this.TheObject.ObjectFlags = 1;
                    this.TheObject.ID = globalID;
                }
                // Translate the arguments for the single shot
                AS_CALLREMOTE_FLAGSS callRemoteFlags = GetCallRemoteFlags(args);

                // The flags tell the server how to read tempargs, which a ref object alone cannot
                // show through IDispatch.
                return this.TheServer.CallRemote(expression, ref tempargs, (int)callRemoteFlags);
            }
            finally
            {
                // Restore previous context values.
                this.TheObject.WebVaultContext = oldVaultName;
                this.TheObject.ID = oldGlobalID;
                this.TheObject.ObjectFlags = oldObjectFlags;
            }
        }

        internal static AS_CALLREMOTE_FLAGSS GetCallRemoteFlags(object args)
        {
            // null gives NOARGS, any array gives COLLARG and any other object gives SINGLEARG; for
            // example, a string[] of two ids gives COLLARG.
            AS_CALLREMOTE_FLAGSS callRemoteFlags = AS_CALLREMOTE_FLAGSS.AS_CALLREMOTE_FLAGS_NOARGS;
            // Need this logic to differenciate System.__ComObject.__Missing from single or array args.
            // The COM/IDispatch interop can't make the difference when passing "ref object remoteParams".
            if (args != null && args.GetType().IsArray)
            {
                callRemoteFlags = AS_CALLREMOTE_FLAGSS.AS_CALLREMOTE_FLAGS_COLLARG;
            }
            else if (args != null)
            {
                callRemoteFlags = AS_CALLREMOTE_FLAGSS.AS_CALLREMOTE_FLAGS_SINGLEARG;
            }

            return callRemoteFlags;
        }

        #endregion
    }
}
