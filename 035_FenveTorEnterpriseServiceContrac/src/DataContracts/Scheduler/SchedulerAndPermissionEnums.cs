using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Scheduler
{
	[Serializable]
	public enum RepeatFrequency
	{
		/// <summary>
		/// Default is zero and so is what an unset field holds; members are implicit, so inserting
		/// one shifts every later interval.
		/// </summary>
		Default,
		ThirtySecs,
		OneMin,
		FiveMins,
		ThirtyMins,
		OneHour,
		TwoHours,
		FourHours,
		EightHours,
		TwelveHours,
		OneDay,
		ThreeDays

	}

	/// <summary>
	/// Task types that the Windows Service can execute.
	/// </summary>
	[Serializable]
	public enum ScheduledTaskType
	{
		/// <summary>
		/// Values are implicit and persisted with schedules, so add new task types only at the end;
		/// ImportedPortalPackagePurge is currently last.
		/// </summary>
		Publish,
		BatchPublish,
		FtiIndex,
		ThumbnailGen,
		ADSync,
		DataPurge,
		BuildIndexes,
		BuildTextIndexes,
		ValidateSync,
		ImportContent,
		RemoveContent,
		M360LookupSync,
		ValidateSyncCheckOnly,
		M360UserManagementSync,
		M360SecuritySync,
		ImportedPortalPackagePurge,
		// Used by 007 (a schedule's type when none is stored).
		Original,
		// Name used by 006 (the Enterprise Service program).
		SyncAD = ADSync
	}

	/// <summary>
	/// Once is the last member; add new triggers after it so existing numeric values keep their
	/// meaning.
	/// </summary>
	[Serializable]
	public enum TriggerType
	{
		Daily,
		Weekly,
		Monthly,
		Once,
		// Used by 014 (web application): daily, repeated within the day.
		DailyRepeating,
	}
}

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Security
{
	[Serializable]
	public enum EnterprisePermission
	{
		/// <summary>
		/// Explicit values start at 1, leaving zero as no permission; keep the numbers stable
		/// because they identify stored permissions.
		/// </summary>
		ApplicationAdministrator	= 1,
		ManageRepositories			= 2, 
		ManagePublisher				= 3, 
		ConfigureExplorerClient		= 4,
		ManageImportProfiles		= 5,
		ManageUsers					= 6,
		ViewAuditLog				= 7,
		ManageLayerTranslations		= 8,
		ManageSiteGroups			= 9,
		ManageSiteUsers				= 10,
		// Used by 007 (granted to site administrators).
		CanAccessManagementConsole = 11,
		AllowOrgchartSettings = 12,
		// Used by 006 (the hosted platform's administrator, who may assign any group).
		NEBULA_ADMIN_USER = 13,
		// Names used by 014's API methods (other versions); same value where they mean the same.
		None = 0,
		Administrator = 1,
		Admin = 14, Manage = 15, Administer = 16, Administrative = 17, AdminWrite = 18,
		Read = 19, ReadWrite = 20, StandardWrite = 21, Edit = 22, Browse = 23, CreateObject = 24,
		UserAndGroupManagement = 25, GroupManagement = 26, SiteManagement = 27, ViewCurrentUser = 28,
		ManageSchedules = 29, Configuration = 30, ConfigBasicSettings = 31, SystemAccess = 32, ServerSpecific = 33,
		RepositoryAdd = 34, RepositoryDelete = 35, RepositoryViewDetails = 36,
		PUB_ADM_LT_EDIT = 37, PUB_ADM_CV_EDIT = 38, PUB_DMS_EDIT = 39, PUB_DMS_DOCUMENTUM = 40,
		SetUsageTrackingOptInRequired = 41
	}

}
