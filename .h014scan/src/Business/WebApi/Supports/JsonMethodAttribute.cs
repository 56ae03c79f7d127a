#region

using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;

#endregion

namespace FenveTor.Hyperion.Business.WebApi.Supports
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class JsonMethodAttribute : Attribute
    {
        public JsonMethodAttribute(string message)
        {
            MessageName = message;
        }

        public JsonMethodAttribute(string message, params EnterprisePermission[] requiredPermissions)
        {
            MessageName = message;
            Permissions = requiredPermissions;
        }

        public EnterprisePermission[] Permissions { get; set; }

        public string MessageName { get; set; }

        public bool IsAsync { get; set; }
    }
}
