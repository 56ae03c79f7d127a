namespace FenveTor.Hyperion.Business
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Web;

    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Layouts;
    using FenveTor.Explorer.Common.BusinessObjects.Layouts.Commands;
    using FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages;
    using FenveTor.Explorer.Common.BusinessObjects.Security;
    using FenveTor.ExplorerServer;
    using FenveTor.ExplorerServer.Services.Explorer;
    using FenveTor.Hyperion.LocalDtos;
    using FenveTor.Hyperion.Supports;
    using FenveTor.EnterpriseService.Common.Supports;
    using FenveTor.EnterpriseService.Contracts.DataContracts;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
    using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
    using FenveTor.EnterpriseService.Contracts.DataContracts.LayerTranslation;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

    /// <summary>
    /// The view configurator's work on the layouts (the caller's right to edit them, the editing
    /// DTO, the drafts and their deployment, the views' edits, layout upload and import) and the
    /// administration exports that Handlers/ExportHandler serves.
    /// </summary>
    public partial class AdminFacade
    {
        /// <summary>The repositories' configuration (property definitions, types, permissions).</summary>
        internal static IExplorerConfigurationService ExplorerConfigurationService => DaldeVik.Application.Resolve<IExplorerConfigurationService>();

        /// <summary>
        /// Whether the signed-in user holds the Explorer global permission to configure the views
        /// of the repository.
        /// </summary>
        internal static bool CanUserConfigureViews(string repositoryName)
        {
            return ExplorerConfigurationService.CheckIfUserHasGlobalPermission(repositoryName, ItemPermission.ConfigureViews);
        }

        /// <summary>
        /// Copies the view's download, Excel export and hyperlink commands into the DTO. A command
        /// the view does not hold leaves its Enable flag false.
        /// </summary>
        internal static void PopulateCommandState(ViewSchemaBase viewSchema, AdminSchemaDetailsDTO dto)
        {
            foreach (Command command in viewSchema.Commands)
            {
                if (command is DownloadCommand download)
                {
                    dto.EnableDownloadCommand = true;
                    dto.DownloadCommandCaption = download.DisplayName;
                    dto.EnableDownloadRenditionWithRedlines = download.AllowDownloadRenditionWithRedlines;
                }
                else if (command is ExcelExportCommand)
                {
                    dto.EnableExcelExportCommand = true;
                    dto.ExcelExportCommandCaption = command.DisplayName;
                }
                else if (command is HyperlinkCommand hyperlink)
                {
                    dto.EnableHyperlinkCommand = true;
                    dto.HyperlinkCommandCaption = hyperlink.DisplayName;
                    dto.HyperlinkCommandUrl = hyperlink.UrlWithPlaceHolders;
                }
            }
        }

        /// <summary>
        /// Puts the layout's pages of the view's kind into the DTO (a page is known by its name)
        /// and, for every type of that kind in the repository, the names of the pages mapped to it;
        /// a type without a map gets an empty list.
        /// </summary>
        internal static void PopulatePageSchemaMap(AdministrationViewSchema viewSchema, AdminSchemaDetailsDTO dto,
            List<PageSchemaBase> pageSchemas, IEnumerable<TypePropertyPageMap> typePageMaps)
        {
            foreach (PageSchemaBase page in pageSchemas)
            {
                var wrapper = new AdminPageSchemaWrapper
                {
                    PageCaption = page.Name,
                    PageType = page.GetType().Name,
                    PropertyNames = page.Properties.Select(p => p.PropertyName).ToList(),
                    HiddenForViews = page.HiddenForViews.ToList()
                };
                if (page is PropertyPageSchema propertyPage)
                {
                    wrapper.ShowViewer = propertyPage.ShowViewer;
                    wrapper.ShowGrid = propertyPage.ShowPropertyGrid;
                    wrapper.ShowThumbnailOnly = propertyPage.ShowThumbnailOnly;
                    wrapper.ShowWAContent = propertyPage.ShowWAContent;
                    wrapper.ShowFeedbackInformation = propertyPage.ShowFeedbackInformation;
                }
                else if (page is ExternalPageSchema externalPage)
                {
                    wrapper.URL = externalPage.Url;
                }
                else if (page is ReferencePageSchema referencePage)
                {
                    wrapper.HiddenDocRefTypeNames = referencePage.HiddenRefTypeNames;
                }
                dto.PageSchemas.Add(wrapper);
            }

            IEnumerable<ItemTypeBase> types = viewSchema.IsDocumentView
                ? ExplorerConfigurationService.GetAllDocumentTypes(viewSchema.RepositoryName).Cast<ItemTypeBase>()
                : viewSchema.IsAreaView
                    ? ExplorerConfigurationService.GetAllProjectTypes(viewSchema.RepositoryName).Cast<ItemTypeBase>()
                    : ExplorerConfigurationService.GetAllObjectTagTypes(viewSchema.RepositoryName).Cast<ItemTypeBase>();

            foreach (ItemTypeBase type in types)
            {
                var binding = new AdminPageTypeMapBinding { TypeName = type.Name, DisplayName = type.DisplayName };
                TypePropertyPageMap map = typePageMaps.FirstOrDefault(m => type.Name.Equals(m.TypeName, StringComparison.OrdinalIgnoreCase));
                if (map != null)
                    binding.PageNames.AddRange(map.PropertyPageNames);
                dto.AllTypesPageMap.Add(binding);
            }
        }

        #region View configurator (LayoutApi)

        internal static List<DocumentQueryDefinition> GetDocumentQueries(string repositoryName)
        {
            return ExplorerConfigurationService.GetAllDocumentQueries(repositoryName);
        }

        internal static List<ObjectTagQueryDefinition> GetObjectTagQueries(string repositoryName)
        {
            return ExplorerConfigurationService.GetAllObjectTagQueries(repositoryName);
        }

        internal static List<AreaQueryDefinition> GetAreaQueries(string repositoryName)
        {
            return ExplorerConfigurationService.GetAllAreaQueries(repositoryName);
        }

        /// <summary>
        /// The view of the configurator's layout that the entry names (its UniqueID is a client
        /// view ID); an ArgumentException when the repository or view is unknown.
        /// </summary>
        internal static RepositoryView GetRepositoryView(string repositoryName, AdministrationViewSchema viewSchema)
        {
            return FindView(GetLayoutForEditing(repositoryName), viewSchema);
        }

        private static RepositoryView FindView(RepositoryLayoutConfiguration layout, AdministrationViewSchema viewSchema)
        {
            string internalID = viewSchema.UniqueID.ToServerViewRepresentation();
            RepositoryView view = layout.RepositoryViews.FirstOrDefault(p => p.InternalID.Equals(internalID, StringComparison.OrdinalIgnoreCase));
            if (view == null)
                throw new ArgumentException(string.Format("Repository View '{0}' is not recognized!", viewSchema.UniqueID));
            return view;
        }

        /// <summary>The view's schema of the entry's kind (documents, areas, else object tags).</summary>
        private static ViewSchemaBase GetViewSchema(RepositoryView view, AdministrationViewSchema viewSchema)
        {
            if (viewSchema.IsDocumentView) return view.DocumentViewSchema;
            if (viewSchema.IsAreaView) return view.AreaViewSchema;
            return view.ObjectTagViewSchema;
        }

        /// <summary>
        /// What the configuration page shows: one entry per view and kind (documents, object tags,
        /// areas) of the layouts being edited (the drafts, else production), the state of the
        /// drafts and of production, the repositories and who holds the drafts.
        /// toBeDeployedItems are the draft layouts (empty when there are none).
        /// </summary>
        internal static AdminLayoutInfo LoadLayoutDataForConfigPage(out List<RepositoryLayoutConfiguration> toBeDeployedItems)
        {
            LayoutContainerDto drafts = ServerAdministrationService.LoadDraftLayouts();
            LayoutContainerDto production = ServerAdministrationService.LoadProductionLayouts();
            List<RepositoryDescriptor> repositories = GetRepositories(false, true, false, true);
            toBeDeployedItems = drafts?.Layouts ?? new List<RepositoryLayoutConfiguration>();

            var views = new List<AdministrationViewSchema>();
            foreach (RepositoryLayoutConfiguration layout in (drafts ?? production)?.Layouts ?? new List<RepositoryLayoutConfiguration>())
            {
                if (!repositories.Any(r => r.Name.Equals(layout.RepositoryName, StringComparison.OrdinalIgnoreCase)))
                    continue;
                foreach (RepositoryView view in layout.RepositoryViews)
                {
                    views.Add(ToAdministrationViewSchema(view, view.DocumentViewSchema, BusinessObjectCategory.Document, ExplorerApplicationExtensions.DocumentViewMark));
                    views.Add(ToAdministrationViewSchema(view, view.ObjectTagViewSchema, BusinessObjectCategory.ObjectTag, ExplorerApplicationExtensions.ObjectTagViewMark));
                    views.Add(ToAdministrationViewSchema(view, view.AreaViewSchema, BusinessObjectCategory.Area, ExplorerApplicationExtensions.AreaViewMark));
                }
            }

            return new AdminLayoutInfo
            {
                Views = views,
                Repositories = repositories,
                LockInfo = drafts?.Track,
                Status = new AdminLayoutMetadataDTO
                {
                    UnderChange = ToLayoutMetadata(drafts?.Track, drafts != null),
                    Production = ToLayoutMetadata(production?.Track, false)
                }
            };
        }

        private static AdministrationViewSchema ToAdministrationViewSchema(RepositoryView view, ViewSchemaBase schema, BusinessObjectCategory category, string viewMark)
        {
            var entry = new AdministrationViewSchema
            {
                UniqueID = viewMark + view.InternalID,
                RepositoryName = view.RepositoryName,
                Category = category,
                IsDocumentView = category == BusinessObjectCategory.Document,
                IsAreaView = category == BusinessObjectCategory.Area,
                ViewName = schema.Name,
                Description = schema.Description,
                GroupName = schema.GroupDescription,
                __GroupIndex = schema.GroupIndex,
                __ViewIndex = schema.ViewIndex,
                Enabled = schema.Enabled && !view.IsDisabled,
                EnableMobileAccess = schema.EnableMobileAccess,
                HideFromHomePage = schema.HideFromHomePage,
                DefaultView = view.DefaultView,
                ScopeID = schema.DefaultScopeAreaID,
                OpenDocumentView = category == BusinessObjectCategory.Document,
                OpenObjectTagView = category == BusinessObjectCategory.ObjectTag,
                OpenAreaView = category == BusinessObjectCategory.Area
            };
            if (view.Groups != null)
                entry.UserGroupNames.AddRange(view.Groups.Select(g => g.Name));
            return entry;
        }

        private static AdminLayoutMetadata ToLayoutMetadata(LayoutModificationTrackDto track, bool isDirty)
        {
            var metadata = new AdminLayoutMetadata { HasRecord = track != null, LayoutIsDirty = isDirty };
            if (track != null)
            {
                DateTime stamp = track.TimeStamp;
                TimeSpan age = DateTime.Now - stamp;
                metadata.UserName = track.UserName;
                metadata.MachineName = track.MachineName;
                metadata.TimeStamp = stamp.ToString();
                metadata.TimeTick = stamp.Ticks;
                metadata.DtYears = stamp.Year;
                metadata.DtMonths = stamp.Month;
                metadata.DtDays = stamp.Day;
                metadata.DtHours = stamp.Hour;
                metadata.DtMins = stamp.Minute;
                metadata.DtSecs = stamp.Second;
                metadata.DtMilSecs = stamp.Millisecond;
                metadata.Days = age.Days;
                metadata.Hours = age.Hours;
                metadata.Mins = age.Minutes;
                metadata.Secs = age.Seconds;
            }
            return metadata;
        }

        /// <summary>
        /// Deploys the drafts as the production layouts and drops the cached views; false when
        /// there are no drafts.
        /// </summary>
        internal static bool DeployLayouts()
        {
            LayoutContainerDto drafts = ServerAdministrationService.LoadDraftLayouts();
            if (drafts == null)
                return false;
            ServerAdministrationService.Deploy(drafts);
            LayoutFacade.ResetCacheItems();
            return true;
        }

        /// <summary>Drops the drafts, so the configurator edits the production layouts again.</summary>
        internal static bool RevertLayouts()
        {
            return ServerAdministrationService.Revert();
        }

        /// <summary>
        /// With override_others the signed-in user takes over the drafts another user holds (they
        /// are kept, now marked as the user's); without it the other user's drafts are discarded.
        /// </summary>
        internal static object TakeOwnerShip(bool override_others)
        {
            LayoutContainerDto drafts = ServerAdministrationService.LoadDraftLayouts();
            if (drafts == null)
                return new { success = true };
            if (override_others)
            {
                drafts.Track = NewTrack();
                ServerAdministrationService.SaveDraftLayouts(drafts);
            }
            else
            {
                ServerAdministrationService.Revert();
            }
            return new { success = true };
        }

        private static LayoutModificationTrackDto NewTrack()
        {
            return new LayoutModificationTrackDto { UserName = SecurityUtils.UserName, TimeStamp = DateTime.Now, MachineName = Environment.MachineName };
        }

        private static string GetLayoutsForImportKey()
        {
            return string.Format("CACHE_LAYOUTS_FOR_IMPORT_USER_NAME_{0}", HttpContext.Current.User.Identity.Name);
        }

        /// <summary>
        /// Reads the uploaded layout export (a zip holding LayoutContainerDto.xml) and keeps its
        /// layouts in the user's settings for ImportLayoutsCore; returns the repositories it holds.
        /// </summary>
        internal static ImportedLayoutCollection UploadLayout(out string fileName, out List<LayoutBundle> bundles)
        {
            fileName = null;
            bundles = new List<LayoutBundle>();
            string tempFilePath = null;
            try
            {
                HttpPostedFile file = HttpContext.Current.Request.Files["file"];
                if (file == null || file.ContentLength <= 0)
                    throw new ArgumentException("No layout file was uploaded.");
                fileName = Path.GetFileName(file.FileName);

                tempFilePath = CommonUtilities.GetTempFilePath("CYDETOR_LAYOUTS_ZIP");
                file.SaveAs(tempFilePath);
                LayoutContainerDto container = CommonUtilities.ExtractFromZipFile<LayoutContainerDto>(tempFilePath, "LayoutContainerDto.xml");
                if (container == null)
                    throw new ArgumentException("The file holds no layouts (LayoutContainerDto.xml).");

                List<RepositoryDescriptor> repositories = GetRepositories(true, true, false, true);
                foreach (RepositoryLayoutConfiguration layout in container.Layouts)
                {
                    bundles.Add(new LayoutBundle
                    {
                        Layout = layout,
                        DbConfig = repositories.FirstOrDefault(r => r.Name.Equals(layout.RepositoryName, StringComparison.OrdinalIgnoreCase))
                    });
                }
                PreferenceService.SaveUserSettings<List<LayoutBundle>>(GetLayoutsForImportKey(), bundles);

                return new ImportedLayoutCollection
                {
                    Repositories = bundles.Select(b => b.Layout.RepositoryName).ToList(),
                    SuccessFullImportFlag = true
                };
            }
            catch (Exception ex)
            {
                return new ImportedLayoutCollection { ImportErrorMsg = ex.Message, SuccessFullImportFlag = false };
            }
            finally
            {
                if (!string.IsNullOrWhiteSpace(tempFilePath)) DoTempCleanUp(tempFilePath);
            }
        }

        /// <summary>
        /// Puts the uploaded layout of each mapping's source repository into the drafts as the
        /// layout of its target repository (replacing the target's layout); false when nothing was
        /// uploaded or no mapping names an uploaded repository.
        /// </summary>
        internal static bool ImportLayoutsCore(List<ImportMapping> mappings)
        {
            List<LayoutBundle> bundles = PreferenceService.GetUserSettings<List<LayoutBundle>>(GetLayoutsForImportKey());
            if (bundles == null || mappings == null)
                return false;

            LayoutContainerDto drafts = ServerAdministrationService.LoadDraftLayouts() ?? ServerAdministrationService.LoadProductionLayouts() ?? new LayoutContainerDto();
            bool imported = false;
            foreach (ImportMapping mapping in mappings)
            {
                LayoutBundle bundle = bundles.FirstOrDefault(b => b.Layout.RepositoryName.Equals(mapping.FromRepositoryName, StringComparison.OrdinalIgnoreCase));
                if (bundle == null || string.IsNullOrWhiteSpace(mapping.ToRepositoryName))
                    continue;

                RepositoryLayoutConfiguration layout = bundle.Layout;
                layout.RepositoryName = mapping.ToRepositoryName;
                foreach (RepositoryView view in layout.RepositoryViews)
                    view.RepositoryName = mapping.ToRepositoryName;

                drafts.Layouts.RemoveAll(l => mapping.ToRepositoryName.Equals(l.RepositoryName, StringComparison.OrdinalIgnoreCase));
                drafts.Layouts.Add(layout);
                imported = true;
            }

            if (imported)
            {
                drafts.Track = NewTrack();
                ServerAdministrationService.SaveDraftLayouts(drafts);
            }
            return imported;
        }

        /// <summary>The layout the configurator edits for the repository (see GetRepositoryLayoutForConfigurator).</summary>
        private static RepositoryLayoutConfiguration GetLayoutForEditing(string repositoryName)
        {
            RepositoryLayoutConfiguration layout = GetRepositoryLayoutForConfigurator(repositoryName);
            if (layout == null)
                throw new ArgumentException(string.Format("Repository '{0}' is not recognized!", repositoryName));
            return layout;
        }

        /// <summary>Stores the group (name and index) and the position of each entry's schema.</summary>
        internal static void UpdateIndexes(List<AdministrationViewSchema> allViews)
        {
            foreach (var repositoryViews in allViews.GroupBy(v => v.RepositoryName, StringComparer.OrdinalIgnoreCase))
            {
                RepositoryLayoutConfiguration layout = GetLayoutForEditing(repositoryViews.Key);
                foreach (AdministrationViewSchema entry in repositoryViews)
                {
                    ViewSchemaBase schema = GetViewSchema(FindView(layout, entry), entry);
                    schema.GroupIndex = entry.__GroupIndex;
                    schema.ViewIndex = entry.__ViewIndex;
                    if (entry.GroupName != null)
                        schema.GroupDescription = entry.GroupName;
                }
                DRAFT_SAVE_HOOK(repositoryViews.Key, layout, null);
            }
        }

        /// <summary>Removes the entry's view (all its kinds) from the repository's layout.</summary>
        internal static bool RemoveViewSchema(string repositoryName, AdministrationViewSchema viewSchema)
        {
            RepositoryLayoutConfiguration layout = GetLayoutForEditing(repositoryName);
            layout.RepositoryViews.Remove(FindView(layout, viewSchema));
            DRAFT_SAVE_HOOK(repositoryName, layout, null);
            return true;
        }

        /// <summary>Switches the entry's schema (its kind of the view) on or off.</summary>
        internal static bool ToggleEnableMode(string repositoryName, AdministrationViewSchema viewSchema)
        {
            RepositoryLayoutConfiguration layout = GetLayoutForEditing(repositoryName);
            ViewSchemaBase schema = GetViewSchema(FindView(layout, viewSchema), viewSchema);
            schema.Enabled = !schema.Enabled;
            DRAFT_SAVE_HOOK(repositoryName, layout, null);
            return true;
        }

        /// <summary>
        /// Adds a new view (as LayoutDefaults.GetDefaultRepositoryView makes it) to the
        /// repository's layout, under a new ID when its ID is taken, with the default grid and
        /// advanced search schemas it names that the layout lacks.
        /// </summary>
        internal static bool SaveNewRepositoryView(string repositoryName, RepositoryView repositoryView)
        {
            RepositoryLayoutConfiguration layout = GetLayoutForEditing(repositoryName);
            if (string.IsNullOrWhiteSpace(repositoryView.InternalID)
                || layout.RepositoryViews.Any(v => v.InternalID.Equals(repositoryView.InternalID, StringComparison.OrdinalIgnoreCase)))
            {
                repositoryView.InternalID = LayoutDefaults.NewViewInternalID();
            }
            repositoryView.RepositoryName = layout.RepositoryName;

            AddDefaultSchemas(layout.DocumentResultSchemas, repositoryView.DocumentViewSchema.GridSchemas, LayoutDefaults.GetDefaultDocumentGridSchema, s => s.Name);
            AddDefaultSchemas(layout.ObjectTagResultSchemas, repositoryView.ObjectTagViewSchema.GridSchemas, LayoutDefaults.GetDefaultObjectTagGridSchema, s => s.Name);
            AddDefaultSchemas(layout.AreaResultSchemas, repositoryView.AreaViewSchema.GridSchemas, LayoutDefaults.GetDefaultAreaGridSchema, s => s.Name);
            AddDefaultSchemas(layout.DocumentAdvancedSearchSchemas, repositoryView.DocumentViewSchema.AdvancedSearchSchemas, LayoutDefaults.GetDefaultDocumentAdvancedSearchSchema, s => s.Name);
            AddDefaultSchemas(layout.ObjectTagAdvancedSearchSchemas, repositoryView.ObjectTagViewSchema.AdvancedSearchSchemas, LayoutDefaults.GetDefaultObjectTagAdvancedSearchSchema, s => s.Name);
            AddDefaultSchemas(layout.AreaAdvancedSearchSchemas, repositoryView.AreaViewSchema.AdvancedSearchSchemas, LayoutDefaults.GetDefaultAreaAdvancedSearchSchema, s => s.Name);

            layout.RepositoryViews.Add(repositoryView);
            DRAFT_SAVE_HOOK(repositoryName, layout, null);
            return true;
        }

        /// <summary>Adds the default schema for each name the view uses that the layout lacks.</summary>
        private static void AddDefaultSchemas<T>(List<T> layoutSchemas, IEnumerable<string> names, Func<T> createDefault, Func<T, string> nameOf)
        {
            foreach (string name in names)
            {
                if (layoutSchemas.Any(s => name.Equals(nameOf(s), StringComparison.OrdinalIgnoreCase)))
                    continue;
                T schema = createDefault();
                if (name.Equals(nameOf(schema), StringComparison.OrdinalIgnoreCase))
                    layoutSchemas.Add(schema);
            }
        }

        /// <summary>Copies the edited settings of a view onto the layout's view of the same ID.</summary>
        internal static bool SaveEditsNewRepositoryView(string repositoryName, RepositoryView repositoryView)
        {
            RepositoryLayoutConfiguration layout = GetLayoutForEditing(repositoryName);
            RepositoryView original = layout.RepositoryViews.FirstOrDefault(v => v.InternalID.Equals(repositoryView.InternalID, StringComparison.OrdinalIgnoreCase));
            if (original == null)
                throw new ArgumentException(string.Format("Repository View '{0}' is not recognized!", repositoryView.InternalID));
            CopyRepositoryView(repositoryView, original);
            DRAFT_SAVE_HOOK(repositoryName, layout, null);
            return true;
        }

        #endregion

        #region Exports (Handlers/ExportHandler)

        /// <summary>
        /// The production layouts of the named repositories as a zip holding
        /// Files/LayoutContainerDto.xml, the form the Explorer server imports. With documentation
        /// the zip also holds Documentation.txt, a readable list of each repository's views.
        /// </summary>
        internal static byte[] GetExportedLayoutResult(List<string> repositoryNames, bool documentation, string fileName)
        {
            LayoutContainerDto production = ServerAdministrationService.LoadProductionLayouts() ?? new LayoutContainerDto();
            var export = new LayoutContainerDto { Track = production.Track };
            export.Layouts.AddRange(production.Layouts.Where(l => repositoryNames.Contains(l.RepositoryName, StringComparer.OrdinalIgnoreCase)));

            var entries = new Dictionary<string, byte[]>
            {
                { "Files/LayoutContainerDto.xml", Encoding.UTF8.GetBytes(CommonUtilities.Serialize(export)) }
            };
            if (documentation)
            {
                var text = new StringBuilder();
                foreach (RepositoryLayoutConfiguration layout in export.Layouts)
                {
                    text.AppendLine(string.Format("Repository: {0}", layout.RepositoryName));
                    foreach (RepositoryView view in layout.RepositoryViews)
                    {
                        text.AppendLine(string.Format("  View {0}{1}", view.InternalID, view.IsDisabled ? " (disabled)" : string.Empty));
                        AppendSchema(text, "Documents", view.DocumentViewSchema);
                        AppendSchema(text, "Object tags", view.ObjectTagViewSchema);
                        AppendSchema(text, "Areas", view.AreaViewSchema);
                    }
                    text.AppendLine();
                }
                entries.Add("Documentation.txt", Encoding.UTF8.GetBytes(text.ToString()));
            }
            return Zip(entries);
        }

        private static void AppendSchema(StringBuilder text, string caption, ViewSchemaBase schema)
        {
            if (schema == null) return;
            text.AppendLine(string.Format("    {0}: {1} [{2}] grids: {3}; commands: {4}", caption, schema.Description,
                schema.Enabled ? "enabled" : "disabled", string.Join(", ", schema.GridSchemas),
                string.Join(", ", schema.Commands.Select(c => c.DisplayName))));
        }

        /// <summary>The named publishing jobs, as JobsConfiguration.xml in a zip.</summary>
        internal static byte[] GetExportedJobsResult(List<string> jobCodes, string fileName)
        {
            using (var service = ProxyFacade.GetPublishClientContract())
                return ZipXml(JobBundle.FileNameToSerialize, service.Client.ExportJobs(jobCodes));
        }

        /// <summary>The named package import profiles, as ProfilesConfiguration.xml in a zip.</summary>
        internal static byte[] GetExportedImportProfilesResult(List<string> profileCodes, string fileName)
        {
            using (var service = ProxyFacade.GetPackageImportClientContract())
                return ZipXml(ProfilesList.FileNameToSerialize, service.Client.ExportProfiles(profileCodes));
        }

        /// <summary>The named layer translation tables, as LayerTranslationConfiguration.xml in a zip.</summary>
        internal static byte[] GetExportedLayerTranslationsResult(List<string> tableNames, string fileName)
        {
            using (var service = ProxyFacade.GetLayerTranslationClientContract())
                return ZipXml(LayerTranslationsList.FileNameToSerialize, service.Client.ExportLayerTranslations(tableNames));
        }

        /// <summary>
        /// All user groups with their user and subgroup names, as UserGroups.xml in a zip (the
        /// form of the Enterprise Service's user group export).
        /// </summary>
        internal static byte[] GetExportedUserGroupsResult(string repositoryName, string fileName)
        {
            var definition = new ESUserGroupsDefinition();
            using (var service = ProxyFacade.GetDaldeVikConfigClientContract())
                definition.Groups.AddRange(service.Client.GetUserGroups());
            return ZipXml(ESUserGroupsDefinition.FileNameToSerialize, definition);
        }

        /// <summary>
        /// The cached directory groups that map to at least one group, as UserGroupMappings.xml in
        /// a zip (the form the group mapping import reads).
        /// </summary>
        internal static byte[] GetExportedUserGroupsMappingResult(string name, string fileName)
        {
            var mappings = new Collection<UserGroupMap>();
            using (var service = ProxyFacade.GetBCMeridianConfigClientContract())
            {
                foreach (UserGroupMapStorageItem item in service.Client.GetADUserGroupsCache())
                {
                    if (item.TargetGroup != null && item.TargetGroup.Count > 0)
                        mappings.Add(new UserGroupMap { SourceGroup = item.SourceGroup, TargetGroup = item.TargetGroup });
                }
            }
            return ZipXml(UserGroupMap.FileNameToSerialize, mappings);
        }

        /// <summary>
        /// The repository's configuration (metadata, security, filters), which only the Enterprise
        /// Service's export task can gather: the task is run into a temporary zip, waited for,
        /// and the zip is read and removed. A task that fails, is aborted or dies throws; the request's
        /// own time limit ends a wait that lasts too long.
        /// </summary>
        internal static byte[] GetExportRepositoryConfiguration(string repositoryName, string fileName)
        {
            string path = CommonUtilities.GetTempFilePath(Path.GetFileNameWithoutExtension(fileName)) + ".zip";
            TaskToken token;
            using (var service = ProxyFacade.GetDaldeVikConfigClientContract())
            {
                token = service.Client.ExportRepositoryConfiguration(new RepositoryConfigurationTaskInput
                {
                    RepositoryName = repositoryName,
                    Path = path,
                    RequestedByUserID = SecurityUtils.UserID,
                    RequestedByUserName = SecurityUtils.UserName
                });
            }

            using (var configuration = ProxyFacade.GetConfigurationClientContract())
            {
                while (true)
                {
                    TaskProgressInfo progress = configuration.Client.GetTaskNotification(token);
                    TaskExecutionStatus status = progress?.Status ?? TaskExecutionStatus.Failed;
                    if (status == TaskExecutionStatus.Finished)
                        break;
                    if (status == TaskExecutionStatus.Failed || status == TaskExecutionStatus.Aborted || status == TaskExecutionStatus.PartiallyFailed || status == TaskExecutionStatus.DEAD)
                        throw new InvalidOperationException(string.Format("The configuration export of repository '{0}' did not finish: {1}", repositoryName, progress?.Msg));
                    Thread.Sleep(1000);
                }
            }

            try
            {
                return File.ReadAllBytes(path);
            }
            finally
            {
                DoTempCleanUp(path);
            }
        }

        private static byte[] ZipXml<T>(string entryName, T data) where T : class
        {
            return Zip(new Dictionary<string, byte[]> { { entryName, Encoding.UTF8.GetBytes(CommonUtilities.Serialize(data)) } });
        }

        private static byte[] Zip(Dictionary<string, byte[]> entries)
        {
            using (var zip = new Ionic.Zip.ZipFile())
            using (var stream = new MemoryStream())
            {
                foreach (var entry in entries)
                    zip.AddEntry(entry.Key, entry.Value);
                zip.Save(stream);
                return stream.ToArray();
            }
        }

        #endregion
    }
}
