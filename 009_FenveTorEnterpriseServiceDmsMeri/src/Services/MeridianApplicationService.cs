using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using static FenveTor.EnterpriseService.TaskManagement.TaskExecution;
using System.ServiceModel;
using FenveTor.EnterpriseService.Dms.Meridian.Publishing;

namespace FenveTor.EnterpriseService.Dms.Meridian.Services
{
    /// <summary>
    /// The <see cref="MeridianApplicationService"/> is a secondary entry light-weight application service to Meridian. 
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [BCProtectedServiceBehavior]
    public class MeridianApplicationService : IMeridianApplicationService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MeridianApplicationService" /> class.
        /// </summary>
        public MeridianApplicationService()
        {
        }

        /// <summary>
        /// Gets the command execution result.
        /// </summary>
        /// <param name="token">The task token.</param>
        /// <returns>The result of the executed command</returns>
        public BatchOperationTaskOutput GetCommandExecutionResult(TaskToken token)
        {
            // This only returns the output stored for the token; nothing is executed here.
            return Engine.GetOutputData<BatchOperationTaskOutput>(token);
        }

        /// <summary>
        /// Extracts the redlines content.
        /// </summary>
        /// <param name="compoundFilePath">The compound file path.</param>
        /// <param name="destinationPath">The destination path.</param>
        public ExtractRedlinesResult ExtractRedlines(string compoundFilePath, string destinationPath)
        {
            // Only the source path is checked here. destinationPath goes on as given.
            if (string.IsNullOrEmpty(compoundFilePath))
            {
                throw new ArgumentNullException("compoundFilePath");
            }

            ExtractRedlinesResult result = new ExtractRedlinesResult();
            // A file that is not a compound file is not an error. The result comes back with
            // IsCompoundFile false and no paths, and the destination is not created.
            result.IsCompoundFile = CompoundFile.IsCompoundFile(compoundFilePath);
            if (!result.IsCompoundFile)
            {
                return result;
            }

            // The directory is created only when missing. An existing directory keeps its files,
            // and same-named .mrk files are replaced.
            if (!System.IO.Directory.Exists(destinationPath))
            {
                FenveTor.Publisher.DirectoryEx.CreateEmptyDirectory(destinationPath);
            }

            foreach (string element in CompoundFile.ExtractRedlines(compoundFilePath, destinationPath))
            {
                result.FilePaths.Add(element);
            }

            return result;
        }
    }
}
