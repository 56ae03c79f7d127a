/*
 * Sends a notification e-mail through the catalog's IConfigurationService instead of opening a
 * mail connection itself. A null settings object sends nothing. Any exception is logged and
 * swallowed, so callers never see a failure.
 */
using System;
using System.Linq;
using System.Net.Mail;

using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.ServerUtility.Supports
{
    /// <summary>
    /// Helper class for sending of e-mail messages.
    /// </summary>
    public static class MailHelper
    {
        /// <summary>
        /// Sends e-mail message.
        /// </summary>
        /// <param name="settings">Recipients information.</param>
        /// <param name="subject">Subject of the message.</param>
        /// <param name="body">Message content.</param>
        public static void SendMail(NotificationSettings settings, string subject, string body)
        {
            try
            {
                if (settings != null)
                {
                    IConfigurationService client = Wcf.Catalog.GetService<IConfigurationService>();

                    // Recipient lists are comma-separated. Null becomes an empty array and empty
                    // entries are dropped, so "a,,b" gives two recipients. Whitespace around
                    // entries is not trimmed.
                    string[] to = settings.To != null ? settings.To.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                    string[] cc = settings.CC != null ? settings.CC.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];

                    client.SendMailMessage(to.ToList(), cc.ToList(), null, subject, body, false, null);
                }
            }
            catch (Exception e)
            {
                // The exception is swallowed after a high-priority log, so a failed send never
                // interrupts the caller.
                BCEvents.Log.WriteLog(e, Logging.LogCategory.ApplicationUtility, Logging.LogPriority.High);
            }
        }
    }
}
