/*
 * Reads three port numbers from appSettings, falling back to a fixed default whenever a key is
 * missing or its value is not an integer.
 */
using System.Configuration;


namespace FenveTor.EnterpriseService.Supports
{
    /// <summary>
    /// Gets values of keys in the 'appSettings' section of the application configuration file
    /// </summary>
    class AppSettingsReader
    {
        /// <summary>
        /// Re-read on each access. For example, a missing HttpPort makes TryParse fail on null, so
        /// 8686 is returned. Parsed values are not range-checked, so 0 or a negative number comes
        /// back as given.
        /// </summary>
        internal static int HttpPort
        {
            get
            {
                int value;
                if (!int.TryParse(ConfigurationManager.AppSettings["HttpPort"], out value))
                {
                    value = 8686;
                }
                return value;
            }
        }

        internal static int HttpsPort
        {
            get
            {
                int value;
                if (!int.TryParse(ConfigurationManager.AppSettings["HttpsPort"], out value))
                {
                    value = 8689;
                }
                return value;
            }
        }

        internal static int SignalRPort
        {
            get
            {
                int value;
                if (!int.TryParse(ConfigurationManager.AppSettings["SignalRPort"], out value))
                {
                    value = 8687;
                }
                return value;
            }
        }
    }
}
