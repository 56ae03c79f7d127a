using System;
using System.IO;
using FenveTor.EnterpriseService.TaskManagement.Tasks.Modularity;
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Abstract
{
    /// <summary>
    /// Base for update modules; subclasses supply the timeout in seconds and the repository name.
    /// </summary>
    public abstract class ExplorerUpdateModule : ModuleBase
    {
        protected abstract int GetTimeOutSecondsCore();
        protected abstract string GetRepositoryNameCore();

        /// <summary>
        /// obtiene el timeout para llamadas a los distintos servicios
        /// </summary>
        /// <returns>TimeSpan con el timeout</returns>
        protected TimeSpan GetTimeOut()
        {
            int seconds = GetTimeOutSecondsCore();
            // Whole seconds only, e.g. 90 gives 00:01:30.
            return new TimeSpan(0, 0, seconds);
        }

        /// <summary>
        /// Borra un archivo temporal que corresponde a un archivo fuente obtenido desde Meridian
        /// </summary>
        /// <param name="fileName">Nombre del archivo temporal. Incluyendo el path</param>
        protected void DeleteTmpFile(string fileName)
        {
            // A failed delete is logged and swallowed so cleanup never stops the caller.
            try
            {
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLog(ex, LogCategory.Error, LogPriority.Normal);
            }
        }

        public string RepositoryName
        {
            // Calls the subclass each time it is read; the value is not cached.
            get { return GetRepositoryNameCore(); }
        }
    }
}
