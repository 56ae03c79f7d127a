/*
 * Gives managed code a creatable COM object that acts as a context. The class attributes carry the
 * identity the runtime uses to create the native object, and every member is an extern stub whose
 * body runs inside that object, with arguments and results converted by the MarshalAs rules on
 * each parameter. One native object answers for all six listed interfaces. Members of IAMContext2,
 * IAMContext3 and IAMContext4 are implemented explicitly, so they are reached only through a
 * reference typed as that interface. The public virtual members serve direct calls on the class
 * and any listed interface that declares a matching member without an explicit implementation
 * here.
 */
namespace FenveTor.IxvoRa.Interop.AMOm {

    /// <summary>
    /// CoClass AMContextClass
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("67CB6C18-B4AD-11D0-A75C-002018345407")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public partial class AMContextClass :
        FenveTor.IxvoRa.Interop.AMOm.IAMContext,
        FenveTor.IxvoRa.Interop.AMOm.AMContext,
        FenveTor.IxvoRa.Interop.AMOm.IAMContext2,
        FenveTor.IxvoRa.Interop.AMOm.IAMContext3,
        FenveTor.IxvoRa.Interop.AMOm.IAMContext4,
        FenveTor.IxvoRa.Interop.AMOm.IAMRoleBasedEnclosure {

        /// <summary>
        /// Creates a child context in the native object and returns a wrapper around the child's
        /// interface pointer, not around the receiver. Name is copied into a BSTR that lives only
        /// for the call. Flags crosses as the enum's integer value. lpAMContextClass is optional,
        /// so a caller that leaves it out gets null passed by C#. A failing HRESULT from the native
        /// side arrives as an exception, so callers handle errors with try/catch and do not test
        /// the result for null.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743816)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern FenveTor.IxvoRa.Interop.AMOm.AMContext NewSubContext([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.In()] FenveTor.IxvoRa.Interop.AMOm.CTX_FLAGS Flags, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMClass lpAMContextClass);

        /// <summary>
        /// Looks a child up by an ID string. That ID is a separate property from the Name given to
        /// NewSubContext, so read the child's ID property and pass that here. The returned context
        /// is a fresh managed wrapper around the native interface pointer.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743817)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern FenveTor.IxvoRa.Interop.AMOm.AMContext GetSubContext([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ID);

        /// <summary>
        /// Takes the child context object itself rather than its ID. A caller holding only an ID
        /// first calls GetSubContext and then passes that result here. The argument crosses as an
        /// interface pointer, so it must be a COM-backed context.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743818)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void RemoveSubContext([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMContext SubContext);

        /// <summary>
        /// SpecialName marks this as the getter half of a property in metadata. The VARIANT the
        /// native side returns is converted to a managed object, whose runtime type depends on what
        /// the VARIANT held. It shares its DispId with set_SecurityData, the usual COM pairing of a
        /// property get and put under one dispatch id.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743819)]
        [System.Runtime.CompilerServices.SpecialName()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object get_SecurityData();

        /// <summary>
        /// The value crosses by reference as a VARIANT, so the caller must pass a variable, not a
        /// literal or expression. Because the parameter is marked In, the caller should not rely on
        /// seeing changes made on the native side.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743819)]
        [System.Runtime.CompilerServices.SpecialName()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void set_SecurityData([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object SecurityData);

        /// <summary>
        /// Returns a read-only collection of user contexts. All three arguments are optional:
        /// fContextHosts defaults to false, SortOn defaults to -1, and an omitted
        /// PropertyDefCollection is passed as an empty dispatch wrapper, meaning a null IDispatch,
        /// because of IDispatchConstant. For example, get_UserContexts() behaves like
        /// get_UserContexts(false, null dispatch, -1). The member carries the type-library FSource
        /// flag, and the same three-parameter read is also exposed as the interface indexers.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743826)]
        [System.Runtime.CompilerServices.SpecialName()]
        [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern FenveTor.IxvoRa.Interop.AMOm.AMTableViewROCollection get_UserContexts([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue(false)] bool fContextHosts, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] [System.Runtime.CompilerServices.IDispatchConstant()] object PropertyDefCollection, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue(-1)] int SortOn);

        /// <summary>
        /// Resolves a context for a user name passed as a BSTR and wraps the returned interface
        /// pointer. GetUserContextForUser2 is the form that also takes a WorkIsolationMode flag.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743827)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern FenveTor.IxvoRa.Interop.AMOm.AMContext GetUserContextForUser([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string UserName);

        /// <summary>
        /// This is an explicit implementation, so it is reachable only by casting the instance to
        /// IAMContext2. It is read-only here, unlike DisplayName.
        /// </summary>
        extern string FenveTor.IxvoRa.Interop.AMOm.IAMContext2.Name {
            // The BSTR returned by the native getter is turned into a managed string, and the
            // native copy is released by the marshaler.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// DisplayName has both a getter and a setter, whereas Name and ID on this interface expose
        /// only getters.
        /// </summary>
        extern string FenveTor.IxvoRa.Interop.AMOm.IAMContext2.DisplayName {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // On the setter, the managed string is converted to a BSTR that is freed after the
            // call, so the native object cannot keep the caller's buffer.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// This read-only value is the key that GetSubContext accepts.
        /// </summary>
        extern string FenveTor.IxvoRa.Interop.AMOm.IAMContext2.ID {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Returns the context wrapper that the native object reports as its user context. A chain
        /// of sub-contexts can read it from any level.
        /// </summary>
        extern FenveTor.IxvoRa.Interop.AMOm.AMContext FenveTor.IxvoRa.Interop.AMOm.IAMContext2.UserContext {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Returns the wrapper for the context above this one. This is the reverse link of
        /// NewSubContext and GetSubContext.
        /// </summary>
        extern FenveTor.IxvoRa.Interop.AMOm.AMContext FenveTor.IxvoRa.Interop.AMOm.IAMContext2.ParentContext {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// With COM interop's default marshaling, bool crosses as VARIANT_BOOL, so the native true
        /// value becomes managed true.
        /// </summary>
        extern bool FenveTor.IxvoRa.Interop.AMOm.IAMContext2.IsUserContext {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// C# has no named parameterized properties, so the parameterized collection getter appears
        /// as an indexer. It takes the same three optional parameters with the same defaults as
        /// get_UserContexts, namely false, null dispatch and -1.
        /// </summary>
        extern FenveTor.IxvoRa.Interop.AMOm.AMTableViewROCollection FenveTor.IxvoRa.Interop.AMOm.IAMContext2.this[[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue(false)] bool fContextHosts, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] [System.Runtime.CompilerServices.IDispatchConstant()] object PropertyDefCollection, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue(-1)] int SortOn] {
            // Like get_UserContexts, the getter carries the FSource type-library flag and returns
            // the collection as an interface pointer.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// This is the explicit IAMContext2 form of the public NewSubContext. Its marshaling
        /// attributes match the public stub's, so an edit to one signature must be mirrored in the
        /// other, or the two paths into the same native method will disagree.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern FenveTor.IxvoRa.Interop.AMOm.AMContext FenveTor.IxvoRa.Interop.AMOm.IAMContext2.NewSubContext([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.In()] FenveTor.IxvoRa.Interop.AMOm.CTX_FLAGS Flags, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMClass lpAMContextClass);

        /// <summary>
        /// This is the explicit IAMContext2 form of GetSubContext, with the same BSTR key rule as
        /// the public stub.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern FenveTor.IxvoRa.Interop.AMOm.AMContext FenveTor.IxvoRa.Interop.AMOm.IAMContext2.GetSubContext([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ID);

        /// <summary>
        /// This is the explicit IAMContext2 form of RemoveSubContext. It also needs a COM-backed
        /// context object, not an ID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void FenveTor.IxvoRa.Interop.AMOm.IAMContext2.RemoveSubContext([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMContext SubContext);

        /// <summary>
        /// Returns the access-rights enum value as reported by the native object for this context.
        /// No setter is exposed.
        /// </summary>
        extern FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS FenveTor.IxvoRa.Interop.AMOm.IAMContext2.AccessRights {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The same CTX_FLAGS type that NewSubContext accepts at creation can be read and rewritten
        /// here afterwards.
        /// </summary>
        extern FenveTor.IxvoRa.Interop.AMOm.CTX_FLAGS FenveTor.IxvoRa.Interop.AMOm.IAMContext2.Flags {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// DateTime crosses by default as an OLE Automation DATE, so its precision and range follow
        /// that format, not the full range of DateTime.
        /// </summary>
        extern System.DateTime FenveTor.IxvoRa.Interop.AMOm.IAMContext2.CreationDate {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Returns an IDispatch as a plain object. Members on it can only be reached late-bound,
        /// for example through dynamic or reflection, unless the caller casts to a known interface.
        /// </summary>
        extern object FenveTor.IxvoRa.Interop.AMOm.IAMContext2.ContextHost {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// This is the explicit IAMContext2 form of GetUserContextForUser.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern FenveTor.IxvoRa.Interop.AMOm.AMContext FenveTor.IxvoRa.Interop.AMOm.IAMContext2.GetUserContextForUser([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string UserName);

        /// <summary>
        /// SpecialName with a parameter marks this as the getter of a parameterized property. The
        /// bool argument crosses as VARIANT_BOOL, and the result is wrapped as a context interface.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern FenveTor.IxvoRa.Interop.AMOm.AMContext get_UserContext2([System.Runtime.InteropServices.In()] bool WorkIsolationMode);

        /// <summary>
        /// Adds a WorkIsolationMode flag to the user-name lookup. Its explicit IAMContext3 and
        /// IAMContext4 forms below share this signature.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern FenveTor.IxvoRa.Interop.AMOm.AMContext GetUserContextForUser2([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string UserName, [System.Runtime.InteropServices.In()] bool WorkIsolationMode);

        /// <summary>
        /// IAMContext3 repeats the IAMContext2 members one for one and adds GetUserContextForUser2
        /// and IsWorkIsolationContext. Each is implemented explicitly again, because explicit
        /// implementations for one interface do not satisfy another.
        /// </summary>
        extern string FenveTor.IxvoRa.Interop.AMOm.IAMContext3.Name {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// This is the writable DisplayName for IAMContext3. Its getter and setter marshal as BSTR,
        /// as in IAMContext2.
        /// </summary>
        extern string FenveTor.IxvoRa.Interop.AMOm.IAMContext3.DisplayName {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// This is the read-only ID for IAMContext3, the key that GetSubContext takes.
        /// </summary>
        extern string FenveTor.IxvoRa.Interop.AMOm.IAMContext3.ID {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Returns the user context wrapper when the object is viewed as IAMContext3.
        /// </summary>
        extern FenveTor.IxvoRa.Interop.AMOm.AMContext FenveTor.IxvoRa.Interop.AMOm.IAMContext3.UserContext {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Returns the parent context wrapper when the object is viewed as IAMContext3.
        /// </summary>
        extern FenveTor.IxvoRa.Interop.AMOm.AMContext FenveTor.IxvoRa.Interop.AMOm.IAMContext3.ParentContext {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Returns the bool marshaled from VARIANT_BOOL, for IAMContext3 callers.
        /// </summary>
        extern bool FenveTor.IxvoRa.Interop.AMOm.IAMContext3.IsUserContext {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// This is the IAMContext3 indexer over user contexts. It has the same defaults of false,
        /// null dispatch and -1.
        /// </summary>
        extern FenveTor.IxvoRa.Interop.AMOm.AMTableViewROCollection FenveTor.IxvoRa.Interop.AMOm.IAMContext3.this[[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue(false)] bool fContextHosts, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] [System.Runtime.CompilerServices.IDispatchConstant()] object PropertyDefCollection, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue(-1)] int SortOn] {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// This is the IAMContext3 form of NewSubContext. Keep its parameter attributes identical
        /// to the public stub and to the other interface forms.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern FenveTor.IxvoRa.Interop.AMOm.AMContext FenveTor.IxvoRa.Interop.AMOm.IAMContext3.NewSubContext([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.In()] FenveTor.IxvoRa.Interop.AMOm.CTX_FLAGS Flags, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMClass lpAMContextClass);

        /// <summary>
        /// This is the IAMContext3 form of GetSubContext, taking the child's ID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern FenveTor.IxvoRa.Interop.AMOm.AMContext FenveTor.IxvoRa.Interop.AMOm.IAMContext3.GetSubContext([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ID);

        /// <summary>
        /// This is the IAMContext3 form of RemoveSubContext, taking the child context object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void FenveTor.IxvoRa.Interop.AMOm.IAMContext3.RemoveSubContext([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMContext SubContext);

        /// <summary>
        /// This is the read-only access-rights value for IAMContext3 callers.
        /// </summary>
        extern FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS FenveTor.IxvoRa.Interop.AMOm.IAMContext3.AccessRights {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// This is the readable and writable CTX_FLAGS value for IAMContext3 callers.
        /// </summary>
        extern FenveTor.IxvoRa.Interop.AMOm.CTX_FLAGS FenveTor.IxvoRa.Interop.AMOm.IAMContext3.Flags {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// This is the creation date as an OLE Automation DATE, for IAMContext3 callers.
        /// </summary>
        extern System.DateTime FenveTor.IxvoRa.Interop.AMOm.IAMContext3.CreationDate {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Returns the host as a late-bound IDispatch object, for IAMContext3 callers.
        /// </summary>
        extern object FenveTor.IxvoRa.Interop.AMOm.IAMContext3.ContextHost {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// This is the IAMContext3 form of the user-name lookup without the isolation flag.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern FenveTor.IxvoRa.Interop.AMOm.AMContext FenveTor.IxvoRa.Interop.AMOm.IAMContext3.GetUserContextForUser([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string UserName);

        /// <summary>
        /// This is the IAMContext3 form of the user-name lookup with a WorkIsolationMode flag. Its
        /// signature matches the public GetUserContextForUser2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern FenveTor.IxvoRa.Interop.AMOm.AMContext FenveTor.IxvoRa.Interop.AMOm.IAMContext3.GetUserContextForUser2([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string UserName, [System.Runtime.InteropServices.In()] bool WorkIsolationMode);

        /// <summary>
        /// Exposes only a getter. The flag is written through the SetWorkIsolationContext method,
        /// not through a property setter.
        /// </summary>
        extern bool FenveTor.IxvoRa.Interop.AMOm.IAMContext3.IsWorkIsolationContext {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The setter is a method with one VARIANT_BOOL argument, so callers change the flag with a
        /// call, not an assignment. IAMContext4 has its own explicit form below, so this public
        /// stub serves the class itself and any other listed interface that declares it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetWorkIsolationContext([System.Runtime.InteropServices.In()] bool WorkIsolationContext);

        /// <summary>
        /// IAMContext4 repeats every IAMContext3 member and also implements SetWorkIsolationContext
        /// explicitly. Every accessor again marshals strings as BSTR.
        /// </summary>
        extern string FenveTor.IxvoRa.Interop.AMOm.IAMContext4.Name {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// This is the writable DisplayName as seen through IAMContext4.
        /// </summary>
        extern string FenveTor.IxvoRa.Interop.AMOm.IAMContext4.DisplayName {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// This is the read-only ID for IAMContext4 callers.
        /// </summary>
        extern string FenveTor.IxvoRa.Interop.AMOm.IAMContext4.ID {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Returns the user context wrapper through IAMContext4.
        /// </summary>
        extern FenveTor.IxvoRa.Interop.AMOm.AMContext FenveTor.IxvoRa.Interop.AMOm.IAMContext4.UserContext {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Returns the parent context wrapper through IAMContext4.
        /// </summary>
        extern FenveTor.IxvoRa.Interop.AMOm.AMContext FenveTor.IxvoRa.Interop.AMOm.IAMContext4.ParentContext {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Returns the bool converted from VARIANT_BOOL, for IAMContext4 callers.
        /// </summary>
        extern bool FenveTor.IxvoRa.Interop.AMOm.IAMContext4.IsUserContext {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// This is the IAMContext4 indexer with the same three optional parameters and defaults as
        /// get_UserContexts.
        /// </summary>
        extern FenveTor.IxvoRa.Interop.AMOm.AMTableViewROCollection FenveTor.IxvoRa.Interop.AMOm.IAMContext4.this[[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue(false)] bool fContextHosts, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] [System.Runtime.CompilerServices.IDispatchConstant()] object PropertyDefCollection, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue(-1)] int SortOn] {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// This is the IAMContext4 form of NewSubContext. An omitted lpAMContextClass is passed as
        /// null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern FenveTor.IxvoRa.Interop.AMOm.AMContext FenveTor.IxvoRa.Interop.AMOm.IAMContext4.NewSubContext([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.In()] FenveTor.IxvoRa.Interop.AMOm.CTX_FLAGS Flags, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMClass lpAMContextClass);

        /// <summary>
        /// This is the IAMContext4 form of GetSubContext, keyed by ID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern FenveTor.IxvoRa.Interop.AMOm.AMContext FenveTor.IxvoRa.Interop.AMOm.IAMContext4.GetSubContext([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ID);

        /// <summary>
        /// This is the IAMContext4 form of RemoveSubContext. It needs the child object itself.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void FenveTor.IxvoRa.Interop.AMOm.IAMContext4.RemoveSubContext([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMContext SubContext);

        /// <summary>
        /// This is the read-only access-rights enum for IAMContext4 callers.
        /// </summary>
        extern FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS FenveTor.IxvoRa.Interop.AMOm.IAMContext4.AccessRights {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// This is the readable and writable CTX_FLAGS value for IAMContext4 callers.
        /// </summary>
        extern FenveTor.IxvoRa.Interop.AMOm.CTX_FLAGS FenveTor.IxvoRa.Interop.AMOm.IAMContext4.Flags {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Returns the creation date converted from a DATE, for IAMContext4 callers.
        /// </summary>
        extern System.DateTime FenveTor.IxvoRa.Interop.AMOm.IAMContext4.CreationDate {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Returns the host as a late-bound object, for IAMContext4 callers.
        /// </summary>
        extern object FenveTor.IxvoRa.Interop.AMOm.IAMContext4.ContextHost {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// This is the IAMContext4 form of the plain user-name lookup.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern FenveTor.IxvoRa.Interop.AMOm.AMContext FenveTor.IxvoRa.Interop.AMOm.IAMContext4.GetUserContextForUser([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string UserName);

        /// <summary>
        /// This is the IAMContext4 form of the lookup that also takes WorkIsolationMode.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern FenveTor.IxvoRa.Interop.AMOm.AMContext FenveTor.IxvoRa.Interop.AMOm.IAMContext4.GetUserContextForUser2([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string UserName, [System.Runtime.InteropServices.In()] bool WorkIsolationMode);

        /// <summary>
        /// This is a read-only view of the flag written by SetWorkIsolationContext, for IAMContext4
        /// callers.
        /// </summary>
        extern bool FenveTor.IxvoRa.Interop.AMOm.IAMContext4.IsWorkIsolationContext {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// This explicit IAMContext4 form means a call through an IAMContext4 reference lands here,
        /// not on the public stub. Both forward to the native object with the same VARIANT_BOOL
        /// argument.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void FenveTor.IxvoRa.Interop.AMOm.IAMContext4.SetWorkIsolationContext([System.Runtime.InteropServices.In()] bool WorkIsolationContext);

        /// <summary>
        /// Takes three inputs: a compound query selecting the items, the target user context, and a
        /// comment copied into a BSTR for the call. Nothing is returned, so a native failure shows
        /// up only as an exception, and the caller cannot tell from the return how many items
        /// moved.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void MoveWorkingCopiesToContext([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.IAMCompoundItemQuery lpObjectsToMove, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMContext lpTargetUserContext, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrComment);

        /// <summary>
        /// Like MoveWorkingCopiesToContext, but it takes no comment and the target parameter is any
        /// context rather than one named as a user context. It also reports failure only by
        /// exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void MoveObjectsToContext([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.IAMCompoundItemQuery lpObjectsToMove, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMContext lpTargetContext);

        /// <summary>
        /// Creates an assignment that links a user or group name, passed as a BSTR, to a role
        /// object. It returns a wrapper for the new assignment's interface pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern FenveTor.IxvoRa.Interop.AMOm.AMUserRoleAssignment NewAssignment([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string UserOrUsergroup, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMUserRole UserRole);

        /// <summary>
        /// The argument is typed as IAMRoleBasedEnclosure, which this class also implements, so
        /// another AMContextClass instance can be passed as the source of the replacement
        /// assignments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ReplaceAssignments([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.IAMRoleBasedEnclosure Enclosure);

        /// <summary>
        /// Takes no arguments and returns nothing. Its whole effect happens inside the native
        /// object, and an error is visible only as an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PropagateAssignments();
    }
}
