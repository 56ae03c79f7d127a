/*
 * Declares data access for areas: security areas, project areas and their property values, global
 * IDs, root folders, project copy relations, workflow state and search. Searches and
 * distinct-value queries are paged by pageIndex and pageSize, and calculateRowCount is passed with
 * each paged query.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.ExplorerServer.Data.DataTransferObjects;

namespace FenveTor.ExplorerServer.Data.Areas
{
	public interface IAreaDao
	{
		int GetSecurityAreaRootID();
		int GetSecurityAreaIDByName(string childAreaName);
		Area GetSecurityAreaByID(int areaID);
		int GetSecurityAreaForProject(int projectID);
		int CreateSecurityArea(string areaName, DateTime created, int userID);
		AreaCollection GetAllSecurityAreas(SortDefinition sortDefinition);

	    Area GetAreaOrProjectByID(int areaID, List<string> requestedPropertyNames);
        Area GetProjectAreaByID(int areaID);

		List<Area> GetParentProjects(int areaID);
		int GetRootFolderID(int areaID);
		int GetRootFolderIDForImportSource(int areaID, int importSourceID);
		/// <summary>
		/// Follows the Try pattern: the bool result reports whether the lookup succeeded, and
		/// areaID is always assigned through the out parameter, as the language requires.
		/// </summary>
		bool TryFindAreaIDFromGlobalID(string globalID, out int areaID);
        void SetGlobalID(string itemID, string newGlobalID);

		/// <summary>
		/// Creation and UpdateArea both take a property collection and an autoDelete flag. Creation
		/// also fixes the import source, global ID, area type, parent area and creator.
		/// </summary>
		int CreateProjectArea(int importSourceID, string globalID, string projectName, int areaTypeID, int parentAreaID, DateTime creationDate, int createdByUserID, Collection<Property> areaProps, bool autoDelete);
        void UpdateArea(int areaID, Collection<Property> areaPros, bool autoDelete);

		AreaCollection SearchForAreas(Expression filter, string fullTextSearchKey, List<string> requestedPropertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount, bool projectsOnly);
		PropertyValueCollection GetDistinctPropertyValues(Expression filter, PropertyDefinition property, SortOrder sortOrder, int pageIndex, int pageSize, bool calculateRowCount);

		DbProjectCopyRelation GetProjectCopyRelation(BusinessObjectCategory category, string masterID, string copyID);
		void CreateOrUpdateProjectCopyRelation(BusinessObjectCategory category, DbProjectCopyRelation relation);

		/// <summary>
		/// Takes the area ID as a string, as PurgeProject does, while most other area members here
		/// take an int.
		/// </summary>
		void UpdatePropertyFTI(string areaID);
        void UpdateAreaWorkflow(int areaID, string stateText, List<string> managers, string toDoAction, string workflowLog);
        void PurgeProject(string areaID);
        void SavePropertyValues(int areaID, List<Property> properties, DbPropertyDefinitionCollection allProperties);
        int GetMasterProjectID(int areaID);
    }
}
