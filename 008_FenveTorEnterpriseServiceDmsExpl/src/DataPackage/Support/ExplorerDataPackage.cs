/*
 * Wraps one package of a DMS for export. It loads the package record on first use, lists its
 * document entries, and turns each document's references into source/target reference records.
 * When the package's project comes from an import source, it also builds a Meridian connection
 * context. Every service call passes the DMS name, and most also pass the package ID, both fixed
 * at construction.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.MeridianToExplorer.Meridian;
using FenveTor.EnterpriseService.Packages.Meridian;
using FenveTor.Supports;

namespace FenveTor.EnterpriseService.Dms.Explorer.DataPackage.Support
{
    public class ExplorerDataPackage
    {
        /// <summary>
        /// Cache for the package record; it stays null until a lookup succeeds.
        /// </summary>
        private StaticCollection _ExplorerPackage = null;
        public StaticCollection ExplorerPackage
        {
            // The record is fetched only when PackageID is positive, then cached. A null result is
            // not cached, so the next access tries the lookup again. With an ID of zero or less it
            // always returns null.
            get
            {
                if ((_ExplorerPackage == null) && (PackageID > 0))
                {
                    _ExplorerPackage = ExplorerServerHelper.CollectionsService.GetPackage(Dms.Name, PackageID);
                }
                return _ExplorerPackage;
            }
        }

        public string PackageName
        {
            get
            {
                // Returns an empty string rather than null when no package record can be loaded.
                if (ExplorerPackage != null)
                    return ExplorerPackage.Name;
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// The entries come back with only the requested properties filled in.
        /// </summary>
        public List<StaticCollectionEntry> GetPackageDocuments(List<string> propertyNames)
        {
            return ExplorerServerHelper.CollectionsService.GetPackageDocumentEntries(Dms.Name, PackageID, propertyNames);
        }

        /// <summary>
        /// Each reference of the document's revision gives one Reference record. Direction decides
        /// which end is the source: for a Child reference the referenced document is the source and
        /// the given document is the target; otherwise the given document is the source. Document
        /// and revision numbers are matched by property name, ignoring case.
        /// </summary>
        public List<Contracts.DataContracts.Packages.MetaData.Reference> GetAllDocumentReferences(StaticCollectionEntry document)
        {
            var references = new List<Contracts.DataContracts.Packages.MetaData.Reference>();
            foreach(DocumentReference documentReference in ExplorerServerHelper.PublishService.GetDocumentReferences(Dms.Name, document.RevisionID.ToString(), false, default(ReferenceDirection)).Items)
            {
                var reference = new Contracts.DataContracts.Packages.MetaData.Reference
                {
                    Name = documentReference.Name,
                    TypeName = documentReference.ReferenceType.Name,
                };

                // First throws if the referenced document has no property with this name.
                var targetDocNumber = documentReference.Document.Properties.First(p => p.Name.Equals(SystemProperty.DOCUMENT_NUMBER.ToString(), StringComparison.OrdinalIgnoreCase)).Value.ToString();
                var targetRevNumber = documentReference.Document.Properties.First(p => p.Name.Equals(SystemProperty.REVISION.ToString(), StringComparison.OrdinalIgnoreCase)).Value.ToString();

                if (documentReference.Direction == ReferenceDirection.Child)
                {
                    reference.SourceDocumentNumber = targetDocNumber;
                    reference.SourceRevisionNumber = targetRevNumber;
                    // The given document's own numbers come from its item properties, which also
                    // must contain both names.
                    reference.TargetDocumentNumber = document.Item.Properties.First(p => p.Name.Equals(SystemProperty.DOCUMENT_NUMBER.ToString(), StringComparison.OrdinalIgnoreCase)).Value.ToString();
                    reference.TargetRevisionNumber = document.Item.Properties.First(p => p.Name.Equals(SystemProperty.REVISION.ToString(), StringComparison.OrdinalIgnoreCase)).Value.ToString();
                }
                else
                {
                    reference.SourceDocumentNumber = document.Item.Properties.First(p => p.Name.Equals(SystemProperty.DOCUMENT_NUMBER.ToString(), StringComparison.OrdinalIgnoreCase)).Value.ToString();
                    reference.SourceRevisionNumber = document.Item.Properties.First(p => p.Name.Equals(SystemProperty.REVISION.ToString(), StringComparison.OrdinalIgnoreCase)).Value.ToString();
                    reference.TargetDocumentNumber = targetDocNumber;
                    reference.TargetRevisionNumber = targetRevNumber;
                }
                references.Add(reference);
            }

            return references;
        }

        /// <summary>
        /// Internal, so instances are created only within this assembly. Nothing is fetched here;
        /// all lookups are deferred.
        /// </summary>
        internal ExplorerDataPackage(Contracts.DataContracts.DmsSpecification dms, int packageID)
        {
            PackageID = packageID;
            Dms = dms;
        }

        public Contracts.DataContracts.DmsSpecification Dms { get; }
        public int PackageID { get; }

        /// <summary>
        /// Returns null when the package's project ID is 1 or less. Otherwise it reads the
        /// project's name and import-information properties and resolves the import source by that
        /// name. The source's server and name become the context's Server and Vault, and the
        /// project name becomes ProjectID.
        /// </summary>
        public MeridianContext Mc
        {
            get
            {


                if (ExplorerPackage.ProjectID > 1)
                {
                    var projectProperties = new List<string> { SystemProperty.NAME.ToString(), SystemProperty.IMPORT_INFORMATION.ToString() };

                    var project = ExplorerServerHelper.ExplorerService.GetProject(Dms.Name, null, ExplorerPackage.ProjectID.ToString(), projectProperties);

                    String projectNumber = project.GetPropertyValueString(SystemProperty.NAME);
                    String importSourceName = project.GetPropertyValueString(SystemProperty.IMPORT_INFORMATION);
                    var source = ExplorerServerHelper.ExplorerService.GetImportSource(Dms.Name, importSourceName);

                    return new MeridianContext()
                    {
                        Server = source.Server,
                        Vault = source.Name,
                        ProjectID = projectNumber
                    };
                }
                return null;
            }
        }
    }
}
