using System.Collections.Generic;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using System;
using System.ServiceModel;

namespace FenveTor.ExplorerServer.Services.Security
{

    /// <summary>
    /// This interface has no ServiceContract or OperationContract attributes, so WCF does not
    /// expose it as declared here. The Action callback parameters below only work through
    /// in-process calls, because delegates cannot be serialized.
    /// </summary>
    public interface ISecurityService
    {
        /// <summary>
        /// Gets current user from the service context. If user does not exists, it is added from authentication.
        /// repositoryName may be null to get global current user. User can be disabled.
        /// </summary>
        EnterpriseUser GetCurrentUser(string repositoryName);

        //==============================================================================
        #region  SIMPLE SECURITY
             


        ///<summary>
        /// Creates user category if there is no a category with the given name.
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="name">Name of the user category</param>
        ///<param name="description">Description of the user category</param>
        ///<returns>New user category id</returns>
        int CreateUserCategory(string repositoryName, string name,  string description);

        /// <summary>
        /// Returns all user categories ordered by name.
        ///</summary>
        /// <param name="repositoryName"></param>
        List<SecUserCategory> GetAllUserCategories(string repositoryName);

        /// <summary>
        /// Returns all user categories ordered by name.
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="projectID">Project id</param>
        List<SecUserCategory> GetUserCategoriesForProject(string repositoryName, string projectID);

        /// <summary>
        /// Queries a user category by specifying the database field id
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="id">ID in database</param>
        ///<returns>User category</returns>
        SecUserCategory GetUserCategory(string repositoryName,  int id);

        /// <summary>
        /// Queries a user category by specifying the database field id
        ///and deletes it if it exists.
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="id">ID in database</param>

        void DeleteUserCategory(string repositoryName , int id);

        /// <summary>
        /// Queries a user category by specifying the database field id
        ///and updates its values if it exists.
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="id">ID in database</param>
        ///<param name="name">Name of the user category</param>
        ///<param name="description">Description of the user category</param>
        void UpdateUserCategory(string repositoryName,
                                                          int id,
                                                          string name,
                                                          string description);
        #endregion
        #region ROLE MANAGEMENT
        ///<summary>
        /// Creates a role if it doesn't exist.
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="name">Roel name</param>
        ///<param name="description">Role description</param>
        ///<param name="permissions">Permissions</param>
        ///<returns>New role id</returns>
        int CreateRole(string repositoryName,  string name, string description, List<ItemPermission> permissions);

        /// <summary>
        /// Returns all defined roles in the enterprise. This also includes roles that only generate a profile
        ///as EdrawingsViewer users roles ...
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<returns>List of roles</returns>
        List<SecRole> GetRoles(string repositoryName);


        ///<summary>
        /// Queries a role with a given id. If none is found or the role is hidden, null is returned
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="id">Role ID</param>
        ///<returns>SecRole</returns>
        SecRole GetRole(string repositoryName,  int id);


        ///<summary>
        /// Deletes a role with a given id. Only non hidden roles may be deleted. Deleting a role also removes all role assignments
        ///a profile might have for this role. 
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="id">Role ID</param>

        void DeleteRole(string repositoryName,  int id);

        /// <summary>
        /// Queries a role with a given id and Updates its values if it exists.
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="id">Role ID</param>
        ///<param name="name">Role name</param>
        ///<param name="description">Role description</param>
        ///<param name="permissions">Role permissions</param>
        void UpdateRole(string repositoryName,
                        int id,
                        string name,
                        string description,
                        List<ItemPermission> permissions);
        #endregion
        #region PROFILE MANAGEMENT

        /// <summary>
        /// Gets all level name properties for the specified boc - depending on the private flag.
        ///For documents and object tags a level is stored in the document or object tag header item [Level x]
        ///where x is a number between 1 and 5.
        ///For area items the level name is stored in another table and differs from project to subproject.
        ///The areaID must be specified when boc is "Area". If arenaID is NULL or EMPTY THE system ClearanceLevelNames are returned.
        ///
        ///Please note that the parameters from the document property cannot be taken, as the user might not haves sufficient privileges
        ///to query the document header.
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="boc">boc</param>
        ///<param name="areaID">optional when boc == area, otherwise ignored</param>
        ///<returns>List of property definitions, empty when for that area no levels are defined, but never null</returns>
        List<PropertyDefinition> GetSecurityPropertyLevels(string repositoryName, BusinessObjectCategory boc, string areaID);


		/// <summary>
		/// This writes the level names for the given category and, for areas, the given areaID.
		/// GetSecurityPropertyLevels describes how the levels are stored. The optional
		/// feedbackCallback receives progress as an int and a message.
		/// </summary>
		void UpdateSecurityPropertyLevels(string repositoryName,
																			BusinessObjectCategory boc,
																			string areaID, 																			
																		    List<string> newLevelNames,
                                            Action<int, string> feedbackCallback = null);

		/// <summary>
		/// This does the same as UpdateSecurityPropertyLevels, but acts for the supplied user
		/// instead of the current service user.
		/// </summary>
		void UpdateSecurityPropertyLevelsForUser(string repositoryName,
                                                                     EnterpriseUser user,
																					BusinessObjectCategory category,
																					string areaID,
																					List<string> newLevelNames,
                                            Action<int, string> feedbackCallback = null);    



        ///<summary>
        ///Returns all level name properties for the hierarchy
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="category">category</param>
        ///<returns>Collection of property definition objects</returns>
        /// 
        List<PropertyDefinition> GetPropertyDefinitionsForHierarchy(string repositoryName, BusinessObjectCategory category);

        ///<summary>
        /// Gets all profiles of the given category
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="category">Business object category</param>
        ///<param name="areaID">Area ID</param> 
        /// 
        List<HierarchyNodeProfile> GetAllProfiles(string repositoryName, BusinessObjectCategory category, string areaID);

        ///<summary>
        /// Gets profile for hierarchy (i.e a node), this will be an empty profile if the node
        /// does not have an explicit profile assignment
        ///This method does not query any data, only returns the already assigned profiles in the node
        ///</summary>
        HierarchyNodeProfile GetProfileForHierarchyNode(string repositoryName, FenveTor.Explorer.Common.BusinessObjects.Security.HierarchyNode node);

        ///<summary>
        /// Sets the profiles of the hierarchies. Given profiles are compared with the assigned
        ///one and set up accordingly :
        ///profile has role assignment but node doesnt :inherited role assignment will be set
        ///profile has personal project member properties, but node doesnt : inherited will be set
        ///profile has personal global member properties (whether user is in projectmanagers list
        ///profile has personal role assignment false, but node has it, personal role assignment will be updated
        ///profile has personal project member properties, but node has different then inherited property collection : this personal one will be set
        ///profile has personal property policies set, but no project member properties set : they will be removed
        ///profile has personal markup security value set, but not the user in it : the personal markup value will be set to the node
        ///profile has markup security values set, but not the user in it : the markup value will be set to the node
        ///
        ///
        /// It will handle all the required process to update the collections correctly and
        /// create/or delete the personal/inherited markup policies and global/propertypolicies
        /// accordingly
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="profile">The profiles to set on the node</param>
        void UpdateProfileForHierarchyNode(string repositoryName,
                                                                     HierarchyNodeProfile profile, Action<int, string> feedbackCallback = null);

     

        /// <summary>
        /// This does the same as UpdateProfileForHierarchyNode, but acts for the supplied user
        /// instead of the current service user. It takes the same optional progress callback.
        /// </summary>
        void UpdateProfileForHierarchyNodeForUser(string repositoryName,
                                                                             EnterpriseUser user,
                                                                     HierarchyNodeProfile profile,
                                            Action<int, string> feedbackCallback = null);     

        ///<summary>
        /// Gets the child nodes of a given node. The node may be null ( => hierarchy rootnode children)
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="node">The parent node</param>
        ///<param name="levelFilter"></param>
        ///<param name="pageIndex">zero based index</param>
        ///<param name="pageSize">size of a page</param>
        ///<returns>List of property values, never null</returns> 
        PropertyValueCollection GetChildNodesForHierarchyNode(string repositoryName,
                                                                                         HierarchyNode node,
                                                                                         string levelFilter,
                                                                                         int pageIndex,
                                                                                         int pageSize);


        ///<summary>
        /// Deletes the given node
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="node">The node we want to delete</param>
        void DeleteHierarchyNode(string repositoryName, FenveTor.Explorer.Common.BusinessObjects.Security.HierarchyNode node);

        #endregion
        #region Project Membership management (Users)

        /// <summary>
        /// Gets the user to project assigment for the given project and all subprojects.
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="areaID">Area ID</param>
        ///<returns>List of assigments</returns>
        List<EnterpriseUserAssigment> GetUserAssignment(string repositoryName,  string areaID);

        ///<summary>
        /// Updates the project member ship table. May add/remove the users as project members.
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="areaID">Area ID</param>
        ///<param name="assigments">List of assigments</param>
        ///<param name="resetAllProjectsAssignments">If true, it will not only update the specified project, but all projects, as current user is implecitly removed from all projects</param>
        void UpdateUserAssignmentForArea(string repositoryName, string areaID, List<EnterpriseUserAssigment> assigments, bool resetAllProjectsAssignments);



        ///<summary>
        /// Updates the project member ship table. May add/remove the users as project members.
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="projectID">Project ID</param>
        ///<param name="assigments">List of assigments</param>
        ///<param name="resetSubProjectAssignments">If true, any sub project assigments will be removed</param>
        void UpdateUserAssignmentForProject(string repositoryName,
                                                                string     projectID,
                                                                List<EnterpriseUserAssigment> assigments, bool resetSubProjectAssignments);

        #endregion
        #region Profile roles

        ///<summary>
        /// Gets role to area profile, only for the specific project. It does not include any sub project profiles.
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="areaID">Area ID</param>
        ///<returns>List of profiles</returns>
        List<SecRoleAssignment> GetAreaProfile(string repositoryName, string areaID);

        ///<summary>
        /// Updates the profile to area membership table only for the specific project
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="areaID">Area ID</param>
        ///<param name="assignments">List of assignments</param>
        void UpdateSecurityAreaProfile(string repositoryName, string     areaID, List<SecRoleAssignment> assignments);
        #endregion

        #region Global member management
        ///<summary>
        /// Gets all global assignments in order of the combobox user and global administrator, project managers
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<returns>List of assignments </returns>
        List<EnterpriseGlobalAssigment> GetGlobalAssignments(string repositoryName);

        ///<summary>
        /// Updates global member security table.
        ///assignments must list all the effecivitys for the users. If no specific role assignments are done for
        ///an effectivity, we need to delete them.
        ///
        ///Note: Global administartor is treated as project manager here, threeating it seperatly messes up the global assignments without any visible difference
        ///</summary>
        ///<param name="repositoryName">Repository name</param>
        ///<param name="assignments">List of assignmnets</param>
        void UpdateGlobalAssignment(string repositoryName, List<EnterpriseGlobalAssigment> assignments);
        #endregion
    }
}
