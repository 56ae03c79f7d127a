/*
 * Reads PDF viewer and layer translation settings from the enterprise server for COM callers.
 * InitializeCommandSet must run first to create the ServiceHelper and, for an open repository, a
 * "name@address" key. Each property opens a new channel on every read and returns a neutral
 * default (false or an empty array) when initialization has not happened.
 */
using System;
using System.Collections.Generic;
using System.EnterpriseServices;
using System.Linq;
using System.Runtime.InteropServices;
using M360C = FenveTor.EnterpriseService.Contracts.Configurations;
using M360D = FenveTor.EnterpriseService.Contracts.DataContracts;
using M360L = FenveTor.EnterpriseService.Contracts.DataContracts.LayerTranslation;

namespace FenveTor.MeridianServices
{
    [ProgId("FenveTor.MeridianServices.RenderingConfigurationService")]
    [Guid("169D69F2-5702-4112-A3F5-5D3DBCA1D666")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class RenderingConfigurationService : ServicedComponent, FenveTor.IxvoRa.Interop.BCEnterpriseServicesPS.IBCRenderingConfigurationService, FenveTor.IxvoRa.Interop.AMEdm.IAMCommandSetInitialize
    {
        private ServiceHelper _sh;
        /// <summary>
        /// Set only when the repository was open at initialization and otherwise stays null. Unlike
        /// the export queue label, it uses the server's full address.
        /// </summary>
        private string _repoName;

        #region IAMCommandSetInitialize members

        /// <summary>
        /// Builds the ServiceHelper from the server address and records the repository key only if
        /// the repository is open; the caller's reference is released only if wrapping fails.
        /// </summary>
        void FenveTor.IxvoRa.Interop.AMEdm.IAMCommandSetInitialize.InitializeCommandSet(FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository repository)
        {
            FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository tracedRepository = null;

            try
            {
                using (IxvoRa.Meridian.ComTracer comTracer = new IxvoRa.Meridian.ComTracer())
                {
                    tracedRepository = (FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository)TraceUtils.getTracedComInstance(repository, typeof(FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository), comTracer, true);
                    string srvConnStr = ((FenveTor.IxvoRa.Interop.AMOm.IAMServer11)((FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentRepository)tracedRepository).AMServer).EnterpriseServerAddress;
                    _sh = new ServiceHelper(srvConnStr);

                    if (((FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentRepository)tracedRepository).IsOpen)
                    {
                        _repoName = ((FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentRepository)tracedRepository).Name + "@" + ((FenveTor.IxvoRa.Interop.AMOm.IAMServer17)((FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentRepository)tracedRepository).AMServer).Address;
                    }
                }
            }
            finally
            {
                if (tracedRepository == null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(repository);
            }
        }

        #endregion IAMCommandSetInitialize members

        #region IBCRenderingConfigurationService

        bool FenveTor.IxvoRa.Interop.BCEnterpriseServicesPS.IBCRenderingConfigurationService.EnableXOD
        {
            get
            {
                // Returns false before initialization instead of throwing.
                if (_sh == null)
                    return false;

                using (var client = _sh.GetClientContract<M360C.IConfigurationService>())
                {
                    return client.Client.GetPdfTronViewerSettings().EnableXOD;
                }
            }
        }

        object FenveTor.IxvoRa.Interop.BCEnterpriseServicesPS.IBCRenderingConfigurationService.HotspotsStyles
        {
            get
            {
                if (_sh == null)
                    return new object[0];

                // Fixed order for COM callers: index 0 Thickness, 1 Opacity, 2 Color, 3
                // HoverColor.
                object[] result = new object[4];

                using (var client = _sh.GetClientContract<M360C.IConfigurationService>())
                {
                    M360D.HotspotsStyles hotspotStyle = client.Client.GetPdfTronViewerSettings().HotspotsStyles;
                    result[0] = hotspotStyle.Thickness;
                    result[1] = hotspotStyle.Opacity;
                    result[2] = hotspotStyle.Color;
                    result[3] = hotspotStyle.HoverColor;
                }

                return result;
            }
        }

        /// <summary>
        /// Returns one {ID, Name, Description} object[] per table for the repository key stored at
        /// initialization.
        /// </summary>
        object FenveTor.IxvoRa.Interop.BCEnterpriseServicesPS.IBCRenderingConfigurationService.LayerTranslationTables
        {
            get
            {
                if (_sh == null)
                    return new object[0];

                using (var svc = _sh.GetClientContract<FenveTor.EnterpriseService.Contracts.ILayerTranslationService>())
                {
                    // _repoName is null here if the repository was closed during initialization.
                    List<M360L.LayerTranslationTable> tables = svc.Client.GetLayerTranslationTables(_repoName);
                    var result = from x in tables select new object[] { x.ID, x.Name, x.Description };
                    return result.ToArray<object>();
                }
            }
        }

        #endregion IBCRenderingConfigurationService
    }
}
