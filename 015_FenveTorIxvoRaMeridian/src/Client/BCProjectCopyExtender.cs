#region Using directives
using System;
using System.Windows.Forms;
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMEdmUI;
using FenveTor.IxvoRa.Meridian.Server;
#endregion

namespace FenveTor.IxvoRa.Meridian.Client
{
	/// <summary>
	/// Represents an AM GarveTia Project Copy Extender.
	/// </summary>
	/// <remarks>For more information about the interface, see the documentation
	/// of the underlying COM interface which is called internally.</remarks>
	public class BCProjectCopyExtender : DisposableObject
	{
		readonly IICPrjCopyExtender _theProjectCopyExtender;
		readonly BCDocument _document;

		internal IICPrjCopyExtender TheProjectCopyExtender
		{
			get { ThrowIfDisposed(); return _theProjectCopyExtender; }
		}

		private IAMExtenderOptions TheExtenderOptions
		{
			// The interface is queried again on every access, so each Options get or set performs
			// its own query.
			get { return Utils.QueryInterface<IAMExtenderOptions>(TheProjectCopyExtender); }
		}

		///<summary>
		///Creates a new instance of the type "BCProjectCopyExtender".
		///</summary>
		/// <remarks>
		/// This method is deprecated; use the parameterized constructor instead.
		/// </remarks>
		[Obsolete(@"The default constructor is deprecated. Use the parameterized constructor of the ""BCProjectCopyExtender"" class.", true)]
		public BCProjectCopyExtender()
			: base(null)
		{
			// This constructor exists only so the Obsolete error blocks callers; base(null) is
			// needed just to let it compile.
			throw new NotSupportedException();
		}

		///<summary>
		///Creates a new instance of the type "BCProjectCopyExtender".
		///</summary>
		///<param name="document"> 
		///The document to be copied.
		///</param>
		public BCProjectCopyExtender(BCDocument document)
			: this(document, null)
		{
		}
		public BCProjectCopyExtender(BCDocument document, BCServiceProvider services)
			: this(document, services, null)
		{
		}
		///<summary>
		///Creates a new instance of the type "BCProjectCopyExtender".
		///</summary>
		///<param name="document"> 
		///The document to be copied.
		///</param>
		///<param name="services"> 
		///See "Connection to the running API" in the online help.
		///</param>
		///<param name="owner"> 
		///Window object that receives events triggered by the host of the "ClientSession" object.
		///</param>
		public BCProjectCopyExtender(BCDocument document, BCServiceProvider services, IWin32Window owner)
			: this(createTracedComInstance(document), document, services, owner)
		{
		}

		private BCProjectCopyExtender(IICPrjCopyExtender objectToWrap,
			BCDocument document, BCServiceProvider services, IWin32Window owner)
			: base(objectToWrap)
		{
			_document = document;
			_theProjectCopyExtender = objectToWrap;
			// Init must run before any other call on the component. A null services or owner is
			// allowed: services becomes a null provider and owner goes through
			// GetOwnerHandle(null).
			_theProjectCopyExtender.Init((FenveTor.IxvoRa.Interop.AMEdm.AMDocument)document.TheDocument, Utils.GetOwnerHandle(owner), (services != null) ? services.TheServiceProvider : null);
		}

		private static IICPrjCopyExtender createTracedComInstance(BCDocument document)
		{
			if (document == null)
				throw new ArgumentNullException("document");
			// The null check lives here because this runs while the constructor chain evaluates
			// its arguments, before any constructor body, so a null document fails here with
			// ArgumentNullException instead of later at document.TheDocument. The wrapper routes
			// calls through the repository's object tracer.
			return (IICPrjCopyExtender)ComInterceptor.GetWrapper(
				new ICPrjCopyExtenderClass(), typeof(IICPrjCopyExtender), document.Repository.ObjectTracer, true);
		}

		protected override void OnDispose()
		{
			if (!IsDisposed)
			{
				// Passing nulls to Init detaches the component from the document, owner window and
				// services. The IsDisposed guard matters because the property getter calls
				// ThrowIfDisposed.
				this.TheProjectCopyExtender.Init(null, Utils.GetOwnerHandle(null), null);
			}
			base.OnDispose();
		}

		/// <summary>
		/// Gets the document the extender is currently operating on.
		/// </summary>
		public BCDocument Document
		{
			get { return _document; }
		}

		/// <summary>
		/// Performs initializations for the extender.
		/// </summary>
		/// <remarks>This method is deprecated; use the parameterized constructor instead.</remarks>
		[Obsolete(@"This method is deprecated. Use the parameterized constructor of the ""BCProjectCopyExtender"" class.", true)]
		public void Init()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Confirms that the project copy was merged to the master.
		/// </summary>
		public void ConfirmMerged()
		{
			this.TheProjectCopyExtender.ConfirmMerged();
		}

		/// <summary>
		/// Confirms that the project copy superseded the master.
		/// </summary>
		public void ConfirmSuperseded()
		{
			this.TheProjectCopyExtender.ConfirmSuperseded();
		}

		/// <summary>
		/// Discards the document from the project.
		/// </summary>
		public void DiscardFromProject()
		{
			this.TheProjectCopyExtender.DiscardFromProject();
		}

		/// <summary>
		/// Locks the master of the current project copy document.
		/// </summary>
		public void LockMasterDocument()
		{
			this.LockMasterDocument(null);
		}

		/// <summary>
		/// Locks the specified master document.
		/// </summary>
		/// <param name="master">
		/// Either the master or a project copy of the master.
		/// </param>
		public void LockMasterDocument(BCDocument master)
		{
			// A null master is passed as null, which the summaries describe as acting on the
			// current document's master.
			this.TheProjectCopyExtender.LockMasterDocument(
				master != null ? (FenveTor.IxvoRa.Interop.AMEdm.AMDocument)master.TheDocument : null);
		}

		/// <summary>
		/// Performs all steps necessary to release the current document's project
		/// copy to master.
		/// </summary>
		public void ReleaseToMaster()
		{
			// The parameterless form always reports the project copy as changed.
			this.ReleaseToMaster(null, true);
		}

		/// <summary>
		/// Performs all steps necessary to release the specified project copy 
		/// document to master.
		/// </summary>
		/// <param name="master"> 
		/// Must be the current document's current master or one of its project
		/// copies
		/// </param>
		public void ReleaseToMaster(BCDocument master)
		{
			this.ReleaseToMaster(master, true);
		}

		/// <summary>
		/// Performs all steps necessary to release the specified project copy 
		/// document to master.
		/// </summary>
		/// <param name="master"> 
		/// Must be either the master document or one of its project copies.
		/// </param>
		/// <param name="projectCopyChanged"> 
		/// Indicates whether the project copy has been changed or not.
		/// </param>
		public void ReleaseToMaster(BCDocument master, bool projectCopyChanged)
		{
			this.TheProjectCopyExtender.ReleaseToMaster(
				master != null ? (FenveTor.IxvoRa.Interop.AMEdm.AMDocument)master.TheDocument : null,
				projectCopyChanged);
		}

		/// <summary>
		/// Unlocks the current document from the project.
		/// </summary>
		public void UnlockFromProject()
		{
			this.TheProjectCopyExtender.UnlockFromProject();
		}

		/// <summary>
		/// Unlocks the master of the current project copy document.
		/// </summary>
		public void UnlockMasterDocument()
		{
			this.UnlockMasterDocument(null);
		}

		/// <summary>
		/// Unlocks the specified master document.
		/// </summary>
		/// <param name="master"> 
		/// Either the master or a project copy of the master.
		/// </param>
		public void UnlockMasterDocument(BCDocument master)
		{
			this.TheProjectCopyExtender.UnlockMasterDocument(
				master != null ? (FenveTor.IxvoRa.Interop.AMEdm.AMDocument)master.TheDocument : null);
		}

		/// <summary>
		/// Sets/gets the options of the extender.
		/// </summary>
		public ExtenderOptionFlags Options
		{
			// The int is cast straight to and from the flags enum, so bits with no named flag pass
			// through unchanged.
			get { return (ExtenderOptionFlags)this.TheExtenderOptions.Options; }
			set { this.TheExtenderOptions.Options = (int)value; }
		}
	}
}
