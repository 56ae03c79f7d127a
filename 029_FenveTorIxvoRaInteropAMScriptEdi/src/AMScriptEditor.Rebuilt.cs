using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
    // Coclass interface of AMFontPickerClass: IID of its default interface IAMFontPicker.
    [ComImport, Guid("BC1CFB60-8E44-4336-99E9-BCB8C71E0C41"), CoClass(typeof(AMFontPickerClass))]
    public partial interface AMFontPicker : IAMFontPicker, _IAMFontPickerEvents_Event
    {
    }

    // Coclass interface of AMMScriptHostClass: IID of its default interface IAMMScriptHost.
    [ComImport, Guid("AE368A47-7160-4FB8-8147-5BEDB41DB5D4"), CoClass(typeof(AMMScriptHostClass))]
    public partial interface AMMScriptHost : IAMMScriptHost
    {
    }

    // Coclass interface of AMScriptEditorDlgClass: IID of its default interface IAMScriptEditorDlg.
    [ComImport, Guid("3210A062-CFE1-4F7B-A859-0CF2E9DB0998"), CoClass(typeof(AMScriptEditorDlgClass))]
    public partial interface AMScriptEditorDlg : IAMScriptEditorDlg
    {
    }

    // Source interface, rebuilt from _IAMStyleEditorEvents_SinkHelper; its IID is the one _IAMStyleEditorEvents_EventProvider looks the
    // connection point up by. Its DispIds are not known, so its members carry none.
    [ComImport, Guid("A14BB0CE-32D8-4DC1-997A-F5CB62FF0C54"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface _IAMStyleEditorEvents
    {
        void OnStyleChanged();
    }

    // Rebuilt from _IAMStyleEditorEvents_EventProvider, with add_/remove_ methods: the form that provider
    // implements them in; its IID and DispIds are not known, so it carries none.
    [ComVisible(false)]
    [ComEventInterface(typeof(_IAMStyleEditorEvents), typeof(_IAMStyleEditorEvents_EventProvider))]
    public partial interface _IAMStyleEditorEvents_Event
    {
        void add_OnStyleChanged(_IAMStyleEditorEvents_OnStyleChangedEventHandler handler);
        void remove_OnStyleChanged(_IAMStyleEditorEvents_OnStyleChangedEventHandler handler);
    }

    // Rebuilt from _IAMStyleEditorEvents_SinkHelper.OnStyleChanged.
    [ComVisible(false)]
    public delegate void _IAMStyleEditorEvents_OnStyleChangedEventHandler();

    // Source interface, rebuilt from _IAMFontPickerEvents_SinkHelper; its IID is the one _IAMFontPickerEvents_EventProvider looks the
    // connection point up by. Its DispIds are not known, so its members carry none.
    [ComImport, Guid("2187276B-DB30-4DCC-903F-F795CC81CE9B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface _IAMFontPickerEvents
    {
        void OnFontSettingChanged();
    }

    // Rebuilt from _IAMFontPickerEvents_EventProvider, with add_/remove_ methods: the form that provider
    // implements them in; its IID and DispIds are not known, so it carries none.
    [ComVisible(false)]
    [ComEventInterface(typeof(_IAMFontPickerEvents), typeof(_IAMFontPickerEvents_EventProvider))]
    public partial interface _IAMFontPickerEvents_Event
    {
        void add_OnFontSettingChanged(_IAMFontPickerEvents_OnFontSettingChangedEventHandler handler);
        void remove_OnFontSettingChanged(_IAMFontPickerEvents_OnFontSettingChangedEventHandler handler);
    }

    // Rebuilt from _IAMFontPickerEvents_SinkHelper.OnFontSettingChanged.
    [ComVisible(false)]
    public delegate void _IAMFontPickerEvents_OnFontSettingChangedEventHandler();

    // Source interface, rebuilt from _IAMScriptEditorEvents_SinkHelper; its IID is the one _IAMScriptEditorEvents_EventProvider looks the
    // connection point up by. Its DispIds are not known, so its members carry none.
    [ComImport, Guid("0379277B-F155-4171-9FAC-FD8BE52C3C99"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface _IAMScriptEditorEvents
    {
        void OnScriptError(int lErrorNumber, int lErrorLine, string bstrErrorReason, string bstrErrorText);
        void OnScriptValidationSucceeded();
        void OnCaretMove(int lLine, int lColumn);
        void OnScriptHostInvalid();
    }

    // Rebuilt from _IAMScriptEditorEvents_EventProvider, with add_/remove_ methods: the form that provider
    // implements them in; its IID and DispIds are not known, so it carries none.
    [ComVisible(false)]
    [ComEventInterface(typeof(_IAMScriptEditorEvents), typeof(_IAMScriptEditorEvents_EventProvider))]
    public partial interface _IAMScriptEditorEvents_Event
    {
        void add_OnScriptError(_IAMScriptEditorEvents_OnScriptErrorEventHandler handler);
        void remove_OnScriptError(_IAMScriptEditorEvents_OnScriptErrorEventHandler handler);
        void add_OnScriptValidationSucceeded(_IAMScriptEditorEvents_OnScriptValidationSucceededEventHandler handler);
        void remove_OnScriptValidationSucceeded(_IAMScriptEditorEvents_OnScriptValidationSucceededEventHandler handler);
        void add_OnCaretMove(_IAMScriptEditorEvents_OnCaretMoveEventHandler handler);
        void remove_OnCaretMove(_IAMScriptEditorEvents_OnCaretMoveEventHandler handler);
        void add_OnScriptHostInvalid(_IAMScriptEditorEvents_OnScriptHostInvalidEventHandler handler);
        void remove_OnScriptHostInvalid(_IAMScriptEditorEvents_OnScriptHostInvalidEventHandler handler);
    }

    // Rebuilt from _IAMScriptEditorEvents_SinkHelper.OnScriptError.
    [ComVisible(false)]
    public delegate void _IAMScriptEditorEvents_OnScriptErrorEventHandler(int lErrorNumber, int lErrorLine, string bstrErrorReason, string bstrErrorText);

    // Rebuilt from _IAMScriptEditorEvents_SinkHelper.OnScriptValidationSucceeded.
    [ComVisible(false)]
    public delegate void _IAMScriptEditorEvents_OnScriptValidationSucceededEventHandler();

    // Rebuilt from _IAMScriptEditorEvents_SinkHelper.OnCaretMove.
    [ComVisible(false)]
    public delegate void _IAMScriptEditorEvents_OnCaretMoveEventHandler(int lLine, int lColumn);

    // Rebuilt from _IAMScriptEditorEvents_SinkHelper.OnScriptHostInvalid.
    [ComVisible(false)]
    public delegate void _IAMScriptEditorEvents_OnScriptHostInvalidEventHandler();


    // The members AMFontPickerClass lists _IAMFontPickerEvents_Event for.
    public partial class AMFontPickerClass
    {
        public virtual extern void add_OnFontSettingChanged(_IAMFontPickerEvents_OnFontSettingChangedEventHandler handler);
        public virtual extern void remove_OnFontSettingChanged(_IAMFontPickerEvents_OnFontSettingChangedEventHandler handler);
    }

    // The finalizer its Dispose runs: stops every connection still open and releases the connection point.
    internal sealed partial class _IAMStyleEditorEvents_EventProvider
    {
        ~_IAMStyleEditorEvents_EventProvider()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IAMStyleEditorEvents_SinkHelper sinkHelper = (_IAMStyleEditorEvents_SinkHelper)m_aEventSinkHelpers[i];
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }

    // The finalizer its Dispose runs: stops every connection still open and releases the connection point.
    internal sealed partial class _IAMFontPickerEvents_EventProvider
    {
        ~_IAMFontPickerEvents_EventProvider()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IAMFontPickerEvents_SinkHelper sinkHelper = (_IAMFontPickerEvents_SinkHelper)m_aEventSinkHelpers[i];
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }

    // The finalizer its Dispose runs: stops every connection still open and releases the connection point.
    internal sealed partial class _IAMScriptEditorEvents_EventProvider
    {
        ~_IAMScriptEditorEvents_EventProvider()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IAMScriptEditorEvents_SinkHelper sinkHelper = (_IAMScriptEditorEvents_SinkHelper)m_aEventSinkHelpers[i];
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}
