// Stand-in for the vault server object and its data stores (IAMServer*, IAMDataStore* of the AMOm type library), which the repository hands out as AMServer: the in-memory server with one data store holding one vault.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Reflection.Emit;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;

    /// <summary>
    /// The server: data store VaultServer.DataStoreName, holding the vault VaultServer.VaultName.
    /// The server and data store objects implement the interfaces of their kind of the AMOm type
    /// library; a member without behaviour here keeps what is set on it or fails as not kept.
    /// </summary>
    internal sealed class VaultServer : VaultObjectHandler
    {
        public const string DataStoreName = "StandInDataStore";
        public const string VaultName = "Meridian";

        public static object Create()
        {
            VaultServer server = new VaultServer();
            server["Address"] = "127.0.0.1";
            server["Name"] = "127.0.0.1";
            server["DefaultDataStore"] = DataStoreName;
            // The Enterprise Service the vault server is joined to (IAMServer11), on this machine.
            server["EnterpriseServerAddress"] = "127.0.0.1:8686";
            return VaultObjectHandler.Create(server, @"IAMServer\d*", "DAMServer", @"IAMServerInfo\d*");
        }

        /// <summary>The version of the in-memory server: that of this assembly.</summary>
        public int get_VersionNumber()
        {
            return typeof(VaultServer).Assembly.GetName().Version.Major;
        }

        public int get_BuildNumber()
        {
            return typeof(VaultServer).Assembly.GetName().Version.Build;
        }

        /// <summary>The licence server the vault server uses: the stand-in, which refuses every claim.</summary>
        public object get_LicenseServer()
        {
            return new FenveTor.IxvoRa.Interop.AMLicense.AMLicenseServerClass();
        }

        public object get_InstalledDataStores()
        {
            return new object[] { DataStoreName };
        }

        public DateTime get_ServerTime()
        {
            return DateTime.Now;
        }

        public object ConnectToDataStore(string dataStoreName)
        {
            if (!string.Equals(dataStoreName, DataStoreName, StringComparison.OrdinalIgnoreCase))
                throw new COMException("The data store '" + dataStoreName + "' does not exist.", unchecked((int)0x80004005));
            VaultObjectHandler dataStore = new VaultObjectHandler();
            dataStore["Name"] = DataStoreName;
            dataStore["Address"] = "127.0.0.1";
            dataStore["InstalledSections"] = new object[] { VaultName };
            return VaultObjectHandler.Create(dataStore, @"IAMDataStore\d*", "DAMDataStore");
        }
    }

    /// <summary>
    /// The behaviour of a run-time made stand-in object: a member call runs the handler's public
    /// method of that name; a property without such a method keeps its value; any other call
    /// fails as not kept; Dispose does nothing.
    /// </summary>
    public class VaultObjectHandler
    {
        private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();
        private static ModuleBuilder _module;
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string name]
        {
            get { lock (_values) { object v; return _values.TryGetValue(name, out v) ? v : null; } }
            set { lock (_values) _values[name] = value; }
        }

        public object Call(string name, Type returnType, object[] args)
        {
            MethodInfo method = GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == name && m.DeclaringType != typeof(VaultObjectHandler) && m.DeclaringType != typeof(object)
                    && m.GetParameters().Length == args.Length);
            object result = null;
            if (method != null)
            {
                try
                {
                    result = method.Invoke(this, args);
                }
                catch (TargetInvocationException ex)
                {
                    throw ex.InnerException ?? ex;
                }
            }
            else if (name.StartsWith("get_", StringComparison.Ordinal) && args.Length == 0)
                result = this[name.Substring(4)];
            else if (name.StartsWith("set_", StringComparison.Ordinal) && args.Length == 1)
                this[name.Substring(4)] = args[0];
            else if (name != "Dispose" && !name.StartsWith("add_", StringComparison.Ordinal) && !name.StartsWith("remove_", StringComparison.Ordinal))
                throw new NotSupportedException(GetType().Name + "." + name + " is not kept by the in-memory stand-in of the vault server.");
            if (result == null && returnType != typeof(void) && returnType.IsValueType)
                return Activator.CreateInstance(returnType);
            return result;
        }

        /// <summary>
        /// An object implementing the public interfaces of the AMEdm and AMOm type libraries whose names match
        /// the patterns, each member forwarding to the handler.
        /// </summary>
        public static object Create(VaultObjectHandler handler, params string[] patterns)
        {
            Type[] interfaces = new[] { typeof(VaultObjectHandler).Assembly, typeof(FenveTor.IxvoRa.Interop.AMOm.TRANSACTIONMODE).Assembly }
                .SelectMany(a => a.GetExportedTypes())
                .Where(t => t.IsInterface && patterns.Any(p => Regex.IsMatch(t.Name, "^(" + p + ")$")))
                .ToArray();
            return Create(handler, string.Join(";", patterns), interfaces);
        }

        /// <summary>An object implementing the given interfaces (of another type library), each member forwarding to the handler.</summary>
        public static object Create(VaultObjectHandler handler, params Type[] interfaces)
        {
            return Create(handler, string.Join(";", interfaces.Select(i => i.AssemblyQualifiedName)), interfaces);
        }

        /// <summary>The handler behind an object made by Create.</summary>
        public static VaultObjectHandler Of(object item)
        {
            return (VaultObjectHandler)item.GetType().GetField("_handler", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item);
        }

        private static object Create(VaultObjectHandler handler, string key, Type[] interfaces)
        {
            Type type;
            lock (Types)
            {
                if (!Types.TryGetValue(key, out type))
                {
                    type = build(interfaces, Types.Count);
                    Types[key] = type;
                }
            }
            return Activator.CreateInstance(type, handler);
        }

        private static Type build(Type[] interfaces, int number)
        {
            if (_module == null)
                _module = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("FenveTor.IxvoRa.Interop.AMEdm.StandIn"), AssemblyBuilderAccess.Run)
                    .DefineDynamicModule("FenveTor.IxvoRa.Interop.AMEdm.StandIn");
            List<Type> all = interfaces.SelectMany(i => new[] { i }.Concat(i.GetInterfaces())).Distinct().ToList();
            TypeBuilder tb = _module.DefineType("FenveTor.IxvoRa.Interop.AMEdm.StandIn.VaultObject" + number,
                TypeAttributes.Public | TypeAttributes.Sealed, typeof(object), all.ToArray());
            FieldBuilder handlerField = tb.DefineField("_handler", typeof(VaultObjectHandler), FieldAttributes.Private);
            ConstructorBuilder ctor = tb.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new[] { typeof(VaultObjectHandler) });
            ILGenerator cil = ctor.GetILGenerator();
            cil.Emit(OpCodes.Ldarg_0);
            cil.Emit(OpCodes.Call, typeof(object).GetConstructor(Type.EmptyTypes));
            cil.Emit(OpCodes.Ldarg_0);
            cil.Emit(OpCodes.Ldarg_1);
            cil.Emit(OpCodes.Stfld, handlerField);
            cil.Emit(OpCodes.Ret);
            MethodInfo call = typeof(VaultObjectHandler).GetMethod("Call");
            MethodInfo typeFromHandle = typeof(Type).GetMethod("GetTypeFromHandle");
            foreach (Type itf in all)
            {
                foreach (MethodInfo m in itf.GetMethods())
                {
                    ParameterInfo[] ps = m.GetParameters();
                    MethodBuilder mb = tb.DefineMethod(itf.FullName + "." + m.Name,
                        MethodAttributes.Private | MethodAttributes.HideBySig | MethodAttributes.NewSlot | MethodAttributes.Virtual | MethodAttributes.Final,
                        m.ReturnType, ps.Select(p => p.ParameterType).ToArray());
                    ILGenerator il = mb.GetILGenerator();
                    LocalBuilder args = il.DeclareLocal(typeof(object[]));
                    il.Emit(OpCodes.Ldc_I4, ps.Length);
                    il.Emit(OpCodes.Newarr, typeof(object));
                    il.Emit(OpCodes.Stloc, args);
                    for (int i = 0; i < ps.Length; i++)
                    {
                        Type pt = ps[i].ParameterType;
                        Type et = pt.IsByRef ? pt.GetElementType() : pt;
                        il.Emit(OpCodes.Ldloc, args);
                        il.Emit(OpCodes.Ldc_I4, i);
                        il.Emit(OpCodes.Ldarg, i + 1);
                        if (pt.IsByRef)
                            il.Emit(OpCodes.Ldobj, et);
                        if (et.IsValueType)
                            il.Emit(OpCodes.Box, et);
                        il.Emit(OpCodes.Stelem_Ref);
                    }
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Ldfld, handlerField);
                    il.Emit(OpCodes.Ldstr, m.Name);
                    il.Emit(OpCodes.Ldtoken, m.ReturnType);
                    il.Emit(OpCodes.Call, typeFromHandle);
                    il.Emit(OpCodes.Ldloc, args);
                    il.Emit(OpCodes.Callvirt, call);
                    for (int i = 0; i < ps.Length; i++)
                    {
                        if (!ps[i].ParameterType.IsByRef)
                            continue;
                        Type et = ps[i].ParameterType.GetElementType();
                        il.Emit(OpCodes.Ldarg, i + 1);
                        il.Emit(OpCodes.Ldloc, args);
                        il.Emit(OpCodes.Ldc_I4, i);
                        il.Emit(OpCodes.Ldelem_Ref);
                        il.Emit(OpCodes.Unbox_Any, et);
                        il.Emit(OpCodes.Stobj, et);
                    }
                    if (m.ReturnType == typeof(void))
                        il.Emit(OpCodes.Pop);
                    else
                        il.Emit(OpCodes.Unbox_Any, m.ReturnType);
                    il.Emit(OpCodes.Ret);
                    tb.DefineMethodOverride(mb, m);
                }
            }
            return tb.CreateType();
        }
    }

    /// <summary>
    /// A read-only result collection (IAMTableViewROCollection), indexed from 0 or by object ID.
    /// </summary>
    internal sealed class VaultCollection : VaultObjectHandler
    {
        private readonly List<IAMFSObject> _items;

        private VaultCollection(List<IAMFSObject> items)
        {
            _items = items;
        }

        public static object Create(List<IAMFSObject> items)
        {
            return VaultObjectHandler.Create(new VaultCollection(items), @"IAMTableViewROCollection\d*", "AMTableViewROCollection");
        }

        public int Count()
        {
            return _items.Count;
        }

        public object Item(ref object Key)
        {
            int index = get_Index(ref Key);
            if (index < 0)
                throw VaultStore.NotFound(Convert.ToString(Key));
            return _items[index];
        }

        public int get_Index(ref object Key)
        {
            if (Key is int)
                return (int)Key >= 0 && (int)Key < _items.Count ? (int)Key : -1;
            string id = Convert.ToString(Key);
            return _items.FindIndex(i => string.Equals(i.ID, id, StringComparison.OrdinalIgnoreCase));
        }
    }
}
