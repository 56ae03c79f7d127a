/*
 * Wraps a native folder for scripts, keeping the IASFolder it was built with. Whenever a member
 * needs a newer interface, the folder is queried for IASFolder2, IASFolder3 or IASFolder4. Members
 * read and change folder data, create or look up subfolders, move the folder and reach sequences.
 * Native folders, users and sequences come back wrapped through Metadata.GetWrapper, and named
 * properties go through the nested FolderPropertyCollection, which uses the IASFolder2 view.
 */
using FenveTor.IxvoRa.Interop;
using FenveTor.IxvoRa.Interop.AMAutoSO;
using FenveTor.IxvoRa.Meridian.Factory;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Am = FenveTor.IxvoRa.Interop.AMOm;
using As = FenveTor.IxvoRa.Interop.AMAutoSO;

namespace FenveTor.IxvoRa.Meridian.Scripting
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Integrating with Interop requires extensive use of multiple classes.")]
	public class BCSFolder : BCScriptObject
	{
		readonly IASFolder _theFolder;
		/// <summary>
		/// Every interface view starts from this property, so members that use one pass the
		/// disposal check first.
		/// </summary>
		internal IASFolder TheFolder
		{
			get
			{
				ThrowIfDisposed();
				return _theFolder;
			}
		}

		internal IASFolder2 TheFolder2
		{
			get
			{
				// Queried anew on each access with no caching, so a member using TheFolder2 or
				// TheFolder3 pays one query per call.
				return Utils.QueryInterface<IASFolder2>(TheFolder);
			}
		}

		internal IASFolder3 TheFolder3
		{
			get
			{
				return Utils.QueryInterface<IASFolder3>(TheFolder);
			}
		}

		internal IASFolder4 TheFolder4
		{
			get
			{
				return Utils.QueryInterface<IASFolder4>(TheFolder);
			}
		}

		/// <summary>
		/// Protected internal, so derived types in any assembly can call it. Properties is set here
		/// so it is never null.
		/// </summary>
		[CLSCompliant(false)]
		protected internal BCSFolder(IASFolder objectToWrap, BCSMetadata metadata)
			: base(objectToWrap, metadata)
		{
			_theFolder = objectToWrap;
			this.Properties = new FolderPropertyCollection(this);
		}

		public void ChangeFolderType(string name)
		{
			TheFolder2.ChangeFolderType(name);
		}

		public System.DateTime Created
		{
			get
			{
				return TheFolder.Created;
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "It is the correct native member name.")]
		public BCSUser CreatedBy
		{
			get
			{
				return Metadata.GetWrapper<BCSUser>(TheFolder.CreatedBy);
			}
		}

		public BCSFolder GetSubFolder(string name)
		{
			// The short overload passes null for the type name and the zero value for the flags.
			return GetSubFolder(name, null, default(SNewFolderFlags));
		}

		public BCSFolder GetSubFolder(string name, string typeName, SNewFolderFlags flags)
		{
			// The flags go to the native call as an int, and the native folder is wrapped with no
			// null short-circuit.
			return Metadata.GetWrapper<BCSFolder>(TheFolder3.GetSubFolder(name, typeName, (int)flags));
		}

		public string ID
		{
			get
			{
				return TheFolder3.ID;
			}
		}

		[System.Obsolete("This property might be removed from future versions. Check the type of the object using the keyword Is, e.g.: myObject is BCSProject in C# and TypeOf myObject Is BCSProject in VB.NET.")]
		public bool IsProject
		{
			get
			{
				return TheFolder3.IsProject;
			}
		}

		public void MoveTo(BCSFolder destFolder)
		{
			MoveTo(destFolder, default(SMoveMode));
		}

		public void MoveTo(BCSFolder destFolder, SMoveMode mode)
		{
			// A null destination is passed as null; otherwise the destination's IASFolder3 view is
			// cast to IASFolder for the native call.
			TheFolder3.MoveTo((IASFolder)(destFolder == null ? null : destFolder.TheFolder3), (int)mode);
		}

		public string Name
		{
			get
			{
				return TheFolder.Name;
			}
			set
			{
				TheFolder.Name = value;
			}
		}

		public BCSFolder NewFolder(string name, string typeName)
		{
			return NewFolder(name, typeName, default(SNewFolderFlags));
		}

		public BCSFolder NewFolder(string name, string typeName, SNewFolderFlags mode)
		{
			// Same conversion as GetSubFolder: the enum goes as an int and the result is wrapped
			// without a null check.
			return Metadata.GetWrapper<BCSFolder>(TheFolder2.NewFolder(name, typeName, (int)mode));
		}

		public BCSFolder ParentFolder
		{
			get
			{
				// A null parent returns null instead of a wrapper; ParentProject does the same
				// through IASFolder3.
				var nativeFolder = TheFolder.ParentFolder;

				if (nativeFolder == null)
					return null;

				return Metadata.GetWrapper<BCSFolder>(nativeFolder);
			}
		}

		public BCSProject ParentProject
		{
			get
			{
				var nativeFolder = TheFolder3.ParentProject;

				if (nativeFolder == null)
					return null;

				return Metadata.GetWrapper<BCSProject>(nativeFolder);
			}
		}

		public string Path
		{
			get
			{
				return TheFolder.Path;
			}
		}

		public string ShareID
		{
			get
			{
				return TheFolder3.ShareID;
			}
		}

		public string TypeDisplayName
		{
			get
			{
				return TheFolder2.TypeDisplayName;
			}
		}

		public string TypeName
		{
			get
			{
				return TheFolder2.TypeName;
			}
		}

		public BCSSequence Sequence()
		{
			// Passes a null name to the native sequence getter.
			return Sequence(null);
		}

		public BCSSequence Sequence(string name)
		{
			return Metadata.GetWrapper<BCSSequence>(TheFolder.get_Sequence(name));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Obsolete("This property is deprecated. Use the \"Properties\" property.", true)]
		public object Property
		{
			// Obsolete with error set blocks compile-time use; late-bound access throws
			// NotSupportedException.
			get { throw new System.NotSupportedException(); }
			set { throw new System.NotSupportedException(); }
		}

		public void ApplyPropertyValues()
		{
			// Goes through the IASFolder2 view, as the property indexer does.
			TheFolder2.ApplyPropertyValues();
		}

		public void ResetPropertyValues()
		{
			TheFolder2.ResetPropertyValues();
		}

		public FolderPropertyCollection Properties
		{
			get;
			private set;
		}

		public sealed class FolderPropertyCollection
		{
			readonly BCSFolder _folder;

			internal FolderPropertyCollection(BCSFolder folder)
			{
				if (folder == null)
					throw new System.ArgumentNullException("folder");

				_folder = folder;
			}

			public object this[string name]
			{
				get
				{
					// Each get or set queries IASFolder2 afresh through the owner and checks its
					// disposal; no value is cached here.
					return _folder.TheFolder2.get_Property(name);
				}
				set
				{
					_folder.TheFolder2.set_Property(name, ref value);
				}
			}
		}
	}
}
