/*
 * Reads and writes folder-type settings of a wrapped field path level, querying the level for an
 * extended or availability interface each time and converting between raw folder types and
 * repository wrappers.
 */
using System;
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Controls;
namespace FenveTor.IxvoRa.Meridian.Server
{
	public class BCFieldPathNormalLevel : BCFieldPathLevel
	{
		private BCFieldPathNormalLevel(IAMFieldPathLevel objectToWrap, BCRepository repository) : base(objectToWrap, repository)
		{
		}
		public BCFolderType DefaultFolderType
		{
			get
			{
				AMFolderType defaultFolderType = Utils.QueryInterface<IAMFieldPathLevelEx>(this.TheFieldPathLevel).DefaultFolderType;
				// When the level has no default folder type, the getter returns null rather than a
				// wrapper.
				if (defaultFolderType != null)
				{
					return base.Repository.GetWrapper<BCFolderType>(defaultFolderType);
				}
				return null;
			}
			set
			{
				// Because null is rejected, this setter can never clear the default; otherwise the
				// wrapper's underlying folder type is cast and passed on.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				Utils.QueryInterface<IAMFieldPathLevelEx>(this.TheFieldPathLevel).DefaultFolderType = (AMFolderType)value.TheFolderType;
			}
		}
		public BCCollection<BCFolderType> CreatableFolderTypes
		{
			get
			{
				return new BCCollection<BCFolderType>(Utils.QueryInterface<IAMFieldPathFolderTypeAvailability>(this.TheFieldPathLevel).CreatableFolderTypes, base.Repository.GetWrapperFactory<BCFolderType>());
			}
		}
		public bool DisableAMFolder
		{
			get
			{
				return Utils.QueryInterface<IAMFieldPathFolderTypeAvailability>(this.TheFieldPathLevel).DisableAMFolder;
			}
			set
			{
				Utils.QueryInterface<IAMFieldPathFolderTypeAvailability>(this.TheFieldPathLevel).DisableAMFolder = value;
			}
		}
	}
}
