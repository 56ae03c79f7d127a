using System;
using System.Security.Principal;
using System.Web.SessionState;
using System.Web.Security;

using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;

namespace FenveTor.Explorer.Common
{
	#region User Impersonation
	/// <summary>
	///	A user impersonation.
	/// </summary>
	public sealed class UserImpersonation : IDisposable
	{
		private WindowsImpersonationContext _impersonationContext;

		private bool _disposed;

		///	<summary>
		///	Initializes a new instance of the FenveTor.Explorer.Common.UserImpersonation class.
		/// </summary>
		///
		///	<param name="userToken">    The user token. </param>
		public UserImpersonation(IntPtr userToken)
		{
			_impersonationContext = WindowsIdentity.Impersonate(userToken);
		}

		///	<summary>
		///	Initializes a new instance of the FenveTor.Explorer.Common.UserImpersonation class.
		/// </summary>
		///
		///	<param name="identity">   The windows identity. </param>
		public UserImpersonation(WindowsIdentity identity)
		{
			_impersonationContext = identity.Impersonate();
		}

		///	<summary>
		///	Initializes a new instance of the FenveTor.Explorer.Common.UserImpersonation class.
		/// </summary>
		///
		///	<param name="identity">       The identity. </param>
		///	<param name="clientContext">  Context for the client. </param>
		public UserImpersonation(IIdentity identity, MeridianClientContext clientContext)
		{
			// With impersonation switched off the context stays null, so undo and dispose do
			// nothing.
			if (clientContext.NoImpersonation)
			{
				_impersonationContext = null;
				return;
			}

			// Authenticated non-Forms identities are cast to WindowsIdentity, so any other
			// identity type throws here; Forms or anonymous callers run as the process identity.
			WindowsIdentity wid = identity.IsAuthenticated && (!(identity is FormsIdentity)) ? (WindowsIdentity)identity : WindowsIdentity.GetCurrent();

			_impersonationContext = wid?.Impersonate();
		}

		///	<summary>   Undoes the impersonation. </summary>
		public void UndoImpersonation()
		{
			if (_impersonationContext != null)
			{
				_impersonationContext.Undo();
				// Clearing the context makes a second undo or Dispose a no-op.
				_impersonationContext = null;
			}
		}

		/// <summary>
		///	dispose the Object
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
				{
					UndoImpersonation();

                    _impersonationContext?.Dispose();
				}
			}

			_disposed = true;
		}

		///	<summary>   Finaliser. </summary>
		~UserImpersonation()
		{
			// Passing false means the finalizer never reverts impersonation; only Dispose or
			// UndoImpersonation does.
			Dispose(false);
		}
	}
	#endregion
}
