using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ServiceModel;

namespace FenveTor.EnterpriseService.Contracts.Publishing
{
    #region PublishingConfigurationService 

    /// <summary>
    /// Contract for creating, loading, copying, importing and removing publishing job
    /// configurations. The namespace and the EnterpriseService name are part of what clients bind
    /// to, so changing either breaks existing clients and proxies. Optional parameters on these
    /// operations do not carry over to WCF clients as defaults: a generated proxy sends every
    /// argument, so the default values shown here apply only to direct in-process calls through
    /// this interface. Configurations are keyed by name throughout, so lookup, removal, status
    /// change and copy all depend on names staying unique. Several members take an int user ID
    /// while the queue contract takes a display name string, so callers must supply the identity
    /// form each operation expects.
    /// </summary>
    [ServiceContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [EnterpriseService("PublishingConfigurationService")]
    public interface IPublishingConfigurationService
    {
        /// <summary>
        /// Save publishing configuration
        /// </summary>
        /// <param name="configuration">The given configuration to save</param>
        /// <param name="requestedByUserID">The user who is requesting the save</param>
        [OperationContract]
        void SaveConfiguration(PublishingConfiguration configuration, int requestedByUserID);

        /// <summary>
        /// Gets all the configuration. Partially filled collection will be supplied if deepLoad is false.
        /// </summary>
        [OperationContract]
        Collection<PublishingConfiguration> GetConfigurations(bool deepLoad = false);

        /// <summary>
        /// Retrieves publish configuration data using its name. If key not found, null will be returned.
        /// </summary>
        /// <param name="name">The publish configuration key name to use for lookup</param>
        /// <param name="workingSource">If supplied will return the working source as configured. Otherwise, will use what is in the config file</param>
        /// <param name="workingTarget">If supplied will return the working target as configured. Otherwise, will use what is in the config file</param>
        /// <param name="deepLoad">Triggers to get the capabilities and other properties. Default to true.</param>
        /// <returns>The data or null of not found</returns>
        [OperationContract]
        PublishingConfiguration GetPublishingConfigurationByName(string name, DmsSpecification workingSource = null, DmsSpecification workingTarget = null, bool deepLoad = true);
        
        /// <summary>
        /// Gets the default options stored in the config file and return the options.
        /// </summary>
        /// <param name="name">The name of the working publish configuration</param>
        /// <param name="defaultSourceSystem">Output the default source as stored in the config file</param>
        /// <param name="defaultTargetSystem">Output the default target as stored in the config file</param>
        /// <returns>Last selected options</returns>
        [OperationContract]
        PublishBehavior GetPublishingConfigurationDefaults(string name, out DmsSpecification defaultSourceSystem, out DmsSpecification defaultTargetSystem);
        
        /// <summary>
        /// Removes a config from the service and the database based on name selected.
        /// </summary>
        /// <param name="name">The name of config to remove from service</param>
        /// <param name="requestedByUserID">The user ID requesting the removal</param>
        [OperationContract]
        void RemovePublishingConfigurationByName(string name, PendingItemRemoveKind removeType, int requestedByUserID);

        /// <summary>
        /// Takes only the name and the requesting user, with no target status, so the new status is
        /// decided by the implementation from the configuration's current state. Calling it twice
        /// does not leave the configuration where the first call put it. Unlike the neighbouring
        /// members it has no documentation comment, so its exact behaviour is defined only by the
        /// service implementation.
        /// </summary>
        [OperationContract]
        void ChangeStatusPublishingConfigurationByName(string name, int requestedByUserID);

        /// <summary>
        /// Creates a new publish job config from a given manifest
        /// </summary>
        /// <param name="name">The name of the publish config</param>
        /// <param name="behavior">The behavior of the new publish config</param>
        /// <param name="sources">the collection of DMS source specification</param>
        /// <param name="targets">the collection of DMS target specification</param>
        /// <returns>The saved config</returns>
        [OperationContract]
        PublishingConfiguration NewPublishJob(string name, PublishBehavior behavior, List<DmsSpecification> sources, List<DmsSpecification> targets);

        /// <summary>
        /// Retrieves the master import definition
        /// </summary>
        [OperationContract]
        PublishingConfiguration GetMasterImportJob(MeridianSpecification meridianSpec);
        
        /// <summary>
        /// Retrieves the master sync definition
        /// </summary>
        [OperationContract]
        PublishingConfiguration GetMasterSyncJob(MeridianSpecification meridianSpec);

        /// <summary>
        /// Gets the configurations using the source and target systems
        /// </summary>
        /// <param name="sourceSystemType">The source file type in PDS context. If null, this condition will be eliminated and all will be returned.</param>
        /// <param name="targetSystemType">The target file extension in PDS context. If null, this condition will be eliminated and all will be returned.</param>
        /// <param name="sourceName">Additional lookup filter on the source name. If null, this condition will be eliminated and all will be returned.</param>
        /// <param name="targetName">Additional lookup filter on the target name. If null, this condition will be eliminated and all will be returned.</param>
        /// <returns>The collection of configuration found</returns>
        [OperationContract]
        Collection<PublishingConfiguration> GetConfigurationsBySystemType(DmsCategory? sourceSystemType, DmsCategory? targetSystemType, string sourceName, string targetName);

        /// <summary>
        /// Exports selected jobs in the parameter and send back to client.
        /// </summary>
        /// <param name="jobCodes">code names collection of jobs that needs to be exported/retrieved</param>
        /// <returns>jobBundle -- containing the collection of job information</returns>
        [OperationContract]
        JobBundle ExportJobs(List<string> jobCodes);

        /// <summary>
        /// Imports jobs from client. If an existing jobCode exists, it will be replaced.
        /// </summary>
        /// <param name="bundle">jobBundle containing the collection of job information</param>
        /// <param name="requestedByUserID">the requesting user</param>
        /// <param name="includeRendtions">flag sent by client to include only rendition settings to be imported.</param>
        [OperationContract]
        void ImportJobs(JobBundle bundle, int requestedByUserID, bool includeRendtions = true, bool updateExisting = false);

        /// <summary>
        /// Copies a configration from a given source name to a target name. If a target name exists, it will be overwriten.
        /// </summary>
        /// <param name="sourceName">The source configuration name</param>
        /// <param name="targetName">The target configuration name</param>
        [OperationContract]
        void CopyConfiguration(string sourceName, string targetName, string displayName, int requestedByUserID);

        /// <summary>
        /// Gets the publish capability using the custom attributes
        /// </summary>
        /// <returns>Returns the capability</returns>
        [OperationContract]
        PublishingCapability GetPublishCapability();
    }
    #endregion

    #region PublishingQueueService
    /// <summary>
    /// Contract for the publishing queue: column setup, search, enqueueing, item status control,
    /// starting processing runs, and incremental publish baselines. Paged operations return the
    /// page items and report the overall match count through the totalCount out parameter, so a
    /// client can size its paging from a single call. The same Search method handles both displayed
    /// columns and include or exclude filters, so the column list affects the query that is built
    /// and not only what is shown. Operations that start work return a TaskToken instead of
    /// waiting, so callers must poll or monitor that token to learn the outcome. Most status
    /// changes take an optional requesting user name that defaults to null, which the
    /// implementation must accept.
    /// </summary>
    [ServiceContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [EnterpriseService("PublishingQueueService")]
    public interface IPublishingQueueService
    {

        /// <summary>
        /// Gets the columns for the queueitem search
        /// </summary>
        /// <returns>Collection of columns that is used for querying the db</returns>
        [OperationContract]
        List<QueueColumn> GetQueueColumns();
        
        /// <summary>
        /// Saves the columns for the queueitem search -- it will replace all
        /// </summary>
        /// <param name="queueColumns">Collection of columns that is used for querying the db</param>
        /// <param name="user">The logged user whose columns are being changed</param>
        [OperationContract]
        void SaveQueueColumns(List<QueueColumn> queueColumns, EnterpriseUser user);
        
        /// <summary>
        /// Reset queue columns to default
        /// </summary>
        [OperationContract]
        void ResetQueueColumns();

        /// <summary>
        /// Returns one page of distinct values for a single column, narrowed by the same filter
        /// items that Search accepts, so a filter picker can list only values that match the
        /// filters already applied. The direction parameter orders the values within the page.
        /// totalCount is the number of distinct values, not the number of queue items, and the page
        /// size and page number follow the same scheme as Search.
        /// </summary>
        [OperationContract]
        List<QueueItemProperty> LoadDistinctValues(QueueColumn column, List<QueueFilterItem> filters, QueueItemOrderDirection direction, int pageNumber, int pageSize, out int totalCount);
        
        /// <summary>
        /// Search based on the columns/filters provided
        /// </summary>
        /// <param name="columns">columns are displayed columns and will be included when translating for query.</param>
        /// <param name="filters">Filters specified. I=Include, E=Exclude</param>
        /// <param name="pageNumber">The page number to retrieve</param>
        /// <param name="pageSize">The page size to retrieve</param>
        /// <param name="totalCount">Total number of items available based on the current criteria</param>
        /// <returns>Collection of queue item</returns>
        [OperationContract]
        List<List<QueueItemProperty>> Search(List<QueueColumn> columns, List<QueueFilterItem> filters, IEnumerable<QueueItemOrderDefinition> sortDefinitions, int pageNumber, int pageSize, out int totalCount);

        /// <summary>
        /// Enqueues a list of manifest to be publish. Returns a collection of queue items to be used on saving the "Requested by" attribute.
        /// </summary>
        /// <param name="jobName">The name of the job</param>
        /// <param name="source">The source system use in the publish</param>
        /// <param name="target">The target system to be use in the publish</param>
        /// <param name="documents">The collection of documents to be published</param>
        /// <param name="requestUserName">The display name using user's credential GetDisplayName()</param>
        /// <param name="preventDuplicate">Determines if enqueing should be stopped if a source item is already in the queue and is in pending status</param>
        /// <param name="continueOnDuplicate">Continue or stop if a duplicate is found. Valid only if preventDuplicate is false.</param>
        /// <returns>Collection of queue item</returns>
        [OperationContract]
        Collection<QueueItem> EnqueueItems(string jobName, DmsSpecification source, DmsSpecification target, IEnumerable<QueueDocument> documents, string requestUserName = null, bool preventDuplicate = true, bool continueOnDuplicate = false);

        /// <summary>
        /// Gets the queue item using the given item id. Returns the queue data entity
        /// </summary>
        /// <param name="itemId">The id key of item in the publishing service</param>
        /// <param name="propertyNames">The list fo properties to be included in the results</param>
        /// <returns>The current state of the queue item being requested</returns>
        [OperationContract]
        QueueItem GetItemById(int itemId, IEnumerable<string> propertyNames = null);

        /// <summary>
        /// Gets a log of a specific queue
        /// </summary>
        /// <param name="itemId">The id key of item in the publishing service</param>
        /// <returns>The log of a queue item</returns>
        [OperationContract]
        string GetItemProcessLog(int itemId);

        /// <summary>
        /// Gets the list of queue items based on given criteria in a pageable format
        /// </summary>
        /// <param name="jobName">The job name to be queried via wildcard</param>
        /// <param name="sourceName">The source name to be queried via wildcard</param>
        /// <param name="targetName">The target name to be queried via wildcard</param>
        /// <param name="status">The status filter to be used in the query</param>
        /// <param name="startRequestDate">The start date of request</param>
        /// <param name="endRequestDate">The end date of request</param>
        /// <param name="sortDefinitions">The collection of sort definition</param>
        /// <param name="properties">The property of item to retrieve. Help reduce returned data volume.</param>
        /// <param name="pageNumber">The page number to query</param>
        /// <param name="pageSize">The page size to query</param>
        /// <param name="totalCount">Returns the total number of qualifying items</param>
        /// <returns>The list of queue items found</returns>
        [OperationContract]
        Collection<QueueItem> GetItems(string jobName, string sourceName, string targetName, string requestUserName, QueueItemStatus? status, DateTime? startRequestDate, DateTime? endRequestDate, IEnumerable<QueueItemOrderDefinition> sortDefinitions, IEnumerable<QueueItemProperty> properties, int pageNumber, int pageSize, out int totalCount);

        /// <summary>
        /// Cancel the item regardless of state
        /// </summary>
        /// <param name="itemId">The id of the item to cancel</param>
        /// <param name="requestUserName">The user who requests the cancel</param>
        [OperationContract]
        void CancelItem(int itemId, string requestUserName = null);

        /// <summary>
        /// Restarts an item's status to QUEUED and also resets some properties
        /// </summary>
        /// <param name="itemId">The id of the item to be restarted</param>
        /// <param name="requestUserName">The user who requests the restart</param>
        [OperationContract]
        void RestartItem(int itemId, string requestUserName = null);

        /// <summary>
        /// Marks an item's status to OBSOLETE. Target item will not be affected. No file manipulation to be performed
        /// </summary>
        /// <param name="itemId">The id of the item</param>
        /// <param name="requestUserName">The user who requests the marking</param>
        [OperationContract]
        void MarkItemAsObsolete(int itemId, string requestUserName = null);

        /// <summary>
        /// Umarks an item's status to OBSOLETE back to its original status.
        /// </summary>
        /// <param name="itemId">The id of the item</param>
        /// <param name="requestUserName">The user who requests the unmarking</param>
        [OperationContract]
        void UnmarkItemAsObsolete(int itemId, string requestUserName = null);
        
        /// <summary>
        ///  Starts queue processing, which reads all queue items that has QUEUED status.  Reads the job definition to determine number of concurrent
        /// threads needed and how to perform the task if running as stand alone or running in the PDS/ACM.
        /// </summary>
        /// <param name="jobName">The name to be used to lookup the job</param>
        /// <param name="source">The source where the queueitem will be queried</param>
        /// <param name="target">The target where the queueitem will be queried</param>
        /// <param name="jobOptions">Serialized job options issued by the client to override persisted settings. NULL or EMPTY if there are not available. Default is NULL. **Implementation Should Verify the XML usng XML serializer. Returns monitor token (time bound) to track the actual task. **</param>
        [OperationContract]
        TaskToken ProcessQueue(string jobName, DmsSpecification source, DmsSpecification target, string requestUserName = null, string jobOptions = null, bool enqueueIfTaskRunning = false, string customTaskDescription = null);

        /// <summary>
        ///  Starts queue processing, which reads all queue items that has QUEUED status.  Reads the job definition to determine number of concurrent
        /// threads needed and how to perform the task if running as stand alone or running in the PDS/ACM.
        /// </summary>
        /// <param name="jobName">The name to be used to lookup the job</param>
        /// <param name="source">The source where the queueitem will be queried</param>
        /// <param name="target">The target where the queueitem will be queried</param>
        /// <param name="documentID">The document ID to be used in the queue processing run</param>
        /// <param name="jobOptions">Serialized job options issued by the client to override persisted settings. NULL or EMPTY if there are not available. Default is NULL. **Implementation Should Verify the XML usng XML serializer. Returns monitor token (time bound) to track the actual task. **</param>
        [OperationContract]
        TaskToken ProcessQueueEx(string jobName, DmsSpecification source, DmsSpecification target, string documentID, string requestUserName = null, string jobOptions = null, bool enqueueIfTaskRunning = false, string customTaskDescription = null);

        /// <summary>
        /// Enqueues the batch units so that it will start processing automatically on a trigger 
        /// </summary>
        /// <param name="batchUnits">The batch unit created on the UI</param>
        /// <param name="requestUserName">Requesting user display name</param>
        /// <param name="continueOnFail">If a data enqueue error will be encountered stop or continue</param>
        /// <returns>The monitor token</returns>
        [OperationContract]
        TaskToken ProcessBatchQueue(IEnumerable<BatchPublishUnit> batchUnits, string requestUserName = null, bool continueOnFail = false);

        /// <summary>
        /// Retrieves actual master folders and documents. Upon Starting, will enqueue items and launch queue processing.
        /// </summary>
        /// <param name="jobName">The name of the job to use in the publishing</param>
        /// <param name="source">The source that the documents will be queried -- should be Explorer type</param>
        /// <param name="target">The target that the documents will be inserted -- should be Meridian type</param>
        /// <param name="documentSelectionId">The path of the selected source master document; will only publish one item</param>
        /// <param name="projectFolderId">The path of the selected source master folder; if provided, this will be used to determine the master project where the document id resides</param>
        /// <param name="requestUserName">Requesting user display name</param>
        [OperationContract]
        TaskToken ProcessSelectedMasters(string jobName, ExplorerSpecification source, MeridianSpecification target, string documentSelectionId, string projectFolderId, string requestUserName = null);

        /// <summary>
        /// Sets the baseline indicating the time the documents must be synchronized. Will overwrite existing value
        /// NULL value to set to infinity (first time run publish job all) .
        /// </summary>
        /// <param name="jobName">The name of the incremental publishjob to set</param>
        /// <param name="source">The source system of the incremental publish job</param>
        /// <param name="target">The target system of the incremental publish jo</param>
        /// <param name="newBaseline">The new date to use as the baseline, NULL means infinity (non-effectual)</param>
        /// <param name="requestUserName">Requesting user display name</param>
        [OperationContract]
        void SetJobBaseline(string jobName, MeridianSpecification source, ExplorerSpecification target, DateTime? newBaseline, string requestUserName = null);

        /// <summary>
        /// Gets the incremental publish job baselines. NULL means a non-existent value was found in the config file
        /// </summary>
        /// <param name="jobName">The name of the incremental publish job to check</param>
        /// <param name="source">The source system of the incremental publish job</param>
        /// <param name="target">The target system of the incremental publish jo</param>
        /// <returns>The baseline date, NULL means infinity (non-effectual)</returns>
        [OperationContract]
        DateTime? GetJobBaseline(string jobName, MeridianSpecification source, ExplorerSpecification target);

        /// <summary>
        /// Gets the synchronization status of the master project
        /// </summary>
        /// <param name="jobName">The incremental job to use in the query</param>
        /// <param name="source">The specification of the meridian system to use</param>
        /// <returns>The collection of master projects synchronization status</returns>
        [OperationContract]
        IncrementalPublishStatus GetSynchronizationStatus(string jobName, MeridianSpecification source);

        /// <summary>
        /// Sets the synchronization baseline of a master system. If date is NULL then it will render the master project as 100% synchronized.
        /// </summary>
        /// <param name="jobName">The name of the job to use</param>
        /// <param name="sourceName">The name of the master system to use</param>
        /// <param name="newBaseline">The new date to be used to compare against the value in the config file</param>
        [OperationContract]
        void SetSynchronizationBaseline(string jobName, string sourceName, DateTime? newBaseline);

        /// <summary>
        /// Gets the documents oustide the baseline
        /// </summary>
        /// <param name="jobName">The name of the job to used to "do" the action</param>
        /// <param name="source">The source meridian system to be queiried</param>
        /// <param name="target">The target explorer system</param>
        /// <param name="pageNumber">The page number to query</param>
        /// <param name="pageSize">The page size to retrieve</param>
        /// <param name="totalCount">The total count or records in the Explorer system</param>
        /// <returns>The list of incremental publish items</returns>
        [OperationContract]
        List<IncrementalPublishingItem> GetPendingDocuments(string jobName, MeridianSpecification source, ExplorerSpecification target, int pageNumber, int pageSize, out int totalCount);

        /// <summary>
        /// Deletes the queue items related to the given keys
        /// </summary>
        /// <param name="jobName">The name of the job to be used to "do" the action</param>
        /// <param name="source">The scource meridian system to be queried</param>
        /// <param name="target">The target explorer system</param>
        /// <param name="list">The list of Meridian document ID to delete</param>
        [OperationContract]
        void RemovePendingDocuments(string jobName, MeridianSpecification source, ExplorerSpecification target, List<string> list, string requestUserName = null);
        
        /// <summary>
        /// Starts the queue publish using the manifest(s) saved in the config file
        /// </summary>
        /// <param name="jobName">The job name to be used in the queue publish</param>
        /// <param name="sourceIndex">The name of the file manifest having the definition of a source system</param>
        /// <param name="destIndex">The name of the file manifest having the definition of a destinaton system</param>
        [OperationContract]
        void QuickLaunch(string jobName, int sourceIndex, int destIndex);
    }
    #endregion
}
