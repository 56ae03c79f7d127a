namespace FenveTor.EnterpriseService.Contracts.Discovery.Data
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.Xml;

    public sealed class SharedTypeResolver : DataContractResolver
    {
        public override bool TryResolveType(Type dataContractType, Type declaredType, DataContractResolver knownTypeResolver, out XmlDictionaryString typeName, out XmlDictionaryString typeNamespace)
        {
            if (!knownTypeResolver.TryResolveType(dataContractType, declaredType, null, out typeName, out typeNamespace))
            {
                //// Unknown types are named by their full type name and assembly name
                XmlDictionary dic = new XmlDictionary();
                typeName = dic.Add(dataContractType.FullName);
                typeNamespace = dic.Add(dataContractType.Assembly.FullName);
            }

            return true;
        }

        public override Type ResolveName(string typeName, string typeNamespace, Type declaredType, DataContractResolver knownTypeResolver)
        {
            return knownTypeResolver.ResolveName(typeName, typeNamespace, declaredType, null) ?? Type.GetType(string.Format(@"{0}, {1}", typeName, typeNamespace));
        }
    }
}
