/*
 * Builds the default layout configuration for one repository: result grids, property-based
 * navigation schemas, advanced search schemas, property pages, commands and a repository view,
 * each as newly allocated objects. SetDefaultSettings is the entry point. It fills every empty
 * collection of a RepositoryLayoutConfiguration from the per-category factory methods, adds a
 * repository view, and last calls PopulateDefaultMap so each document, object tag and area type is
 * mapped to the page names just added. The repository view refers to grid and search schemas only
 * by Name, so those names must match the schemas placed in the configuration. Most page and
 * command names are their localized header or display name with spaces removed. GetDefaultPage
 * builds a single page from a page type name and a category, and throws NotSupportedException for
 * combinations it does not handle.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.Localizations;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Results;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Commands;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts
{
    /// <summary>
    /// Holds only static factory methods and no fields. Every call allocates new schema, page and
    /// command objects, so a caller may change what it receives without affecting the defaults
    /// later calls return.
    /// </summary>
    public class LayoutDefaults
    {
        /// <summary>
        /// Gets the default repository view.
        /// </summary>
        /// <param name="repositoryName">Name of the repository.</param>
        /// <param name="docPreconditionID">The doc precondition ID.</param>
        /// <param name="tagPreconditionID">The tag precondition ID.</param>
        /// <param name="areaPreconditionID">The area precondition ID.</param>
        /// <returns></returns>
        public static RepositoryView GetDefaultRepositoryView(string repositoryName, string docPreconditionID, string tagPreconditionID, string areaPreconditionID)
        {
            //Add the defaults
            RepositoryView repositoryView = new RepositoryView();
            // A random five-character ID from NewViewInternalID. The three schema names below each
            // call NewViewName, which draws its own fresh ID, so this value does not appear in
            // those names.
            repositoryView.InternalID = NewViewInternalID();
            repositoryView.RepositoryName = repositoryName;

            // Document schema: named per repository, enabled with preview and path-based
            // navigation, and bound to the document precondition ID passed in. GroupDescription
            // formats the repository name into the shared group resource, so all three schemas
            // built here carry the same group text.
            repositoryView.DocumentViewSchema = new DocumentViewSchema()
            {
                Name = LayoutDefaults.NewViewName(repositoryName, LayoutStringResources.SNAPIN_DEFAULT_DOCUMENT_SCHEMA_NAME),
                Description = LayoutStringResources.SNAPIN_DEFAULT_DOCUMENT_SCHEMA_NAME,
                GroupDescription = string.Format(LayoutStringResources.SNAPIN_DEFAULT_GROUPNAME, repositoryName),
                Enabled = true,
                AllowPreview = true,
                EnablePathBasedNavigation = true,
                PreconditionID = docPreconditionID
            };

            // Object tag schema follows the document one but does not set
            // EnablePathBasedNavigation, so that property keeps whatever value the type gives it
            // by default.
            repositoryView.ObjectTagViewSchema = new ObjectTagViewSchema()
            {
                Name = LayoutDefaults.NewViewName(repositoryName, LayoutStringResources.SNAPIN_DEFAULT_TAG_SCHEMA_NAME),
                Description = LayoutStringResources.SNAPIN_DEFAULT_TAG_SCHEMA_NAME,
                GroupDescription = string.Format(LayoutStringResources.SNAPIN_DEFAULT_GROUPNAME, repositoryName),
                Enabled = true,
                AllowPreview = true,
                PreconditionID = tagPreconditionID
            };

            // Area schema is bound to the area precondition and turns on path-based navigation
            // like the document schema.
            repositoryView.AreaViewSchema = new AreaViewSchema()
            {
                Name = LayoutDefaults.NewViewName(repositoryName, LayoutStringResources.SNAPIN_DEFAULT_AREA_SCHEMA_NAME),
                Description = LayoutStringResources.SNAPIN_DEFAULT_AREA_SCHEMA_NAME,
                GroupDescription = string.Format(LayoutStringResources.SNAPIN_DEFAULT_GROUPNAME, repositoryName),
                Enabled = true,
                AllowPreview = true,
                PreconditionID = areaPreconditionID,
                EnablePathBasedNavigation = true,
            };

            // Views link to grid schemas by name only. A fresh default grid schema is built just
            // to read its Name, which equals the Name of the schema SetDefaultSettings adds to
            // DocumentResultSchemas when that list starts empty.
            repositoryView.DocumentViewSchema.GridSchemas.Add(LayoutDefaults.GetDefaultDocumentGridSchema().Name);
            repositoryView.DocumentViewSchema.EnableAdvancedSearch = true;
            // Links the view by name to the default document advanced search schema; the next line
            // makes advanced search the navigation type the document view starts with.
            repositoryView.DocumentViewSchema.AdvancedSearchSchemas.Add(LayoutDefaults.GetDefaultDocumentAdvancedSearchSchema().Name);
            repositoryView.DocumentViewSchema.DefaultNavigationType = NavigationType.AdvancedSearch;

            // Same wiring for object tags: default tag grid and tag advanced search schema linked
            // by name, with advanced search as the default navigation type.
            repositoryView.ObjectTagViewSchema.GridSchemas.Add(LayoutDefaults.GetDefaultObjectTagGridSchema().Name);
            repositoryView.ObjectTagViewSchema.EnableAdvancedSearch = true;
            repositoryView.ObjectTagViewSchema.AdvancedSearchSchemas.Add(LayoutDefaults.GetDefaultObjectTagAdvancedSearchSchema().Name);
            repositoryView.ObjectTagViewSchema.DefaultNavigationType = NavigationType.AdvancedSearch;

            // Same wiring for areas, using the area grid and area advanced search schema names.
            repositoryView.AreaViewSchema.GridSchemas.Add(LayoutDefaults.GetDefaultAreaGridSchema().Name);
            repositoryView.AreaViewSchema.EnableAdvancedSearch = true;
            repositoryView.AreaViewSchema.AdvancedSearchSchemas.Add(LayoutDefaults.GetDefaultAreaAdvancedSearchSchema().Name);
            repositoryView.AreaViewSchema.DefaultNavigationType = NavigationType.AdvancedSearch;

            // Commands are added only when the schema holds none, so commands the schema already
            // carries are kept. Documents get download and Excel export, in that order.
            if (repositoryView.DocumentViewSchema.Commands.Count == 0)
            {
                repositoryView.DocumentViewSchema.Commands.Add(LayoutDefaults.GetDefaultDownloadCommand());
                repositoryView.DocumentViewSchema.Commands.Add(LayoutDefaults.GetDefaultExportExcelCommand());
            }

            if (repositoryView.ObjectTagViewSchema.Commands.Count == 0)
            {
                // Object tags get a single hyperlink command.
                repositoryView.ObjectTagViewSchema.Commands.Add(LayoutDefaults.GetDefaultHyperlinkCommand());
            }

            if (repositoryView.AreaViewSchema.Commands.Count == 0)
            {
                // Areas also get a hyperlink command. Each call to GetDefaultHyperlinkCommand
                // makes a separate instance, so the object tag and area schemas never share one
                // command object.
                repositoryView.AreaViewSchema.Commands.Add(LayoutDefaults.GetDefaultHyperlinkCommand());
            }

            return repositoryView;
        }

        /// <summary>
        /// Sets the default repository setting.
        /// </summary>
        /// <param name="cnf">The CNF.</param>
        public static void SetDefaultSettings(RepositoryLayoutConfiguration cnf,
                                              List<DocumentType> documentTypes,
                                              List<ObjectTagType> objectTagTypes,
                                              List<AreaType> areaTypes,
                                              string docPreconditionID,
                                              string tagPreconditionID,
                                              string areaPreconditionID
                                              )
        {
            // Each block below fills a collection only when it is empty, so a configuration that
            // already has its own entries keeps them, and a second call adds nothing to these
            // lists. This first block adds the default document grid, whose Name the repository
            // view created further down refers to.
            if (cnf.DocumentResultSchemas.Count == 0)
                cnf.DocumentResultSchemas.Add(GetDefaultDocumentGridSchema());

            // Default object tag result grid, added only if the tag grid list is empty.
            if (cnf.ObjectTagResultSchemas.Count == 0)
                cnf.ObjectTagResultSchemas.Add(GetDefaultObjectTagGridSchema());

            // Default area result grid, added only if the area grid list is empty.
            if (cnf.AreaResultSchemas.Count == 0)
                cnf.AreaResultSchemas.Add(GetDefaultAreaGridSchema());

            // Property-based navigation defaults, one per category, each added only when its list
            // is empty.
            if (cnf.DocumentPropertyNavigationSchemas.Count == 0)
                cnf.DocumentPropertyNavigationSchemas.Add(GetDefaultDocumentPBNSchema());

            if (cnf.ObjectTagPropertyNavigationSchemas.Count == 0)
                cnf.ObjectTagPropertyNavigationSchemas.Add(GetDefaultObjectTagPBNSchema());

            if (cnf.AreaPropertyNavigationSchemas.Count == 0)
                cnf.AreaPropertyNavigationSchemas.Add(GetDefaultAreaPBNSchema());

            // Advanced search defaults, one per category. Their names are the ones the repository
            // view created below puts into its AdvancedSearchSchemas lists.
            if (cnf.DocumentAdvancedSearchSchemas.Count == 0)
                cnf.DocumentAdvancedSearchSchemas.Add(GetDefaultDocumentAdvancedSearchSchema());


            if (cnf.ObjectTagAdvancedSearchSchemas.Count == 0)
                cnf.ObjectTagAdvancedSearchSchemas.Add(GetDefaultObjectTagAdvancedSearchSchema());



            if (cnf.AreaAdvancedSearchSchemas.Count == 0)
                cnf.AreaAdvancedSearchSchemas.Add(GetDefaultAreaAdvancedSearchSchema());

            // Seven document pages are added in this order, which is also the order of page names
            // in every document type map PopulateDefaultMap builds: property grid page,
            // viewer-only page, references, tag relations, revisions, area items, contents.
            if (cnf.DocumentPageSchemas.Count == 0)
            {
                // The false and true arguments give two distinct pages. One has the property grid
                // and the default properties; the other shows only the viewer. Each is named from
                // its own header.
                cnf.DocumentPageSchemas.Add(GetDefaultDocumentPropertyPage(false));
                cnf.DocumentPageSchemas.Add(GetDefaultDocumentPropertyPage(true));
                cnf.DocumentPageSchemas.Add(GetDefaultDocumentReferencePage());
                cnf.DocumentPageSchemas.Add(GetDefaultDocumentTagDocRelationPage());
                cnf.DocumentPageSchemas.Add(GetDefaultDocumentRevisionsPage());
                cnf.DocumentPageSchemas.Add(GetDefaultDocumentProjectCopyPage());
                cnf.DocumentPageSchemas.Add(GetDefaultContentPage());
            }

            // Four object tag pages in map order: properties, related documents, revisions and
            // area items.
            if (cnf.ObjectTagPageSchemas.Count == 0)
            {
                cnf.ObjectTagPageSchemas.Add(GetDefaultObjectTagPropertyPage());
                cnf.ObjectTagPageSchemas.Add(GetDefaultObjectTagTagDocRelationPage());
                cnf.ObjectTagPageSchemas.Add(GetDefaultObjectTagRevisionsPage());
                cnf.ObjectTagPageSchemas.Add(GetDefaultObjectTagProjectCopyPage());
            }

            // Two area pages in map order: the property page and the sub area page.
            if (cnf.AreaPageSchemas.Count == 0)
            {
                cnf.AreaPageSchemas.Add(GetDefaultAreaPropertyPage());
                cnf.AreaPageSchemas.Add(GetDefaultSubAreaPage());
            }

            // A repository view is created only when none exists. It uses the configuration's own
            // RepositoryName and the three precondition IDs passed to this method.
            if (cnf.RepositoryViews.Count == 0)
            {
                RepositoryView view = LayoutDefaults.GetDefaultRepositoryView(cnf.RepositoryName, docPreconditionID, tagPreconditionID, areaPreconditionID);
                cnf.RepositoryViews.Add(view);
            }

            // Runs last so the type maps list the page schemas as they stand after the defaults
            // above. Unlike the blocks above, it appends maps on every call without looking at
            // existing mappings, so each further call adds another map per type.
            PopulateDefaultMap(cnf, documentTypes, objectTagTypes, areaTypes);
        }


        /// <summary>
        /// For each given document, object tag and area type, adds one map whose TypeName is the
        /// type's Name and whose PropertyPageNames hold every page schema name of that category, in
        /// the configuration's list order. Maps keep names, not page objects, so renaming a page
        /// later leaves these entries with the old name. An empty type list adds nothing. A null
        /// list makes foreach throw NullReferenceException.
        /// </summary>
        public static void PopulateDefaultMap(RepositoryLayoutConfiguration configuration, List<DocumentType> documentTypes, List<ObjectTagType> objectTagTypes,List<AreaType> areaTypes)
        {
            // Example: with document types A and B and the seven default document pages, two maps
            // are added, each listing the same seven page names.
            foreach (DocumentType typ in documentTypes)
            {
                DocumentTypePropertyPageMap map = new DocumentTypePropertyPageMap() { TypeName = typ.Name };
                // Copies every document page name, so each type starts with all pages of its
                // category.
                foreach (PageSchemaBase pge in configuration.DocumentPageSchemas)
                {
                    map.PropertyPageNames.Add(pge.Name);
                }
                configuration.DocumentTypePageMapping.Add(map);
            }

            // Same pattern for object tag types over ObjectTagPageSchemas.
            foreach (ObjectTagType typ in objectTagTypes)
            {
                ObjectTagTypePropertyPageMap map = new ObjectTagTypePropertyPageMap() { TypeName = typ.Name };
                foreach (PageSchemaBase pge in configuration.ObjectTagPageSchemas)
                {
                    map.PropertyPageNames.Add(pge.Name);
                }
                configuration.ObjectTagTypePageMapping.Add(map);
            }

            // Same pattern for area types over AreaPageSchemas.
            foreach (AreaType typ in areaTypes)
            {
                var pageMap = new AreaTypePropertyPageMap() { TypeName = typ.Name };
                foreach (PageSchemaBase pge in configuration.AreaPageSchemas)
                {
                    pageMap.PropertyPageNames.Add(pge.Name);
                }
                configuration.AreaTypePageMapping.Add(pageMap);
            }
        }



        /// <summary>
        /// Gets the default area advanced search schema.
        /// </summary>
        /// <returns></returns>
        public static AdvancedSearchSchema GetDefaultAreaAdvancedSearchSchema()
        {
            // The Properties = { ... } form adds the filter to the collection the schema already
            // holds instead of assigning a new list, so the AdvancedSearchSchema constructor must
            // create that collection. Settings: one name filter using Contains, minimum
            // like-search length 3, default operators on, tag search off.
            return new AdvancedSearchSchema()
            {
                Name = LayoutStringResources.LAYOUT_DEFAULT_AREA_ADVANCEDSEARCH,
                MinLikeSearchLength = 3,
                Properties = { GetDefaultAreaAdvSearchFilterSchema() },
                UseDefaultOperators = true,
                EnableTagSearch = false,
            };
        }

        /// <summary>
        /// Gets the default document advanced search schema.
        /// </summary>
        /// <returns></returns>
        public static AdvancedSearchSchema GetDefaultDocumentAdvancedSearchSchema()
        {
            // Document variant with the same settings; its single filter uses a Wildcard
            // expression instead of Contains.
            return new AdvancedSearchSchema()
            {
                Name = LayoutStringResources.LAYOUT_DEFAULT_DOC_ADVANCEDSEARCH,
                MinLikeSearchLength = 3,
                Properties = { GetDefaultDocumentAdvSearchFilterSchema() },
                UseDefaultOperators = true,
                EnableTagSearch = false,
            };
        }

        /// <summary>
        /// Gets the default object tag advanced search schema.
        /// </summary>
        /// <returns></returns>
        public static AdvancedSearchSchema GetDefaultObjectTagAdvancedSearchSchema()
        {
            // Object tag variant with the same settings and the tag name filter.
            return new AdvancedSearchSchema()
            {
                Name = LayoutStringResources.LAYOUT_DEFAULT_TAG_ADVANCEDSEARCH,
                MinLikeSearchLength = 3,
                Properties = { GetDefaultObjectTagAdvSearchFilterSchema() },
                UseDefaultOperators = true,
                EnableTagSearch = false,
            };
        }

        /// <summary>
        /// Gets the default area adv search schema.
        /// </summary>
        /// <returns></returns>
        public static AdvancedSearchSchema GetDefaultAreaAdvSearchSchema()
        {
            // Builds a schema with the area advanced search name whose single filter comes from
            // GetDefaultObjectTagAdvSearchFilterSchema, with the tag name caption and Contains.
            return new AdvancedSearchSchema()
            {
                Name = LayoutStringResources.LAYOUT_DEFAULT_AREA_ADVANCEDSEARCH,
                MinLikeSearchLength = 3,
                Properties = { GetDefaultObjectTagAdvSearchFilterSchema() },
                UseDefaultOperators = true,
                EnableTagSearch = false,
            };
        }

        /// <summary>
        /// Gets the default download command.
        /// </summary>
        /// <returns></returns>
        public static DownloadCommand GetDefaultDownloadCommand()
        {
            // Name is the localized display name with spaces removed, so a display name "Download
            // File" becomes "DownloadFile". Only space characters are stripped; tabs and
            // punctuation stay in the name.
            DownloadCommand command = new DownloadCommand() { DisplayName = LayoutStringResources.LAYOUT_DEFAULT_DOWNLOAD_CMD };
            command.Name = command.DisplayName.Replace(" ", "");
            // Single selection only, and downloading renditions with redlines is switched off by
            // default.
            command.SupportMultiSelect = false;
            command.AllowDownloadRenditionWithRedlines = false;
            return command;
        }

        /// <summary>
        /// Gets the default select master command.
        /// </summary>
        /// <returns></returns>
        public static SelectMasterCommand GetDefaultSelectMasterCommand()
        {
            // Select master and print allow multi-select, unlike the download, export and
            // hyperlink commands.
            SelectMasterCommand command = new SelectMasterCommand()
            {
                DisplayName = LayoutStringResources.LAYOUT_DEFAULT_SELECTMASTER_CMD
            };

            command.Name = command.DisplayName.Replace(" ", "");
            command.SupportMultiSelect = true;

            return command;
        }

        /// <summary>
        /// Gets the default print command.
        /// </summary>
        /// <returns></returns>
        public static PrintCommand GetDefaultPrintCommand()
        {
            // Built like the select master command: name from the display name without spaces,
            // multi-select on.
            PrintCommand command = new PrintCommand()
            {
                DisplayName = LayoutStringResources.LAYOUT_DEFAULT_PRINT_CMD
            };

            command.Name = command.DisplayName.Replace(" ", "");
            command.SupportMultiSelect = true;

            return command;
        }


        /// <summary>
        /// Gets the default export excel command.
        /// </summary>
        /// <returns></returns>
        public static ExcelExportCommand GetDefaultExportExcelCommand()
        {
            // Name is computed from the resource string directly instead of from DisplayName. The
            // result is the same because both read the same resource, and Replace with
            // string.Empty acts like Replace with "".
            return new ExcelExportCommand()
            {
                DisplayName = LayoutStringResources.LAYOUT_DEFAULT_EXPORT_COMMAND,
                Name = LayoutStringResources.LAYOUT_DEFAULT_EXPORT_COMMAND.Replace(" ", string.Empty),
                SupportMultiSelect = false
            };
        }


        /// <summary>
        /// Gets the default hyperlink command.
        /// </summary>
        /// <returns></returns>
        public static HyperlinkCommand GetDefaultHyperlinkCommand()
        {
            // Seeded with a fixed sample URL in UrlWithPlaceHolders; name from the display name
            // without spaces; single selection only.
            HyperlinkCommand command = new HyperlinkCommand() { DisplayName = LayoutStringResources.LAYOUT_DEFAULT_HYPERLINK_CMD };
            command.Name = command.DisplayName.Replace(" ", "");
            command.UrlWithPlaceHolders = @"http://www.sample-vendor.example";
            command.SupportMultiSelect = false;
            return command;
        }

        /// <summary>
        /// a Page.
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static PageSchemaBase GetDefaultPage<T>(BusinessObjectCategory mode)
        {
            // Passes only the simple type name of T, with no namespace, so T must be one of the
            // page schema types the string overload recognises. For example,
            // GetDefaultPage<RevisionsPageSchema>(BusinessObjectCategory.Document) resolves to
            // GetDefaultDocumentRevisionsPage.
            return GetDefaultPage(mode, typeof(T).Name);
        }

        /// <summary>
        /// a Page.
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static PageSchemaBase GetDefaultPage(BusinessObjectCategory mode, string pageType)
        {
            // Dispatches by comparing each schema type's simple Name with pageType using ordinal
            // string equality. The match is case-sensitive, and a namespace-qualified name never
            // matches. A branch whose switch does not return for the given category leaves the
            // chain and reaches the NotSupportedException at the end.
            if (typeof(SystemPageSchema).Name == pageType)
            {
                return GetDefaultSystemPage(mode);
            }
            else if (typeof(PropertyPageSchema).Name == pageType)
            {
                // Property pages exist for all three categories. For documents this is the grid
                // variant, not the viewer-only page.
                switch (mode)
                {
                    case BusinessObjectCategory.Document:
                        return GetDefaultDocumentPropertyPage(false);
                    case BusinessObjectCategory.ObjectTag:
                        return GetDefaultObjectTagPropertyPage();
                    case BusinessObjectCategory.Area:
                        return GetDefaultAreaPropertyPage();
                    default:
                        break;
                }
            }
            else if (typeof(RemoteViewerPageSchema).Name == pageType)
            {
                // Remote viewer page is built inline with a fixed English header, so its Name is
                // always "RemoteViewer", whatever the localized resources contain.
                RemoteViewerPageSchema p = new RemoteViewerPageSchema() { Header = "Remote Viewer" };
                p.Name = p.Header.Replace(" ", "");
                return p;
            }
            else if (typeof(SubProjectsPageSchema).Name == pageType)
            {
                // The sub projects page type maps to the area sub page for any category, Document
                // and ObjectTag included.
                return GetDefaultSubAreaPage();
            }
            else if (typeof(DocumentContentPageSchema).Name == pageType)
            {
                // The content page is likewise the same for every category.
                return GetDefaultContentPage();
            }
            else if (typeof(ExternalPageSchema).Name == pageType)
            {
                // External pages have one variant per category. Any other category falls through
                // to the exception.
                switch (mode)
                {
                    case BusinessObjectCategory.Document:
                        return GetDefaultDocumentExternalPage();
                    case BusinessObjectCategory.ObjectTag:
                        return GetDefaultObjectTagExternalPage();
                    case BusinessObjectCategory.Area:
                        return GetDefaultAreaExternalPage();
                    default:
                        break;
                }
            }
            else if (typeof(ReferencePageSchema).Name == pageType)
            {
                // The references page is always the document variant, whatever the category.
                return GetDefaultDocumentReferencePage();
            }
            else if (typeof(AreaItemsPageSchema).Name == pageType)
            {
                // Area items: documents and object tags get their project copy pages, and areas
                // get the related items page, which has no preset properties.
                switch (mode)
                {
                    case BusinessObjectCategory.Document:
                        return GetDefaultDocumentProjectCopyPage();
                    case BusinessObjectCategory.ObjectTag:
                        return GetDefaultObjectTagProjectCopyPage();
                    case BusinessObjectCategory.Area:
                        return GetDefaultRelatedItemsPage();
                    default:
                        break;
                }

            }
            else if (typeof(RevisionsPageSchema).Name == pageType)
            {
                // Revisions pages exist only for Document and ObjectTag; Area falls through and
                // ends in NotSupportedException.
                switch (mode)
                {
                    case BusinessObjectCategory.Document:
                        return GetDefaultDocumentRevisionsPage();
                    case BusinessObjectCategory.ObjectTag:
                        return GetDefaultObjectTagRevisionsPage();
                    default:
                        break;
                }
            }
            else if (typeof(TagDocRelationPageSchema).Name == pageType)
            {
                // Tag/document relation pages exist only for Document and ObjectTag; Area also
                // ends in the exception.
                switch (mode)
                {
                    case BusinessObjectCategory.Document:
                        return GetDefaultDocumentTagDocRelationPage();
                    case BusinessObjectCategory.ObjectTag:
                        return GetDefaultObjectTagTagDocRelationPage();
                    default:
                        break;
                }
            }
            else if (typeof(RelatedPackagesPageSchema).Name == pageType)
            {
                return GetDefaultRelatedPackagesPage();
            }

            // Reached for an unknown or null pageType and for type and category pairs the switches
            // above do not return for. The exception message is the requested type name.
            throw new NotSupportedException(pageType);
        }

        /// <summary>
        /// area property page
        /// </summary>
        /// <returns></returns>
        public static PropertyPageSchema GetDefaultAreaPropertyPage()
        {
            // Area property page shows both the property grid and the viewer, and lists the
            // default area properties, which are the name only.
            PropertyPageSchema page = new PropertyPageSchema();
            page.Header = LayoutStringResources.LAYOUT_DEFAULT_DOC_PROPERTYPAGE;
            page.Name = page.Header.Replace(" ", "");
            // Copies each schema from a freshly built list, so the page owns its own
            // PropertyDisplaySchema objects.
            foreach (PropertyDisplaySchema schema in LayoutDefaults.GetDefaultAreaProperties())
            {
                page.Properties.Add(schema);
            }
            page.ShowPropertyGrid = true;
            page.ShowViewer = true;
            return page;
        }



        /// <summary>
        /// Gets the default sub project page.
        /// </summary>
        /// <returns></returns> 
        public static SubProjectsPageSchema GetDefaultSubAreaPage()
        {
            // Sub area page lists the default area properties. GetDefaultSubProjectPage builds the
            // same header and name but adds no properties.
            SubProjectsPageSchema page = new SubProjectsPageSchema();
            page.Header = LayoutStringResources.LAYOUT_DEFAULT_SUBPROJECTS;
            page.Name = page.Header.Replace(" ", "");
            foreach (PropertyDisplaySchema schema in LayoutDefaults.GetDefaultAreaProperties())
            {
                page.Properties.Add(schema);
            }
            return page;
        }

        /// <summary>
        /// Gets the default system page.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <returns></returns>
        public static SystemPageSchema GetDefaultSystemPage(BusinessObjectCategory mode)
        {
            // Returns the same fixed "General" header, and so the Name "General", for every
            // category passed in.
            SystemPageSchema page = new SystemPageSchema() { Header = "General" };
            page.Name = page.Header.Replace(" ", "");
            return page;
        }

        /// <summary>
        /// Gets the default document property page.
        /// </summary>
        /// <param name="bviewer"></param>
        /// <returns></returns>
        public static PropertyPageSchema GetDefaultDocumentPropertyPage(bool bviewer)
        {
            // bviewer picks one of two layouts. False gives a grid-only page with the three
            // default document properties; true gives a viewer-only page with no properties. Name
            // is set after the branch because the header depends on it.
            PropertyPageSchema page = new PropertyPageSchema();
            if (!bviewer)
            {
                page.Header = LayoutStringResources.LAYOUT_DEFAULT_DOC_PROPERTYPAGE;
                page.ShowPropertyGrid = true;
                page.ShowViewer = false;

                foreach (PropertyDisplaySchema schema in LayoutDefaults.GetDefaultDocumentProperties())
                {
                    page.Properties.Add(schema);
                }
            }
            else
            {
                page.Header = LayoutStringResources.LAYOUT_DEFAULT_DOC_VIEWERPAGE;
                page.ShowPropertyGrid = false;
                page.ShowViewer = true;
            }
            page.Name = page.Header.Replace(" ", "");
            return page;
        }

        /// <summary>
        /// Gets the default ObjectTag property page.
        /// </summary>
        /// <returns></returns>
        public static PropertyPageSchema GetDefaultObjectTagPropertyPage()
        {
            // Object tag property page: grid only, no viewer, listing the name property.
            PropertyPageSchema page = new PropertyPageSchema();
            page.Header = LayoutStringResources.LAYOUT_DEFAULT_TAG_PROPERTYPAGE;
            page.Name = page.Header.Replace(" ", "");
            foreach (PropertyDisplaySchema schema in LayoutDefaults.GetDefaultObjectTagProperties())
            {
                page.Properties.Add(schema);
            }
            page.ShowPropertyGrid = true;
            page.ShowViewer = false;
            return page;
        }

        /// <summary>
        /// Gets the default area external page.
        /// </summary>
        /// <returns></returns>
        public static ExternalPageSchema GetDefaultAreaExternalPage()
        {
            // External pages carry only a header and the name derived from it, with no properties.
            ExternalPageSchema page = new ExternalPageSchema() { Header = LayoutStringResources.LAYOUT_DEFAULT_DOC_EXTERNALPAGE };
            page.Name = page.Header.Replace(" ", "");
            return page;
        }

        /// <summary>
        /// Gets the default document external page.
        /// </summary>
        /// <returns></returns>
        public static ExternalPageSchema GetDefaultDocumentExternalPage()
        {
            ExternalPageSchema page = new ExternalPageSchema() { Header = LayoutStringResources.LAYOUT_DEFAULT_DOC_EXTERNALPAGE };
            page.Name = page.Header.Replace(" ", "");
            return page;
        }

        /// <summary>
        /// Gets the default ObjectTag external page.
        /// </summary>
        /// <returns></returns>
        public static ExternalPageSchema GetDefaultObjectTagExternalPage()
        {
            // The object tag external page takes its header from the tag resource.
            ExternalPageSchema page = new ExternalPageSchema() { Header = LayoutStringResources.LAYOUT_DEFAULT_TAG_EXTERNALPAGE };
            page.Name = page.Header.Replace(" ", "");
            return page;
        }

        /// <summary>
        /// Gets the default document reference page.
        /// </summary>
        /// <returns></returns>
        public static ReferencePageSchema GetDefaultDocumentReferencePage()
        {
            // The reference page lists the three default document properties: name, type display
            // name and file size.
            ReferencePageSchema page = new ReferencePageSchema();
            page.Header = LayoutStringResources.LAYOUT_DEFAULT_DOC_REFERENCESPAGE;
            page.Name = page.Header.Replace(" ", "");
            foreach (PropertyDisplaySchema schema in LayoutDefaults.GetDefaultDocumentProperties())
            {
                page.Properties.Add(schema);
            }
            return page;
        }

        /// <summary>
        /// Gets the default project copy page.
        /// </summary>
        /// <returns></returns>
        public static AreaItemsPageSchema GetDefaultDocumentProjectCopyPage()
        {
            // Area items page for documents, listing the three default document properties.
            AreaItemsPageSchema page = new AreaItemsPageSchema();
            page.Header = LayoutStringResources.LAYOUT_DEFAULT_PROJECTCOPYPAGE;
            page.Name = page.Header.Replace(" ", "");
            foreach (PropertyDisplaySchema schema in LayoutDefaults.GetDefaultDocumentProperties())
            {
                page.Properties.Add(schema);
            }
            return page;
        }

        /// <summary>
        /// Gets the default project copy page.
        /// </summary>
        /// <returns></returns>
        public static AreaItemsPageSchema GetDefaultObjectTagProjectCopyPage()
        {
            // Same header, name and property list as the document variant. The two end up in
            // separate page lists of the configuration.
            AreaItemsPageSchema page = new AreaItemsPageSchema();
            page.Header = LayoutStringResources.LAYOUT_DEFAULT_PROJECTCOPYPAGE;
            page.Name = page.Header.Replace(" ", "");
            foreach (PropertyDisplaySchema schema in LayoutDefaults.GetDefaultDocumentProperties())
            {
                page.Properties.Add(schema);
            }
            return page;
        }

        /// <summary>
        /// Gets the default revisions page.
        /// </summary>
        /// <returns></returns>
        public static RevisionsPageSchema GetDefaultDocumentRevisionsPage()
        {
            // Document revisions page listing the three default document properties.
            RevisionsPageSchema page = new RevisionsPageSchema();
            page.Header = LayoutStringResources.LAYOUT_DEFAULT_DOC_REVISIONSPAGE;
            page.Name = page.Header.Replace(" ", "");
            foreach (PropertyDisplaySchema schema in LayoutDefaults.GetDefaultDocumentProperties())
            {
                page.Properties.Add(schema);
            }
            return page;
        }

        /// <summary>
        /// Gets the default revisions page.
        /// </summary>
        /// <returns></returns>
        public static RevisionsPageSchema GetDefaultObjectTagRevisionsPage()
        {
            // Object tag revisions page listing only the name property.
            RevisionsPageSchema page = new RevisionsPageSchema();
            page.Header = LayoutStringResources.LAYOUT_DEFAULT_TAG_REVISIONSPAGE;
            page.Name = page.Header.Replace(" ", "");
            foreach (PropertyDisplaySchema schema in LayoutDefaults.GetDefaultObjectTagProperties())
            {
                page.Properties.Add(schema);
            }
            return page;
        }

        /// <summary>
        /// Gets the default tag page.
        /// </summary>
        /// <returns></returns>
        public static TagDocRelationPageSchema GetDefaultDocumentTagDocRelationPage()
        {
            // Tag/document relation pages carry only a header and its derived name.
            TagDocRelationPageSchema page = new TagDocRelationPageSchema() { Header = LayoutStringResources.LAYOUT_DEFAULT_DOC_TAGSPAGE };
            page.Name = page.Header.Replace(" ", "");
            return page;
        }

        /// <summary>
        /// Gets the default tag page.
        /// </summary>
        /// <returns></returns>
        public static TagDocRelationPageSchema GetDefaultObjectTagTagDocRelationPage()
        {
            TagDocRelationPageSchema page = new TagDocRelationPageSchema() { Header = LayoutStringResources.LAYOUT_DEFAULT_TAG_DOCSPROPERTYPAGE };
            page.Name = page.Header.Replace(" ", "");
            return page;
        }

        /// <summary>
        /// Gets the default grid schema.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <returns></returns>
        public static GridViewSchema GetDefaultGridSchema(BusinessObjectCategory mode)
        {
            // Returns null for any category other than Document, ObjectTag or Area, so callers
            // must check the result.
            switch (mode)
            {
                case BusinessObjectCategory.Document:
                    return GetDefaultDocumentGridSchema();
                case BusinessObjectCategory.ObjectTag:
                    return GetDefaultObjectTagGridSchema();
                case BusinessObjectCategory.Area:
                    return GetDefaultAreaGridSchema();
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Gets the default document grid schema.
        /// </summary>
        /// <returns></returns>
        public static GridViewSchema GetDefaultDocumentGridSchema()
        {
            // A grid with one name column and tooltips on. Columns = { ... } adds to the column
            // collection the grid already holds.
            return new GridViewSchema()
            {
                Columns = { GetDefaultDocumentColumn() },
                Name = LayoutStringResources.LAYOUT_DEFAULT_DOC_VIEW,
                ShowTooltip = true
            };
        }

        /// <summary>
        /// Gets the default tag grid schema.
        /// </summary>
        /// <returns></returns>
        public static GridViewSchema GetDefaultObjectTagGridSchema()
        {
            // Object tag grid: one tag name column, tooltips on.
            return new GridViewSchema()
            {
                Columns = { GetDefaultObjectTagColumn() },
                Name = LayoutStringResources.LAYOUT_DEFAULT_TAG_VIEW,
                ShowTooltip = true
            };
        }

        /// <summary>
        /// Gets the default put grid schema.
        /// </summary>
        /// <returns></returns>
        public static GridViewSchema GetDefaultAreaGridSchema()
        {
            // Area grid: one area name column, tooltips on.
            return new GridViewSchema()
            {
                Columns = { GetDefaultAreaColumn() },
                Name = LayoutStringResources.LAYOUT_DEFAULT_AREA_VIEW,
                ShowTooltip = true
            };
        }

        /// <summary>
        /// Gets the default area pbn schema.
        /// </summary>
        /// <returns></returns>
        public static PropertyBasedNavigationSchema GetDefaultAreaPBNSchema()
        {
            // Single-selection navigation schema with one filter and display units of 10 and 20.
            // It is built from the same name resource and filter factory as
            // GetDefaultDocumentPBNSchema, so the two results have equal content.
            return new PropertyBasedNavigationSchema()
            {
                Name = LayoutStringResources.LAYOUT_DEFAULT_DOC_PBN,
                IsMultiSelectSchema = false,
                Properties = { GetDefaultDocumentPBNFilterSchema() },
                ValueDisplayUnit = 10,
                MaximumPropertyDisplayUnit = 20
            };
        }

        /// <summary>
        /// Gets the default document pbn schema.
        /// </summary>
        /// <returns></returns>
        public static PropertyBasedNavigationSchema GetDefaultDocumentPBNSchema()
        {
            // Document navigation schema filters on the type display name system property with a
            // Contains expression.
            return new PropertyBasedNavigationSchema()
            {
                Name = LayoutStringResources.LAYOUT_DEFAULT_DOC_PBN,
                IsMultiSelectSchema = false,
                Properties = { GetDefaultDocumentPBNFilterSchema() },
                ValueDisplayUnit = 10,
                MaximumPropertyDisplayUnit = 20
            };
        }

        /// <summary>
        /// Gets the default ObjectTag pbn schema.
        /// </summary>
        /// <returns></returns>
        public static PropertyBasedNavigationSchema GetDefaultObjectTagPBNSchema()
        {
            // Object tag navigation schema uses the tag name resource and the tag filter; other
            // settings match the document one.
            return new PropertyBasedNavigationSchema()
            {
                Name = LayoutStringResources.LAYOUT_DEFAULT_TAG_PBN,
                IsMultiSelectSchema = false,
                Properties = { GetDefaultObjectTagPBNFilterSchema() },
                ValueDisplayUnit = 10,
                MaximumPropertyDisplayUnit = 20
            };
        }

        /// <summary>
        /// Gets the default area nv schema.
        /// </summary>
        /// <returns></returns>
        public static PropertyBrowserSchema GetDefaultAreaNVSchema()
        {
            // A property browser schema takes a name and one filter. All three variants here use
            // the document navigation view name and the document filter, so they produce equal
            // content.
            return new PropertyBrowserSchema()
            {
                Name = LayoutStringResources.LAYOUT_DEFAULT_DOC_NAVVIEW,
                Properties = { GetDefaultDocumentNavViewFilterSchema() }
            };
        }

        /// <summary>
        /// Gets the default document nv schema.
        /// </summary>
        /// <returns></returns>
        public static PropertyBrowserSchema GetDefaultDocumentNVSchema()
        {
            return new PropertyBrowserSchema()
            {
                Name = LayoutStringResources.LAYOUT_DEFAULT_DOC_NAVVIEW,
                Properties = { GetDefaultDocumentNavViewFilterSchema() }
            };
        }

        /// <summary>
        /// Gets the default ObjectTag nv schema.
        /// </summary>
        /// <returns></returns>
        public static PropertyBrowserSchema GetDefaultObjectTagNVSchema()
        {
            return new PropertyBrowserSchema()
            {
                Name = LayoutStringResources.LAYOUT_DEFAULT_DOC_NAVVIEW,
                Properties = { GetDefaultDocumentNavViewFilterSchema() }
            };
        }

        /// <summary>
        /// Gets the default put pbn filter schema.
        /// </summary>
        /// <returns></returns>
        public static PropertyFilterSchema GetDefaultAreaPBNFilterSchema()
        {
            // Filter on the type display name system property, Contains by default, values hidden.
            // Area, document and their nav-view counterparts are built identically; the object tag
            // ones differ only in using the tag name caption.
            return new PropertyFilterSchema()
            {
                Caption = LayoutStringResources.LAYOUT_DEFAULT_DOC_FILENAME,
                PropertyName = SystemProperty.TypeDisplayName.ToString(),
                DefaultExpression = ExpressionType.Contains,
                ShowValues = false
            };
        }

        /// <summary>
        /// Gets the default document pbn filter schema.
        /// </summary>
        /// <returns></returns>
        public static PropertyFilterSchema GetDefaultDocumentPBNFilterSchema()
        {
            return new PropertyFilterSchema()
            {
                Caption = LayoutStringResources.LAYOUT_DEFAULT_DOC_FILENAME,
                PropertyName = SystemProperty.TypeDisplayName.ToString(),
                DefaultExpression = ExpressionType.Contains,
                ShowValues = false
            };
        }

        /// <summary>
        /// Gets the default ObjectTag pbn filter schema.
        /// </summary>
        /// <returns></returns>
        public static PropertyFilterSchema GetDefaultObjectTagPBNFilterSchema()
        {
            return new PropertyFilterSchema()
            {
                Caption = LayoutStringResources.LAYOUT_DEFAULT_TAG_NAME,
                PropertyName = SystemProperty.TypeDisplayName.ToString(),
                DefaultExpression = ExpressionType.Contains,
                ShowValues = false
            };
        }

        /// <summary>
        /// Gets the default area nv filter schema.
        /// </summary>
        /// <returns></returns>
        public static PropertyFilterSchema GetDefaultAreaNavViewFilterSchema()
        {
            return new PropertyFilterSchema()
            {
                Caption = LayoutStringResources.LAYOUT_DEFAULT_DOC_FILENAME,
                PropertyName = SystemProperty.TypeDisplayName.ToString(),
                DefaultExpression = ExpressionType.Contains,
                ShowValues = false
            };
        }

        /// <summary>
        /// Gets the default document nv filter schema.
        /// </summary>
        /// <returns></returns>
        public static PropertyFilterSchema GetDefaultDocumentNavViewFilterSchema()
        {
            return new PropertyFilterSchema()
            {
                Caption = LayoutStringResources.LAYOUT_DEFAULT_DOC_FILENAME,
                PropertyName = SystemProperty.TypeDisplayName.ToString(),
                DefaultExpression = ExpressionType.Contains,
                ShowValues = false
            };
        }

        /// <summary>
        /// Gets the default ObjectTag nv filter schema.
        /// </summary>
        /// <returns></returns>
        public static PropertyFilterSchema GetDefaultObjectTagNavViewFilterSchema()
        {
            return new PropertyFilterSchema()
            {
                Caption = LayoutStringResources.LAYOUT_DEFAULT_TAG_NAME,
                PropertyName = SystemProperty.TypeDisplayName.ToString(),
                DefaultExpression = ExpressionType.Contains,
                ShowValues = false
            };
        }

        /// <summary>
        /// Gets the default put adv search filter schema.
        /// </summary>
        /// <returns></returns>
        public static PropertyFilterSchema GetDefaultAreaAdvSearchFilterSchema()
        {
            // Advanced search filters target the Name DTO property and set AddAsDefault, unlike
            // the navigation filters above.
            return new PropertyFilterSchema()
            {
                Caption = LayoutStringResources.LAYOUT_DEFAULT_TAG_NAME,
                PropertyName = DtoProperty.Name.ToString(),
                DefaultExpression = ExpressionType.Contains,
                ShowValues = false,
                AddAsDefault = true
            };
        }

        /// <summary>
        /// Gets the default document adv search filter schema.
        /// </summary>
        /// <returns></returns>
        public static PropertyFilterSchema GetDefaultDocumentAdvSearchFilterSchema()
        {
            // The document name filter defaults to a Wildcard expression instead of Contains.
            return new PropertyFilterSchema()
            {
                Caption = LayoutStringResources.LAYOUT_DEFAULT_DOC_FILENAME,
                PropertyName = DtoProperty.Name.ToString(),
                DefaultExpression = ExpressionType.Wildcard,
                ShowValues = false,
                AddAsDefault = true
            };
        }

        /// <summary>
        /// Gets the default ObjectTag adv search filter schema.
        /// </summary>
        /// <returns></returns>
        public static PropertyFilterSchema GetDefaultObjectTagAdvSearchFilterSchema()
        {
            return new PropertyFilterSchema()
            {
                Caption = LayoutStringResources.LAYOUT_DEFAULT_TAG_NAME,
                PropertyName = DtoProperty.Name.ToString(),
                DefaultExpression = ExpressionType.Contains,
                ShowValues = false,
                AddAsDefault = true
            };
        }

        /// <summary>
        /// Gets the default put properties.
        /// </summary>
        /// <returns></returns>
        public static List<PropertyDisplaySchema> GetDefaultAreaProperties()
        {
            // Returns a new list on each call holding only the name property.
            List<PropertyDisplaySchema> schemas = new List<PropertyDisplaySchema>();
            PropertyDisplaySchema schema = new PropertyDisplaySchema()
            {
                IsMultiLineProperty = false,
                PropertyName = DtoProperty.Name.ToString()
            };

            schemas.Add(schema);

            return schemas;
        }


        /// <summary>
        /// Gets the default document properties.
        /// </summary>
        /// <returns></returns>
        public static List<PropertyDisplaySchema> GetDefaultDocumentProperties()
        {
            // Three entries in display order: name, type display name, file size. Pages that copy
            // this list show them in that order.
            List<PropertyDisplaySchema> schemas = new List<PropertyDisplaySchema>();
            PropertyDisplaySchema schema = new PropertyDisplaySchema()
            {
                IsMultiLineProperty = false,
                PropertyName = DtoProperty.Name.ToString()
            };

            schemas.Add(schema);

            schema = new PropertyDisplaySchema()
            {
                IsMultiLineProperty = false,
                PropertyName = SystemProperty.TypeDisplayName.ToString()
            };

            schemas.Add(schema);


            schema = new PropertyDisplaySchema()
            {
                IsMultiLineProperty = false,
                PropertyName = SystemProperty.FileSize.ToString()
            };

            schemas.Add(schema);

            return schemas;
        }

        /// <summary>
        /// Gets the default ObjectTag properties.
        /// </summary>
        /// <returns></returns>
        public static List<PropertyDisplaySchema> GetDefaultObjectTagProperties()
        {
            // A new list holding only the name property.
            List<PropertyDisplaySchema> schemas = new List<PropertyDisplaySchema>();
            PropertyDisplaySchema schema = new PropertyDisplaySchema()
            {
                IsMultiLineProperty = false,
                PropertyName = DtoProperty.Name.ToString()
            };

            schemas.Add(schema);
            return schemas;
        }


        /// <summary>
        /// Gets the default area name property.
        /// </summary>
        /// <returns></returns>
        public static PropertyDisplaySchema GetDefaultAreaNameProperty()
        {
            // The area, document and object tag name-property methods return equal objects, each a
            // single-line Name property.
            return new PropertyDisplaySchema()
            {
                IsMultiLineProperty = false,
                PropertyName = DtoProperty.Name.ToString()
            };
        }

        /// <summary>
        /// Gets the default document name property.
        /// </summary>
        /// <returns></returns>
        public static PropertyDisplaySchema GetDefaultDocumentNameProperty()
        {
            return new PropertyDisplaySchema()
            {
                IsMultiLineProperty = false,
                PropertyName = DtoProperty.Name.ToString()
            };
        }

        /// <summary>
        /// Gets the default ObjectTag name property.
        /// </summary>
        /// <returns></returns>
        public static PropertyDisplaySchema GetDefaultObjectTagNameProperty()
        {
            return new PropertyDisplaySchema()
            {
                IsMultiLineProperty = false,
                PropertyName = DtoProperty.Name.ToString()
            };
        }

        /// <summary>
        /// Gets the default column.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <returns></returns>
        public static ResultColumnSchema GetDefaultColumn(BusinessObjectCategory mode)
        {
            // Returns null for any category other than the three handled.
            switch (mode)
            {
                case BusinessObjectCategory.Document:
                    return GetDefaultDocumentColumn();
                case BusinessObjectCategory.ObjectTag:
                    return GetDefaultObjectTagColumn();
                case BusinessObjectCategory.Area:
                    return GetDefaultAreaColumn();
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Gets the default document column.
        /// </summary>
        /// <returns></returns>
        public static ResultColumnSchema GetDefaultDocumentColumn()
        {
            // Name column: shown in preview and tooltip, marked as header and hot property,
            // visible, sortable, Width 1. Only the caption differs between the document, object
            // tag and area columns.
            return new ResultColumnSchema()
            {
                Caption = LayoutStringResources.LAYOUT_DEFAULT_DOC_FILENAME,
                DisplayInPreview = true,
                DisplayInTooltip = true,
                IsHeaderProperty = true,
                IsHiddenColumn = false,
                IsHotProperty = true,
                IsMultiLineProperty = false,
                PropertyName = DtoProperty.Name.ToString(),
                AllowSorting = true,
                Width = 1,
            };
        }

        /// <summary>
        /// Gets the default ObjectTag column.
        /// </summary>
        /// <returns></returns>
        public static ResultColumnSchema GetDefaultObjectTagColumn()
        {
            // Object tag column with the tag name caption; other flags match the document column.
            return new ResultColumnSchema()
            {
                Caption = LayoutStringResources.LAYOUT_DEFAULT_TAG_NAME,
                DisplayInPreview = true,
                DisplayInTooltip = true,
                IsHeaderProperty = true,
                IsHiddenColumn = false,
                IsHotProperty = true,
                IsMultiLineProperty = false,
                PropertyName = DtoProperty.Name.ToString(),
                AllowSorting = true,
                Width = 1,
            };
        }

        /// <summary>
        /// Gets the default put column.
        /// </summary>
        /// <returns></returns>
        public static ResultColumnSchema GetDefaultAreaColumn()
        {
            // Area column with the area name caption; other flags match the document column.
            return new ResultColumnSchema()
            {
                Caption = LayoutStringResources.LAYOUT_DEFAULT_AREA_NAME,
                DisplayInPreview = true,
                DisplayInTooltip = true,
                IsHeaderProperty = true,
                IsHiddenColumn = false,
                IsHotProperty = true,
                IsMultiLineProperty = false,
                PropertyName = DtoProperty.Name.ToString(),
                AllowSorting = true,
                Width = 1,
            };
        }

        /// <summary>
        /// Gets the related packages page.
        /// </summary>
        /// <returns></returns>
        public static RelatedPackagesPageSchema GetDefaultRelatedPackagesPage()
        {
            // Related packages page carries only a header and its derived name.
            RelatedPackagesPageSchema page = new RelatedPackagesPageSchema()
            {
                Header = LayoutStringResources.LAYOUT_DEFAULT_DOC_PACKAGESPAGE
            };
            page.Name = page.Header.Replace(" ", "");

            return page;
        }

        #region utilities
        /// <summary>
        /// Creates a new view internal ID.
        /// </summary>
        /// <returns></returns>
        public static string NewViewInternalID()
        {
            // Guid.ToString() gives 32 lowercase hex digits in hyphenated groups. Removing
            // hyphens, and the braces that format never emits, leaves 32 characters, of which
            // characters 1 to 5 are kept and upper-cased. Example: "3f2504e0-4f89-..." becomes
            // "3f2504e04f89...", then "f2504", then "F2504". Five hex digits allow 1,048,576
            // values.
            return Guid.NewGuid().ToString().Replace("{", string.Empty).Replace("-", string.Empty).Replace("}", string.Empty).Substring(1, 5).ToUpper();
        }

        /// <summary>
        /// Gets a new view name.
        /// </summary>
        /// <param name="repositoryName">Name of the repository.</param>
        /// <param name="viewName">Name of the view.</param>
        /// <returns></returns>
        public static string NewViewName(string repositoryName, string viewName)
        {
            // Each call draws a new ID. Example: repository "Plant" and view name "Docs" give
            // "Plant_F2504_Docs", with a different middle part on the next call.
            return string.Format("{0}_{1}_{2}", repositoryName, LayoutDefaults.NewViewInternalID(), viewName);
        }

        /// <summary>
        /// Gets the default sub project page.
        /// </summary>
        /// <returns></returns> 
        public static SubProjectsPageSchema GetDefaultSubProjectPage()
        {
            // Same header and name as GetDefaultSubAreaPage but with no properties.
            SubProjectsPageSchema page = new SubProjectsPageSchema()
            {
                Header = LayoutStringResources.LAYOUT_DEFAULT_SUBPROJECTS
            };
            page.Name = page.Header.Replace(" ", "");
            return page;
        }


        /// <summary>
        /// Gets the default items page.
        /// </summary>
        /// <returns></returns>
        public static AreaItemsPageSchema GetDefaultRelatedItemsPage()
        {
            // Related items page for areas: header and derived name only, no properties.
            AreaItemsPageSchema page = new AreaItemsPageSchema()
            {
                Header = LayoutStringResources.LAYOUT_DEFAULT_AREA_ITEMS
            };
            page.Name = page.Header.Replace(" ", "");
            return page;
        }

        /// <summary>
        /// Gets the default content page.
        /// </summary>
        /// <returns></returns>
        public static PageSchemaBase GetDefaultContentPage()
        {
            // Returned as PageSchemaBase; the content page carries only a header and its derived
            // name.
            DocumentContentPageSchema page = new DocumentContentPageSchema()
            {
                Header = LayoutStringResources.LAYOUT_DEFAULT_CONTENTS
            };
            page.Name = page.Header.Replace(" ", "");
            return page;
        }
        #endregion
    }
}
