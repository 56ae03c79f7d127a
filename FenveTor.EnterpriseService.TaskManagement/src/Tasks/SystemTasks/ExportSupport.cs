/*
 * Turns rows into CSV bytes and delivers them. ToCsv builds the UTF-8 data. Deliver writes the
 * data to the export path, then records an alert for the requesting user that carries the same
 * bytes and the serialized task input.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts.Alerts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Data.Alerts;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.Supports;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks.SystemTasks
{
    /// <summary>
    /// Writes an export file and hands it to the requesting user as an alert whose first
    /// attachment is the file and whose second is the task input (the download page takes the
    /// file name from it).
    /// </summary>
    internal static class ExportSupport
    {
        public static byte[] ToCsv(IEnumerable<string[]> rows)
        {
            var text = new StringBuilder();
            foreach (var row in rows)
                text.AppendLine(string.Join(",", row.Select(Quote)));
            // The bytes start with the UTF-8 byte order mark, followed by the text; each row ends
            // with Environment.NewLine from AppendLine.
            return Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(text.ToString())).ToArray();
        }

        public static int Deliver<TInput>(TInput input, string exportPath, AlertType alertType, byte[] data) where TInput : TaskInputBase
        {
            var directory = Path.GetDirectoryName(Path.GetFullPath(exportPath));
            Directory.CreateDirectory(directory);
            // The file is written before the user lookup and the alert, so if either of those
            // throws, the file stays on disk.
            File.WriteAllBytes(exportPath, data);

            EnterpriseUser user = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(input.RequestedByUserID);
            var attachments = new List<Attachment>
            {
                new Attachment { Type = BolbType.Primary, Blob = data },
                new Attachment { Type = BolbType.Additional, Blob = input.SerializeToBytes() },
            };
            // The requesting user is passed both on its own and as the only entry of the user
            // list; CreateAlert's return value is passed straight back.
            return PersistanceHelper.GetDao<DbAlertDao>().CreateAlert(alertType, user, new List<EnterpriseUser> { user }, attachments);
        }

        private static string Quote(string value)
        {
            value = value ?? string.Empty;
            // Every value is quoted and inner quotes are doubled: a"b becomes "a""b", and null
            // becomes "".
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
