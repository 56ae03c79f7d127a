/*
 * Scopes use of the PDFNet library: the constructor initializes it with a license key and Dispose
 * terminates it, so PDF work belongs inside a using block around an instance. Library errors in
 * either step are logged as warnings and not rethrown.
 */
using System;
using FenveTor.Logging;
using pdftron;
using pdftron.Common;

namespace FenveTor.EnterpriseService.Common.Supports
{
    public class PDFTronInitialiser : IDisposable
    {
        public PDFTronInitialiser()
        {
            try
            {
                PDFNet.Initialize("YOUR_PDFNET_LICENSE_KEY");
            }
            catch (PDFNetException ex)
            {
                LogFacade.WriteWarning($"{ex.Message}{Environment.NewLine}{ex}");
            }
        }

        #region IDisposable Support
        public void Dispose()
        {
            try
            {
                PDFNet.Terminate();
            }
            catch (PDFNetException ex)
            {
                LogFacade.WriteWarning($"{ex.Message}{Environment.NewLine}{ex}");
            }
        }
        #endregion
    }
}
