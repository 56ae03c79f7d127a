/*
 * Flattens a DMS repository specification into a name plus six detail strings, and rebuilds a
 * specification from those strings and a category. The two methods must keep the same slot layout
 * for each kind. The layouts differ: ProjectPlace stores UserName in details2 and Password in
 * details3, SharePoint stores them the other way round, and Documentum uses details4 and details5.
 * details6 is neither filled nor read.
 */
using System.Runtime.Serialization;

using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.Supports;
using FenveTor.EnterpriseService.Common;

namespace FenveTor.EnterpriseService.Data.Supports
{
	public static class ConversionHelper
	{
		#region Extension methods .............
		/// <param name="name">this is usually a unique key, that is used for referencing</param>
		public static void ConvertDmsSpecification2Parts(this DmsSpecification dms, out string name, out string details1, out string details2, out string details3, out string details4, out string details5, out string details6)
		{
			// Every output starts out empty, so a specification of a type not tested below, or a
			// null one, yields all empty strings.
			name = string.Empty;
			details1 = string.Empty;
			details2 = string.Empty;
			details3 = string.Empty;
			details4 = string.Empty;
			details5 = string.Empty;
			details6 = string.Empty;

			// The type checks run one after another without else, so a later match overwrites the
			// outputs of an earlier one.
			var meridian = dms as MeridianSpecification;
			var explorer = dms as ExplorerSpecification;
			var pp = dms as ProjectPortalSpecification;
			var fs = dms as FileSystemSpecification;
			var sp = dms as SharePointSpecification;
			var dom = dms as DocumentumSpecification;
			var ixmefen = dms as Meridian360Specification;
			if (meridian != null)
			{
				// The name is packed as "DataStore@Server"; for example, "Main" and "srv1" give
				// "Main@srv1", which Convert2DmsSpecification splits back apart.
				name = string.Format("{0}@{1}", meridian.DataStore, meridian.Server);
			}
			if (explorer != null)
			{
				name = explorer.Name;
			}
			if (ixmefen != null)
			{
				name = ixmefen.TenancySubDomain;
				details1 = ixmefen.UserName;
				details2 = ixmefen.UnsafePassword;
			}
			if (pp != null)
			{
				name = pp.Name;
				details1 = pp.SiteAddress;
				details2 = pp.UserName;
				details3 = pp.Password;
				details4 = pp.WorkspaceId;
				details5 = pp.WorkspaceTitle;
			};
			if (fs != null)
			{
				name = fs.Name;
				details1 = fs.FolderPath;
				var data = new FileSystemData(fs);
				// details2 holds the serialized FileSystemData, that is, the metadata settings
				// that do not fit in a single string.
				details2 = SerializationHelper.SerializeDataContract(data);
			};
			if (sp != null)
			{
				name = sp.Name;
				details1 = sp.SiteUrl;
				details2 = sp.Password;
				details3 = sp.UserName;
				details4 = sp.LibraryTitle;
				// The authentication kind is stored as its enum name and is parsed back without
				// regard to case.
				details5 = sp.Authentication.ToString();
			};
			if (dom != null)
			{
				name = dom.Name;
				details1 = dom.ServerUrl;
				details2 = dom.Docbase;
				details3 = dom.CabinetName;
				details4 = dom.UserName;
				details5 = dom.Password;
			};
		}

		public static DmsSpecification Convert2DmsSpecification(this DmsCategory category, string name, string details1, string details2, string details3, string details4, string details5, string details6)
		{
			switch (category)
			{
				case DmsCategory.Meridian:
					// The name must contain '@'; without one, subParts[1] throws
					// IndexOutOfRangeException.
					var subParts = name.Split('@');
					var meridian = new MeridianSpecification
					{
						Name = name,
						DataStore = subParts[0],
						Server = subParts[1]
					};
					return meridian;
				case DmsCategory.Meridian360:
					var ixmefen = new Meridian360Specification
					{
						TenancySubDomain = name,
						UserName = details1,
						UnsafePassword = details2
					};
					return ixmefen;
				case DmsCategory.Explorer:
					var explorer = new ExplorerSpecification
					{
						Name = name
					};
					return explorer;
				// Andromeda maps to a file-system specification, where details1 is the folder path
				// and details2 is the serialized FileSystemData.
				case DmsCategory.Andromeda:
					var urlData = SerializationHelper.DeserializeDataContract<FileSystemData>(details2);
					var fs = urlData.ToSpecification(details1);
					// This overrides the name that ToSpecification derived from ToString with the
					// stored one.
					fs.Name = name;
					return fs;
				case DmsCategory.SharePoint:
					SharePointAuthenticationKind lastSPWindowsAuthenticationFlag;

					// An unknown or empty stored value falls back to
					// SharePointAuthenticationKind.None instead of failing.
					if (!System.Enum.TryParse<SharePointAuthenticationKind>(details5, true, out lastSPWindowsAuthenticationFlag))
					{
						lastSPWindowsAuthenticationFlag = SharePointAuthenticationKind.None;
					}
					var sp = new SharePointSpecification
					{
						Name = name,
						SiteUrl = details1,
						Password = details2,
						UserName = details3,
						LibraryTitle = details4,
						Authentication = lastSPWindowsAuthenticationFlag
					};
					return sp;
				case DmsCategory.ProjectPlace:
					var pp = new ProjectPortalSpecification
					{
						Name = name,
						SiteAddress = details1,
						UserName = details2,
						Password = details3,
						WorkspaceId = details4,
						WorkspaceTitle = details5
					};
					return pp;
				case DmsCategory.Documentum:
					var dom = new DocumentumSpecification
					{
						Name = name,
						ServerUrl = details1,
						Docbase = details2,
						CabinetName = details3,
						UserName = details4,
						Password = details5
					};
					return dom;
			}
			// Any category without a case ends up here, with the category's name as the message.
			throw new System.NotSupportedException(category.ToString());
		}
		#endregion Extension methods .............

		#region nested types .....
		/// <summary>
		/// Carries the file-system metadata settings through data-contract serialization into the
		/// details2 string.
		/// </summary>
		[DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
		internal class FileSystemData
		{
			public FileSystemData()
			{
				// Gives new instances the same defaults that deserialization starts from.
				OnDeserializing();
			}

			public FileSystemData(FileSystemSpecification repository)
			{
				// A null repository leaves all three properties at their type defaults, not at the
				// OnDeserializing defaults.
				if (repository != null)
				{
					this.MetaDataType = repository.MetaDataType;
					this.MetaDataOleDb = repository.MetaDataOleDb;
					this.MetaDataExcelFilePath = repository.MetaDataExcelFilePath;
				}
			}

			[DataMember]
			public FileSystemMetaDataKind MetaDataType
			{
				get;
				set;
			}

			[DataMember]
			public FileSystemDbMetaData MetaDataOleDb
			{
				get;
				set;
			}

			[DataMember]
			public string MetaDataExcelFilePath
			{
				get;
				set;
			}

			public FileSystemSpecification ToSpecification(string folderPath)
			{
				var fs = new FileSystemSpecification
				{
					FolderPath = folderPath,
					MetaDataType = MetaDataType,
					MetaDataExcelFilePath = MetaDataExcelFilePath,
					MetaDataOleDb = MetaDataOleDb
				};
				// The name derived here is only a fallback; Convert2DmsSpecification replaces it.
				fs.Name = fs.ToString();
				return fs;
			}

			/// <summary>
			/// The data-contract serializer does not run constructors, so this callback sets the
			/// defaults before members are read. A member that is missing from older stored data
			/// keeps the default instead of staying null.
			/// </summary>
			[OnDeserializing]
			private void OnDeserializing(StreamingContext context)
			{
				OnDeserializing();
			}

			private void OnDeserializing()
			{
				MetaDataOleDb = new FileSystemDbMetaData();
				MetaDataType = FileSystemMetaDataKind.MetaDataOfAccessDatabase;
			}
		}
		#endregion nested types .....
	}
}
