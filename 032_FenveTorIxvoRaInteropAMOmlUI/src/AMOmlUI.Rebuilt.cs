using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMOmlUI
{
    // Rebuilt from the interface list of AMDataSourceClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMDataSource3 : IAMDataSource2
    {
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_PropertyValue([In()] [MarshalAs(UnmanagedType.BStr)] string PropertyName);
        void set_PropertyValue([In()] [MarshalAs(UnmanagedType.BStr)] string PropertyName, [In()] [MarshalAs(UnmanagedType.Struct)] ref object Value);
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_PropertySetValues([In()] [MarshalAs(UnmanagedType.BStr)] string PropertySetName);
        void set_PropertySetValues([In()] [MarshalAs(UnmanagedType.BStr)] string PropertySetName, [In()] [MarshalAs(UnmanagedType.Struct)] ref object Values);
        void ApplyPropertyValues();
        void RefreshPropertyValues();
        bool get_CanEditProperty([In()] [MarshalAs(UnmanagedType.BStr)] string PropertyName);
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_PropertyDef([In()] [MarshalAs(UnmanagedType.BStr)] string PropertyName);
    }

    // Coclass interface of AMDataSourceClass, rebuilt from its interface list; the IID of IAMDataSource3 is not known, so it carries none.
    [CoClass(typeof(AMDataSourceClass))]
    public partial interface AMDataSource : IAMDataSource3, IAMDataSourceEvents_Event
    {
    }

    // Rebuilt from the interface list of AMDataSourceClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMDataSource2 : IAMDataSource
    {
        object this[[In()] [MarshalAs(UnmanagedType.BStr)] string PropertySetName] { get; }
        void ApplyPropertyValues();
        void RefreshPropertyValues();
    }

    // Rebuilt from the interface list of AMDataSourceClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMDataSource
    {
        object this[[In()] [MarshalAs(UnmanagedType.BStr)] string PropertySetName] { get; }
        void ApplyPropertyValues();
        void RefreshPropertyValues();
    }

    // Rebuilt from the interface list of AMDataSourceClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMExtensionHost2 : IAMExtensionHost
    {
    }

    // Rebuilt from the interface list of AMDataSourceClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMExtensionHost
    {
        object CurrentObject { get; }
        int hWnd { get; }
        object LogicExtensions { get; }
    }

    // Rebuilt from the interface list of AMDataSourceClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMExtensionHostWrite
    {
        // Rebuilt from its caller (015's data source): the object the host is bound to.
        object Object { set; }
    }

    // Rebuilt from the interface list of AMExtensionInstallerClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMExtensionInstaller
    {
        void Init([In()] int hParentWnd, [In()] [MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMSection AMSection, [In()] [MarshalAs(UnmanagedType.BStr)] string PortableExecutable);
        void RegisterExtensions([In()] int hParentWnd, [In()] [MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.AMSection AMSection, [In()] int Indx);
    }

    // Coclass interface of AMExtensionInstallerClass, rebuilt from its interface list; the IID of IAMExtensionInstaller is not known, so it carries none.
    [CoClass(typeof(AMExtensionInstallerClass))]
    public partial interface AMExtensionInstaller : IAMExtensionInstaller
    {
    }

    // Coclass interface of AMLoadObjectClass: IID of its default interface IAMLoadObject.
    [ComImport, Guid("B86700D2-3846-11D3-9A9E-00104B42477D"), CoClass(typeof(AMLoadObjectClass))]
    public partial interface AMLoadObject : IAMLoadObject
    {
    }

    // Rebuilt from IAMPropertySheetCtlEvents_EventProvider, with add_/remove_ methods: the form that provider
    // implements them in. Its IID and DispIds are not known, so it carries none.
    [ComVisible(false)]
    [ComEventInterface(typeof(IAMPropertySheetCtlEvents), typeof(IAMPropertySheetCtlEvents_EventProvider))]
    public partial interface IAMPropertySheetCtlEvents_Event
    {
        void add_OnOK(IAMPropertySheetCtlEvents_OnOKEventHandler handler);
        void remove_OnOK(IAMPropertySheetCtlEvents_OnOKEventHandler handler);
        void add_OnCancel(IAMPropertySheetCtlEvents_OnCancelEventHandler handler);
        void remove_OnCancel(IAMPropertySheetCtlEvents_OnCancelEventHandler handler);
        void add_OnApply(IAMPropertySheetCtlEvents_OnApplyEventHandler handler);
        void remove_OnApply(IAMPropertySheetCtlEvents_OnApplyEventHandler handler);
        void add_OnEdit(IAMPropertySheetCtlEvents_OnEditEventHandler handler);
        void remove_OnEdit(IAMPropertySheetCtlEvents_OnEditEventHandler handler);
        void add_OnPermissions(IAMPropertySheetCtlEvents_OnPermissionsEventHandler handler);
        void remove_OnPermissions(IAMPropertySheetCtlEvents_OnPermissionsEventHandler handler);
        void add_OnObjectNameChanged(IAMPropertySheetCtlEvents_OnObjectNameChangedEventHandler handler);
        void remove_OnObjectNameChanged(IAMPropertySheetCtlEvents_OnObjectNameChangedEventHandler handler);
        void add_BeforeOK(IAMPropertySheetCtlEvents_BeforeOKEventHandler handler);
        void remove_BeforeOK(IAMPropertySheetCtlEvents_BeforeOKEventHandler handler);
        void add_AfterOK(IAMPropertySheetCtlEvents_AfterOKEventHandler handler);
        void remove_AfterOK(IAMPropertySheetCtlEvents_AfterOKEventHandler handler);
        void add_BeforeCancel(IAMPropertySheetCtlEvents_BeforeCancelEventHandler handler);
        void remove_BeforeCancel(IAMPropertySheetCtlEvents_BeforeCancelEventHandler handler);
        void add_AfterCancel(IAMPropertySheetCtlEvents_AfterCancelEventHandler handler);
        void remove_AfterCancel(IAMPropertySheetCtlEvents_AfterCancelEventHandler handler);
        void add_BeforeApply(IAMPropertySheetCtlEvents_BeforeApplyEventHandler handler);
        void remove_BeforeApply(IAMPropertySheetCtlEvents_BeforeApplyEventHandler handler);
        void add_AfterApply(IAMPropertySheetCtlEvents_AfterApplyEventHandler handler);
        void remove_AfterApply(IAMPropertySheetCtlEvents_AfterApplyEventHandler handler);
        void add_BeforeEdit(IAMPropertySheetCtlEvents_BeforeEditEventHandler handler);
        void remove_BeforeEdit(IAMPropertySheetCtlEvents_BeforeEditEventHandler handler);
        void add_AfterEdit(IAMPropertySheetCtlEvents_AfterEditEventHandler handler);
        void remove_AfterEdit(IAMPropertySheetCtlEvents_AfterEditEventHandler handler);
        void add_Validate(IAMPropertySheetCtlEvents_ValidateEventHandler handler);
        void remove_Validate(IAMPropertySheetCtlEvents_ValidateEventHandler handler);
    }

    // Source interface, rebuilt from IAMPropertyWizardUIEvents_SinkHelper; its IID is the one IAMPropertyWizardUIEvents_EventProvider looks the
    // connection point up by. Its DispIds are not known, so its members carry none.
    [ComImport, Guid("E0650CE1-3DDF-11D3-AD10-008048EEF2AA"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface IAMPropertyWizardUIEvents
    {
        void OnFinish();
        void OnCancel();
        void OnPrev();
        void OnNext();
    }

    // Rebuilt from IAMPropertyWizardUIEvents_EventProvider; its IID and DispIds are not known, so it carries none.
    [ComVisible(false)]
    [ComEventInterface(typeof(IAMPropertyWizardUIEvents), typeof(IAMPropertyWizardUIEvents_EventProvider))]
    public partial interface IAMPropertyWizardUIEvents_Event
    {
        event IAMPropertyWizardUIEvents_OnFinishEventHandler OnFinish;
        event IAMPropertyWizardUIEvents_OnCancelEventHandler OnCancel;
        event IAMPropertyWizardUIEvents_OnPrevEventHandler OnPrev;
        event IAMPropertyWizardUIEvents_OnNextEventHandler OnNext;
    }

    // Rebuilt from IAMPropertyWizardUIEvents_SinkHelper.OnFinish.
    [ComVisible(false)]
    public delegate void IAMPropertyWizardUIEvents_OnFinishEventHandler();

    // Rebuilt from IAMPropertyWizardUIEvents_SinkHelper.OnCancel.
    [ComVisible(false)]
    public delegate void IAMPropertyWizardUIEvents_OnCancelEventHandler();

    // Rebuilt from IAMPropertyWizardUIEvents_SinkHelper.OnPrev.
    [ComVisible(false)]
    public delegate void IAMPropertyWizardUIEvents_OnPrevEventHandler();

    // Rebuilt from IAMPropertyWizardUIEvents_SinkHelper.OnNext.
    [ComVisible(false)]
    public delegate void IAMPropertyWizardUIEvents_OnNextEventHandler();

    // Source interface, rebuilt from IAMDataSourceEvents_SinkHelper; its IID is the one IAMDataSourceEvents_EventProvider looks the
    // connection point up by. Its DispIds are not known, so its members carry none.
    [ComImport, Guid("2CD9137D-B540-4E42-9D12-ACC364441989"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface IAMDataSourceEvents
    {
        void OnPropertyChanging(string bstrPropertyName, int lFlag);
        void OnApplied();
    }

    // Rebuilt from IAMDataSourceEvents_EventProvider; its IID and DispIds are not known, so it carries none.
    [ComVisible(false)]
    [ComEventInterface(typeof(IAMDataSourceEvents), typeof(IAMDataSourceEvents_EventProvider))]
    public partial interface IAMDataSourceEvents_Event
    {
        event IAMDataSourceEvents_OnPropertyChangingEventHandler OnPropertyChanging;
        event IAMDataSourceEvents_OnAppliedEventHandler OnApplied;
    }

    // Rebuilt from IAMDataSourceEvents_SinkHelper.OnPropertyChanging.
    [ComVisible(false)]
    public delegate void IAMDataSourceEvents_OnPropertyChangingEventHandler(string bstrPropertyName, int lFlag);

    // Rebuilt from IAMDataSourceEvents_SinkHelper.OnApplied.
    [ComVisible(false)]
    public delegate void IAMDataSourceEvents_OnAppliedEventHandler();


    // Rebuilt from its callers (015's extension host); its IID and DispIds are not known, so it carries none.
    public partial interface IAMExtensionHost4 : IAMExtensionHost2
    {
        IAMDataSource DataSource { get; }
    }

    // The members AMDataSourceClass lists IAMExtensionHostWrite and IAMDataSourceEvents_Event for.
    public partial class AMDataSourceClass
    {
        public virtual extern event IAMDataSourceEvents_OnPropertyChangingEventHandler OnPropertyChanging;
        public virtual extern event IAMDataSourceEvents_OnAppliedEventHandler OnApplied;
        extern object IAMExtensionHostWrite.Object { [param: MarshalAs(UnmanagedType.IDispatch)] set; }
    }

    // Rebuilt from its callers (the edit mode of a property page); the values of the type library are
    // not known, only the member callers name.
    public enum PPEDITMODES
    {
        PPEM_BROWSE,
    }
}
