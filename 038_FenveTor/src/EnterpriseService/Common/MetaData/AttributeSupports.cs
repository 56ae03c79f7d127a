using System;
using System.Reflection;
using System.Runtime.InteropServices;
using FenveTor.EnterpriseService.Contracts.DataContracts;

namespace FenveTor.EnterpriseService.Common.MetaData
{
    /// <summary>
    /// Attribute type sets the service contract of the hosted service in the assembly.
    /// </summary>
    [ComVisible(true)]
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = false)]
    public sealed class AssemblyServiceComponentAttribute : Attribute
    {
        private Type[] _services = null;

        /// <summary>
        /// Records the service contract types hosted by an assembly, together with a description.
        /// </summary>
        public AssemblyServiceComponentAttribute(string description, Type[] serviceTypes)
        {
            this.Description = description;
            _services = serviceTypes;
        }

        public Type[] Types
        {
            get { return _services; }
        }

        public string Description { get; set; }
    }

    /// <summary>
    /// Attribute type marks the class that implements a WCF service contract with the degree of its importance in the
    /// EMC processing pipeline. This attribute will be primarily used for grouping the list of DMS for executing
    /// layers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class DmsServiceAttribute : Attribute
    {
        public DmsCategory Category { get; set; }

        public DmsServiceAttribute(DmsCategory category)
        {
            Category = category;
        }

        /// <summary>
        /// Checks if the service class cotracts implement <see cref="DmsServiceAttribute"/>.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool CheckIfDmsHostService(Type type)
        {
            object[] attr = type.GetCustomAttributes(typeof(DmsServiceAttribute), false);
            if (attr == null || attr.Length == 0) return false;
            return attr[0] is DmsServiceAttribute;
        }

        /// <summary>
        /// Gets the DMS category.
        /// </summary>
        /// <param name="type">The service type.</param>
        /// <returns></returns>
        public static DmsCategory GetDmsCategory(Type type)
        {
            object[] attr = type.GetCustomAttributes(typeof(DmsServiceAttribute), false);
            if ((attr != null) && (attr.Length > 0))
            {
                DmsServiceAttribute a = attr[0] as DmsServiceAttribute;
                if (a != null)
                    return a.Category;
            }
            throw new InvalidOperationException(string.Format("Type {0} is not a DMS host.", type.Name));
        }
    }
}
