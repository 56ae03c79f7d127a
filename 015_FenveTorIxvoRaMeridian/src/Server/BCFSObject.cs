using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Meridian.Client;
using IAMFSObject = FenveTor.IxvoRa.Interop.AMEdm.IAMFSObject;

namespace FenveTor.IxvoRa.Meridian.Server {
	#region BCFSObject class
	// ..............................................................................
	/// <summary>File system object.</summary>
	/// <seealso cref="BCObject"/>
	public abstract class BCFSObject : BCRepositoryObject {
		// ========================================================================
		public abstract AccessRightFlags AccessRights { get; }
		// ========================================================================
		public abstract string CreateGlobalID();
		public abstract string GlobalID { get;	set; }

		private readonly IAMFSObject _theFSObject;

		// ========================================================================
		internal IAMFSObject TheFSObject {
			// Every wrapped COM access goes through this getter, so a disposed wrapper throws here
			// instead of reaching a released COM object. Reading _theFSObject directly would skip
			// that check.
			get {
				ThrowIfDisposed();
				return _theFSObject;
			}
		}
		// ========================================================================
		[CLSCompliant(false)]
		protected internal BCFSObject(IAMFSObject objectToWrap, BCRepository repository)
			: base(objectToWrap, repository) {
			// The derived interface is kept in its own field so each member can reach it without
			// casting the base wrapper's object on every call.
			_theFSObject = objectToWrap;
		}
		// ========================================================================
		/// <summary>Contends whether an object is archived and gets or sets archived status.</summary>
		/// <remarks>When this property is <c>true</c> an object is archived.</remarks>
		public bool Archive {
			get {
				return TheFSObject.Archive;
			}
			set {
				TheFSObject.Archive = value;
			}
		}

		// ========================================================================
		/// <summary>When <c>true</c> an object can be deleted - considering its file system status and current user rights.</summary>
		public bool CanDelete {
			get {
				return TheFSObject.CanDelete;
			}
		}

		public BCFSObject Copy(BCFolder destFolder) {
			// A null folder is handed on as null to the COM Copy call, which decides where the
			// copy goes. The result is wrapped again through the repository, so callers get a
			// BCFSObject and never the raw interface.
			IAMFSObject copy = TheFSObject.Copy(destFolder == null ? null : destFolder.TheFolder);
			// GetWrapper is asked for the abstract BCFSObject because the copy may be either a
			// document or a folder. The repository picks the concrete wrapper.
			return Repository.GetWrapper<BCFSObject>(copy);
		}

		// ========================================================================
		/// <summary>Gets creation date. The field is not settable.</summary>
		public DateTime Created {
			get {
				return TheFSObject.Created;
			}
		}
		// ========================================================================
		/// <summary>An object's creator's name.</summary>
		/// <remarks>A string might be empty if creator's name wasn't set yet.
		/// In this case a creator user should already exist (i.e., this member can't be set 
		/// equal to a non-existing user).
		/// </remarks>
		public string CreatedBy {
			get {
				return TheFSObject.CreatedBy;
			}
		}

		// ========================================================================
		/// <summary>Object's Display Name.</summary>
		/// <remarks>Display Name is a name (arbitrary set of characters) used by a Windows Explorer.
		/// It may change during an object lifetime.</remarks>
		public string DisplayName {
			get {
				return TheFSObject.DisplayName;
			}
			set {
				TheFSObject.DisplayName = value;
			}
		}

		// ========================================================================
		/// <summary>Type (extension, e.g., "doc", "ppt") of the file.</summary>
		/// <remarks>
		/// This property can be set only for Documents, not for Folders.
		/// A Client must ensure the file can be changed. The change should not force
		/// changing it's location (file name).
		/// </remarks>
		public string FileType {
			get {
				return TheFSObject.FileType;
			}
			set {
				TheFSObject.FileType = value;
			}
		}

		// ========================================================================
		/// <summary>Gets unique object ID. This property is not settable.</summary>
		public string ID {
			get {
				return TheFSObject.ID;
			}
		}

		// ========================================================================
		/// <summary>Describes extended name of place a document were originally imported.</summary>
		/// <remarks>Only documents (both indexed and not indexed) have this property, not folders.
		/// <para>A Client can set any string and this string will be saved to the database. Later,
		/// it will be possible to establish that the document was imported via specific version
		/// of a specific Import utility.</para>
		/// </remarks>
		/// <seealso cref="IAMIndexExporter.ExportAttribute"/>
		public string ImportedFrom {
			get {
				return TheFSObject.ImportedFrom;
			}
			set {
				TheFSObject.ImportedFrom = value;
			}
		}

		// ========================================================================
		/// <summary>A value, which determines whether this object is either a document or a folder.</summary>
		/// <remarks>In scripting languages and in an OLE Automation scope it's better to use this property
		/// instead of <see cref="IAADOObject.Vault.GetObjectByID"/> calls.</remarks>
		[Obsolete("This property might be removed from future versions. Check the type of the object using the Is keyword, e.g.: myObject is BCFolder in C# and TypeOf myObject Is BCFolder in VB.NET.")]
		public bool IsFolder {
			get {
				return TheFSObject.IsFolder;
			}
		}

		// ========================================================================
		/// <summary>Gets last modification date.</summary>
		public DateTime Modified {
			get {
				return TheFSObject.Modified;
			}
			set {
				TheFSObject.Modified = value;
			}
		}

		// ========================================================================
		/// <summary>An object's last modifier's name.</summary>
		/// <remarks>A string might be empty if creator's name wasn't set yet.
		/// In this case a creator user should already exist.
		/// </remarks>
		public string ModifiedBy {
			get {
				return TheFSObject.ModifiedBy;
			}
			set {
				TheFSObject.ModifiedBy = value;
			}
		}

		public void Move(BCFolder destFolder) {
			// A null folder is handed on as null, the same as in Copy. Unlike Copy, nothing is
			// returned: this object itself is the one that moves, so the current wrapper stays
			// valid.
			TheFSObject.Move(destFolder == null ? null : destFolder.TheFolder);
		}

		// ========================================================================
		/// <summary>Gets a name of an object (file or folder).</summary>
		/// <remarks>This property is different from <see cref="DisplayName"/>.</remarks>
		public string Name {
			get {
				return TheFSObject.Name;
			}
		}

		// ========================================================================
		/// <summary>Gets parent folder.</summary>
		public BCFolder ParentFolder {
			get {
				// The parent is read once into a local so that a null parent is caught before
				// wrapping. GetWrapper is never called with null.
				var parent = TheFSObject.ParentFolder;
				// A null result is passed through unchanged, so callers must allow for an object
				// that has no parent folder.
				return parent == null ? null : Repository.GetWrapper<BCFolder>(parent);
			}
		}

		// ========================================================================
		/// <summary>Gets path to an object part.</summary>
		/// <seealso cref="PartKind">specifies possible parts</seealso>
		/// <remarks>E.g., Visible part path is returned as \Visible Part\
		/// (NOTE that in every case path is ended with backslash).<br/>
		/// Special cases:<br/>
		/// <list type="table">
		/// <listheader><term>partLocationRoot</term><description>Returns local cache root for current user</description></listheader>
		/// <item>
		/// <term>partLocationProjectRoot</term>
		/// <description>Returns local cache for current project; if current project is not set, it returns local cache root for current user (Note that in all cases path is ended with backslash)</description>
		/// </item>
		/// </list>
		/// </remarks>
		public string Path {
			get {
				return TheFSObject.Path;
			}
		}
		// ========================================================================
		/// <summary>Document size in bytes.</summary>
		/// <remarks>For example when the user needs to obtain total size of the files stored
		/// in a folder and its subfolders, she should use the loop through all object of the
		/// folder and each subfolder recursively. In addition to <see cref="IAADOObject.Size"/>
		/// the client needs to check object type with the help of <see cref="IAADOObject.IsFolder"/> function.</remarks>
		public int Size { // = Unsigned long
			get {
				// The value is a signed int, so a size above int.MaxValue (2,147,483,647 bytes)
				// cannot be shown without a sign change. The trailing comment notes that the COM
				// side treats it as unsigned.
				return TheFSObject.Size;
			}
			set {
				// Setting this writes straight to the COM object. It is neither checked against
				// the real file length nor kept from being negative.
				TheFSObject.Size = value;
			}
		}
	}
	#endregion BCFSObject class
}
