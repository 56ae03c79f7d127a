using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.Publisher.Renditions;

namespace FenveTor.Publisher.Modules
{
    /// <summary>
    /// Finds the adapter and rendition module classes by their attributes among the assemblies
    /// loaded in the process and those of the program's folder that use the publisher.
    /// </summary>
    public static class ModuleCatalog
    {
        /// <summary>
        /// The adapter class deriving from <paramref name="adapterBaseType"/> (source or target
        /// adapter base) that carries [PublishingModule(category)], or null.
        /// </summary>
        public static Type FindAdapterType(DmsCategory category, Type adapterBaseType)
        {
            return GetLoadableTypes()
                .Where(t => IsConcrete(adapterBaseType, t))
                .FirstOrDefault(t =>
                {
                    var attribute = (PublishingModuleAttribute)Attribute.GetCustomAttribute(t, typeof(PublishingModuleAttribute), false);
                    return attribute != null && attribute.Category == category;
                });
        }

        /// <summary>
        /// The rendition module class that carries [RenderingModule(engineKind)], or null.
        /// </summary>
        public static Type FindRenderModuleType(RenderingEngineKind engineKind)
        {
            return GetLoadableTypes()
                .Where(t => IsConcrete(typeof(IRenderModule), t))
                .FirstOrDefault(t =>
                {
                    var attribute = GetEngineKind(t);
                    return attribute.HasValue && attribute.Value == engineKind;
                });
        }

        /// <summary>
        /// The engine kind a module or module settings class is marked with.
        /// </summary>
        public static RenderingEngineKind? GetEngineKind(Type type)
        {
            var attribute = (RenderingModuleAttribute)Attribute.GetCustomAttribute(type, typeof(RenderingModuleAttribute), true);
            return attribute == null ? (RenderingEngineKind?)null : attribute.EngineType;
        }

        // A type whose fields name a type that this runtime lacks fails to load when it is looked
        // at; it is no adapter or module.
        private static bool IsConcrete(Type baseType, Type type)
        {
            try
            {
                return !type.IsAbstract && baseType.IsAssignableFrom(type);
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }

        private static readonly Lazy<bool> ProgramFolderLoaded = new Lazy<bool>(LoadProgramFolder);

        /// <summary>
        /// The adapter and rendition module assemblies sit in the program's folder, beside this
        /// one; those that use the publisher are loaded once, so their attributes can be found.
        /// </summary>
        private static bool LoadProgramFolder()
        {
            var publisher = typeof(ModuleCatalog).Assembly.GetName().Name;
            foreach (var file in Directory.GetFiles(Path.GetDirectoryName(typeof(ModuleCatalog).Assembly.Location), "*.dll"))
            {
                try
                {
                    if (Assembly.ReflectionOnlyLoadFrom(file).GetReferencedAssemblies().Any(a => a.Name == publisher))
                        Assembly.LoadFrom(file);
                }
                catch (Exception)
                {
                    // not a managed assembly, or one that cannot be loaded here
                }
            }
            return true;
        }

        private static IEnumerable<Type> GetLoadableTypes()
        {
            var loaded = ProgramFolderLoaded.Value;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(t => t != null).ToArray();
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (var type in types)
                    yield return type;
            }
        }
    }
}
