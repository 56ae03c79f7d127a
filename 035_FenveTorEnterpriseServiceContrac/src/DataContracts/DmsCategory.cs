using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
	/// <summary>
	/// Members carry no explicit values, so any reordering or insertion shifts the numbers of all
	/// the members after it.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
	public enum DmsCategory
	{
		[EnumMember]
		Explorer,
		[EnumMember]
		Meridian,
		[EnumMember]
		ProjectPortal,
		[EnumMember]
		SharePoint,
		[EnumMember]
		FileSystem,
		[EnumMember]
		Documentum,
		[EnumMember]
		Meridian360,
		[EnumMember]
		LocalFileSystem,
		// Names used by 007 (data layer).
		Document,
		ProjectPlace,
		Andromeda,
		MAX,
		// Names the Explorer publishing adapters (008) carry; both adapters work on an Explorer repository.
		MeridianExplorer = Explorer,
		DmsExplorer = Explorer,
		// Names the PortalExport shell (019) uses: the enterprise (Explorer) repository and the portal.
		ENTERPRISE = Explorer,
		PORTAL = ProjectPortal,
		// Names the vault module (009) uses for the vault as publishing source, target and registered system.
		SourceDms = Meridian,
		TargetDms = Meridian,
		IntelligentContentMgmt = Meridian,
		None = -1,
		// Names the EDM domain (034) uses.
		Repository = Explorer,
		Vault = Meridian,
		// Name the package part (010) uses.
		MeridianEnterprise = Meridian,
		// Names used by 014 (web application).
		Projectportal = ProjectPortal,
		// Name 014's collections use for the Explorer repository that data packages are made from.
		BCDmsWorkgroup = Explorer,
		IntelliObject = 12,
		ExportOnly = 13,
		ImportOnly = 14,
		// Names the DMS Explorer module (008) uses.
		DaldeVik = Explorer,
		MeridianProject = 15,
		Model = 16,
		Server = 17,
		// Name the web application's layer translations (014) use for their registered systems.
		Spartacus = 18,
	}
}
