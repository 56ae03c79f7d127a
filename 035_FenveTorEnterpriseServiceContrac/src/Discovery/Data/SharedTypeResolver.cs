/*
 * Lets the data contract serializer handle types outside the known-type lists. Types it can't name
 * are written with their full type name and assembly name, and on reading those two names are
 * joined to load the type again. Loading is limited to types that are assignable to the declared
 * type and pass IsSharedType.
 */
namespace FenveTor.EnterpriseService.Contracts.Discovery.Data
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.Xml;

    public sealed class SharedTypeResolver : DataContractResolver
    {
        public override bool TryResolveType(Type dataContractType, Type declaredType, DataContractResolver knownTypeResolver, out XmlDictionaryString typeName, out XmlDictionaryString typeNamespace)
        {
            // Known types keep their usual contract names and only other types get the fallback
            // below, so this method reports success for every type.
            if (!knownTypeResolver.TryResolveType(dataContractType, declaredType, null, out typeName, out typeNamespace))
            {
                //// Unknown types are named by their full type name and assembly name
                XmlDictionary dic = new XmlDictionary();
                // For example, a type Foo in namespace A.B of assembly A is written with the name
                // "A.B.Foo" and a namespace equal to the assembly's full name.
                typeName = dic.Add(dataContractType.FullName);
                typeNamespace = dic.Add(dataContractType.Assembly.FullName);
            }

            return true;
        }

        public override Type ResolveName(string typeName, string typeNamespace, Type declaredType, DataContractResolver knownTypeResolver)
        {
            Type type = knownTypeResolver.ResolveName(typeName, typeNamespace, declaredType, null);
            if (type != null)
            {
                return type;
            }

            // Joins the two names into an assembly-qualified name, so a name written by
            // TryResolveType round-trips; a type that can't be loaded gives null.
            type = Type.GetType(string.Format(@"{0}, {1}", typeName, typeNamespace));
            return type != null && declaredType.IsAssignableFrom(type) && IsSharedType(type) ? type : null;
        }

        /// <summary>
        /// Types named by the wire data are loaded only when they are data contracts, serializable
        /// types of the program's own assemblies, enums or simple values, or arrays and generic
        /// collections of such types.
        /// </summary>
        private static bool IsSharedType(Type type)
        {
            // Arrays are judged by their element type, so Foo[][] is checked all the way down to
            // Foo.
            if (type.IsArray)
            {
                return IsSharedType(type.GetElementType());
            }

            // A closed generic needs both an accepted definition and accepted arguments: List<int>
            // passes, while Dictionary<string, T> passes only if T does.
            if (type.IsGenericType && !type.IsGenericTypeDefinition)
            {
                Type definition = type.GetGenericTypeDefinition();
                return (definition.Namespace == "System.Collections.Generic" || definition.Namespace == "System.Collections.ObjectModel" || definition == typeof(Nullable<>) || IsSharedType(definition))
                    && type.GetGenericArguments().All(IsSharedType);
            }

            // Enums report their underlying type code, so they pass along with strings, numbers
            // and DateTime. Other Object-coded types must be one of the listed types, carry a
            // contract attribute, or be serializable in an assembly whose name starts with
            // "FenveTor".
            return Type.GetTypeCode(type) != TypeCode.Object || type == typeof(object) || type == typeof(Guid) || type == typeof(TimeSpan)
                || type.IsDefined(typeof(DataContractAttribute), false) || type.IsDefined(typeof(CollectionDataContractAttribute), false)
                || (type.IsSerializable && type.Assembly.GetName().Name.StartsWith("FenveTor", StringComparison.Ordinal));
        }
    }
}
