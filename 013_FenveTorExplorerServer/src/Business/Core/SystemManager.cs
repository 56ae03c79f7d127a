/*
 * Validates and resolves the inputs of explorer-server operations: type names, item names,
 * creation dates, property names, paging values, folders, global IDs, item and revision IDs. Most
 * lookups open a data context without a transaction through BeginDataContextWithoutTx and dispose
 * it before returning. Writes such as registering a user group, setting a global ID or setting an
 * update time use BeginTransaction and then Commit. The user and group methods convert between
 * explorer records, which carry numeric IDs and names through UserManagementDao, and enterprise
 * identities fetched by name from DbSecurityDao. The filter helpers join a stored predefined
 * query, or an equality test on the collection ID, onto an existing expression and can pass the
 * result to FilterOptimizer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.ExplorerServer.Business.Supports;
using FenveTor.ExplorerServer.Business.Supports.Extensions;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Properties;
using FenveTor.Supports;

namespace FenveTor.ExplorerServer.Business.Core {
  /// <summary>
  /// The class declares no fields, so every method depends only on its arguments and on the DAOs,
  /// context, logger and DaoFacade inherited from BusinessManagerBase.
  /// </summary>
  public class SystemManager : BusinessManagerBase, ISystemManager {

    #region Item.ValidateTypeName(category, typeName)
    /// <summary>
    /// Loads every type of the category into one DbItemType list, matches typeName ignoring case,
    /// and returns the matching ID. Categories other than Document and ObjectTag fall to the area
    /// types. For example, with a document type "Invoice" of ID 7, ("invoice") returns 7, and an
    /// unknown or null name throws.
    /// </summary>
    public int ValidateTypeName(FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory category, string typeName) {
      int typeID = -1;

      List<DbItemType> itemTypes = null;
      using (this.BeginDataContextWithoutTx()) {
        switch (category) {
          case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.Document:
            // Each typed element is widened to DbItemType so that all three branches can fill the
            // same list and share the name match below.
            itemTypes = ApplicationConfigurationDao.GetAllDocumentTypes().Select<DbDocType, DbItemType>(p => p).ToList();
            break;
          case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.ObjectTag:
            itemTypes = ApplicationConfigurationDao.GetAllObjectTagTypes().Select<DbObjectTagType, DbItemType>(p => p).ToList();
            break;
          default:
            itemTypes = ApplicationConfigurationDao.GetAllAreaTypes().Select<DbAreaType, DbItemType>(p => p).ToList();
            break;
        }
      }

      // Equals(null) is false for every type, so a null typeName matches nothing and ends in the
      // exception below.
      var query = itemTypes.FirstOrDefault(t => t.Name.Equals(typeName, StringComparison.OrdinalIgnoreCase));
      if (query != null) {
        typeID = query.ID;
      }

      // A matched type whose ID is zero or negative is rejected in the same way as a missing one.
      if (typeID <= 0) {
        throw new InvalidOperationException(string.Format("No type found for given name = {0}.", typeName));
      }

      return typeID;
    }
    #endregion

    #region Item.ValidateCreationDate(creationDate)
    /// <summary>
    /// Returns the creation date as UTC, or the current UTC time when no date is given.
    /// ToUniversalTime treats a value of Unspecified kind as local time, so a local 10:00 at UTC+2
    /// becomes 08:00 UTC before the comparison.
    /// </summary>
    public DateTime ValidateCreationDate(DateTime? creationDate) {
      if (creationDate != null) {
        //convert the input to UTC
        DateTime dt = creationDate.Value.ToUniversalTime();

        //It cannot be future date
        if (dt > DateTime.UtcNow)
          BusinessExtensions.ThrowInvalidArgumentException("creationDate", creationDate);

        return dt;
      }

      return DateTime.UtcNow;
    }
    #endregion

    #region Item.ValidateName(category, name)
    /// <summary>
    /// Only Document names have a character check. ObjectTag and Area names only need to be
    /// non-empty, and any other category is handed to ThrowInvalidArgumentException.
    /// </summary>
    public void ValidateName(FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory category, string name) {
      switch (category) {
        case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.Document:
          // A document name must be non-empty and must not contain any of / \ * ? : | < > or a
          // double quote. For example, "a:b" fails and "ab" passes.
          if (string.IsNullOrEmpty(name) || name.IndexOfAny("/\\*?:|<>\"".ToCharArray()) != -1)
            throw new InvalidOperationException(string.Format(Properties.ExplorerServer.ERR_DocNameNullOrInvalid, name));
          break;

        case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.ObjectTag:
        case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.Area:
          if (string.IsNullOrEmpty(name))
            throw new ArgumentNullException("name");
          break;

        default:
          BusinessExtensions.ThrowInvalidArgumentException("category", category);
          break;
      }
    }
    #endregion

    #region Repository.ValidateName(name)
    /// <summary>
    /// Applies the same non-empty rule and the same forbidden-character set as document names. A
    /// null name is formatted as an empty string in the message.
    /// </summary>
    public void ValidateRepositoryName(string name) {
      if (string.IsNullOrEmpty(name) || name.IndexOfAny("/\\*?:|<>\"".ToCharArray()) != -1)
        throw new InvalidOperationException(string.Format("Repository name {0} is null or has invalid characters.", name));
    }
    #endregion

    #region User.RegisterEnterpriseUser(userName)
    /// <summary>
    /// Only the user's Name reaches the DAO, together with the transaction. The returned int is the
    /// explorer user ID, and both ResolveToExplorerUser overloads return that value directly.
    /// </summary>
    public int RegisterEnterpriseUser(EnterpriseService.Contracts.DataContracts.Identity.EnterpriseUser userName) {
      if (userName == null)
        throw new ArgumentException("userName");

      using (var tx = BeginTransaction()) {
        return UserManagementDao.EnsureExplorerUserExists2(userName.Name, tx);
      }
    }
    #endregion

    #region UserGroup.RegisterEnterpriseUserGroup(group)

    /// <summary>
    /// Commit runs only after EnsureExplorerUserGroupExists returns, so an exception from the DAO
    /// escapes before the commit and propagates to the caller unchanged.
    /// </summary>
    public DbExplorerUserGroup RegisterEnterpriseUserGroup(EnterpriseService.Contracts.DataContracts.Identity.EnterpriseUserGroup group) {
      DbExplorerUserGroup dbExplorerUserGroup = null;

      if (group == null)
        throw new ArgumentException("group");

      try {
        using (var tx = this.BeginTransaction()) {
          dbExplorerUserGroup = UserManagementDao.EnsureExplorerUserGroupExists(group);
          tx.Commit();
        }
      }
      catch (Exception) {
        throw;
      }

      return dbExplorerUserGroup;
    }
    #endregion

    #region UserGroup.GetEnterpriseUserGroupEveryOne()
    /// <summary>
    /// The security DAO comes from PersistanceHelper and not from this manager's data context.
    /// </summary>
    public FenveTor.EnterpriseService.Contracts.DataContracts.Identity.EnterpriseUserGroup GetEnterpriseUserGroupEveryOne() {
      var securityDao = PersistanceHelper.GetDao<FenveTor.EnterpriseService.Data.Security.DbSecurityDao>();
      return securityDao.GetEveryoneGroup();
    }
    #endregion

    #region UserGroup.ResolveToEnterpriseUserGroup(int explorerUserGroupID)
    /// <summary>
    /// Resolves the user group ID to the actual, underlying Enterprise User Group
    /// </summary>
    public FenveTor.EnterpriseService.Contracts.DataContracts.Identity.EnterpriseUserGroup ResolveToEnterpriseUserGroup(int explorerUserGroupID) {
      DbExplorerUserGroup userGroup = null;
      // The context covers only the explorer-side lookup. The enterprise group is resolved by name
      // after the context is disposed.
      using (var uow = this.BeginDataContextWithoutTx()) {
        userGroup = UserManagementDao.GetUserGroupByID(explorerUserGroupID);
      }

      // An unknown explorer group ID yields null, while the int overload of ResolveUserGroup
      // throws in the same case.
      if (userGroup != null)
        return this.ResolveUserGroup(userGroup.Name);

      return null;
    }
    #endregion

    #region User.ResolveToEnterpriseUser(int explorerUserID)
    /// <summary>
    /// Resolves the user ID to the actual, underlying Enterprise User
    /// </summary>
    public FenveTor.EnterpriseService.Contracts.DataContracts.Identity.EnterpriseUser ResolveToEnterpriseUser(int explorerUserID) {
      DbExplorerUser entUser = null;
      // Same shape as the group version: look up the explorer user by ID, then resolve the
      // enterprise user by that user's name.
      using (var uow = this.BeginDataContextWithoutTx()) {
        entUser = UserManagementDao.GetUserByID(explorerUserID);
      }

      if (entUser != null)
        return this.ResolveUser(entUser.Name);

      return null;
    }
    #endregion

    #region UserGroup.ResolveToExplorerUserGroup(enterpriseUserGroup)
    /// <summary>
    /// Resolves the enterprise user group to the user group ID
    /// </summary>
    public int ResolveToExplorerUserGroup(FenveTor.EnterpriseService.Contracts.DataContracts.Identity.EnterpriseUserGroup enterpriseUserGroup) {
      // Registration also serves as the lookup: the group is ensured to exist and its explorer ID
      // is returned. A null group gets the ArgumentException from RegisterEnterpriseUserGroup.
      return this.RegisterEnterpriseUserGroup(enterpriseUserGroup).ID;
    }
    #endregion

    #region User.ResolveToExplorerUser(enterpriseUser)
    public int ResolveToExplorerUser(FenveTor.EnterpriseService.Contracts.DataContracts.Identity.EnterpriseUser enterpriseUser) {
      return this.RegisterEnterpriseUser(enterpriseUser);
    }
    #endregion

    #region User.ResolveToExplorerUser(enterpriseUserID)
    /// <summary>
    /// Converts an enterprise user ID into an enterprise user and then into an explorer user ID
    /// through registration. An ID with no enterprise user throws.
    /// </summary>
    public int ResolveToExplorerUser(int enterpriseUserID) {
      var userManager = PersistanceHelper.GetDao<FenveTor.EnterpriseService.Data.Security.DbSecurityDao>();
      var user = userManager.GetUserByID(enterpriseUserID);

      if (user != null)
        return this.ResolveToExplorerUser(user);

      throw new Exception("Unknown user id. " + enterpriseUserID.ToString());
    }
    #endregion

    #region User.ResolveUser(explorerUserName)
    public FenveTor.EnterpriseService.Contracts.DataContracts.Identity.EnterpriseUser ResolveUser(string explorerUserName) {
      var userManager = PersistanceHelper.GetDao<FenveTor.EnterpriseService.Data.Security.DbSecurityDao>();
      // The explorer user name is used unchanged as the enterprise user name.
      return userManager.EnsureUserExistsByName(explorerUserName);
    }
    #endregion

    #region UserGroup.ResolveUserGroup(explorerUserGroupName)
    public FenveTor.EnterpriseService.Contracts.DataContracts.Identity.EnterpriseUserGroup ResolveUserGroup(string explorerUserGroupName) {
      var userManager = PersistanceHelper.GetDao<FenveTor.EnterpriseService.Data.Security.DbSecurityDao>();
      return userManager.EnsureGroupExists(explorerUserGroupName);
    }

    /// <summary>
    /// Unlike ResolveToEnterpriseUserGroup, this overload throws when the explorer group ID is
    /// unknown instead of returning null.
    /// </summary>
    public FenveTor.EnterpriseService.Contracts.DataContracts.Identity.EnterpriseUserGroup ResolveUserGroup(int explorerUserGroupID) {
      DbExplorerUserGroup userGroup = null;
      using (var uow = this.BeginDataContextWithoutTx()) {
        userGroup = UserManagementDao.GetUserGroupByID(explorerUserGroupID);
        if (userGroup == null)
          throw new Exception("Group not found");
      }
      return this.ResolveUserGroup(userGroup.Name);
    }
    #endregion

    #region Folder.ValidateFolderID(folderItemID, areaID)
    /// <summary>
    /// A blank folderItemID selects the area's root folder. When areaID is also zero or negative,
    /// the security area root is used. Otherwise the folder must exist and, when areaID is
    /// positive, must belong to that area. For example, ("", 0) returns the root folder of the
    /// security root area, and (5, "42") returns 42 only when folder 42 has AreaID "5".
    /// </summary>
    public int ValidateFolderID(int areaID, string folderItemID) {
      // A value that is not blank but not numeric makes Int32.Parse throw a FormatException before
      // any data context opens.
      int folderID = String.IsNullOrWhiteSpace(folderItemID) ? -1 : Int32.Parse(folderItemID);

      try {
        using (this.BeginDataContextWithoutTx()) {
          if (folderID == -1) {
            if (areaID <= 0)
              areaID = AreaDao.GetSecurityAreaRootID();

            folderID = AreaDao.GetRootFolderID(areaID);
          }
          else {
            var folder = DocumentDao.GetFolder(folderID.ToString());
            if (folder == null)
              throw new Exception(String.Format("Folder not found. {0}", folderItemID));

            // The area comparison is made on strings because folder.AreaID is a string. When
            // areaID is zero or less, the ownership check is skipped.
            if (areaID > 0 && folder.AreaID != areaID.ToString())
              throw new Exception(String.Format("Folder '{0}' not belong to Project. {1}", folder.Name, areaID));
          }
        }
      }
      catch (Exception) {
        throw;
      }

      return folderID;
    }
    #endregion

    /// <summary>
    /// Resolved the DMS ID based on the name
    /// </summary>
    public int ResolveImportSourceName(string sourceDmsName) {
      // A blank source name returns -1 without error. Otherwise the trimmed name must match an
      // import source ignoring case, and that source's ID must parse to a positive int.
      int sourceID = -1;
      if (!string.IsNullOrWhiteSpace(sourceDmsName)) {
        sourceDmsName = sourceDmsName.Trim();

        using (this.BeginDataContextWithoutTx()) {
          var dms = ImportDao.GetAllImportSources().FirstOrDefault(p => p.Name.Equals(sourceDmsName, StringComparison.OrdinalIgnoreCase));
          if (dms != null) {
            // Debug.Assert calls are compiled only in DEBUG builds, so the TryParse inside it does
            // not run elsewhere. The Parse on the next line is what sets sourceID in every build.
            Debug.Assert(Int32.TryParse(dms.ID, out sourceID));  //Make sure ID is int
            sourceID = Int32.Parse(dms.ID);
          }
        }

        // This covers both a name with no matching source and a source whose ID is zero or
        // negative.
        if (sourceID <= 0)
          throw new Exception(string.Format("Unknown source repository: {0}", sourceDmsName));
      }

      return sourceID;
    }

    #region OptimizeFilter
    /// <summary>
    /// Optimizes the filter in place when one is given and returns the same reference it received.
    /// Optimization messages are logged as high-priority database entries.
    /// </summary>
    public FenveTor.Explorer.Common.BusinessObjects.Expressions.Expression OptimizeFilter(EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory category,
        string repositoryName,
        FenveTor.Explorer.Common.BusinessObjects.Expressions.Expression filter,
        FenveTor.Explorer.Common.BusinessObjects.SortDefinition sortDef) {
      if (filter != null) {
        using (this.BeginDataContextWithoutTx()) {
          FilterOptimizer.Optimize(repositoryName, filter, this.DaoFacade, category, (message) => {
            Logger.WriteLog(message, FenveTor.Logging.LogCategory.Database, FenveTor.Logging.LogPriority.High);
          });
        }
      }

      Dictionary<string, bool> sortMap = new Dictionary<string, bool>();
      if (sortDef != null && sortDef.SortItems != null) {
        foreach (var sortItem in sortDef.SortItems) {
          if (sortItem != null && !string.IsNullOrEmpty(sortItem.PropertyName) && !sortMap.ContainsKey(sortItem.PropertyName))
            sortMap.Add(sortItem.PropertyName, true);
        }
      }
      return filter;
    }
    #endregion

    #region ValidateID(ID)
    /// <summary>
    /// Int32.Parse throws ArgumentNullException for null, FormatException for text that is not
    /// numeric, and OverflowException for values outside the int range. For example, "12" returns
    /// 12.
    /// </summary>
    public int ValidateID(string ID) {
      return Int32.Parse(ID);
    }
    #endregion

    #region ValidatePropertyNames(propertyNames, ref allProperties)
    public void ValidateSearchKey(string fullTextSearchKey) {

    }

    /// <summary>
    /// Loads the category's definitions once and reuses them for each name. Invalid names are
    /// collected so that a single exception can list them all. REVISIONID is accepted but adds no
    /// definition. For example, ["Title", "Foo", "Bar"] throws "Invalid Document property name(s):
    /// Foo,Bar", and a repeated valid name adds its definition twice.
    /// </summary>
    public List<DbPropertyDefinition> ValidatePropertyNames(EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory category, List<string> propertyNames) {
      List<DbPropertyDefinition> validatedDefinitions = new List<DbPropertyDefinition>();
      if (propertyNames == null)
        return validatedDefinitions;

      //Get all properties
      var allProperties = this.GetAllProperties(category);

      //Validate propertyNames each
      List<string> invalidPropertyNames = new List<string>();
      foreach (var name in propertyNames) {
        // With raiseException set to false, an unknown name comes back as null and is collected
        // here instead of throwing at the first bad name.
        var definition = this.ValidatePropertyName(category, name, allProperties, false);
        if (definition != null) {
          validatedDefinitions.Add(definition);
        }
        else if (!FenveTor.Explorer.Common.BusinessObjects.SystemProperty.REVISIONID.ToString().Equals(name, StringComparison.OrdinalIgnoreCase)) {
          invalidPropertyNames.Add(name);
        }
      }

      if (invalidPropertyNames.Count > 0) {
        throw new ArgumentException(string.Format("Invalid {0} property name(s): {1}", category.ToString(), string.Join(",", invalidPropertyNames.ToArray())));
      }

      return validatedDefinitions;
    }

    /// <summary>
    /// Matches one property name ignoring case against the supplied definitions, loading them only
    /// when none are passed. REVISIONID with no matching definition returns null even when
    /// raiseException is true, and any other unknown name returns null only when raiseException is
    /// false.
    /// </summary>
    public DbPropertyDefinition ValidatePropertyName(EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory category,
                                                              string propertyName,
                                                              DbPropertyDefinitionCollection allProperties = null,
                                                              bool raiseException = true) {
      if (allProperties == null)
        allProperties = this.GetAllProperties(category);

      var def = allProperties.FirstOrDefault(t => t.Name.Equals(propertyName, StringComparison.OrdinalIgnoreCase));
      if (def == null) {
        if (FenveTor.Explorer.Common.BusinessObjects.SystemProperty.REVISIONID.ToString().Equals(propertyName, StringComparison.OrdinalIgnoreCase))
          return null;

        if (raiseException)
          throw new ArgumentException(string.Format("Invalid {0} property name: {1}", category.ToString(), propertyName));
      }

      return def;
    }

    /// <summary>
    /// Each call opens its own data context, so callers that check many names should pass the
    /// collection to ValidatePropertyName. Categories other than Document, ObjectTag and Area throw
    /// NotSupportedException.
    /// </summary>
    private DbPropertyDefinitionCollection GetAllProperties(EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory category) {
      DbPropertyDefinitionCollection allProperties = null;

      try {
        using (this.BeginDataContextWithoutTx()) {
          switch (category) {
            case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.Document:
              allProperties = ApplicationConfigurationDao.GetDocumentPropertyDefinitions();
              break;

            case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.ObjectTag:
              allProperties = ApplicationConfigurationDao.GetObjectTagPropertyDefinitions();
              break;

            case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.Area:
              allProperties = ApplicationConfigurationDao.GetAreaPropertyDefinitions();
              break;

            default:
              throw new NotSupportedException(category.ToString());
          }
        }
      }
      catch (Exception ex) {
        throw ex;
      }

      return allProperties;
    }
    #endregion

    #region ValidateSortDefinition(sortOrder)
    public void ValidateSortDefinition(FenveTor.Explorer.Common.BusinessObjects.SortDefinition sortDefinition) {
      return;
    }
    #endregion

    #region ValidateSortOrder(sortOrder)
    public void ValidateSortOrder(FenveTor.Explorer.Common.BusinessObjects.SortOrder sortOder) {
      return;
    }
    #endregion

    #region ValidatePaging(pageIndex, pageSize)
    /// <summary>
    /// A pageIndex of 0 or more passes. A pageSize of -1 or more passes, so values such as -1, 0
    /// and 20 are accepted while -2 is rejected.
    /// </summary>
    public void ValidatePaging(int pageIndex, int pageSize) {
      if (pageIndex < 0)
        BusinessExtensions.ThrowInvalidArgumentException("pageIndex", pageIndex);

      if (pageSize < -1)
        BusinessExtensions.ThrowInvalidArgumentException("pageSize", pageSize);
    }
    #endregion

    #region ValidateFilter(filter)
    public void ValidateFilter(FenveTor.Explorer.Common.BusinessObjects.Expressions.Expression filter) {
      return;
    }
    #endregion

    #region Folder.PathToFolderList(folderPath)
    /// <summary>
    /// Splits on backslashes, dropping empty segments, and keeps only the first segment as a single
    /// FolderWithID with just its name set. For example, "\Proj\A\B" yields one entry named "Proj",
    /// and a null or empty path yields an empty list.
    /// </summary>
    public List<EnterpriseService.Contracts.DataContracts.DmsObjects.FolderWithID> PathToFolderList(string folderPath) {
      List<EnterpriseService.Contracts.DataContracts.DmsObjects.FolderWithID> pathItems = new List<EnterpriseService.Contracts.DataContracts.DmsObjects.FolderWithID>();
      if (!string.IsNullOrEmpty(folderPath)) {
        string[] pathValues = folderPath.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
        if (pathValues.Count() > 0)
          pathItems.Add(new EnterpriseService.Contracts.DataContracts.DmsObjects.FolderWithID { FolderName = pathValues[0] });
      }

      return pathItems;
    }
    #endregion

    /// <summary>
    /// Finds the security area ID from path provided
    /// </summary>
    public int GetSecurityAreaIDFromPath(List<EnterpriseService.Contracts.DataContracts.DmsObjects.FolderWithID> path, out List<EnterpriseService.Contracts.DataContracts.DmsObjects.FolderWithID> folderPath) {
      // The copy keeps the caller's list intact. Only the returned folderPath loses its first
      // entry when that entry names a security area, and a null path makes the List constructor
      // throw.
      folderPath = new List<EnterpriseService.Contracts.DataContracts.DmsObjects.FolderWithID>(path);

      using (this.BeginDataContextWithoutTx()) {
        int securityAreaID = AreaDao.GetSecurityAreaRootID();
        if (path.Count() > 0) {
          string areaPath = path[0].FolderName;
          int areaID = AreaDao.GetSecurityAreaIDByName(areaPath);
          // When the first segment is not a security area name, the security root area ID is
          // returned and folderPath still holds every segment. For example, [Proj, A] with a Proj
          // area returns Proj's ID and [A].
          if (areaID > 0) {
            securityAreaID = areaID;
            folderPath.RemoveAt(0);
          }
        }

        return securityAreaID;
      }
    }

    #region ValidateGlobalIDInput(globalID)
    public void ValidateGlobalIDInput(string globalID) {
      // Null, empty and whitespace-only IDs are all rejected because the value is trimmed before
      // the emptiness test. For example, "  " is rejected and " x " passes.
      if (string.IsNullOrEmpty(((string.IsNullOrEmpty(globalID)) ? string.Empty : globalID.Trim())))
        BusinessExtensions.ThrowInvalidArgumentException("globalID", globalID);
    }
    #endregion

    /// <summary>
    /// Finds if the given globalID is available for a particular category
    /// </summary>
    public int ResolveGlobalIDEx(EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory category, string globalID, bool raiseExceptionWhenNotFound) {
      //Trim the provided Parameter for cross db consistency
      string trimmedGlobalID = (string.IsNullOrEmpty(globalID)) ? string.Empty : globalID.Trim();
      // Returns the item ID that the trimmed global ID maps to, or -1 when nothing matches and
      // raiseExceptionWhenNotFound is false. Categories other than Area, Document and ObjectTag
      // always end with -1.
      int itemID = -1;

      using (this.BeginDataContextWithoutTx()) {
        //If globalID is empty there will not by a match on FieldString
        if (string.IsNullOrEmpty(trimmedGlobalID)) {
          // A blank ID never reaches the DAOs. It throws only when the caller asked for exceptions
          // and otherwise falls through to return -1.
          if (itemID <= 0 && raiseExceptionWhenNotFound)
            throw new Exception("GlobalID is required");
        }
        else {
          switch (category) {
            case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.Area:
              if (AreaDao.TryFindAreaIDFromGlobalID(trimmedGlobalID, out itemID))
                return itemID;

              //Clear whatever was in it
              itemID = -1;
              break;

            case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.Document:
              if (DocumentDao.TryFindDocumentIDFromGlobalID(trimmedGlobalID, out itemID, false))
                return itemID;

              //Clear whatever was in it
              itemID = -1;
              break;

            case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.ObjectTag:
              if (ObjectTagDao.TryFindObjectTagIDFromGlobalID(trimmedGlobalID, out itemID, false))
                return itemID;

              //Clear whatever was in it
              itemID = -1;
              break;
          }
        }

        // The error message shows the untrimmed globalID as the caller passed it.
        if (itemID <= 0 && raiseExceptionWhenNotFound)
          throw new Exception(string.Format(Properties.ExplorerServer.ERR_ItemNotFoundByGlobalID, category.ToString(), globalID));
      }

      return itemID;
    }

    /// <summary>
    /// Only Area, Document and ObjectTag update anything. For any other category the transaction is
    /// still committed with no change.
    /// </summary>
    public void SetGlobalID(EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory category, string itemID, string newGlobalID) {
      using (var tx = this.BeginTransaction()) {
        switch (category) {
          case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.Area:
            AreaDao.SetGlobalID(itemID, newGlobalID);
            break;

          case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.Document:
            DocumentDao.SetGlobalID(itemID, newGlobalID);
            break;

          case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.ObjectTag:
            ObjectTagDao.SetGlobalID(itemID, newGlobalID);
            break;
        }

        tx.Commit();
      }
    }

    #region ResolveItemID
    /// <summary>
    /// A numeric itemID wins without a database call, and values of zero or below are returned as
    /// they are. Otherwise a revisionID maps to its owning Document or ObjectTag. For example,
    /// (Document, "abc", "15") returns the document that owns revision 15, and a revisionID that is
    /// not numeric makes int.Parse throw FormatException.
    /// </summary>
    public int ResolveItemID(EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory category, string itemID, string revisionID) {
      int ID = -1;

      //Try to use ItemID alone
      if (!string.IsNullOrWhiteSpace(itemID) && Int32.TryParse(itemID, out ID))
        return ID;

      if (!string.IsNullOrWhiteSpace(revisionID)) {
        using (this.BeginDataContextWithoutTx()) {
          switch (category) {
            case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.Document:
              return DocumentDao.GetDocumentIDFromRevisionID(int.Parse(revisionID));

            case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.ObjectTag:
              return ObjectTagDao.GetObjectTagIDFromRevisionID(int.Parse(revisionID));
          }
        }
      }

      // This is reached when both IDs are blank, when itemID is not numeric and revisionID is
      // blank, or when the category is neither Document nor ObjectTag.
      throw new ArgumentException(string.Format("Invalid ID for {0} [{1}]", category.ToString(), itemID));
    }
    #endregion

    #region ResolveDocumentRevisionID
    /// <summary>
    /// Finds the revision that holds the content item and then confirms that the content item
    /// exists for that revision. Its content type is returned through the out parameter. A blank ID
    /// or a missing item throws, which also leaves contentType unassigned for the caller.
    /// </summary>
    public int ResolveDocumentRevisionIDFromCID(string contentItemID, out FenveTor.Explorer.Common.BusinessObjects.ContentType contentType) {
      int revisionID = -1;
      if (!string.IsNullOrWhiteSpace(contentItemID)) {
        using (this.BeginDataContextWithoutTx()) {
          revisionID = DocumentDao.GetDocumentRevisionIDFromCID(contentItemID);

          var item = ContentDao.GetContentItem(contentItemID, revisionID.ToString());
          if (item != null) {
            contentType = item.ContentType;
            return revisionID;
          }
        }
      }

      throw new ArgumentException(string.Format("Invalid Content Item ID : {0} ", contentItemID));
    }
    #endregion

    #region ResolveRevision(category, itemID)

    /// <summary>
    /// Gets revision given its item id and revision id
    /// </summary>
    public FenveTor.Explorer.Common.BusinessObjects.RevisionedItemBase ResolveRevision(EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory category,
                                                                                           int itemID,
                                                                                           int revisionID,
                                                                                           List<string> propertyNames = null) {
      // A non-positive ID becomes null so the DAO can look up by the other ID alone.
      // ResolveRevisionFromRevisionIDs relies on this when it passes -1 as the item ID.
      string stringItemID = (itemID > 0) ? itemID.ToString() : null;
      string stringRevisionID = (revisionID > 0) ? revisionID.ToString() : null;

      if (propertyNames == null)
        propertyNames = new List<string>();

      // The caller's list is modified. AddIfNotPresent keeps the two version properties from being
      // added twice when the same list is passed again for each revision.
      propertyNames.AddIfNotPresent(FenveTor.Explorer.Common.BusinessObjects.SystemProperty.VERSIONID.ToString());
      propertyNames.AddIfNotPresent(FenveTor.Explorer.Common.BusinessObjects.SystemProperty.LATESTVERSIONID.ToString());

      using (this.BeginDataContextWithoutTx()) {
        switch (category) {
          case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.Document:
            return DocumentDao.GetDocumentRevision(stringItemID, stringRevisionID, null, propertyNames);

          case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.ObjectTag:
            return ObjectTagDao.GetObjectTagRevision(stringItemID, stringRevisionID, null, propertyNames);
        }
      }

      // Area and every other category without revisions end here.
      throw new ArgumentException("Category");
    }
    #endregion

    #region ResolveRevisionFromRevisionIDs(category, revisionIDs)

    /// <summary>
    /// Gets revisions given the ID for each revision
    /// </summary>
    public List<FenveTor.Explorer.Common.BusinessObjects.RevisionedItemBase> ResolveRevisionFromRevisionIDs(EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory category,
      List<int> revisionIDs,
      List<string> propertyNames = null) {
      List<FenveTor.Explorer.Common.BusinessObjects.RevisionedItemBase> revisions = new List<FenveTor.Explorer.Common.BusinessObjects.RevisionedItemBase>();
      if (revisionIDs == null)
        return revisions;

      // Each ID is resolved in its own data context through ResolveRevision. Null results are
      // skipped, so the output can be shorter than the input, and an unsupported category throws
      // on the first ID.
      foreach (var revisionID in revisionIDs) {
        var rev = this.ResolveRevision(category, -1, revisionID, propertyNames);
        if (rev != null)
          revisions.Add(rev);
      }

      return revisions;
    }
    #endregion

    #region AuditTrail.Append(action)
    public void Audit(FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail.AuditRecord action) {
      // The record is appended before the commit, so the commit includes this action.
      this.AuditTrailAppend(action);
      this.AuditTrailCommit();
    }
    #endregion

    #region Query.AppendPredefinedFilter

    /// <summary>
    /// Appends the predefined query filter with the given precondition ID to the existing filter
    /// </summary>
    /// <param name="category">DmsObject Category (Document/ObjectTag/etc)</param>
    public FenveTor.Explorer.Common.BusinessObjects.Expressions.Expression AppendPreConditionFilter(EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory category,
                                                                                                        string preconditionID,
                                                                                                        FenveTor.Explorer.Common.BusinessObjects.Expressions.Expression existingFilter,
                                                                                                        bool optimizeFilter = true) {
      // Looks up the category's stored query whose Name matches preconditionID ignoring case,
      // appends its expression to existingFilter, and optionally optimizes the result against the
      // current repository. Optimizer messages go to WriteError here, whereas OptimizeFilter logs
      // them. An unknown name throws ArgumentException.
      if (string.IsNullOrWhiteSpace(preconditionID))
        throw new ArgumentException("preconditionID");

      using (this.BeginDataContextWithoutTx()) {
        List<DbQueryDefinition> queryDefinitions = null;
        switch (category) {
          case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.Document:
            queryDefinitions = ApplicationConfigurationDao.GetAllDocumentQueries();
            break;

          case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.ObjectTag:
            queryDefinitions = ApplicationConfigurationDao.GetAllObjectTagQueries();
            break;

          case EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory.Area:
            queryDefinitions = ApplicationConfigurationDao.GetAllAreaQueries();
            break;

          default:
            throw new NotSupportedException(category.ToString());
        }

        var def = queryDefinitions.Find(p => p.Name.Equals(preconditionID, StringComparison.OrdinalIgnoreCase));
        if (def == null)
          throw new ArgumentException(string.Format(Properties.ExplorerServer.ERR_FilterNotFound, preconditionID));

        var filtered = FenveTor.Supports.Utils.AppendFilter(existingFilter, def.Expression);

        //Optimize the filter
        if (filtered != null && optimizeFilter) {
          // Optimization is skipped when AppendFilter returns null.
          FilterOptimizer.Optimize(this.Context.Repository.Name, filtered, this.DaoFacade, category, (msg) => { this.WriteError(msg); });
        }

        return filtered;
      }
    }

    /// <summary>
    /// Appends the filter for the given collection ID
    /// </summary>
    public FenveTor.Explorer.Common.BusinessObjects.Expressions.Expression AppendCollectionFilter(string collectionID, FenveTor.Explorer.Common.BusinessObjects.Expressions.Expression existingFilter) {
      // A null or empty collectionID returns existingFilter unchanged. A numeric one appends
      // COLLECTIONID equal to that number, so "12" appends COLLECTIONID = 12, and any other text
      // throws.
      if (!string.IsNullOrEmpty(collectionID)) {
        int value;
        if (Int32.TryParse(collectionID, out value))
          return FenveTor.Supports.Utils.AppendFilter(existingFilter, FenveTor.Explorer.Common.BusinessObjects.Expressions.Expression.Equal(FenveTor.Explorer.Common.BusinessObjects.SystemProperty.COLLECTIONID, value));

        throw new ArgumentException("collectionID");
      }

      return existingFilter;
    }
    #endregion

    #region SystemManager.SetUpdateTime(category, itemID, updated)

    /// <summary>
    /// Updates the Date Updated timestamp value for the given item
    /// </summary>
    public void SetUpdateTime(EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory category,
                              int itemID,
                              DateTime? updated) {
      // The DAO call and the commit share one transaction, so a failure in SetUpdateTime leaves
      // Commit unreached.
      using (var tx = this.BeginTransaction()) {
        ImportDao.SetUpdateTime(category, itemID, updated);
        tx.Commit();
      }
    }
    #endregion

    #region SystemManager.GetUpdateTime(category, itemID)
    public DateTime? GetUpdateTime(EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessObjectCategory category, int itemID) {
      // Unlike the other readers, which use a context without a transaction, this read runs inside
      // a transaction scope, and the value is returned without a Commit.
      using (var tx = this.BeginTransaction()) {
        return ImportDao.GetUpdateTime(category, itemID);
      }
    }
    #endregion

    #region Constructor

    /// <summary>
    /// Both arguments go straight to BusinessManagerBase, which supplies the DAO properties,
    /// DaoFacade and Logger used throughout this class.
    /// </summary>
    public SystemManager(FenveTor.ExplorerServer.Data.IDaoFacade daoFacade, FenveTor.Logging.ILogger logger)
      : base(daoFacade, logger) {
    }
    #endregion

  }
}
