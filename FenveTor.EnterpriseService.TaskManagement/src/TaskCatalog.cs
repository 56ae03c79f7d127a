using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FenveTor.EnterpriseService.TaskManagement.Tasks;

namespace FenveTor.EnterpriseService.TaskManagement
{
    /// <summary>
    /// Finds task classes by their definition id among the assemblies loaded in the process (the
    /// host loads the service assemblies that hold them at start).
    /// </summary>
    internal static class TaskCatalog
    {
        private static readonly object SyncRoot = new object();
        private static readonly Dictionary<string, Type> TaskTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private static readonly HashSet<Assembly> ScannedAssemblies = new HashSet<Assembly>();

        public static TaskDefinitionAttribute GetDefinition(Type taskType)
        {
            var definition = (TaskDefinitionAttribute)Attribute.GetCustomAttribute(taskType, typeof(TaskDefinitionAttribute), false);
            if (definition == null)
                throw new InvalidOperationException(string.Format("Task {0} has no task definition.", taskType.FullName));
            return definition;
        }

        /// <summary>
        /// Returns the task class with the given definition id, or null when no loaded assembly
        /// holds one. Assemblies loaded since the last search are searched on a miss.
        /// </summary>
        public static Type FindTaskType(string definitionID)
        {
            if (string.IsNullOrEmpty(definitionID))
                return null;

            lock (SyncRoot)
            {
                Type taskType;
                if (TaskTypes.TryGetValue(definitionID, out taskType))
                    return taskType;

                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && !ScannedAssemblies.Contains(a)))
                {
                    ScannedAssemblies.Add(assembly);
                    foreach (var type in GetLoadableTypes(assembly))
                    {
                        if (!IsTaskType(type))
                            continue;

                        var definition = (TaskDefinitionAttribute)Attribute.GetCustomAttribute(type, typeof(TaskDefinitionAttribute), false);
                        if (definition != null && !TaskTypes.ContainsKey(definition.ID))
                            TaskTypes.Add(definition.ID, type);
                    }
                }

                return TaskTypes.TryGetValue(definitionID, out taskType) ? taskType : null;
            }
        }

        // A type whose fields name an assembly that is not here (a Windows-only runtime) fails to
        // load when it is looked at; it is no task.
        private static bool IsTaskType(Type type)
        {
            try
            {
                return !type.IsAbstract && typeof(TaskBase).IsAssignableFrom(type);
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }

        private static IEnumerable<Type> GetLoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
            catch (Exception)
            {
                return Enumerable.Empty<Type>();
            }
        }
    }
}
