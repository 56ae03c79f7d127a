/*
 * Lists the file system metadata kinds. Only members marked EnumMember belong to the data
 * contract, so MetaDataOfAccessDatabase cannot be serialized through it.
 */
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
	[DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
	public enum FileSystemMetaDataKind
	{
		[EnumMember]
		Excel = 1,
		[EnumMember]
		Xml = 2,
		[EnumMember]
		OleDb = 3,
		[EnumMember]
		PackageManifest = 4,
		// Names used by 007 (data layer).
		MetaDataOfAccessDatabase = 5
	}
}
