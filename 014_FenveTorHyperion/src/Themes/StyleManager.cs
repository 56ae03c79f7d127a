/*
 * Builds the CSS that maps file-extension and tag icons to GIF files and picks icon class names,
 * image names and image paths for documents, revisions, project copies, object tags, views and
 * avatars. The extension map and the CSS text are static state filled once from the
 * Images/Custom/Extensions folder by EnsureCssNamesAreInMemory. Every method that reads that state
 * calls EnsureCssNamesAreInMemory first. The image path methods resolve files through
 * HttpContext.Current, so they need a live web request. Where a named thumbnail or view image is
 * missing, they copy a default image to that name so later calls find it.
 */
namespace FenveTor.Hyperion.Themes
{
    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Items;
    using FenveTor.Hyperion.Business.WebCache;
    using FenveTor.Supports;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Web;

    /// <summary>
    /// Explorer style manager.
    /// </summary>
    public static class StyleManager
    {
        /// <summary>
        /// Default document extension css name.
        /// </summary>
        private const string DEFAULT_DOC_CSS = "UNKNOWEN-EXT-ICON";

        /// <summary>
        /// Default object tag css name.
        /// </summary>
        private const string DEFAULT_TAG_CSS = "TAG-EXT-ICON";

        /// <summary>
        /// Documents extension css map.
        /// </summary>
        private static Dictionary<string, string> _extensionCSSNameMap = new Dictionary<string, string>();

        /// <summary>
        /// Guards the filling of the extension css map and css.
        /// </summary>
        private static readonly object _extensionCSSLock = new object();

        /// <summary>
        /// Document extensions css.
        /// </summary>
        private static string ENTIRE_CSS = string.Empty;

        /// <summary>
        /// Ensure the names css for the documents are in memory.
        /// </summary>
        private static void EnsureCssNamesAreInMemory()
        {
            // The lock covers the whole check-and-fill, so concurrent first requests build the map
            // and CSS only once. If the folder holds no matching icons, the map stays empty and
            // the folder is scanned again on every later call.
            lock (_extensionCSSLock)
            if (_extensionCSSNameMap == null ||
                _extensionCSSNameMap.Count <= 0)
            {
                var css = new StringBuilder();
                // MapPath needs HttpContext.Current, so the first call that fills the map must run
                // inside a request.
                var di = new DirectoryInfo(HttpContext.Current.Server.MapPath(@"~/Images/Custom/Extensions"));
                foreach (var itemExt in di.GetFiles("*.gif"))
                {
                    // Only files named like "<ext>_icon.gif" become extension classes; other GIFs
                    // in the folder are ignored.
                    if (itemExt.Name.EndsWith("_icon.gif", StringComparison.OrdinalIgnoreCase))
                    {
                        // The name is upper-cased before the suffix is removed, so the upper-case
                        // suffix matches whatever its original case. For example, "pdf_Icon.gif"
                        // becomes "PDF_ICON.GIF", then "PDF", and the class is "PDF-EXT-ICON".
                        var extension = itemExt.Name.ToUpper().Replace("_ICON.GIF", string.Empty);
                        css.AppendLine();
                        var cssFileClass = extension + "-EXT-ICON";
                        // The rule keeps the file name in its original case for the image URL;
                        // !important lets it win over other background rules.
                        css.AppendLine("." + cssFileClass + @" { background-image: url(Images/Custom/Extensions/" + itemExt.Name + @") !important; }");
                        // Indexer assignment means a repeated key overwrites the earlier class
                        // instead of throwing.
                        _extensionCSSNameMap[extension] = cssFileClass;
                    }
                }

                css.AppendLine();
                // This fallback class has the same name as DEFAULT_DOC_CSS, which lookups return
                // when an extension has no icon.
                css.AppendLine(@".UNKNOWEN-EXT-ICON { background-image: url(Images/Custom/Extensions/DOC_DEFAULT.GIF) !important; }");

                css.AppendLine();
                // This rule backs DEFAULT_TAG_CSS, which GetObjectTagIconCSSName returns for
                // unmatched tag names.
                css.AppendLine(@".TAG-EXT-ICON { background-image: url(Images/Custom/Extensions/TAG_DEFAULT.GIF) !important; }");

                ENTIRE_CSS = css.ToString();
            }
        }

        /// <summary>
        /// Gets file extensions css code.
        /// </summary>
        /// <returns>The file extensions css.</returns>
        public static string GetFileExtensionCssDeclarations()
        {
            // Calling this first makes sure ENTIRE_CSS has been built before it is returned.
            EnsureCssNamesAreInMemory();
            return ENTIRE_CSS;
        }

        /// <summary>
        /// Get revision image file name.
        /// </summary>
        /// <param name="revisionState">Revision state.</param>
        /// <param name="lockState">The revision lock state.</param>
        /// <param name="inCurrentUserToDo">If the revision is in the current user to do.</param>
        /// <param name="hasRevisionUnderChange">If has revisions under change.</param>
        /// <returns>The revision image name.</returns>
        public static string GetRevisionImageName(DocumentWorkflowState revisionState, LockState lockState, bool inCurrentUserToDo, bool hasRevisionUnderChange)
        {
            // Any lock state other than Default counts as locked, including ReadOnly, which only
            // the draft branch tells apart.
            bool isLocked = lockState != LockState.Default;

            // For released, retired and unchanged revisions, a revision under change wins over the
            // lock: the result is "InWorkflow" whether or not the revision is locked.
            if (revisionState == DocumentWorkflowState.Availible)
            {
                if (!hasRevisionUnderChange)
                {
                    if (isLocked)
                    {
                        return "ReleasedLocked";
                    }
                    else
                    {
                        return "blank";
                    }
                }
                else
                {
                    return "InWorkflow";
                }
            }
            else if (revisionState == DocumentWorkflowState.Retired)
            {
                if (!hasRevisionUnderChange)
                {
                    if (isLocked)
                    {
                        return "RetiredLocked";
                    }
                    else
                    {
                        return "Retired";
                    }
                }
                else
                {
                    return "InWorkflow";
                }
            }
            else if (revisionState == DocumentWorkflowState.Unchanged)
            {
                if (!hasRevisionUnderChange)
                {
                    if (isLocked)
                    {
                        return "UnchangedLocked";
                    }
                    else
                    {
                        return "Unchanged";
                    }
                }
                else
                {
                    return "InWorkflow";
                }
            }
            else if (revisionState == DocumentWorkflowState.Draft || revisionState == DocumentWorkflowState.DraftInternal)
            {
                if (!isLocked)
                {
                    if (!inCurrentUserToDo)
                    {
                        return "WorkingCopyOfUser";
                    }
                    else
                    {
                        return "WorkingCopy";
                    }
                }
                else
                {
                    // A ReadOnly lock returns before the to-do flag is read. For example, Draft,
                    // ReadOnly and in the to-do list gives "WorkingCopyLockedLocally", not
                    // "WorkingCopyLocked".
                    if (lockState == LockState.ReadOnly)
                    {
                        return "WorkingCopyLockedLocally";
                    }
                    if (!inCurrentUserToDo)
                    {
                        return "WorkingCopyOfUserLocked";
                    }
                    else
                    {
                        return "WorkingCopyLocked";
                    }
                }
            }
            else if (revisionState >= DocumentWorkflowState.UnknownInWorkflow)
            {
                if (!isLocked)
                {
                    if (!inCurrentUserToDo)
                    {
                        return "InWorkflowOfUser";
                    }
                    else
                    {
                        return "InWorkflow";
                    }
                }
                else
                {
                    if (!inCurrentUserToDo)
                    {
                        return "InWorkflowOfUserLocked";
                    }
                    else
                    {
                        return "InWorkflowLocked";
                    }
                }
            }

            // Reached by any state whose value is below UnknownInWorkflow and that matched none of
            // the branches above.
            return "blank";
        }

        /// <summary>
        /// Gets the project copy image file name.
        /// </summary>
        /// <param name="view">The view being analyzed.</param>
        /// <param name="projectCopyState">The project copy state.</param>
        /// <param name="projectCopyCount">The project copy count.</param>
        /// <param name="isInWIP">If it is a WIP repository.</param>
        /// <returns>The image file name.</returns>
        public static string GetProjectCopyImageName(ViewLayout view, ProjectCopyStatus projectCopyState, int projectCopyCount, bool isInWIP)
        {
            // The "_WIP" variants need both a WIP repository and a master view; either alone
            // counts as not master.
            bool isMaster = isInWIP && view.IsMasterRepository;

            // Assignment to a project is checked first, so it wins over the released state. For
            // example, assigned with a count of 2 gives "ProjectCopyWithPC".
            if (projectCopyState.IsAssignedToProject())
            {
                if (projectCopyCount > 0)
                {
                    return "ProjectCopyWithPC";
                }
                else
                {
                    return "ProjectCopy";
                }
            }
            else if (projectCopyState.IsReleasedToMaster())
            {
                if (!isMaster)
                {
                    return "ReleasedToMaster";
                }
                else
                {
                    return "ReleasedToMaster_WIP";
                }
            }
            else
            {
                // With neither state set, an icon appears only when project copies exist. For
                // example, a count of 3 in a WIP master gives "MasterWithPC_WIP", and a count of 0
                // gives "blank".
                if (projectCopyCount > 0)
                {
                    if (!isMaster)
                    {
                        return "MasterWithPC";
                    }
                    else
                    {
                        return "MasterWithPC_WIP";
                    }
                }
                else
                {
                    return "blank";
                }
            }
        }

        /// <summary>
        /// Get the file icon css name.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <returns>The icon css name.</returns>
        public static string GetIconCSSName(this string fileName)
        {
            // Filling the map is needed even for names that end up with the default, since the CSS
            // for that default is built in the same step.
            EnsureCssNamesAreInMemory();

            if (string.IsNullOrEmpty(fileName))
            {
                return DEFAULT_DOC_CSS;
            }

            // The dot is stripped and the rest upper-cased to match the map keys. For example,
            // "Report.v1.pdf" gives "PDF", and a name with no extension gives "" and so the
            // default class.
            var source_ext = Path.GetExtension(fileName).Replace(".", string.Empty).ToUpper();
            if (!_extensionCSSNameMap.ContainsKey(source_ext))
            {
                return DEFAULT_DOC_CSS;
            }

            return _extensionCSSNameMap[source_ext];
        }

        /// <summary>
        /// Get the area icon css name.
        /// </summary>
        /// <param name="area">The area.</param>
        /// <returns>The icon css name.</returns>
        public static string GetAreaIconCSSName(this Area area)
        {
            // Every area gets the same class; the argument is not read.
            return "areaTabIcon";
        }

        /// <summary>
        /// Gets the object tag icon css name.
        /// </summary>
        /// <param name="tagObject">The tag object.</param>
        /// <returns>The css name.</returns>
        public static string GetObjectTagIconCSSName(this ObjectTag tagObject)
        {
            EnsureCssNamesAreInMemory();

            // Tag names share the extension map: spaces are removed and the rest upper-cased. For
            // example, a tag "Pump Valve" matches an icon file "pumpvalve_icon.gif".
            var ext_type = tagObject.GetPropertyValueString(SystemProperty.TagName).Replace(" ", string.Empty).ToUpper();
            if (!_extensionCSSNameMap.ContainsKey(ext_type))
            {
                return DEFAULT_TAG_CSS;
            }

            return _extensionCSSNameMap[ext_type];
        }

        /// <summary>
        /// Gets the css class for a property tree node.
        /// </summary>
        /// <param name="propertyDef">The property definition.</param>
        /// <param name="propertyName">The property name.</param>
        /// <param name="actualValue">The actual property value.</param>
        /// <returns>The css class.</returns>
        public static string GetPropertyTreeCssName(PropertyDefinition propertyDef, string propertyName, string actualValue)
        {
            var ret = "propertyTreeNode";
            // With no definition or an empty value, the plain node class is returned, even for
            // date or user properties.
            if (propertyDef == null ||
                string.IsNullOrEmpty(actualValue))
            {
                return ret;
            }
            actualValue = actualValue.ToLower();
            // The date type is checked first, so a DateTime property whose name ends in
            // "byusername" still gets "ppt_date".
            if (propertyDef.DataType == DataType.DateTime)
            {
                ret = "ppt_date";
            }
            else if (propertyDef.DataType == DataType.User ||
                     propertyName.EndsWith("byusername", StringComparison.OrdinalIgnoreCase))
            {
                ret = "ppt_user";
            }

            return ret;
        }

        /// <summary>
        /// Gets the object tag thumbnail image name.
        /// </summary>
        /// <param name="tagObject">The tag object.</param>
        /// <returns>The image name.</returns>
        public static string GetObjectTagThumbnailImageName(ObjectTag tagObject)
        {
            // Returned paths are relative to the site root, while MapPath with "~/" gives the
            // matching disk path for existence checks and copies.
            var default_image = @"images/Custom/Thumbnails/ObjectTag/DEFAULT_OBJECTTAG.png";
            var tag_name = string.Empty;

            if (tagObject != null)
            {
                tag_name = tagObject.GetPropertyValueString(SystemProperty.TagName);
            }

            if (string.IsNullOrEmpty(tag_name))
            {
                return default_image;
            }

            // The tag name is reduced to letters and digits. For example, "Pump #1" gives
            // "images/Custom/Thumbnails/ObjectTag/Pump1.png".
            tag_name = string.Format(@"images/Custom/Thumbnails/ObjectTag/{0}.png", ChangeNameToSafeFSName(tag_name));
            var tag_image = HttpContext.Current.Server.MapPath("~/" + tag_name);
            if (File.Exists(tag_image))
            {
                return tag_name;
            }

            try
            {
                File.Copy(HttpContext.Current.Server.MapPath("~/" + default_image), tag_image);
            }
            catch (Exception)
            {
            }

            return default_image;
        }

        /// <summary>
        /// Get the view image.
        /// </summary>
        /// <param name="name">The view name.</param>
        /// <param name="mode">The mode.</param>
        /// <returns>The view image.</returns>
        public static string GetViewImage(string name, BusinessObjectCategory mode)
        {
            // Null and empty names share the "UNKNOWN" image file.
            if (string.IsNullOrEmpty(name))
            {
                name = "UNKNOWN";
            }

            name = ChangeNameToSafeFSName(name);
            // The cleaned name has no dots left, so ChangeExtension only appends ".png".
            var img_name = Path.ChangeExtension(string.Format("Images/Custom/ViewImages/{0}", name), "png");
            var afile = HttpContext.Current.Server.MapPath("~/" + img_name);
            if (!File.Exists(afile))
            {
                var src = string.Empty;
                // Only these three categories have a source image. For any other mode, src stays
                // empty.
                switch (mode)
                {
                    case BusinessObjectCategory.Project:
                        src = "Images/Custom/ViewImages/WC_PROJECT.png";
                        break;
                    case BusinessObjectCategory.Document:
                        src = "Images/Custom/ViewImages/WC_DOC.png";
                        break;
                    case BusinessObjectCategory.ObjectTag:
                        src = "Images/Custom/ViewImages/WC_TAG.png";
                        break;
                }

                try
                {
                    // Unlike the thumbnail copy, this one overwrites an existing target. On
                    // success the view-specific path is returned.
                    File.Copy(HttpContext.Current.Server.MapPath("~/" + src), afile, true);
                }
                catch (Exception)
                {
                    // When the copy fails, the fallback path itself is returned; it is empty when
                    // the mode matched no case.
                    return src;
                }
            }
            return img_name;
        }

        /// <summary>
        /// Gets the default avatar content.
        /// </summary>
        /// <returns>The content.</returns>
        public static byte[] GetDefaultAvater()
        {
            var default_image = @"Images/Config/defaultavatar.png";
            var avatar_image = HttpContext.Current.Server.MapPath("~/" + default_image);

            if (File.Exists(avatar_image))
            {
                return File.ReadAllBytes(avatar_image);
            }
            else
            {
                // A missing file gives an empty array, never null, so callers can read Length
                // without a null check.
                return new byte[] { };
            }
        }

        /// <summary>
        /// Change the given name to a safe file system name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The safe name.</returns>
        private static string ChangeNameToSafeFSName(string name)
        {
            // This pass strips characters that Path reports as invalid in file names.
            foreach (var c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c.ToString(), string.Empty);
            }

            StringBuilder sb = new StringBuilder();
            // Only letters and digits are kept, so spaces, dots and punctuation are dropped too.
            // For example, "My View.v2" becomes "MyViewv2". A name made only of symbols becomes an
            // empty string.
            foreach (var c in name)
            {
                if (char.IsLetterOrDigit(c))
                {
                    sb.Append(c);
                }
            }

            return sb.ToString();
        }
    }
}
