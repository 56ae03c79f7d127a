/*
 * Static helpers that connect Explorer packages (static collections) to the Meridian projects they
 * were imported from, and convert Explorer collection objects into contract types. The
 * Meridian-facing methods follow one path: they load the package's project with only ITEMID and
 * IMPORTSOURCEGLOBALID, look up that import source, and build a MeridianContext from the source's
 * Server, its Name as the vault, and the project's item ID. A PackageExporter built from that
 * context, a user and the package ID then does the Meridian work. The conversion methods share no
 * state and can be called in any order; ConvertToCydetorCollection is also used when exporting a
 * state change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Meridian;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.EnterpriseService.Dms.Explorer.Properties;
using FenveTor.EnterpriseService.Packages;
using FenveTor.EnterpriseService.Packages.Meridian;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.ExplorerServer.Services.Import;
using FenveTor.Publisher;
using FenveTor.Supports;

namespace FenveTor.EnterpriseService.Dms.Explorer.Support
{
    public static class Utils
    {
        #region DMS COMMON

        /// <summary>
        ///  Escribe en la propiedad extendida del proyecto:
        ///     la información de las copias del mismo
        /// </summary>
        /// <param name="repositoryName"></param>
        /// <param name="itemID"></param>
        /// <param name="workItem"></param>
        /// <param name="IceService"></param>
        public static void WriteProjectCopyInformation(string repositoryName, string itemID, PublishWorkItem workItem, IPublishService IceService)
        {
            // A non-empty MasterID is what marks the project as a copy; when it is null or empty
            // nothing is written at all, so the NoCopy default never reaches the service.
            string masterId = workItem.ExtendedData.MasterID;
            ProjectCopyStatus isProjectCopy = ProjectCopyStatus.NoCopy;

            if (!string.IsNullOrEmpty(masterId))
            {
                // IsProjectCopyActive only chooses between an active and an inactive copy; it is
                // consulted only once a master exists.
                if (workItem.ExtendedData.IsProjectCopyActive)
                {
                    isProjectCopy = ProjectCopyStatus.IsCopy;
                }
                else
                {
                    isProjectCopy = ProjectCopyStatus.InactiveCopy;
                }
                // Escribir las propiedades del proyecto destino.
                IceService.ImportProjectCopyStatus(repositoryName, itemID, workItem.ExtendedData.Category, masterId, isProjectCopy);
            }
        }

        /// <summary>
        /// Updates the package state in Explorer and optionally creates required job/events in Meridian.
        /// The required events are created only if the given package is actually linked to a Meridian project.
        /// </summary>
        /// <param name="repositoryName">The explorer repository</param>
        /// <param name="packageID">The affected package</param>
        /// <param name="state">The new state</param>
        /// <param name="requestUserID">The explorer id of the user for whom the event is being created</param>
        /// <param name="comment">The comment to append to the package</param>
        /// <returns>The resulting state (some states are coerced to either COMPLETED or ERROR, depending on the situation)</returns>
        public static StaticCollectionStatus UpdatePackageStateWithEvents(string repositoryName, int packageID, StaticCollectionStatus state, int requestUserID, string comment)
        {
            // The Explorer state is updated first and in every case; the state it returns, which
            // may differ from the requested one, is what is later exported to Meridian and what
            // the method returns.
            var newState = ExplorerServerHelper.CollectionsService.UpdatePackageState(repositoryName, packageID, state, requestUserID, comment);

            // Unknown still updates Explorer but skips the Meridian side entirely.
            if (state != StaticCollectionStatus.Unknown)
            {
                var package = ExplorerServerHelper.CollectionsService.GetPackage(repositoryName, packageID);
                if (package.ProjectID > 1) // No Empty project, (Meridian doesn't allow project 0 nor 1).
                {    
                    // Only the two properties needed to reach Meridian are requested: the
                    // project's item ID and the global ID of the import source it came from.
                    var project = ExplorerServerHelper.ExplorerService.GetProject(repositoryName, null, package.ProjectID.ToString(),
                        new List<string>() { SystemProperty.ITEMID.ToString(), SystemProperty.IMPORTSOURCEGLOBALID.ToString() });

                    string projectID = project.GetPropertyValueString(SystemProperty.ITEMID);
                    var importSourceID = project.GetPropertyValueString(SystemProperty.IMPORTSOURCEGLOBALID);
                    var importSource = ExplorerServerHelper.ExplorerService.GetImportSource(repositoryName, importSourceID);

                    // The import source supplies the Meridian server, and its Name serves as the
                    // vault.
                    var meridianContext = new MeridianContext() {Server = importSource.Server, Vault = importSource.Name, ProjectID = projectID};
                    // The Explorer user ID is resolved to a user through the security DAO so the
                    // exporter can act on that user's behalf.
                    var user = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(requestUserID);

                    var packageExporter = new PackageExporter(meridianContext, user, packageID);
                    // The package is converted to its contract form and exported together with the
                    // resulting state, not the requested one.
                    packageExporter.Invoke_ExportPackageChangeState(ConvertToCydetorCollection(package), repositoryName, newState);

                    // Unlocking depends on the requested state, not on the coerced one, and
                    // happens only after the state change has been exported.
                    if (state == StaticCollectionStatus.Rejected)
                    {
                        packageExporter.UnlockPackageDocuments(repositoryName);
                    }
                }
            }

            return newState;
        }

        /// <summary>
        /// Returns the Meridian context string when at least one of the given documents needs
        /// syncing, otherwise null; the out parameter always receives the context string.
        /// </summary>
        public static string GetVaultToSyncName(string repositoryName, StaticCollection package, List<string> globalIDs, EnterpriseUser user, out string connectedVault)
        {
            var project = ExplorerServerHelper.ExplorerService.GetProject(repositoryName, null, package.ProjectID.ToString(),
                        new List<string>() { SystemProperty.ITEMID.ToString(), SystemProperty.IMPORTSOURCEGLOBALID.ToString() });

            var importSourceID = project.GetPropertyValueString(SystemProperty.IMPORTSOURCEGLOBALID);
            var importSource = ExplorerServerHelper.ExplorerService.GetImportSource(repositoryName, importSourceID);

            string projectID = project.GetPropertyValueString(SystemProperty.ITEMID);

            var meridianContext = new MeridianContext() { Server = importSource.Server, Vault = importSource.Name, ProjectID = projectID };

            var packageExporter = new PackageExporter(meridianContext, user, package.ID);

            // Meridian supplies the current change state of each listed document, and Explorer's
            // publish service compares these against what was imported from that source to find
            // items that need updating.
            var fsStates = packageExporter.GetDocumentChangeState(globalIDs);
            var changedItems = ExplorerServerHelper.PublishService.CheckUpdateRequiredForItem(repositoryName, importSourceID, fsStates, null, 0, 100, null);

            // The out value is assigned before the check, so callers get the vault text even when
            // null is returned.
            connectedVault = meridianContext.ToString();

            return changedItems.Count() > 0 ? connectedVault : null;
        }

        /// <summary>
        /// Asks Meridian to create project copies of the listed documents and returns the context
        /// string of the vault used, whatever the outcome of the copy call.
        /// </summary>
        public static string CreateProjectCopies(string repositoryName, StaticCollection package, List<string> globalIDs, EnterpriseUser user)
        {
            var project = ExplorerServerHelper.ExplorerService.GetProject(repositoryName, null, package.ProjectID.ToString(),
                       new List<string>() { SystemProperty.ITEMID.ToString(), SystemProperty.IMPORTSOURCEGLOBALID.ToString() });

            string projectID = project.GetPropertyValueString(SystemProperty.ITEMID);
            var importSourceID = project.GetPropertyValueString(SystemProperty.IMPORTSOURCEGLOBALID);
            var importSource = ExplorerServerHelper.ExplorerService.GetImportSource(repositoryName, importSourceID);

            var meridianContext = new MeridianContext() { Server = importSource.Server, Vault = importSource.Name, ProjectID = projectID };

            string connectedVault = meridianContext.ToString();
            var packageExporter = new PackageExporter(meridianContext, user, package.ID);

            packageExporter.CreateProjectCopies(globalIDs);

            return connectedVault;
        }

        #region METODOS DE CONVERSION
        /// <summary>
        /// Convert a StaticCollectionCollection (EXPLORER DMS) collection to a CydetorCollection(CONTRACTS).
        /// </summary>
        /// <param name="collections">StaticCollectionCollection to convert.</param>
        /// <returns>Return a CydetorCollection equivalent</returns>
        public static Collection<CydetorCollection> ConvertToCydetorCollections(StaticCollectionCollection collections)
        {
            // A null input yields an empty collection rather than null, so callers can iterate the
            // result without checking.
            var retVal = new Collection<CydetorCollection>();
            if (collections != null)
            {
                foreach (var explorerCollection in collections.Items)
                {
                    retVal.Add(ConvertToCydetorCollection(explorerCollection));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Convert a StaticCollection (EXPLORER DMS) collection to a CydetorCollection (CONTRACTS).
        /// </summary>
        /// <param name="explorerCollection">StaticCollection to convert.</param>
        /// <returns>Return a CydetorCollection equivalent</returns>
        public static CydetorCollection ConvertToCydetorCollection(StaticCollection explorerCollection)
        {
            // A null package converts to null instead of throwing.
            if (explorerCollection == null)
            {
                return null;
            }

            // Recipient may be pipe-separated: "a|b|c" gives recipient "a" and company "c"; "a|b"
            // gives recipient "a" and an empty company; "a" stays as is. The second segment is
            // always dropped.
            string recipient = explorerCollection.Recipient, company = string.Empty;

            if (!string.IsNullOrEmpty(recipient))
            {
                var recipientParsed = recipient.Split('|');

                if (recipientParsed.Length > 1)
                {
                    recipient = recipientParsed[0];

                    if (recipientParsed.Length > 2)
                    {
                        company = recipientParsed[2];
                    }
                }
            }

            // PortalURL is filled only when there is exactly one final URL; none or several give
            // an empty string.
            var retVal = new CydetorCollection
            {
                ID = explorerCollection.ID,
                Type = explorerCollection.Type,
                Status = explorerCollection.Status,
                Name = explorerCollection.Name,
                Description = explorerCollection.Description,
                Created = explorerCollection.Created,
                Owner = explorerCollection.Owner,
                JobName = explorerCollection.JobName,
                Recipient = recipient,
                Company = company,
                IncludeContent = explorerCollection.IncludeContent,
                Processed = explorerCollection.Processed,
                Shared = explorerCollection.Shared,
                Note = explorerCollection.Note,
                ProjectID = explorerCollection.ProjectID,
                ProjectName = explorerCollection.ProjectName,
                PortalURL = explorerCollection.FinalURLs != null && explorerCollection.FinalURLs.Count() == 1 ? explorerCollection.FinalURLs[0] : "",
                Options = explorerCollection.Options
            };
            return retVal;
        }

        /// <summary>
        /// Convert a StaticCollectionEntry (EXPLORER DMS) object to a CydetorCollectionEntry (CONTRACTS).
        /// </summary>
        /// <param name="sce">StaticCollectionEntry to convert.</param>
        /// <returns>Return a CydetorCollectionEntry equivalent</returns>
        public static CydetorCollectionEntry ConvertToCydetorCollectionEntry(StaticCollectionEntry sce)
        {
            // Both properties are matched by name ignoring case and must be present on the item;
            // the modification date value must be a DateTime for the cast to succeed.
            var cydetor = new CydetorCollectionEntry
            {
                GlobalID = sce.Item.Properties.FirstOrDefault(p => String.Compare(p.Name, SystemProperty.ITEMID.ToString(), true) == 0).Value.ToString(),
                ModificationDate = (DateTime)sce.Item.Properties.FirstOrDefault(p => String.Compare(p.Name, SystemProperty.MODIFIEDDATE.ToString(), true) == 0).Value,
                LastExported = sce.LastExported
            };

            return cydetor;
        }

        /// <summary>
        /// Convert a List<StaticCollectionEntry/> (EXPLORER DMS) object to a List<CydetorCollectionEntry/> (CONTRACTS).
        /// </summary>
        /// <param name="entries">List<StaticCollectionEntry/> to convert.</param>
        /// <returns>Return a List<CydetorCollectionEntry/> equivalent</returns>
        public static List<CydetorCollectionEntry> ConvertToCydetorCollectionEntries(List<StaticCollectionEntry> entries)
        {
            var retValList = new List<CydetorCollectionEntry>();
            if (entries != null)
            {
                // Only entries of category LINK are converted; any other entry is dropped, so the
                // result can be shorter than the input.
                foreach (var entry in entries.Where(i => i.Category == BusinessObjectCategory.LINK))
                {
                    retValList.Add(ConvertToCydetorCollectionEntry(entry));
                }
            }
            return retValList;
        }

        #endregion

        #endregion
    }
}
