namespace FenveTor.Hyperion
{
    using System;

    using ExplorerServer;
    using Supports;

    internal static class AppStartMethods
    {
        private static bool _AppStartLogicExecuted;

        internal static void ManualAppStartTrigger()
        {
            if (_AppStartLogicExecuted)
            {
                return;
            }

            try
            {
                LogFacade.WriteInformation("Starting BC Hyperion");

                if (!DaldeVik.Application.IsRunning)
                {
                    BootStrapper.TryBLConfig();
                }

                if (!WebContextSupports.WcfAndDatabaseBothActive)
                {
                    WebContextSupports.GetContext(true, null);
                }

               _AppStartLogicExecuted = true;
            }
            catch (Exception ex)
            {
                LogFacade.WriteInformation(ex);
            }           
        }
    }
}
