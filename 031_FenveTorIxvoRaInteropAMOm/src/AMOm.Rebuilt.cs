/*
 * Declares the managed surface of the AMOm COM object model as interfaces: objects and their
 * links, sections, data stores, servers, metastores, classes, property sets, table-view
 * collections, lookup lists, role-based security and the user database, plus coclass and event
 * interfaces. Nothing has a body; marshaling attributes set how each argument crosses, with
 * strings as BSTR, object values as VARIANT and references as interface pointers. Types chain into
 * one another: IAMServer7.ConnectToDataStore yields a data store, whose later interfaces open an
 * IAMSection, whose RootObject is an IAMObject. Many derived interfaces repeat their base members,
 * which hides the base declarations.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMOm
{
    // Rebuilt from the interface list of AMObjectClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMObject
    {
        /// <summary>
        /// IAMObject addresses roles as GUIDVB structs passed by ref and options as int flags,
        /// while DAMObject addresses them as BSTR strings and bools, e.g. AddRelation(link, child,
        /// ref roleId) here against AddRelation(link, child, "name") there.
        /// </summary>
        AMClass Class { get; }
        object LaunchedLogicExtensions { get; }
        /// <summary>
        /// The AMPropertyCollection returned for a property set is the type SaveProperties accepts,
        /// so values can be read through LoadProperties, changed on that collection, and written
        /// back with SaveProperties.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertyCollection LoadProperties([MarshalAs(UnmanagedType.Interface), In()] AMPropertySet PropertySet);
        void SaveProperties([MarshalAs(UnmanagedType.Interface), In()] AMPropertyCollection PropertyCollection);
        /// <summary>
        /// NewQuery returns IAMObjectQuery, whereas DAMObject2.NewQuery returns the AMObjectQuery
        /// coclass interface, which derives from DAMObjectQuery instead.
        /// </summary>
        IAMObjectQuery NewQuery { get; }
        string Name { get; set; }
        string DisplayName { get; set; }
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject CreateCopy([MarshalAs(UnmanagedType.BStr), In()] string CopyLinkWithParentProperty = "");
        /// <summary>
        /// CreateNewVersion and BeginNewVersion return a GUIDVB here; their DAMObject counterparts
        /// return nothing and a BSTR respectively.
        /// </summary>
        GUIDVB CreateNewVersion();
        void FreezeVersion();
        GUIDVB BeginNewVersion();
        AMOBJECTFLAGS Flags { get; }
        /// <summary>
        /// Both effectivity dates are read-only System.DateTime values; IAMSection exposes
        /// QueryEffectivityDate and UpdateEffectivityDate as its own dates.
        /// </summary>
        System.DateTime EffectivityStartDate { get; }
        System.DateTime EffectivityEndDate { get; }
        IAMSection AMSection { get; }
        object LaunchedObject { get; }
        GUIDVB VersionID { get; }
        int VersionCount { get; }
        /// <summary>
        /// DBLock takes no arguments; DBLockWithTimeOut further down takes an int TimeOut, and
        /// IAMObject2 declares that method again, hiding this one for IAMObject2 references.
        /// </summary>
        void DBLock();
        /// <summary>
        /// ExistsInParentContext is an int here and in IAMExtendedObject, but a bool in DAMObject2,
        /// so callers test it with != 0 on this interface.
        /// </summary>
        int ExistsInParentContext { get; }
        bool CanBeginNewVersion { get; }
        /// <summary>
        /// BeginNewStorageVersion pairs with EndNewStorageVersion, which takes the same AMStorage
        /// plus an int fAbort; an AMStorage can be obtained from IAMClass.GetStorageWithName.
        /// </summary>
        void BeginNewStorageVersion([MarshalAs(UnmanagedType.Interface), In()] AMStorage lpAMStorage);
        void CompressStream([MarshalAs(UnmanagedType.Interface), In()] AMStorage Storage, [In()] bool Compress);
        bool IsStreamCompressed([MarshalAs(UnmanagedType.Interface), In()] AMStorage Storage);
        void DBLockWithTimeOut([In()] int TimeOut);
        /// <summary>
        /// fOwning defaults to 1 when left out. AddRelationByID takes GUIDVB IDs in place of the
        /// link and child objects; all IDs and the Role are structs passed by ref, so each must be
        /// held in a variable.
        /// </summary>
        void AddRelation([MarshalAs(UnmanagedType.Interface), In()] IAMObject LinkObject, [MarshalAs(UnmanagedType.Interface), In()] IAMObject ChildObject, [In()] ref GUIDVB Role, [In()] int fOwning = 1);
        void AddRelationByID([In()] ref GUIDVB LinkObjectID, [In()] ref GUIDVB ChildObjectID, [In()] ref GUIDVB Role, [In()] int fOwning = 1);
        void DeleteRelation([MarshalAs(UnmanagedType.Interface), In()] IAMObject ChildObject, [In()] ref GUIDVB Role);
        void DeleteRelationByID([In()] ref GUIDVB ChildObjectID, [In()] ref GUIDVB Role);
        /// <summary>
        /// GetChildren and GetParents return an IEnumAMLINK for the given Role; GetDeletedChildren
        /// and Versions return the same enumerator type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumAMLINK GetChildren([In()] ref GUIDVB Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumAMLINK GetParents([In()] ref GUIDVB Role);
        /// <summary>
        /// The stream is returned as a bare IUnknown in an object; callers cast it to the interface
        /// whose IID they passed in riidStream. grfMode is a uint here but an int in
        /// DAMObject.GetStream, which has no IID parameter.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetStream([MarshalAs(UnmanagedType.Interface), In()] AMStorage AMStorage, [In()] uint grfMode, [In()] ref System.Guid riidStream);
        /// <summary>
        /// The six single-object lookups each take one GUIDVB role by ref and return an IAMObject
        /// interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetUniqueParent([In()] ref GUIDVB rroleid);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetUniqueChild([In()] ref GUIDVB rroleid);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetUniqueParentLink([In()] ref GUIDVB rroleid);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetUniqueChildLink([In()] ref GUIDVB rroleid);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetLinkParent([In()] ref GUIDVB rroleid);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetLinkChild([In()] ref GUIDVB rroleid);
        /// <summary>
        /// Both counts are uint here and int in DAMObject, so assigning one to an int needs a cast,
        /// e.g. int n = (int)obj.GetChildCount(ref role); IsLinkObject likewise returns int where
        /// DAMObject returns bool.
        /// </summary>
        uint GetParentCount([In()] ref GUIDVB rroleid);
        uint GetChildCount([In()] ref GUIDVB rroleid);
        int IsLinkObject([In()] ref GUIDVB rroleid);
        /// <summary>
        /// CreateCopyInSection takes an IAMSection, while the DAMObject member of the same name
        /// takes the AMSection coclass interface, which derives from DAMSection rather than
        /// IAMSection.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject CreateCopyInSection([MarshalAs(UnmanagedType.Interface), In()] IAMSection lpAMSection);
        /// <summary>
        /// EndNewVersion takes an int fAbort; EndNewVersionEx further down adds a second int,
        /// fIsolate.
        /// </summary>
        void EndNewVersion([In()] int fAbort);
        void RestoreVersion([MarshalAs(UnmanagedType.Interface), In()] IAMObject lpVersionObject);
        void CopyDataOf([MarshalAs(UnmanagedType.Interface), In()] IAMObject lpAMObject);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetChildWithAttribute([In()] ref GUIDVB rroleid, [MarshalAs(UnmanagedType.BStr), In()] string bstrAttrName, [MarshalAs(UnmanagedType.Struct), In()] ref object lpValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetChildWithName([In()] ref GUIDVB rroleid, [MarshalAs(UnmanagedType.BStr), In()] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetChildWithDisplayName([In()] ref GUIDVB rroleid, [MarshalAs(UnmanagedType.BStr), In()] string DisplayName);
        /// <summary>
        /// The three Has checks return int. fContextIndependent defaults to 0, and lpIgnoreChildID
        /// is an [Optional] ref GUIDVB; the attribute form also takes its value as a VARIANT by
        /// ref, so the value must be in an object variable.
        /// </summary>
        int HasChildWithAttribute([In()] ref GUIDVB rroleid, [MarshalAs(UnmanagedType.BStr), In()] string bstrAttrName, [MarshalAs(UnmanagedType.Struct), In()] ref object lpValue, [In(), Optional(), DefaultParameterValue(0)] int fContextIndependent, [In(), Optional()] ref GUIDVB lpIgnoreChildID);
        int HasChildWithName([In()] ref GUIDVB rroleid, [MarshalAs(UnmanagedType.BStr), In()] string Name, [In(), Optional(), DefaultParameterValue(0)] int fContextIndependent, [In(), Optional()] ref GUIDVB lpIgnoreChildID);
        int HasChildWithDisplayName([In()] ref GUIDVB rroleid, [MarshalAs(UnmanagedType.BStr), In()] string DisplayName, [In(), Optional(), DefaultParameterValue(0)] int fContextIndependent, [In(), Optional()] ref GUIDVB lpIgnoreChildID);
        int IsChild([MarshalAs(UnmanagedType.Interface), In()] IAMObject lpAMObject, [In()] ref GUIDVB rroleid);
        /// <summary>
        /// Role, SortingRole and iid are required and passed by ref. Left out, fOwning becomes 1,
        /// SortOn becomes -1, and PropertyDefCollection, marked IDispatchConstant, is passed by C#
        /// as a DispatchWrapper around null, so the callee receives a null IDispatch.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewCollection GetChildCollection([In()] ref GUIDVB Role, [In()] ref GUIDVB SortingRole, [In()] ref System.Guid iid, [In(), Optional(), DefaultParameterValue(1)] int fOwning, [In(), Optional()][MarshalAs(UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant] object PropertyDefCollection, [In()] int SortOn = -1);
        /// <summary>
        /// The read-only variant has no iid parameter, unlike the read-only combined variants
        /// below, which keep it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewROCollection GetChildROCollection([In()] ref GUIDVB Role, [In()] ref GUIDVB SortingRole, [In(), Optional(), DefaultParameterValue(1)] int fOwning, [In(), Optional()][MarshalAs(UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant] object PropertyDefCollection, [In()] int SortOn = -1);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewCollection GetParentCollection([In()] ref GUIDVB Role, [In()] ref GUIDVB SortingRole, [In()] ref System.Guid iid, [In(), Optional(), DefaultParameterValue(1)] int fOwning, [In(), Optional()][MarshalAs(UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant] object PropertyDefCollection, [In()] int SortOn = -1);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewROCollection GetParentROCollection([In()] ref GUIDVB Role, [In()] ref GUIDVB SortingRole, [In(), Optional(), DefaultParameterValue(1)] int fOwning, [In(), Optional()][MarshalAs(UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant] object PropertyDefCollection, [In()] int SortOn = -1);
        /// <summary>
        /// The combined variants start with a uint ulNumCollections ahead of a single ref Role,
        /// then follow the same optional tail as GetChildCollection.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewCollection GetCombinedChildrenCollection([In()] uint ulNumCollections, [In()] ref GUIDVB Role, [In()] ref System.Guid iid, [In(), Optional(), DefaultParameterValue(1)] int fOwning, [In(), Optional()][MarshalAs(UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant] object PropertyDefCollection, [In()] int SortOn = -1);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewROCollection GetCombinedChildrenROCollection([In()] uint ulNumCollections, [In()] ref GUIDVB Role, [In()] ref System.Guid iid, [In(), Optional(), DefaultParameterValue(1)] int fOwning, [In(), Optional()][MarshalAs(UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant] object PropertyDefCollection, [In()] int SortOn = -1);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewCollection GetCombinedParentsCollection([In()] uint ulNumCollections, [In()] ref GUIDVB Role, [In()] ref System.Guid iid, [In(), Optional(), DefaultParameterValue(1)] int fOwning, [In(), Optional()][MarshalAs(UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant] object PropertyDefCollection, [In()] int SortOn = -1);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewROCollection GetCombinedParentsROCollection([In()] uint ulNumCollections, [In()] ref GUIDVB Role, [In()] ref System.Guid iid, [In(), Optional(), DefaultParameterValue(1)] int fOwning, [In(), Optional()][MarshalAs(UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant] object PropertyDefCollection, [In()] int SortOn = -1);
        /// <summary>
        /// Both return BSTR names; the display-name variant takes a full display name and an
        /// optional partial one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueChildName([In()] ref GUIDVB Role, [MarshalAs(UnmanagedType.BStr), In()] string Name);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueChildDisplayName([In()] ref GUIDVB Role, [MarshalAs(UnmanagedType.BStr), In()] string bstrFullDisplayName, [MarshalAs(UnmanagedType.BStr), In()] string bstrPartialDisplayName = "");
        /// <summary>
        /// The deleted-child members chain by type: GetDeletedChildren takes a Role and yields an
        /// IEnumAMLINK, GetDeletedChildObject takes an AMLINK by ref and returns an IAMObject, and
        /// UnDeleteChild takes a Role with such an IAMObject.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumAMLINK GetDeletedChildren([In()] ref GUIDVB Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetDeletedChildObject([In()] ref AMLINK lpamDeletedLink);
        void UnDeleteChild([In()] ref GUIDVB Role, [MarshalAs(UnmanagedType.Interface), In()] IAMObject lpAMDeletedChildObject);
        void EndNewStorageVersion([MarshalAs(UnmanagedType.Interface), In()] AMStorage lpAMStorage, [In()] int fAbort);
        void DeleteLinkRelation([MarshalAs(UnmanagedType.Interface), In()] IAMObject LinkObject, [MarshalAs(UnmanagedType.Interface), In()] IAMObject ChildObject, [In()] ref GUIDVB Role);
        void RemoveUniqueChild([In()] ref GUIDVB rroleid);
        void DisconnectFromUniqueParent([In()] ref GUIDVB rroleid);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject CreateCopyWithNonOwningLinks();
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetFirstParent([In()] ref GUIDVB rroleid);
        /// <summary>
        /// ChangeClass takes the new AMClass as an interface pointer; the Class property above
        /// reads the current one.
        /// </summary>
        void ChangeClass([MarshalAs(UnmanagedType.Interface), In()] AMClass lpNewClass);
        /// <summary>
        /// Unlike GetStream, GetWritableStream has no grfMode and takes a BSTR password; the stream
        /// again comes back as IUnknown, to be cast to the interface named by riidStream.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetWritableStream([MarshalAs(UnmanagedType.Interface), In()] AMStorage AMStorage, [In()] ref System.Guid riidStream, [MarshalAs(UnmanagedType.BStr), In()] string bstrPassWord);
        void EndNewVersionEx([In()] int fAbort, [In()] int fIsolate);
        void CheckStorageSecurity([MarshalAs(UnmanagedType.Interface), In()] AMStorage lpAMStorage, [In()] int fNeedWriteAccess);
        /// <summary>
        /// C# cannot declare a named property with parameters, so this indexed property appears as
        /// a method named get_NextSequenceNumber; DAMObject.ResetSequence takes the same kind of
        /// SequenceName with an int value.
        /// </summary>
        int get_NextSequenceNumber([MarshalAs(UnmanagedType.BStr), In()] string SequenceName);

    }

    // Rebuilt from the interface list of AMObjectClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMExtendedObject
    {
        /// <summary>
        /// Apart from LongID, ShortID and Versions, each member here also appears on IAMObject with
        /// the same signature, though in another order. IAMExtendedObject does not derive from
        /// IAMObject, so an IAMObject reference needs a cast to reach these three members.
        /// </summary>
        string LongID { get; }
        GUIDVB ShortID { get; }
        AMClass Class { get; }
        object LaunchedLogicExtensions { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertyCollection LoadProperties([MarshalAs(UnmanagedType.Interface), In()] AMPropertySet PropertySet);
        void SaveProperties([MarshalAs(UnmanagedType.Interface), In()] AMPropertyCollection PropertyCollection);
        void AddRelation([MarshalAs(UnmanagedType.Interface), In()] IAMObject LinkObject, [MarshalAs(UnmanagedType.Interface), In()] IAMObject ChildObject, [In()] ref GUIDVB Role, [In()] int fOwning = 1);
        void AddRelationByID([In()] ref GUIDVB LinkObjectID, [In()] ref GUIDVB ChildObjectID, [In()] ref GUIDVB Role, [In()] int fOwning = 1);
        void DeleteRelation([MarshalAs(UnmanagedType.Interface), In()] IAMObject ChildObject, [In()] ref GUIDVB Role);
        void DeleteRelationByID([In()] ref GUIDVB ChildObjectID, [In()] ref GUIDVB Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumAMLINK GetChildren([In()] ref GUIDVB Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumAMLINK GetParents([In()] ref GUIDVB Role);
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetStream([MarshalAs(UnmanagedType.Interface), In()] AMStorage AMStorage, [In()] uint grfMode, [In()] ref System.Guid riidStream);
        IAMObjectQuery NewQuery { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetUniqueParent([In()] ref GUIDVB rroleid);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetUniqueChild([In()] ref GUIDVB rroleid);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetUniqueParentLink([In()] ref GUIDVB rroleid);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetUniqueChildLink([In()] ref GUIDVB rroleid);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetLinkParent([In()] ref GUIDVB rroleid);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetLinkChild([In()] ref GUIDVB rroleid);
        uint GetParentCount([In()] ref GUIDVB rroleid);
        uint GetChildCount([In()] ref GUIDVB rroleid);
        int IsLinkObject([In()] ref GUIDVB rroleid);
        string Name { get; set; }
        string DisplayName { get; set; }
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject CreateCopy([MarshalAs(UnmanagedType.BStr), In()] string CopyLinkWithParentProperty = "");
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject CreateCopyInSection([MarshalAs(UnmanagedType.Interface), In()] IAMSection lpAMSection);
        GUIDVB CreateNewVersion();
        void FreezeVersion();
        GUIDVB BeginNewVersion();
        void EndNewVersion([In()] int fAbort);
        IEnumAMLINK Versions { get; }
        void RestoreVersion([MarshalAs(UnmanagedType.Interface), In()] IAMObject lpVersionObject);
        AMOBJECTFLAGS Flags { get; }
        void CopyDataOf([MarshalAs(UnmanagedType.Interface), In()] IAMObject lpAMObject);
        System.DateTime EffectivityStartDate { get; }
        System.DateTime EffectivityEndDate { get; }
        IAMSection AMSection { get; }
        object LaunchedObject { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetChildWithAttribute([In()] ref GUIDVB rroleid, [MarshalAs(UnmanagedType.BStr), In()] string bstrAttrName, [MarshalAs(UnmanagedType.Struct), In()] ref object lpValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetChildWithName([In()] ref GUIDVB rroleid, [MarshalAs(UnmanagedType.BStr), In()] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetChildWithDisplayName([In()] ref GUIDVB rroleid, [MarshalAs(UnmanagedType.BStr), In()] string DisplayName);
        int HasChildWithAttribute([In()] ref GUIDVB rroleid, [MarshalAs(UnmanagedType.BStr), In()] string bstrAttrName, [MarshalAs(UnmanagedType.Struct), In()] ref object lpValue, [In(), Optional(), DefaultParameterValue(0)] int fContextIndependent, [In(), Optional()] ref GUIDVB lpIgnoreChildID);
        int HasChildWithName([In()] ref GUIDVB rroleid, [MarshalAs(UnmanagedType.BStr), In()] string Name, [In(), Optional(), DefaultParameterValue(0)] int fContextIndependent, [In(), Optional()] ref GUIDVB lpIgnoreChildID);
        int HasChildWithDisplayName([In()] ref GUIDVB rroleid, [MarshalAs(UnmanagedType.BStr), In()] string DisplayName, [In(), Optional(), DefaultParameterValue(0)] int fContextIndependent, [In(), Optional()] ref GUIDVB lpIgnoreChildID);
        int IsChild([MarshalAs(UnmanagedType.Interface), In()] IAMObject lpAMObject, [In()] ref GUIDVB rroleid);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewCollection GetChildCollection([In()] ref GUIDVB Role, [In()] ref GUIDVB SortingRole, [In()] ref System.Guid iid, [In(), Optional(), DefaultParameterValue(1)] int fOwning, [In(), Optional()][MarshalAs(UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant] object PropertyDefCollection, [In()] int SortOn = -1);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewROCollection GetChildROCollection([In()] ref GUIDVB Role, [In()] ref GUIDVB SortingRole, [In(), Optional(), DefaultParameterValue(1)] int fOwning, [In(), Optional()][MarshalAs(UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant] object PropertyDefCollection, [In()] int SortOn = -1);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewCollection GetParentCollection([In()] ref GUIDVB Role, [In()] ref GUIDVB SortingRole, [In()] ref System.Guid iid, [In(), Optional(), DefaultParameterValue(1)] int fOwning, [In(), Optional()][MarshalAs(UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant] object PropertyDefCollection, [In()] int SortOn = -1);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewROCollection GetParentROCollection([In()] ref GUIDVB Role, [In()] ref GUIDVB SortingRole, [In(), Optional(), DefaultParameterValue(1)] int fOwning, [In(), Optional()][MarshalAs(UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant] object PropertyDefCollection, [In()] int SortOn = -1);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewCollection GetCombinedChildrenCollection([In()] uint ulNumCollections, [In()] ref GUIDVB Role, [In()] ref System.Guid iid, [In(), Optional(), DefaultParameterValue(1)] int fOwning, [In(), Optional()][MarshalAs(UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant] object PropertyDefCollection, [In()] int SortOn = -1);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewROCollection GetCombinedChildrenROCollection([In()] uint ulNumCollections, [In()] ref GUIDVB Role, [In()] ref System.Guid iid, [In(), Optional(), DefaultParameterValue(1)] int fOwning, [In(), Optional()][MarshalAs(UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant] object PropertyDefCollection, [In()] int SortOn = -1);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewCollection GetCombinedParentsCollection([In()] uint ulNumCollections, [In()] ref GUIDVB Role, [In()] ref System.Guid iid, [In(), Optional(), DefaultParameterValue(1)] int fOwning, [In(), Optional()][MarshalAs(UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant] object PropertyDefCollection, [In()] int SortOn = -1);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewROCollection GetCombinedParentsROCollection([In()] uint ulNumCollections, [In()] ref GUIDVB Role, [In()] ref System.Guid iid, [In(), Optional(), DefaultParameterValue(1)] int fOwning, [In(), Optional()][MarshalAs(UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant] object PropertyDefCollection, [In()] int SortOn = -1);
        GUIDVB VersionID { get; }
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueChildName([In()] ref GUIDVB Role, [MarshalAs(UnmanagedType.BStr), In()] string Name);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueChildDisplayName([In()] ref GUIDVB Role, [MarshalAs(UnmanagedType.BStr), In()] string bstrFullDisplayName, [MarshalAs(UnmanagedType.BStr), In()] string bstrPartialDisplayName = "");
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumAMLINK GetDeletedChildren([In()] ref GUIDVB Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject GetDeletedChildObject([In()] ref AMLINK lpamDeletedLink);
        void UnDeleteChild([In()] ref GUIDVB Role, [MarshalAs(UnmanagedType.Interface), In()] IAMObject lpAMDeletedChildObject);
        int VersionCount { get; }
        void DBLock();
        int ExistsInParentContext { get; }
        bool CanBeginNewVersion { get; }
        void BeginNewStorageVersion([MarshalAs(UnmanagedType.Interface), In()] AMStorage lpAMStorage);
        void EndNewStorageVersion([MarshalAs(UnmanagedType.Interface), In()] AMStorage lpAMStorage, [In()] int fAbort);
        void DeleteLinkRelation([MarshalAs(UnmanagedType.Interface), In()] IAMObject LinkObject, [MarshalAs(UnmanagedType.Interface), In()] IAMObject ChildObject, [In()] ref GUIDVB Role);
        void CompressStream([MarshalAs(UnmanagedType.Interface), In()] AMStorage Storage, [In()] bool Compress);
        bool IsStreamCompressed([MarshalAs(UnmanagedType.Interface), In()] AMStorage Storage);
        void RemoveUniqueChild([In()] ref GUIDVB rroleid);
        void DisconnectFromUniqueParent([In()] ref GUIDVB rroleid);
    }

    // Rebuilt from the interface list of AMObjectClass; its IID and DispIds are not known, so it carries none.
    public partial interface DAMObject2 : DAMObject
    {
        /// <summary>
        /// DAMObject2 redeclares many of DAMObject's methods, hiding them for DAMObject2
        /// references, and adds the properties DAMObject lacks, such as ObjectID, Class, Name,
        /// VersionID and Flags. The AMObject declaration derives only from DAMObject, so reading
        /// Name from an AMObject reference needs a cast to DAMObject2.
        /// </summary>
        string ObjectID { get; }
        AMClass Class { get; }
        object LaunchedLogicExtensions { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertyCollection LoadProperties([MarshalAs(UnmanagedType.Interface), In()] AMPropertySet PropertySet);
        void SaveProperties([MarshalAs(UnmanagedType.Interface), In()] AMPropertyCollection PropertyCollection);
        /// <summary>
        /// Role is a BSTR name here and Owning is a bool defaulting to true, where IAMObject uses a
        /// GUIDVB role and int fOwning = 1.
        /// </summary>
        void AddRelation([MarshalAs(UnmanagedType.Interface), In()] AMObject LinkObject, [MarshalAs(UnmanagedType.Interface), In()] AMObject ChildObject, [MarshalAs(UnmanagedType.BStr), In()] string Role, [In()] bool Owning = true);
        void DeleteRelation([MarshalAs(UnmanagedType.Interface), In()] AMObject ChildObject, [MarshalAs(UnmanagedType.BStr), In()] string Role);
        /// <summary>
        /// Enumerators come back as AMEnumerator, which declares no members, in place of the
        /// IEnumAMLINK that IAMObject returns.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMEnumerator GetChildObjectEnumerator([MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMEnumerator GetParentObjectEnumerator([MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMEnumerator GetChildLinkEnumerator([MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMEnumerator GetParentLinkEnumerator([MarshalAs(UnmanagedType.BStr), In()] string Role);
        AMObjectQuery NewQuery { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject GetUniqueParent([MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject GetUniqueChild([MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject GetUniqueParentLink([MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject GetUniqueChildLink([MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject GetLinkParent([MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject GetLinkChild([MarshalAs(UnmanagedType.BStr), In()] string Role);
        int GetParentCount([MarshalAs(UnmanagedType.BStr), In()] string Role);
        int GetChildCount([MarshalAs(UnmanagedType.BStr), In()] string Role);
        bool IsLinkObject([MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetStream([MarshalAs(UnmanagedType.Interface), In()] AMStorage AMStorage, [In()] int grfMode);
        string Name { get; set; }
        string DisplayName { get; set; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject CreateCopy([MarshalAs(UnmanagedType.BStr), In()] string CopyLinkWithParentProperty = "");
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject CreateCopyInSection([MarshalAs(UnmanagedType.Interface), In()] AMSection Section);
        /// <summary>
        /// CreateNewVersion returns nothing here and BeginNewVersion returns a BSTR, and VersionID
        /// below is a string too, where IAMObject uses GUIDVB for all three.
        /// </summary>
        void CreateNewVersion();
        void FreezeVersion();
        [return: MarshalAs(UnmanagedType.BStr)]
        string BeginNewVersion();
        /// <summary>
        /// EndNewVersion takes a bool fAbort here and an int in IAMObject.
        /// </summary>
        void EndNewVersion([In()] bool fAbort);
        AMEnumerator VersionEnumerator { get; }
        void RestoreVersion([MarshalAs(UnmanagedType.Interface), In()] AMObject VersionObject);
        AMOBJECTFLAGS Flags { get; }
        void CopyDataOf([MarshalAs(UnmanagedType.Interface), In()] AMObject Object);
        System.DateTime EffectivityStartDate { get; }
        System.DateTime EffectivityEndDate { get; }
        AMSection AMSection { get; }
        object LaunchedObject { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject GetChildWithAttribute([MarshalAs(UnmanagedType.BStr), In()] string Role, [MarshalAs(UnmanagedType.BStr), In()] string AttributeName, [MarshalAs(UnmanagedType.Struct), In()] ref object Value);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject GetChildWithName([MarshalAs(UnmanagedType.BStr), In()] string Role, [MarshalAs(UnmanagedType.BStr), In()] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject GetChildWithDisplayName([MarshalAs(UnmanagedType.BStr), In()] string Role, [MarshalAs(UnmanagedType.BStr), In()] string DisplayName);
        /// <summary>
        /// ContextIndependent is a required bool here, and there is no ignore-child argument,
        /// unlike the int-returning IAMObject checks.
        /// </summary>
        bool HasChildWithAttribute([MarshalAs(UnmanagedType.BStr), In()] string Role, [MarshalAs(UnmanagedType.BStr), In()] string AttributeName, [MarshalAs(UnmanagedType.Struct), In()] ref object Value, [In()] bool ContextIndependent);
        bool HasChildWithName([MarshalAs(UnmanagedType.BStr), In()] string Role, [MarshalAs(UnmanagedType.BStr), In()] string Name, [In()] bool ContextIndependent);
        bool HasChildWithDisplayName([MarshalAs(UnmanagedType.BStr), In()] string Role, [MarshalAs(UnmanagedType.BStr), In()] string DisplayName, [In()] bool ContextIndependent);
        bool IsChild([MarshalAs(UnmanagedType.Interface), In()] AMObject Object, [MarshalAs(UnmanagedType.BStr), In()] string Role);
        string VersionID { get; }
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueChildName([MarshalAs(UnmanagedType.BStr), In()] string Role, [MarshalAs(UnmanagedType.BStr), In()] string Name);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueChildDisplayName([MarshalAs(UnmanagedType.BStr), In()] string Role, [MarshalAs(UnmanagedType.BStr), In()] string FullDisplayName, [MarshalAs(UnmanagedType.BStr), In()] string PartialDisplayName = "");
        [return: MarshalAs(UnmanagedType.Interface)]
        AMEnumerator GetDeletedChildrenEnumerator([MarshalAs(UnmanagedType.BStr), In()] string Role);
        /// <summary>
        /// A deleted child is named by an AMLinkInfo interface here rather than by an AMLINK struct
        /// passed by ref.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject GetDeletedChildObject([MarshalAs(UnmanagedType.Interface), In()] AMLinkInfo DeletedChildLink);
        void UnDeleteChild([MarshalAs(UnmanagedType.BStr), In()] string Role, [MarshalAs(UnmanagedType.Interface), In()] AMObject DeletedChildObject);
        int VersionCount { get; }
        void DBLock();
        bool ExistsInParentContext { get; }
        bool CanBeginNewVersion { get; }
        void BeginNewStorageVersion([MarshalAs(UnmanagedType.Interface), In()] AMStorage lpAMStorage);
        void EndNewStorageVersion([MarshalAs(UnmanagedType.Interface), In()] AMStorage AMStorage, [In()] bool Abort);
        void DeleteLinkRelation([MarshalAs(UnmanagedType.Interface), In()] AMObject LinkObject, [MarshalAs(UnmanagedType.Interface), In()] AMObject ChildObject, [MarshalAs(UnmanagedType.BStr), In()] string Role);
        void CompressStream([MarshalAs(UnmanagedType.Interface), In()] AMStorage Storage, [In()] bool Compress);
        bool IsStreamCompressed([MarshalAs(UnmanagedType.Interface), In()] AMStorage Storage);
        void RemoveUniqueChild([MarshalAs(UnmanagedType.BStr), In()] string Role);
        void DisconnectFromUniqueParent([MarshalAs(UnmanagedType.BStr), In()] string Role);
    }

    // Coclass interface of AMObjectClass, rebuilt from its interface list; the IID of DAMObject is not known, so it carries none.
    [CoClass(typeof(AMObjectClass))]
    public partial interface AMObject : DAMObject
    {
    }

    // Coclass interface of AMContextClass: IID of its default interface IAMContext.
    [ComImport, Guid("77CB6B11-B4AD-21D0-A75C-002018345407"), CoClass(typeof(AMContextClass))]
    public partial interface AMContext : IAMContext
    {
    }

    // Coclass interface of AMTableViewROCollectionClass, rebuilt from its interface list; the IID of IAMTableViewROCollection is not known, so it carries none.
    [CoClass(typeof(AMTableViewROCollectionClass))]
    public partial interface AMTableViewROCollection : IAMTableViewROCollection
    {
    }

    // Coclass interface of AMTableViewCollectionClass, rebuilt from its interface list; the IID of IAMTableViewCollection is not known, so it carries none.
    [CoClass(typeof(AMTableViewCollectionClass))]
    public partial interface AMTableViewCollection : IAMTableViewCollection, IAMTableViewCollectionEvents_Event
    {
    }

    // Coclass interface of AMComRefClass: IID of its default interface IAMComRef.
    [ComImport, Guid("68CB6CCE-B4AD-11D0-A75C-002018345407"), CoClass(typeof(AMComRefClass))]
    public partial interface AMComRef : IAMComRef
    {
    }

    // Rebuilt from the interface list of AMMetaStoreClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMMetaStore5 : IAMMetaStore4
    {
        /// <summary>
        /// IAMMetaStore5 repeats all of IAMMetaStore4's members in the same order and adds only
        /// GetRoutedPropertyDefWithName; each repeat hides the inherited member of the same
        /// signature for IAMMetaStore5 references.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMClass NewClass([MarshalAs(UnmanagedType.BStr), In] string Name);
        /// <summary>
        /// UI and logic extensions are created and found as AMComRef, the coclass interface derived
        /// from IAMComRef, while classes and property sets have their own types.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMComRef NewUIExtension([MarshalAs(UnmanagedType.BStr), In] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMComRef NewLogicExtension([MarshalAs(UnmanagedType.BStr), In] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertySet NewPropertySet([MarshalAs(UnmanagedType.BStr), In] string Name);
        AMTableViewCollection Classes { get; }
        AMTableViewCollection UIExtensions { get; }
        AMTableViewCollection LogicExtensions { get; }
        AMTableViewCollection PropertySets { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMClass GetClassWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMComRef GetUIExtensionWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMComRef GetLogicExtensionWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertySet GetPropertySetWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
        /// <summary>
        /// MetaStoreHost is a read-only object, while MetaStoreHostCOMClass is a settable string,
        /// the same pairing IAMSection has for SectionHost and SectionHostCOMClass.
        /// </summary>
        object MetaStoreHost { get; }
        string MetaStoreHostCOMClass { get; set; }
        /// <summary>
        /// GetUIExtensionsWithTypeID and AllPropertyDefs return the read-only collection type,
        /// which has Count, Item, get_Tag and enumeration but no Add, Remove or Move.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewROCollection GetUIExtensionsWithTypeID([MarshalAs(UnmanagedType.BStr), In] string TypeID);
        AMTableViewROCollection AllPropertyDefs { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMLookupList NewLookupList([MarshalAs(UnmanagedType.BStr), In] string Name);
        AMTableViewCollection LookupLists { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMLookupList GetLookupListWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMComplexLookupList NewComplexLookupList([MarshalAs(UnmanagedType.BStr), In] string Name);
        AMTableViewCollection ComplexLookupLists { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMComplexLookupList GetComplexLookupListWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
        /// <summary>
        /// UseRoleBasedSecurity and UseVisibilityFiltering are bool switches with setters; the
        /// privilege and user-role collections are on IAMRoleBasedSecurityDefinition.
        /// </summary>
        bool UseRoleBasedSecurity { get; set; }
        /// <summary>
        /// StandardBehavior looks up by BSTR Name and returns an AMComRef, like the extension
        /// lookups.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMComRef StandardBehavior([MarshalAs(UnmanagedType.BStr), In] string Name);
        bool UseVisibilityFiltering { get; set; }
        /// <summary>
        /// TypeOfRoutedProperty defaults to ROUTEDPROPTYPE.RPT_DOCUMENTS, so
        /// GetRoutedPropertyDefWithName(name) and GetRoutedPropertyDefWithName(name,
        /// ROUTEDPROPTYPE.RPT_DOCUMENTS) make the same call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertyDef GetRoutedPropertyDefWithName([MarshalAs(UnmanagedType.BStr), In] string Name, [In] ROUTEDPROPTYPE TypeOfRoutedProperty = ROUTEDPROPTYPE.RPT_DOCUMENTS);
    }

    // Rebuilt from the interface list of AMMetaStoreClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMMetaStore4 : IAMMetaStore3
    {
        /// <summary>
        /// IAMMetaStore4 repeats the members the IAMMetaStore3 declaration lists and interleaves
        /// eleven more, for UI and logic extensions, the metastore host, all property definitions,
        /// security switches and standard behaviors.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMClass NewClass([MarshalAs(UnmanagedType.BStr), In] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMComRef NewUIExtension([MarshalAs(UnmanagedType.BStr), In] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMComRef NewLogicExtension([MarshalAs(UnmanagedType.BStr), In] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertySet NewPropertySet([MarshalAs(UnmanagedType.BStr), In] string Name);
        AMTableViewCollection Classes { get; }
        AMTableViewCollection UIExtensions { get; }
        AMTableViewCollection LogicExtensions { get; }
        AMTableViewCollection PropertySets { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMClass GetClassWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMComRef GetUIExtensionWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMComRef GetLogicExtensionWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertySet GetPropertySetWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
        object MetaStoreHost { get; }
        string MetaStoreHostCOMClass { get; set; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewROCollection GetUIExtensionsWithTypeID([MarshalAs(UnmanagedType.BStr), In] string TypeID);
        AMTableViewROCollection AllPropertyDefs { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMLookupList NewLookupList([MarshalAs(UnmanagedType.BStr), In] string Name);
        AMTableViewCollection LookupLists { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMLookupList GetLookupListWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMComplexLookupList NewComplexLookupList([MarshalAs(UnmanagedType.BStr), In] string Name);
        AMTableViewCollection ComplexLookupLists { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMComplexLookupList GetComplexLookupListWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
        bool UseRoleBasedSecurity { get; set; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMComRef StandardBehavior([MarshalAs(UnmanagedType.BStr), In] string Name);
        bool UseVisibilityFiltering { get; set; }
    }

    // Coclass interface of AMComplexLookupListLevelClass: IID of its default interface IAMComplexLookupListLevel.
    [ComImport, Guid("77CB6D0D-B4AD-11D1-A75C-002018345407"), CoClass(typeof(AMComplexLookupListLevelClass))]
    public partial interface AMComplexLookupListLevel : IAMComplexLookupListLevel
    {
    }

    // Coclass interface of AMObjectQueryClass: IID of its default interface DAMObjectQuery.
    [ComImport, Guid("B34AA9B1-B4A7-41D6-A75B-002018345407"), CoClass(typeof(AMObjectQueryClass))]
    public partial interface AMObjectQuery : DAMObjectQuery
    {
    }

    // Coclass interface of AMMetaStoreClass: IID of its default interface IAMMetaStore.
    [ComImport, Guid("67CB6C96-B4AD-11D0-A75C-002018345407"), CoClass(typeof(AMMetaStoreClass))]
    public partial interface AMMetaStore : IAMMetaStore
    {
    }

    // Coclass interface of AMComplexLookupListBranchClass: IID of its default interface IAMComplexLookupListBranch.
    [ComImport, Guid("77CB6D0E-B4AD-11D1-A75C-002018345407"), CoClass(typeof(AMComplexLookupListBranchClass))]
    public partial interface AMComplexLookupListBranch : IAMComplexLookupListBranch
    {
    }

    // Coclass interface of AMPropertySetClass, rebuilt from its interface list; the IID of IAMPropertySet is not known, so it carries none.
    [CoClass(typeof(AMPropertySetClass))]
    public partial interface AMPropertySet : IAMPropertySet
    {
    }

    // Coclass interface of AMPropertyDefClass: IID of its default interface DAMPropertyDef.
    [ComImport, Guid("68CB6CC0-B4AD-11D1-A75C-002018345407"), CoClass(typeof(AMPropertyDefClass))]
    public partial interface AMPropertyDef : DAMPropertyDef
    {
    }

    // Coclass interface of AMPropertyClass: IID of its default interface DAMProperty.
    [ComImport, Guid("68CB6CC1-B4AD-11D0-A75C-002018345407"), CoClass(typeof(AMPropertyClass))]
    public partial interface AMProperty : DAMProperty
    {
    }

    // Coclass interface of AMPropertyCollectionClass: IID of its default interface DAMPropertyCollection.
    [ComImport, Guid("68CB6CC4-B4AD-11D0-A75C-002018345407"), CoClass(typeof(AMPropertyCollectionClass))]
    public partial interface AMPropertyCollection : DAMPropertyCollection, IAMPropertyEvents_Event
    {
    }

    // Rebuilt from the interface lists of AMTableViewCollectionClass, AMTableViewROCollectionClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMTableView
    {
        // The row accessors the collection classes declare without DispIds (vtable only), and the
        // counts and cache switch that 015's table view reads.
        int RowCount { get; }
        /// <summary>
        /// Where this interface is bound by vtable, declaration order fixes each slot: RowCount,
        /// ColumnCount, the get and set of CacheResults, then the four row methods, so inserting or
        /// moving a member shifts every later slot.
        /// </summary>
        int ColumnCount { get; }
        bool CacheResults { get; set; }
        /// <summary>
        /// GetRowColumn returns one cell as a VARIANT, and GetRowAMID and GetRowClassID return
        /// per-row BSTR identifiers; all index by int row.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetRowColumn([In] int row, [In] int column);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRowAMID([In] int row);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRowClassID([In] int row);
        /// <summary>
        /// GetMultipleRowColumns fetches a block in one call as a single VARIANT, e.g. StartRow 10
        /// and NumberOfRows 5 cover rows 10 through 14, in place of separate GetRowColumn calls per
        /// cell.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetMultipleRowColumns([In] int StartRow, [In] int NumberOfRows);
    }

    // Rebuilt from the interface list of AMPropertySetClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMPropertySet3 : IAMPropertySet2
    {
        /// <summary>
        /// IAMPropertySet3 repeats IAMPropertySet2's seven members and adds NewPropertyDefEx, which
        /// IAMPropertySet also declares; the redeclaration hides the IAMPropertySet one for
        /// IAMPropertySet3 references.
        /// </summary>
        string Name { get; }
        string DisplayName { get; set; }
        string ObjectID { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertyDef GetPropertyDefWithName([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertyDef NewPropertyDef([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] AMPROPERTYEFFECTIVITYTYPES PropertyEffectivityType);
        AMTableViewCollection PropertyDefs { get; }
        /// <summary>
        /// The custom marshaler turns the COM enumerator into System.Collections.IEnumerator, and
        /// since C# foreach binds to any accessible GetEnumerator method, foreach works directly on
        /// an IAMPropertySet3 reference, with each item typed object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();
        /// <summary>
        /// NewPropertyDefEx adds an AMPROPERTYTYPES argument to NewPropertyDef's name and
        /// effectivity type; DAMPropertyDef2.Type reads and writes the same enum.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertyDef NewPropertyDefEx([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] AMPROPERTYEFFECTIVITYTYPES PropertyEffectivityType, [In] AMPROPERTYTYPES Type);
    }

    // Coclass interface of AMComplexLookupListClass: IID of its default interface IAMComplexLookupList.
    [ComImport, Guid("77CB6D0C-B4AD-11D2-A75C-002018345407"), CoClass(typeof(AMComplexLookupListClass))]
    public partial interface AMComplexLookupList : IAMComplexLookupList
    {
    }

    // Rebuilt from the interface list of AMPropertySetClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMPropertySet2 : IAMPropertySet
    {
        /// <summary>
        /// Name and ObjectID are read-only and DisplayName is settable. IAMPropertySet, which
        /// AMPropertySet derives from, has none of these, so reading Name from an AMPropertySet
        /// reference needs a cast to IAMPropertySet2.
        /// </summary>
        string Name { get; }
        string DisplayName { get; set; }
        string ObjectID { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertyDef GetPropertyDefWithName([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertyDef NewPropertyDef([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] AMPROPERTYEFFECTIVITYTYPES PropertyEffectivityType);
        AMTableViewCollection PropertyDefs { get; }
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();
    }

    // Rebuilt from the interface list of AMObjectClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMRoleBasedSecuredObject3 : IAMRoleBasedSecuredObject2
    {
        /// <summary>
        /// IAMRoleBasedSecuredObject3 repeats IAMRoleBasedSecuredObject2's five members and adds
        /// IsPrivilegeGrantedToUser.
        /// </summary>
        bool HasPrivilege([MarshalAs(UnmanagedType.BStr), In()] string PrivilegeName);
        /// <summary>
        /// Privileges here is the read-only collection type, whereas
        /// IAMRoleBasedSecurityDefinition.Privileges returns AMTableViewCollection, which has Add
        /// and Remove.
        /// </summary>
        AMTableViewROCollection Privileges { get; }
        bool UserHasPrivilege([MarshalAs(UnmanagedType.BStr), In()] string UserName, [MarshalAs(UnmanagedType.BStr), In()] string PrivilegeName);
        bool UserHasRole([MarshalAs(UnmanagedType.BStr), In()] string UserName, [MarshalAs(UnmanagedType.BStr), In()] string RoleName);
        IAMObject EnclosureObject { get; }

        /// <summary>
        /// Only PrivilegeName is required; left out, UserName is passed as an empty BSTR and lFlags
        /// as 0.
        /// </summary>
        bool IsPrivilegeGrantedToUser([MarshalAs(UnmanagedType.BStr), In()] string PrivilegeName, [MarshalAs(UnmanagedType.BStr), In()] string UserName = "", [In()] int lFlags = 0);
    }

    // Rebuilt from the interface list of AMObjectClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMRoleBasedSecuredObject2 : IAMRoleBasedSecuredObject
    {
        /// <summary>
        /// IAMRoleBasedSecuredObject2 repeats the three checks of IAMRoleBasedSecuredObject and
        /// adds Privileges and EnclosureObject.
        /// </summary>
        bool HasPrivilege([MarshalAs(UnmanagedType.BStr), In()] string PrivilegeName);
        AMTableViewROCollection Privileges { get; }
        bool UserHasPrivilege([MarshalAs(UnmanagedType.BStr), In()] string UserName, [MarshalAs(UnmanagedType.BStr), In()] string PrivilegeName);
        bool UserHasRole([MarshalAs(UnmanagedType.BStr), In()] string UserName, [MarshalAs(UnmanagedType.BStr), In()] string RoleName);
        /// <summary>
        /// AMObjectClass implements EnclosureObject explicitly, so on that class it is reached only
        /// through this interface type.
        /// </summary>
        IAMObject EnclosureObject { get; }

    }

    // Coclass interface of AMUserRoleClass, rebuilt from its interface list; the IID of IAMUserRole is not known, so it carries none.
    [CoClass(typeof(AMUserRoleClass))]
    public partial interface AMUserRole : IAMUserRole
    {
    }

    // Coclass interface of AMSafePropertyClass: IID of its default interface DAMSafeProperty.
    [ComImport, Guid("68CB6CC2-B4AD-11D0-A75C-002018345407"), CoClass(typeof(AMSafePropertyClass))]
    public partial interface AMSafeProperty : DAMSafeProperty
    {
    }

    // Rebuilt from the interface lists of AMContextClass, AMObjectClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMRoleBasedEnclosure
    {
        /// <summary>
        /// NewAssignment takes a user or group name as a BSTR plus an AMUserRole and returns an
        /// AMUserRoleAssignment, whose Name, Enclosure and UserRole are read-only.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMUserRoleAssignment NewAssignment([MarshalAs(UnmanagedType.BStr), In()] string UserOrUsergroup, [MarshalAs(UnmanagedType.Interface), In()] AMUserRole UserRole);
        /// <summary>
        /// ReplaceAssignments takes another IAMRoleBasedEnclosure as its argument, so any
        /// enclosure, context or object alike, can be passed.
        /// </summary>
        void ReplaceAssignments([MarshalAs(UnmanagedType.Interface), In()] IAMRoleBasedEnclosure Enclosure);
        void PropagateAssignments();
        AMTableViewCollection Assignments { get; }
        bool InheritFromParent { get; set; }
    }

    // Rebuilt from the interface list of AMObjectClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMObject2 : IAMObject
    {
        /// <summary>
        /// DBLockWithTimeOut repeats IAMObject's declaration with the same signature, so it hides
        /// that one for IAMObject2 references; LockedBy is an untyped object and IsSaved an int.
        /// </summary>
        void DBLockWithTimeOut([In()] int TimeOut);
        object LockedBy { get; }
        int IsSaved { get; }
    }

    // Coclass interface of AMPrivilegeClass, rebuilt from its interface list; the IID of IAMPrivilege is not known, so it carries none.
    [CoClass(typeof(AMPrivilegeClass))]
    public partial interface AMPrivilege : IAMPrivilege
    {
    }

    // Coclass interface of AMDataStoreClass: IID of its default interface DAMDataStore.
    [ComImport, Guid("67CB6C01-B4AD-21D1-A75C-002018345407"), CoClass(typeof(AMDataStoreClass))]
    public partial interface AMDataStore : DAMDataStore
    {
    }

    // Rebuilt from the interface list of ICUserDBHostClass; its IID and DispIds are not known, so it carries none.
    public partial interface IICUserDB
    {
        /// <summary>
        /// Users are created from a BSTR but fetched and deleted by a VARIANT passed by ref, so the
        /// key sits in an object variable, e.g. object key = 42; db.GetUser(ref key).
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IICUser CreateUser([In][MarshalAs(UnmanagedType.BStr)] string WorkList);
        [return: MarshalAs(UnmanagedType.Interface)]
        IICUser GetUser([In][MarshalAs(UnmanagedType.Struct)] ref object WorkListOrID);
        void DeleteUser([In][MarshalAs(UnmanagedType.Struct)] ref object WorkListOrID);
        /// <summary>
        /// Groups follow the same shape: CreateGroup takes a BSTR name, and GetGroup and
        /// DeleteGroup take a ref VARIANT.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IICGroup CreateGroup([In][MarshalAs(UnmanagedType.BStr)] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        IICGroup GetGroup([In][MarshalAs(UnmanagedType.Struct)] ref object NameOrID);
        void DeleteGroup([In][MarshalAs(UnmanagedType.Struct)] ref object NameOrID);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetWorkList([In][MarshalAs(UnmanagedType.BStr)] string Account);
        /// <summary>
        /// GetCreateWorkList2 has the same two inputs as GetCreateWorkList plus an out bool
        /// UserLocked, so a caller supplies a variable for it, e.g. GetCreateWorkList2(naming,
        /// account, out bool locked).
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCreateWorkList([In][MarshalAs(UnmanagedType.Interface)] IICWorkListNaming WorkListNaming, [In][MarshalAs(UnmanagedType.BStr)] string Account);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUserAccount([In][MarshalAs(UnmanagedType.BStr)] string WorkList);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUserFullName([In][MarshalAs(UnmanagedType.BStr)] string WorkList);
        /// <summary>
        /// Both take an optional ref VARIANT selector and return one VARIANT; GetUsersInfo adds a
        /// bool Active, default true, while GetUsersInfoEx adds an int Flags, default 0.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetUsersInfo([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object UsersOrGroupID, [In] bool Active = true);
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetUsersInfoEx([In][Optional][MarshalAs(UnmanagedType.Struct)] ref object UsersOrGroupID, [In] int Flags = 0);
        /// <summary>
        /// ExecSQL returns its result as a VARIANT. Parameters is an optional input VARIANT, and
        /// FieldsInfo is marked In and Out, so the callee can write a value back into the caller's
        /// variable.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object ExecSQL([In][MarshalAs(UnmanagedType.BStr)] string Query, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Parameters, [In][Optional][Out][MarshalAs(UnmanagedType.Struct)] ref object FieldsInfo);
        /// <summary>
        /// IncludeIndirect defaults to true when left out; the group names come back in one
        /// VARIANT.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetUserGroupNames([In][MarshalAs(UnmanagedType.BStr)] string WorkList, [In] bool IncludeIndirect = true);
        ICUDB_OBJECT_TYPE ValidateObjectName([In][MarshalAs(UnmanagedType.BStr)] string ObjectName);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCreateWorkList2([In][MarshalAs(UnmanagedType.Interface)] IICWorkListNaming WorkListNaming, [In][MarshalAs(UnmanagedType.BStr)] string Account, out bool UserLocked);
    }

    // Rebuilt from the interface list of AMUserRoleClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMUserRole
    {
        /// <summary>
        /// The return type is written as AMOm.IAMCompoundItemQuery, which resolves through the
        /// enclosing FenveTor.IxvoRa.Interop namespace to this same namespace; PrepareForRemove
        /// takes no arguments.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMOm.IAMCompoundItemQuery GetDependentsList();
        void PrepareForRemove();
    }

    // Rebuilt from the interface list of AMPrivilegeClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMPrivilege
    {
    }

    // Coclass interface of ICUserDBHostClass, rebuilt from its interface list; the IID of IICUserDB is not known, so it carries none.
    [CoClass(typeof(ICUserDBHostClass))]
    public partial interface ICUserDBHost : IICUserDB
    {
    }

    // Rebuilt from the interface list of AMTableViewROCollectionClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMTableViewROCollection
    {
        /// <summary>
        /// Count is a method here, not a property, so it is called as coll.Count(). Item and
        /// get_Tag take the key as a VARIANT by ref; the GetEnumerator marshaler is named by type
        /// reference and is the same marshaler the string-named declarations load.
        /// </summary>
        int Count();
        [return: MarshalAs(UnmanagedType.Struct)]
        object Item([In, MarshalAs(UnmanagedType.Struct)] ref object Key);
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
        IEnumerator GetEnumerator();
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Tag([In, MarshalAs(UnmanagedType.Struct)] ref object Key);
    }

    // Rebuilt from the interface list of AMTableViewCollectionClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMTableViewCollection
    {
        int Count();
        [return: MarshalAs(UnmanagedType.Struct)]
        object Item([InAttribute()] [MarshalAs(UnmanagedType.Struct)] ref object Key);
        /// <summary>
        /// The marshaler type name is split into two string literals joined with +; the compiler
        /// folds them into one constant, equal to the name written whole on the other GetEnumerator
        /// declarations.
        /// </summary>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cust" + "omMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();
        /// <summary>
        /// Only Item is required; Key, Before and After are optional VARIANTs by ref, and all four
        /// are marked as inputs.
        /// </summary>
        void Add([InAttribute()] [MarshalAs(UnmanagedType.Struct)] ref object Item, [InAttribute()] [OptionalAttribute()] [MarshalAs(UnmanagedType.Struct)] ref object Key, [InAttribute()] [OptionalAttribute()] [MarshalAs(UnmanagedType.Struct)] ref object Before, [InAttribute()] [OptionalAttribute()] [MarshalAs(UnmanagedType.Struct)] ref object After);
        void Remove([InAttribute()] [MarshalAs(UnmanagedType.Struct)] ref object Key);
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Tag([InAttribute()] [MarshalAs(UnmanagedType.Struct)] ref object Key);
        /// <summary>
        /// set_Tag and get_Tag are the method form of an indexed Tag property keyed like Item; both
        /// values cross as VARIANTs by ref.
        /// </summary>
        void set_Tag([InAttribute()] [MarshalAs(UnmanagedType.Struct)] ref object Key, [InAttribute()] [MarshalAs(UnmanagedType.Struct)] ref object Tag);
        /// <summary>
        /// Move takes the key as a VARIANT by ref and a signed int PositionShift.
        /// </summary>
        void Move([InAttribute()] [MarshalAs(UnmanagedType.Struct)] ref object Key, [InAttribute()] int PositionShift);
    }

    // Rebuilt from the interface list of AMMetaStoreClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMRoleBasedSecurityDefinition
    {
        /// <summary>
        /// Privileges and user roles are each created from a Name and a DisplayName and looked up
        /// by Name alone.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPrivilege NewPrivilege([MarshalAs(UnmanagedType.BStr), In] string Name, [MarshalAs(UnmanagedType.BStr), In] string DisplayName);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPrivilege GetPrivilegeWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMUserRole NewUserRole([MarshalAs(UnmanagedType.BStr), In] string Name, [MarshalAs(UnmanagedType.BStr), In] string DisplayName);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMUserRole GetUserRoleWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
        /// <summary>
        /// RemoveAssignments takes the same kind of user-or-group BSTR that
        /// IAMRoleBasedEnclosure.NewAssignment takes.
        /// </summary>
        void RemoveAssignments([MarshalAs(UnmanagedType.BStr), In] string UserOrUsergroup);
        AMTableViewCollection Privileges { get; }
        AMTableViewCollection UserRoles { get; }
        /// <summary>
        /// RequiredChangePrivilege is the only settable member, taking an AMPrivilege;
        /// AMMetaStoreClass implements it and the two collections explicitly.
        /// </summary>
        AMPrivilege RequiredChangePrivilege { get; set; }
    }

    // Rebuilt from the interface list of AMObjectClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMRoleBasedSecuredObject
    {
        /// <summary>
        /// HasPrivilege takes only a privilege name, while the two User checks also take a user
        /// name; all three return bool.
        /// </summary>
        bool HasPrivilege([MarshalAs(UnmanagedType.BStr), In()] string PrivilegeName);
        bool UserHasPrivilege([MarshalAs(UnmanagedType.BStr), In()] string UserName, [MarshalAs(UnmanagedType.BStr), In()] string PrivilegeName);
        bool UserHasRole([MarshalAs(UnmanagedType.BStr), In()] string UserName, [MarshalAs(UnmanagedType.BStr), In()] string RoleName);
    }

    // Rebuilt from the interface list of AMPropertySetClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMPropertySet
    {
        /// <summary>
        /// IAMPropertySet exposes no Name, DisplayName, ObjectID or PropertyDefs; those start at
        /// IAMPropertySet2.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertyDef GetPropertyDefWithName([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertyDef NewPropertyDef([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] AMPROPERTYEFFECTIVITYTYPES PropertyEffectivityType);
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertyDef NewPropertyDefEx([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] AMPROPERTYEFFECTIVITYTYPES PropertyEffectivityType, [In] AMPROPERTYTYPES Type);
    }

    // Rebuilt from the interface list of AMObjectClass; its IID and DispIds are not known, so it carries none.
    public partial interface DAMObject
    {
        /// <summary>
        /// DAMObject has only methods; its string-role members parallel IAMObject's GUIDVB ones,
        /// and from ResetSequence down it adds attribute, locking, path and change-tracking calls
        /// that neither IAMObject nor IAMExtendedObject declares.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertyCollection LoadProperties([MarshalAs(UnmanagedType.Interface), In()] AMPropertySet PropertySet);
        void SaveProperties([MarshalAs(UnmanagedType.Interface), In()] AMPropertyCollection PropertyCollection);
        void AddRelation([MarshalAs(UnmanagedType.Interface), In()] AMObject LinkObject, [MarshalAs(UnmanagedType.Interface), In()] AMObject ChildObject, [MarshalAs(UnmanagedType.BStr), In()] string Role, [In()] bool Owning = true);
        void DeleteRelation([MarshalAs(UnmanagedType.Interface), In()] AMObject ChildObject, [MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMEnumerator GetChildObjectEnumerator([MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMEnumerator GetParentObjectEnumerator([MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMEnumerator GetChildLinkEnumerator([MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMEnumerator GetParentLinkEnumerator([MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject GetUniqueParent([MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject GetUniqueChild([MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject GetUniqueParentLink([MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject GetUniqueChildLink([MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject GetLinkParent([MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject GetLinkChild([MarshalAs(UnmanagedType.BStr), In()] string Role);
        int GetParentCount([MarshalAs(UnmanagedType.BStr), In()] string Role);
        int GetChildCount([MarshalAs(UnmanagedType.BStr), In()] string Role);
        bool IsLinkObject([MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetStream([MarshalAs(UnmanagedType.Interface), In()] AMStorage AMStorage, [In()] int grfMode);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject CreateCopy([MarshalAs(UnmanagedType.BStr), In()] string CopyLinkWithParentProperty = "");
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject CreateCopyInSection([MarshalAs(UnmanagedType.Interface), In()] AMSection Section);
        void CreateNewVersion();
        void FreezeVersion();
        [return: MarshalAs(UnmanagedType.BStr)]
        string BeginNewVersion();
        void EndNewVersion([In()] bool fAbort);
        void RestoreVersion([MarshalAs(UnmanagedType.Interface), In()] AMObject VersionObject);
        void CopyDataOf([MarshalAs(UnmanagedType.Interface), In()] AMObject Object);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject GetChildWithAttribute([MarshalAs(UnmanagedType.BStr), In()] string Role, [MarshalAs(UnmanagedType.BStr), In()] string AttributeName, [MarshalAs(UnmanagedType.Struct), In()] ref object Value);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject GetChildWithName([MarshalAs(UnmanagedType.BStr), In()] string Role, [MarshalAs(UnmanagedType.BStr), In()] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject GetChildWithDisplayName([MarshalAs(UnmanagedType.BStr), In()] string Role, [MarshalAs(UnmanagedType.BStr), In()] string DisplayName);
        bool HasChildWithAttribute([MarshalAs(UnmanagedType.BStr), In()] string Role, [MarshalAs(UnmanagedType.BStr), In()] string AttributeName, [MarshalAs(UnmanagedType.Struct), In()] ref object Value, [In()] bool ContextIndependent);
        bool HasChildWithName([MarshalAs(UnmanagedType.BStr), In()] string Role, [MarshalAs(UnmanagedType.BStr), In()] string Name, [In()] bool ContextIndependent);
        bool HasChildWithDisplayName([MarshalAs(UnmanagedType.BStr), In()] string Role, [MarshalAs(UnmanagedType.BStr), In()] string DisplayName, [In()] bool ContextIndependent);
        bool IsChild([MarshalAs(UnmanagedType.Interface), In()] AMObject Object, [MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueChildName([MarshalAs(UnmanagedType.BStr), In()] string Role, [MarshalAs(UnmanagedType.BStr), In()] string Name);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueChildDisplayName([MarshalAs(UnmanagedType.BStr), In()] string Role, [MarshalAs(UnmanagedType.BStr), In()] string FullDisplayName, [MarshalAs(UnmanagedType.BStr), In()] string PartialDisplayName = "");
        [return: MarshalAs(UnmanagedType.Interface)]
        AMEnumerator GetDeletedChildrenEnumerator([MarshalAs(UnmanagedType.BStr), In()] string Role);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMObject GetDeletedChildObject([MarshalAs(UnmanagedType.Interface), In()] AMLinkInfo DeletedChildLink);
        void UnDeleteChild([MarshalAs(UnmanagedType.BStr), In()] string Role, [MarshalAs(UnmanagedType.Interface), In()] AMObject DeletedChildObject);
        void DBLock();
        void BeginNewStorageVersion([MarshalAs(UnmanagedType.Interface), In()] AMStorage lpAMStorage);
        void EndNewStorageVersion([MarshalAs(UnmanagedType.Interface), In()] AMStorage AMStorage, [In()] bool Abort);
        void DeleteLinkRelation([MarshalAs(UnmanagedType.Interface), In()] AMObject LinkObject, [MarshalAs(UnmanagedType.Interface), In()] AMObject ChildObject, [MarshalAs(UnmanagedType.BStr), In()] string Role);
        void CompressStream([MarshalAs(UnmanagedType.Interface), In()] AMStorage Storage, [In()] bool Compress);
        bool IsStreamCompressed([MarshalAs(UnmanagedType.Interface), In()] AMStorage Storage);
        void RemoveUniqueChild([MarshalAs(UnmanagedType.BStr), In()] string Role);
        void DisconnectFromUniqueParent([MarshalAs(UnmanagedType.BStr), In()] string Role);
        /// <summary>
        /// ResetSequence takes a sequence name and an int; the same kind of name is what
        /// IAMObject.get_NextSequenceNumber takes.
        /// </summary>
        void ResetSequence([MarshalAs(UnmanagedType.BStr), In()] string SequenceName, [In()] int lNewSequenceNumber);
        /// <summary>
        /// CreateRemoteParent and LinkedTo take IAMObject references, not AMObject, and AMObject
        /// does not derive from IAMObject, so passing an AMObject here needs an explicit cast.
        /// </summary>
        void CreateRemoteParent([MarshalAs(UnmanagedType.Interface), In()] IAMObject ParentObject, [MarshalAs(UnmanagedType.Interface), In()] IAMObject LinkObject, [MarshalAs(UnmanagedType.BStr), In()] string Role);
        /// <summary>
        /// GetAttribute needs only the name, while SetAttribute and DeleteAttribute also take an
        /// AMPROPERTYLOCATION and an AMPROPERTYEFFECTIVITYTYPES; SetAttribute's value is a VARIANT
        /// by ref.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAttribute([MarshalAs(UnmanagedType.BStr), In()] string AttributeName);
        void SetAttribute([In()] AMPROPERTYLOCATION PropertyLocation, [In()] AMPROPERTYEFFECTIVITYTYPES PropertyEffectivityType, [MarshalAs(UnmanagedType.BStr), In()] string AttributeName, [MarshalAs(UnmanagedType.Struct), In()] ref object Value);
        void DeleteAttribute([In()] AMPROPERTYLOCATION PropertyLocation, [In()] AMPROPERTYEFFECTIVITYTYPES PropertyEffectivityType, [MarshalAs(UnmanagedType.BStr), In()] string AttributeName);
        /// <summary>
        /// GetLoadedProperties names the property set by BSTR, whereas LoadProperties takes the
        /// AMPropertySet object; both return AMPropertyCollection.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMPropertyCollection GetLoadedProperties([MarshalAs(UnmanagedType.BStr), In()] string PropertySetName);
        /// <summary>
        /// IsLocked returns an int, so it is tested with != 0.
        /// </summary>
        void Lock();
        void Unlock();
        int IsLocked();
        /// <summary>
        /// fChildren and fReadOnly are int flags, and PropertyDefCollection is a required IDispatch
        /// here, unlike the optional one on the collection getters; the result comes back as a bare
        /// IUnknown in an object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetRunningCollection([In()] int fChildren, [In()] int fReadOnly, [In()] ref GUIDVB Role, [In()] ref GUIDVB SortingRole, [In()] [MarshalAs(UnmanagedType.IDispatch)] object PropertyDefCollection);
        /// <summary>
        /// Both path members take roles as GUIDVB by ref; PropertyPathToID takes two subsequent
        /// roles where GetPropertyPath takes one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPropertyPath([MarshalAs(UnmanagedType.BStr), In()] string PropertyName, [In()] ref GUIDVB InitialRole, [In()] ref GUIDVB SubsequentRole);
        [return: MarshalAs(UnmanagedType.BStr)]
        string PropertyPathToID([MarshalAs(UnmanagedType.BStr), In()] string PropertyName, [MarshalAs(UnmanagedType.BStr), In()] string PropertyPath, [In()] ref GUIDVB InitialRole, [In()] ref GUIDVB SubsequentRole1, [In()] ref GUIDVB SubsequentRole2);
        void LinkedTo([MarshalAs(UnmanagedType.Interface), In()] IAMObject lpAMParentObject, [In()] ref GUIDVB Role, [In()] int fOwning);
        void ReEvaluateSecurity();
        /// <summary>
        /// The three change checks report through out bool Changed rather than a return value, e.g.
        /// obj.ChangedProperty(since, out bool changed).
        /// </summary>
        void ChangedProperty([In()] System.DateTime dtSince, out bool Changed);
        void ChangedIncommingLink([In()] System.DateTime dtSince, out bool Changed);
        void ChangedOutGoingLink([In()] System.DateTime dtSince, out bool Changed);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMObject NewSubObject([MarshalAs(UnmanagedType.Interface), In()] AMClass Class);
    }

    // Coclass interface of AMSafePropertyCollectionClass: IID of its default interface DAMSafePropertyCollection.
    [ComImport, Guid("68CB6CC3-B4AD-11D0-A75C-002018345407"), CoClass(typeof(AMSafePropertyCollectionClass))]
    public partial interface AMSafePropertyCollection : DAMSafePropertyCollection
    {
    }

    // Coclass interface of AMOracleEngineParametersClass: IID of its default interface IAMOracleEngineParameters.
    [ComImport, Guid("77CB6B1E-B4AD-21D0-A75C-002018345407"), CoClass(typeof(AMOracleEngineParametersClass))]
    public partial interface AMOracleEngineParameters : IAMOracleEngineParameters
    {
    }

    // Coclass interface of AMCollectionClass: IID of its default interface IAMCollection.
    [ComImport, Guid("67CB6C8F-B4AD-11D0-A75C-002018345407"), CoClass(typeof(AMCollectionClass))]
    public partial interface AMCollection : IAMCollection
    {
    }
    // Rebuilt from the members IAMExtendedSection redeclares with new (IDisposable: callers dispose it); its IID and DispIds are not known, so it carries none.
    public partial interface IAMSection : IDisposable
    {
        void Revoke();
        void Commit();
        /// <summary>
        /// RootObject is an IAMObject, so the IAMObject relation and collection members apply to it
        /// directly.
        /// </summary>
        IAMObject RootObject { get; }
        string Name { get; }
        string Address { get; }
        /// <summary>
        /// IsWorkingContext and IsRevoked are ints, tested with != 0.
        /// </summary>
        int IsWorkingContext { get; }
        /// <summary>
        /// Because C# indexer syntax needs at least one argument, PropertyDefCollection is always
        /// written, e.g. section[defs] or section[defs, 2]; SortOn defaults to -1 and the result is
        /// a read-only collection.
        /// </summary>
        AMTableViewROCollection this[[Optional, IDispatchConstant, MarshalAs(UnmanagedType.IDispatch), In] object PropertyDefCollection, [In] int SortOn = -1] { get; }
        DateTime QueryEffectivityDate { get; }
        /// <summary>
        /// ConnectAtMoment takes a plain DateTime, where the data-store AtMoment members take the
        /// moment as a ref VARIANT.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMSection ConnectAtMoment([In] DateTime Moment);
        object SectionHost { get; }
        string SectionHostCOMClass { get; set; }
        /// <summary>
        /// DataStore returns the IAMDataStore type; ConnectToSection is declared from IAMDataStore2
        /// on, so opening another section from it needs a cast.
        /// </summary>
        IAMDataStore DataStore { get; }
        void FlushCache();
        string User { get; }
        bool UsesExternalMetaStore { get; }
        DateTime CreationDate { get; }
        string ContextPath { get; }
        /// <summary>
        /// LoadPropertyValues and SavePropertyValues take the target as an IDispatch and the
        /// property list as a VARIANT by ref; ErrorPos is In and Out with a default of 0, so its
        /// value can come back changed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object LoadPropertyValues([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In, MarshalAs(UnmanagedType.Struct)] ref object Properties, [DefaultParameterValue(0), In, Out, Optional] ref int ErrorPos);
        [return: MarshalAs(UnmanagedType.Struct)]
        object SavePropertyValues([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In, MarshalAs(UnmanagedType.Struct)] ref object Properties, [In, MarshalAs(UnmanagedType.Struct)] ref object Values);
        /// <summary>
        /// InstanceID is a System.Guid, while object and role IDs elsewhere use GUIDVB.
        /// </summary>
        Guid InstanceID { get; }
        void RevokeDeletions();
        string RootContextHostCOMClass { get; set; }
        string ContextHostCOMClass { get; set; }
        string UserContextHostCOMClass { get; set; }
        /// <summary>
        /// get_Path is the method form of an indexed Path property taking a bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Path([In] bool AMFSPath);
        void RemoveContextHistory();
        DateTime UpdateEffectivityDate { get; }
        void StartNewEffectivity();
        int IsRevoked { get; }
        /// <summary>
        /// GetHistoryObjects and RemoveHistory take the same DateTime Before; RemoveHistory adds a
        /// bool StorageOnly.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewROCollection GetHistoryObjects([In] DateTime Before);
        void RemoveHistory([In] DateTime Before, [In] bool StorageOnly);
        object AMLicense { get; }
        /// <summary>
        /// GetDiskSizes returns a uint and fills three optional ref uints that start at 0 when left
        /// out.
        /// </summary>
        uint GetDiskSizes([DefaultParameterValue(0u), In, Out, Optional] ref uint TotalAllocationSizeHigh, [DefaultParameterValue(0u), In, Out, Optional] ref uint TotalAllocationSizeLow, [DefaultParameterValue(0u), In, Out, Optional] ref uint AvailableAllocationSizeHigh);
        /// <summary>
        /// Each of the three driver details arrives as an out BSTR, so the call needs three string
        /// variables.
        /// </summary>
        void GetDBDriverVersionInfo([MarshalAs(UnmanagedType.BStr)] out string DllName, [MarshalAs(UnmanagedType.BStr)] out string VersionNr, [MarshalAs(UnmanagedType.BStr)] out string Description);
        void CooperateWithSection([In, MarshalAs(UnmanagedType.Interface)] IAMSection lpAMSection);
        /// <summary>
        /// plNumCtx comes back as out; ppCtxIDs is an IntPtr passed by value, so the callee can
        /// only write through that pointer into memory the caller supplies, and the caller's IntPtr
        /// itself is not changed.
        /// </summary>
        void GetSimpleContext(out int plNumCtx, [Out] IntPtr ppCtxIDs);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object MakePropertiesDispatch([In, MarshalAs(UnmanagedType.Struct)] ref object Properties);
        /// <summary>
        /// SaveComplexPropertyValues takes the same three arguments as SavePropertyValues plus two
        /// int flags.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object SaveComplexPropertyValues([In, MarshalAs(UnmanagedType.IDispatch)] object Object, [In, MarshalAs(UnmanagedType.Struct)] ref object Properties, [In, MarshalAs(UnmanagedType.Struct)] ref object Values, [In] int fCreateValuesOnly, [In] int fRequiredValuesNotCategorized);
        void ClaimExclusiveAccess();
        void ReleaseExclusiveAccess();
    }

    // Rebuilt from the members IICUser3 repeats; its IID and DispIds are not known, so it carries none.
    public partial interface IICUser
    {
        /// <summary>
        /// ID is read-only and the descriptive strings are settable; Update takes bool Cancel,
        /// default false.
        /// </summary>
        int ID { get; }
        string WorkList { get; set; }
        string DisplayName { get; set; }
        string Initials { get; set; }
        string Email { get; set; }
        string Title { get; set; }
        string OrgUnit { get; set; }
        string Description { get; set; }
        /// <summary>
        /// ManagerID is exposed as get_ManagerID and set_ManagerID methods with a VARIANT, so
        /// setting it needs a variable, e.g. object m = id; user.set_ManagerID(ref m).
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_ManagerID();
        void set_ManagerID([MarshalAs(UnmanagedType.Struct)] [In] ref object ManagerID);
        string DefaultAccount { get; set; }
        bool Active { get; set; }
        void Update([In] bool Cancel = false);
        IICGroups Groups { get; }
        /// <summary>
        /// Group membership changes take a group name or ID as a VARIANT by ref, while Groups reads
        /// the memberships as IICGroups.
        /// </summary>
        void AddToGroup([MarshalAs(UnmanagedType.Struct)] [In] ref object GroupNameOrID);
        void RemoveFromGroup([MarshalAs(UnmanagedType.Struct)] [In] ref object GroupNameOrID);
        object Accounts { get; }
        /// <summary>
        /// AddAccount and AddEMail take an int Prior, default 0; Accounts and AllEMails are read as
        /// untyped objects.
        /// </summary>
        void AddAccount([MarshalAs(UnmanagedType.BStr)] [In] string Account, [In] int Prior = 0);
        void DeleteAccount([MarshalAs(UnmanagedType.BStr)] [In] string Account);
        void DeleteAllAccounts();
        object AllEMails { get; }
        void AddEMail([MarshalAs(UnmanagedType.BStr)] [In] string Email, [In] int Prior = 0);
        void DeleteEMail([MarshalAs(UnmanagedType.BStr)] [In] string Email);
        void DeleteAllEMails();
    }

    // Rebuilt from the members IICUser3 repeats; its IID and DispIds are not known, so it carries none.
    public partial interface IICUser2 : IICUser
    {
        /// <summary>
        /// IICUser2 adds external-user and audit fields; the added-by and modified-by IDs use the
        /// same get_ and set_ VARIANT method pattern as ManagerID.
        /// </summary>
        bool External { get; set; }
        string ExternalKey { get; set; }
        string Address { get; set; }
        System.DateTime DateAdded { get; set; }
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_AddedByID();
        void set_AddedByID([MarshalAs(UnmanagedType.Struct)] [In] ref object AddedByID);
        System.DateTime DateModified { get; set; }
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_ModifiedByID();
        void set_ModifiedByID([MarshalAs(UnmanagedType.Struct)] [In] ref object ModifiedByID);
    }

    // Rebuilt from its implementer User (036); its IID and DispIds are not known, so it carries none.
    public partial interface IICUser4 : IICUser3
    {
        /// <summary>
        /// IICUser4 adds only Locked to what it inherits from IICUser3.
        /// </summary>
        bool Locked { get; set; }
    }

    // Rebuilt from its implementer UserManager (036); its IID and DispIds are not known, so it carries none.
    public partial interface IICUserDB6
    {

    }

    // Rebuilt from its callers; its IID and DispIds are not known, so it carries none.
    public partial interface IAMServer
    {
    }

    // Rebuilt from its callers (015's server wrapper); its IID and DispIds are not known, so it carries none.
    public partial interface IAMServer7 : IAMServer
    {
        /// <summary>
        /// IAMServer7 covers server paths, data-store management, licensing, server time and
        /// full-text search; ConnectToDataStore at the end is the way into a data store.
        /// </summary>
        string AMFSSharePath { get; }
        string AMTaskServerMachine { get; set; }
        void AcknowledgeCurrentServerTime();
        string Address { get; }
        /// <summary>
        /// The four parameters are all BSTR strings, so the compiler cannot catch swapped
        /// arguments; named arguments such as StreamPath: keep them in place.
        /// </summary>
        void CreateHypertrieveDataStore([MarshalAs(UnmanagedType.BStr)] string DataStoreName, [MarshalAs(UnmanagedType.BStr)] string StreamPath, [MarshalAs(UnmanagedType.BStr)] string DataPath, [MarshalAs(UnmanagedType.BStr)] string TracePath);
        string DefaultDataPath { get; set; }
        string DefaultDataStore { get; set; }
        object InstalledDataStores { get; }
        string LanGroupName { get; }
        object LicenseServer { get; }
        object RefreshLicenseServer { get; }
        string PatchCode { get; }
        void RemoveDataStore([MarshalAs(UnmanagedType.BStr)] string DataStoreName);
        /// <summary>
        /// RestoreBackup2 returns the data store password through an out BSTR and takes an optional
        /// IAMProgress.
        /// </summary>
        void RestoreBackup2([MarshalAs(UnmanagedType.BStr)] string Location, [MarshalAs(UnmanagedType.BStr)] out string PasswordOfDataStore, [Optional, MarshalAs(UnmanagedType.Interface)] IAMProgress Progress);
        DateTime ServerTime { get; }
        string SharedFolder { get; set; }
        bool SuspiciousCurrentTime { get; }
        string UNCServerShare { get; }
        /// <summary>
        /// get_EnableFullTextSearch reads a per-data-store bool as an indexed property in method
        /// form, and ChangeEnableFullTextSearch writes it with the same DataStoreName.
        /// </summary>
        bool get_EnableFullTextSearch([MarshalAs(UnmanagedType.BStr)] string DataStoreName);
        void ChangeEnableFullTextSearch([MarshalAs(UnmanagedType.BStr)] string DataStoreName, bool Enabled);
        /// <summary>
        /// ConnectToSection is declared from IAMDataStore2 on, so the returned IAMDataStore is cast
        /// to one of those interfaces to open a section.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMDataStore ConnectToDataStore([MarshalAs(UnmanagedType.BStr)] string DataStoreName);
    }

    // Rebuilt from its callers (015's server wrapper); its IID and DispIds are not known, so it carries none.
    public partial interface IAMServer8 : IAMServer7
    {
        /// <summary>
        /// The user-database connection string travels with an ICUDB_OPEN_CONN kind, and the
        /// credentials as two BSTRs, out on the getters and in on the setters.
        /// </summary>
        void GetUserDBConnectionString(out ICUDB_OPEN_CONN ConnectionKind, [MarshalAs(UnmanagedType.BStr)] out string ConnectionString);
        void GetUserDBUserIDPassword([MarshalAs(UnmanagedType.BStr)] out string UserID, [MarshalAs(UnmanagedType.BStr)] out string Password);
        void SetUserDBConnectionString(ICUDB_OPEN_CONN ConnectionKind, [MarshalAs(UnmanagedType.BStr)] string ConnectionString);
        void SetUserDBUserIDPassword([MarshalAs(UnmanagedType.BStr)] string UserID, [MarshalAs(UnmanagedType.BStr)] string Password);
        /// <summary>
        /// UserDB returns IICUserDB, the interface for user and group management.
        /// </summary>
        IICUserDB UserDB { get; }
        ICUDB_WL_NAMING UserDBNamingOptions { get; set; }
    }

    // Rebuilt from its callers (015's server wrapper); its IID and DispIds are not known, so it carries none.
    public partial interface IAMServer9 : IAMServer8
    {
        /// <summary>
        /// TableName defaults to null when omitted; the three getters read the audit settings back
        /// per data store name.
        /// </summary>
        void ChangeEnableAudit([MarshalAs(UnmanagedType.BStr)] string DataStoreName, bool Enabled, [MarshalAs(UnmanagedType.BStr)] string ConnectionString, [MarshalAs(UnmanagedType.BStr)] string TableName = null);
        string get_AuditConnectionString([MarshalAs(UnmanagedType.BStr)] string DataStoreName);
        string get_AuditTableName([MarshalAs(UnmanagedType.BStr)] string DataStoreName);
        bool get_EnableAudit([MarshalAs(UnmanagedType.BStr)] string DataStoreName);
    }

    // Rebuilt from its callers (036); its IID and DispIds are not known, so it carries none.
    public partial interface IAMServer11 : IAMServer9
    {
        string EnterpriseServerAddress { get; }
    }

    // Rebuilt from its callers (009); its IID and DispIds are not known, so it carries none.
    public partial interface IAMServer15 : IAMServer11
    {
        void ResetUserGroupsCache();
    }

    // Rebuilt from its callers (036); its IID and DispIds are not known, so it carries none.
    public partial interface IAMServer17 : IAMServer15
    {
        /// <summary>
        /// An IAMServer17 reference reaches every member from IAMServer7 through IAMServer15 by
        /// inheritance, so no cast is needed between these levels; this one adds
        /// get_MailServerParamsEx.
        /// </summary>
        string get_MailServerParamsEx([MarshalAs(UnmanagedType.BStr)] string DataStoreName);
    }

    // Rebuilt from its callers; its IID and DispIds are not known, so it carries none.
    public partial interface IAMDataServer
    {
    }

    // Rebuilt from its callers (015, 016, 034); its IID and DispIds are not known, so it carries none.
    public partial interface IAMClass
    {
        /// <summary>
        /// Name and ClassID are read-only and DisplayName settable; a class carries its own UI
        /// extensions, found by name or by type ID like those on the metastore.
        /// </summary>
        string Name { get; }
        string DisplayName { get; set; }
        string ClassID { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        AMComRef GetUIExtensionWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        AMTableViewROCollection GetUIExtensionsWithTypeID([MarshalAs(UnmanagedType.BStr), In] string TypeID);
        AMTableViewCollection UIExtensions { get; }
        /// <summary>
        /// GetStorageWithName returns the AMStorage that IAMObject's stream, compression and
        /// storage-version members take.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        AMStorage GetStorageWithName([MarshalAs(UnmanagedType.BStr), In] string Name);
    }

    // Coclass interface of the class object; rebuilt from its callers, its IID is not known, so it carries none.
    public partial interface AMClass : IAMClass
    {
    }

    // Coclass interface of the section; rebuilt from its callers, its IID is that of DAMSection.
    [ComImport, Guid("67CB6C11-B4AD-21D0-A75C-002018345407")]
    public partial interface AMSection : DAMSection
    {
    }

    // Rebuilt from its callers (a stream storage of a class); its IID and DispIds are not known, so it carries none.
    public partial interface AMStorage
    {
    }

    // Rebuilt from its callers (an enumerator of objects or links); its IID and DispIds are not known, so it carries none.
    public partial interface AMEnumerator
    {
    }

    // Coclass interface of a lookup list, rebuilt from its callers; its IID is not known, so it carries none.
    public partial interface AMLookupList : IAMLookupList
    {
    }

    // Rebuilt from its callers (015's lookup list); its IID and DispIds are not known, so it carries none.
    public partial interface IAMLookupList
    {
        /// <summary>
        /// Values are added and removed as VARIANTs by ref, so each goes through an object
        /// variable; Values reads them back as an untyped object.
        /// </summary>
        string Name { get; set; }
        string DisplayName { get; set; }
        string ID { get; }
        void AddValue([In, MarshalAs(UnmanagedType.Struct)] ref object Value);
        void RemoveValue([In, MarshalAs(UnmanagedType.Struct)] ref object Value);
        void ClearLookupList();
        object Values { get; }
    }

    // Rebuilt from its callers (015's lookup list); its IID and DispIds are not known, so it carries none.
    public partial interface IAMLookupList2 : IAMLookupList
    {
        /// <summary>
        /// Both are indexed properties in method form that take an IAMRoleBasedSecuredObject.
        /// AMLookupList derives only from IAMLookupList, so reaching these needs a cast to
        /// IAMLookupList2.
        /// </summary>
        bool get_CanEdit([In, MarshalAs(UnmanagedType.Interface)] IAMRoleBasedSecuredObject SecuredObject);
        bool get_CanEnterUnlistedValue([In, MarshalAs(UnmanagedType.Interface)] IAMRoleBasedSecuredObject SecuredObject);
    }

    // Rebuilt from its callers (the link of a deleted child); its IID and DispIds are not known, so it carries none.
    public partial interface AMLinkInfo
    {
    }

    // Coclass interface of an assignment of a user role, rebuilt from its callers; its IID is not known, so it carries none.
    public partial interface AMUserRoleAssignment : IAMUserRoleAssignment
    {
    }

    // Rebuilt from its callers (015's user role assignment); its IID and DispIds are not known, so it carries none.
    public partial interface IAMUserRoleAssignment
    {
        /// <summary>
        /// All three are read-only; Enclosure and UserRole are typed like the enclosure and the
        /// role that IAMRoleBasedEnclosure.NewAssignment works with.
        /// </summary>
        string Name { get; }
        IAMRoleBasedEnclosure Enclosure { get; }
        AMUserRole UserRole { get; }
    }

    // Rebuilt from its callers (access-right flags); the values of the type library are not known.
    [Flags]
    public enum AMACCESSRIGHTS
    {
    }

    // Rebuilt from its callers (one link record of IEnumAMLINK); its fields are not known and no caller reads one.
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct AMLINK
    {
    }

    // Rebuilt from its callers (one attribute record of IEnumAMAttribute); its fields are not known and no caller reads one.
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct AMATTRIBUTE
    {
    }

    // Rebuilt from the delegates IAMPropertyEvents_*EventHandler; its IID and DispIds are not known, so it carries none.
    [ComVisible(false)]
    public partial interface IAMPropertyEvents_Event
    {
        /// <summary>
        /// [ComVisible(false)] keeps this interface out of COM exposure; AMPropertyCollection
        /// inherits it, so handlers are attached with += on an AMPropertyCollection reference.
        /// </summary>
        event IAMPropertyEvents_PropertyAccessedEventHandler PropertyAccessed;
        event IAMPropertyEvents_PropertyChangedEventHandler PropertyChanged;
        event IAMPropertyEvents_PropertyModifiedEventHandler PropertyModified;
    }

    // Rebuilt from the delegates IAMTableViewCollectionEvents_*EventHandler; its IID and DispIds are not known, so it carries none.
    [ComVisible(false)]
    public partial interface IAMTableViewCollectionEvents_Event
    {
        /// <summary>
        /// AMTableViewCollection inherits these five events, so a collection returned by Classes or
        /// PropertySets can take handlers with += directly.
        /// </summary>
        event IAMTableViewCollectionEvents_BeforeAddEventHandler BeforeAdd;
        event IAMTableViewCollectionEvents_AfterAddEventHandler AfterAdd;
        event IAMTableViewCollectionEvents_BeforeRemoveEventHandler BeforeRemove;
        event IAMTableViewCollectionEvents_AfterRemoveEventHandler AfterRemove;
        event IAMTableViewCollectionEvents_ItemMovedEventHandler ItemMoved;
    }
}
