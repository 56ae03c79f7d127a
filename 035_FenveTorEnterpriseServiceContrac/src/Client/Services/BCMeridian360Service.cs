/*
 * A client proxy over IBCMeridian360Service in which each public method opens its own channel with
 * CreateChannel inside a using block, makes one remote call, and returns that call's result after
 * the channel is disposed. Nothing is kept between calls except what the base class was given at
 * construction: the server address, the credentials and the optional LocalBces settings. Most
 * calls pass an empty string as their first argument, while GetProjectDocumentURL forwards a
 * caller-supplied tenantSubDomain in that position. The constructor is internal, and
 * ServiceHelper.Meridian360Service builds a new instance on each access.
 */
#region
using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Client;
using FenveTor.EnterpriseService.Client.Services;
using FenveTor.EnterpriseService.Contracts.Dms;
#endregion

namespace FenveTor.EnterpriseService.Contracts.Client.Services
{
   public class BCMeridian360Service:ServiceProxyBase<IBCMeridian360Service>
    {
       /// <summary>
       /// Fixes the service name "BCMeridian360Service" for the base class and forwards the
       /// credentials; localBces defaults to null when a caller leaves it out.
       /// </summary>
       internal BCMeridian360Service(
           Uri serverAddress,
           string userName, string password, LocalBces localBces = null)
           : base(serverAddress, "BCMeridian360Service", userName, password, localBces)
       {
       }

        /// <summary>
        /// Returns an empty string rather than null when GetTenancy returns no tenancy, and
        /// otherwise returns that tenancy's Name.
        /// </summary>
        public string GetM360TenancyName()
        {
            var m360Name = "";
            using (var client = CreateChannel())
            {
                    var tenancySpec = client.Client.GetTenancy("");
                    if (tenancySpec != null)
                    {
                        m360Name = tenancySpec.Name;
                    }
            }
            return m360Name;
        }

        /// <summary>
        /// projectType defaults to 0 and is forwarded unchanged, and whatever list the service
        /// returns, null included, is handed back as is.
        /// </summary>
        public List<string> GetM360Projects(int projectType = 0)
        {
            List<String> m360Project = null;
            using (var client = CreateChannel())
            {
                    m360Project = client.Client.GetProjects("", projectType);
            }
            return m360Project;
        }

        /// <summary>
        /// If the remote call throws, the using block disposes the channel and the exception leaves
        /// the method, so no partial list is returned.
        /// </summary>
        public List<string> GetM360ProjectUsers(string projectNumber)
        {
            List<String> projectUsersList = null;
            using (var client = CreateChannel())
            {
                projectUsersList = client.Client.GetProjectUsers("", projectNumber);
            }
            return projectUsersList;
        }

        /// <summary>
        /// A separate remote call from GetM360ProjectUsers, with the same channel handling and the
        /// same way of returning results.
        /// </summary>
        public List<string> GetM360ProjectMembers(string projectNumber)
        {
            List<String> projectMembersList = null;
            using (var client = CreateChannel())
            {
                projectMembersList = client.Client.GetProjectMembers("", projectNumber);
            }
            return projectMembersList;
        }
        public string GetM360ProjectURL(string projectNumber)
        {
            var projectUrl = "";
            using (var client = CreateChannel())
            {
                projectUrl = client.Client.GetProjectURL("", projectNumber);
            }
            return projectUrl;
        }
        /// <summary>
        /// The only method here that passes a caller-supplied first argument instead of an empty
        /// string.
        /// </summary>
        public string GetProjectDocumentURL(string tenantSubDomain, string projectNumber,string documentNumberorGlobalID)
        {
            var documentUrl = "";
            using (var client = CreateChannel())
            {
                documentUrl = client.Client.GetProjectDocumentURL(tenantSubDomain, projectNumber, documentNumberorGlobalID);
            }
            return documentUrl;
        }

        /// <summary>
        /// The initial true is always replaced by the service's answer, because a failing call
        /// throws instead of falling back to it.
        /// </summary>
        public bool GetUserSettingForLicense()
        {
            bool resultVal = true;
            using (var client = CreateChannel())
            {
                resultVal = client.Client.GetUserSettingForLicense();
            }
            return resultVal;
        }

       public string GetM360NativeViewerURL(string derivativeURN)
        {
            var nativeViewerUrl = "";
            using (var client = CreateChannel())
            {
                nativeViewerUrl = client.Client.GetNativeViewerURL("", derivativeURN);
            }
            return nativeViewerUrl;
        }

        public List<string> GetM360Users()
        {
            List<String> allUsers = null;
            using (var client = CreateChannel())
            {
                allUsers = client.Client.GetAllUsers("");
            }
            return allUsers;
        }

        public List<string> GetM360ProjectTypes()
        {
            List<String> projectTypesList = null;
            using (var client = CreateChannel())
            {
                projectTypesList = client.Client.GetProjectTypes("");
            }
            return projectTypesList;
        }

        /// <summary>
        /// Returns the string that CreateProject gives back, with all six arguments passed through
        /// in the order received.
        /// </summary>
        public string CreateM360Project(string projectTypeId, string projectTypeName, string projectNumber, string projectName, string  createdBy)
        {
            var proId = "";
            using (var client = CreateChannel())
            {
                proId= client.Client.CreateProject("", projectTypeId, projectTypeName, projectNumber,projectName, createdBy);
            }
            return proId;
        }

        /// <summary>
        /// Returns nothing, so a caller learns of a failure only through an exception thrown by the
        /// remote call.
        /// </summary>
        public void LinkM360Project(string projectNumber,string projectName)
        {
            using (var client = CreateChannel())
            {
                client.Client.LinkProject("", projectNumber, projectName);
            }
        }

        public void UnlinkM360Project(string projectNumber,string projectName)
        {
            using (var client = CreateChannel())
            {
                client.Client.UnlinkProject("", projectNumber, projectName);
            }
        }

    }

}
