namespace FenveTor.MeridianToExplorer.Meridian.Support
{
    using FenveTor.IxvoRa.Meridian.Client;
    using FenveTor.IxvoRa.Meridian.Server;
    using FenveTor.Logging;

    using System;
    using System.Collections.Specialized;
    using System.IO;

    public static class NamedVaultSettings
    {
        // -- DATA MEMBER ------------------------.

        private static readonly string[] SettingFileNames = new[]
                                                                {
                                                                    "AMAcad.ini", "AMApp.ini", "AMBrc.ini", "AMInv.ini",
                                                                    "AMRevit.ini", "AMSldWorksEx.ini", "AMStation.ini",
                                                                    "EmailSettings.ini", "office.ini"
                                                                };

        /// <summary>
        /// Retrieves vault setting files from the provided repository
        /// </summary>
        /// <param name="repository">AppBroker Repository.
        /// </param>
        /// <returns>File contents with name as key and contents as value.</returns>
        public static NameValueCollection ReadVaultSettings(BCRepository repository)
        {
            // The result always has one entry per known file name, in the listed order.
            NameValueCollection result = new NameValueCollection();
            BCFileInVault fileInVault = new BCFileInVault(repository);

            // The vault file helper is disposed after all the files have been read, including when
            // an individual read fails.
            using (fileInVault)
            {
                // Iterate the files and add to name value collection, name being file name and value being file contents
                foreach (var fileName in SettingFileNames)
                {
                    var contents = string.Empty;
                    try
                    {
                        // Copy file from the vault to a temporary location
                        var tempLocation = fileInVault.ReadFromVault(fileName);

                        // Read file contents to code
                        if (File.Exists(tempLocation))
                        {
                            contents = File.ReadAllText(tempLocation);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A file that is missing or unreadable gives an empty string and a logged
                        // error, instead of stopping the remaining files from being read.
                        contents = string.Empty;
                        LogFacade.WriteError(ex, LogCategory.MeridianConnection);
                    }

                    result.Add(fileName, contents);
                }
            }

            return result;
        }
    }
}
