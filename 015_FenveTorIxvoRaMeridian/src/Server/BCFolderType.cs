using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server
{
	#region BCFolderType class

	/// <summary>
	/// Represents a folder type.
	/// </summary>
	/// <seealso cref="BCPropertySet" />
	/// <seealso cref="BCEnvironment" />
	public class BCFolderType : BCRepositoryObject
	{
		#region Construction

		private readonly IAMFolderType2 _theFolderType;

		internal IAMFolderType2 TheFolderType
		{
			// Every access checks disposal before returning the wrapped folder type.
			get { ThrowIfDisposed(); return _theFolderType; }
		}

		/// <summary>
		/// The constructor accepts the base IAMFolderType but stores the IAMFolderType2 interface
		/// queried from it, so every member goes through the newer interface.
		/// </summary>
		private BCFolderType(IAMFolderType objectToWrap, BCRepository repository)
			: base(objectToWrap, repository)
		{
			_theFolderType = Utils.QueryInterface<IAMFolderType2>(objectToWrap);
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets a string that describes this folder type.
		/// </summary>
		public string Description {
			get { return TheFolderType.Description; }
			set { TheFolderType.Description = value; }
		}
		
		/// <summary>
		/// Gets or sets the name to be shown to people browsing through the object model. This value is used 
		/// for the user interface only and is independent of programmatic references to this folder's type. 
		/// Display names must be unique and cannot be longer than 30 characters.
		/// </summary>
		public string DisplayName {
			get { return TheFolderType.DisplayName; }
			set { TheFolderType.DisplayName = value; }
		}
		
		/// <summary>
		/// Gets a value that uniquely identifies this folder type.
		/// </summary>
		public string ID {
			get { return TheFolderType.ID; }
		}
		
		/// <summary>
		/// Gets or sets the index number of the icon to be displayed when this folder type is 
		/// shown in an object model GUI interface.
		/// </summary>
		public int IconIndex {
			get { return TheFolderType.IconIndex; }
			set { TheFolderType.IconIndex = value; }
		}
		
		/// <summary>
		/// Gets or sets the name of this folder type.
		/// Folder type names must be unique and cannot be longer than 30 characters.
		/// </summary>
		public string Name {
			get { return TheFolderType.Name; }
			// Renaming writes ChangeName, while the getter reads Name.
			set { TheFolderType.ChangeName = value; }
		}
		
		/// <summary>
		/// Gets or sets a value that indicates whether this folder type may be used only as a 
		/// project subtype. Otherwise, you may use this folder type with any kind of folder or
		/// project.
		/// </summary>
		public bool OnlyForProjects {
			get { return TheFolderType.OnlyForProjects; }
			set { TheFolderType.OnlyForProjects = value; }
		}
		
		/// <summary>
		/// Gets this folder type's collection of property sets.
		/// </summary>
		public BCCollection<BCPropertySet> PropertySets {
			get
			{
				// Each access builds a new collection wrapper over the COM property sets.
				return new BCCollection<BCPropertySet>(TheFolderType.PropertySets,
					Repository.GetWrapperFactory<BCPropertySet>());
			}
		}
		#endregion
	}
	#endregion
}
