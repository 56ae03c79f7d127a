namespace FenveTor.Hyperion.Business
{
    using System.Collections.Generic;

    using FenveTor.Explorer.Common.BusinessObjects;
    using FenveTor.Hyperion.Business.Facades.Meridian;
    using FenveTor.Supports;

    /// <summary>
    /// Viewer settings of a document revision that the Meridian vault it was published from
    /// holds.
    /// </summary>
    public static class BluePrintRepositoryFacade
    {
        /// <summary>
        /// The draft print watermark of a revision (by its ID in the view's repository), as its
        /// Meridian vault's script sets it for the revision's document and version.
        /// </summary>
        public static Watermark GetWaterMarks(string viewID, string revisionID)
        {
            var view = LayoutFacade.GetServerViewLayout(viewID, true);
            var document = ExplorerFacade.GetDocumentRevisionWithProperties(view, revisionID,
                new List<string> { SystemProperty.IFDImportSourceID.ToString(), SystemProperty.IFDDocumentOID.ToString(), SystemProperty.IFDRevision.ToString() });
            var importSource = ExplorerFacade.GetImportSource(view, document.GetPropertyValueString(SystemProperty.IFDImportSourceID));
            return BCMeridian.Instance.GetWatermark(importSource.Name, importSource.Server,
                document.GetPropertyValueString(SystemProperty.IFDDocumentOID), document.GetPropertyValueString(SystemProperty.IFDRevision));
        }
    }
}
