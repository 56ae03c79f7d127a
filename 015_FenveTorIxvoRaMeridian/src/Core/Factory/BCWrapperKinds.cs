using System;
using FenveTor.IxvoRa.Meridian.Scripting;
using FenveTor.IxvoRa.Meridian.Server;
using AMEdm = FenveTor.IxvoRa.Interop.AMEdm;
using AMSO = FenveTor.IxvoRa.Interop.AMAutoSO;

namespace FenveTor.IxvoRa.Meridian.Factory
{
    /// <summary>
    /// Picks the wrapper class from what the object is, where one requested type covers several
    /// kinds: file system objects (folder, project, document, hybrid main and part document),
    /// field path levels (branch point or not), workflow interlocks (document or project) and
    /// script folders (folder or project).
    /// </summary>
    internal static class BCWrapperKinds
    {
        /// <summary>
        /// The class for anObject when requested covers several kinds; null when it does not.
        /// </summary>
        public static Type Resolve(Type requested, object anObject)
        {
            Type kind = null;
            if (requested.IsAssignableFrom(typeof(BCFolder)) || requested.IsAssignableFrom(typeof(BCDocument))
                || requested == typeof(BCHybridDocument))
                kind = fsObjectKind(anObject);
            else if (requested == typeof(BCFieldPathLevel))
                kind = ((AMEdm.IAMFieldPathLevel)anObject).IsBranchPoint ? typeof(BCFieldPathBranchPoint) : typeof(BCFieldPathNormalLevel);
            else if (requested == typeof(BCWorkflowInterlock))
                kind = Convert.ToInt32(((AMEdm.IAMWorkflowInterlock)anObject).InterlockType) == (int)WorkflowInterlockKind.WFINTERLOCK_TYPE_DOCUMENT
                    ? typeof(BCDocumentWorkflowInterlock) : typeof(BCProjectWorkflowInterlock);
            else if (requested == typeof(BCSFolder))
            {
                AMSO.IASFolder3 folder = anObject as AMSO.IASFolder3;
                kind = folder != null && folder.IsProject ? typeof(BCSProject) : null;
            }
            return kind != null && requested.IsAssignableFrom(kind) ? kind : null;
        }

        private static Type fsObjectKind(object anObject)
        {
            AMEdm.IAMFolder6 folder = anObject as AMEdm.IAMFolder6;
            if (folder != null)
                return folder.IsProject ? typeof(BCProject) : typeof(BCFolder);
            if (anObject is AMEdm.IAMFolder)
                return typeof(BCFolder);
            AMEdm.IAMDocument document = anObject as AMEdm.IAMDocument;
            if (document != null)
            {
                // A document of a hybrid type is the main document, or a part when it has a parent.
                AMEdm.IAMDocumentType type = document.DocumentType as AMEdm.IAMDocumentType;
                AMEdm.IAMHybridDocument3 hybrid = anObject as AMEdm.IAMHybridDocument3;
                if (type != null && type.IsHybrid && hybrid != null)
                    return string.IsNullOrEmpty(hybrid.GetParentID()) ? typeof(BCHybridMainDocument) : typeof(BCHybridPartDocument);
                return typeof(BCDocument);
            }
            return null;
        }
    }
}
