// Stand-in for the Teigha .NET SDK (DWG database, Teigha.TD): the members the DWG rendition module calls. Nothing here runs, since activation refuses first.
using System;
using Teigha.Core;

namespace Teigha.TD
{
    public static class TD_Db
    {
        public static void odInitialize(RxSystemServicesImpl pSysSvcs) { throw Globals.NotActivated(); }
        public static void odUninitialize() { throw Globals.NotActivated(); }
        public static OdRxSystemServices odSystemServices() { throw Globals.NotActivated(); }
    }

    public class OdDbObjectId
    {
        /// <summary>
        /// Throws in this stub. In the SDK, safeOpenObject opens the object that this id names in
        /// its database and throws only when that object cannot be opened.
        /// </summary>
        public OdDbObject safeOpenObject() { throw Globals.NotActivated(); }
        public OdDbObject safeOpenObject(OpenMode openMode) { throw Globals.NotActivated(); }
    }

    public class OdDbObjectIterator : OdRxObject
    {
        public bool done() { throw Globals.NotActivated(); }
    }

    public class OdDbObject : OdRxObject { }

    public class OdDbBlockTableRecord : OdDbObject
    {
        public static OdDbBlockTableRecord cast(OdRxObject obj) { return obj as OdDbBlockTableRecord; }
        public OdDbObjectIterator newIterator() { throw Globals.NotActivated(); }
        public OdDbObjectId getLayoutId() { throw Globals.NotActivated(); }
    }

    public class OdDbPlotSettings : OdDbObject
    {
        public void setPrintLineweights(bool value) { throw Globals.NotActivated(); }
        public void setScaleLineweights(bool value) { throw Globals.NotActivated(); }
        public void setPlotPlotStyles(bool value) { throw Globals.NotActivated(); }
        public void setShowPlotStyles(bool value) { throw Globals.NotActivated(); }
    }

    public class OdDbLayout : OdDbPlotSettings
    {
        public static OdDbLayout cast(OdRxObject obj) { return obj as OdDbLayout; }
        public OdDbObjectId getBlockTableRecordId() { throw Globals.NotActivated(); }
        public string getLayoutName() { throw Globals.NotActivated(); }
        public int getTabOrder() { throw Globals.NotActivated(); }
    }

    public class OdDbDictionaryIterator : OdRxObject
    {
        public bool done() { throw Globals.NotActivated(); }
        public OdDbObjectId objectId() { throw Globals.NotActivated(); }
        public bool next() { throw Globals.NotActivated(); }
    }

    public class OdDbDictionary : OdDbObject
    {
        public OdDbDictionaryIterator newIterator() { throw Globals.NotActivated(); }
    }

    public class OdDbPlotSettingsValidator : OdRxObject
    {
        public void refreshLists(OdDbPlotSettings plotSettings) { throw Globals.NotActivated(); }
        public OdResult setCurrentStyleSheet(OdDbPlotSettings plotSettings, string styleSheetName) { throw Globals.NotActivated(); }
    }

    public class OdDbDatabase : OdRxObject
    {
        public bool getPSTYLEMODE() { throw Globals.NotActivated(); }
        public OdDbObjectId getActiveLayoutBTRId() { throw Globals.NotActivated(); }
        public OdDbObjectId getModelSpaceId() { throw Globals.NotActivated(); }
        public OdDbObjectId getLayoutDictionaryId() { throw Globals.NotActivated(); }
    }

    public class ExHostAppServices : OdDbBaseHostAppServices
    {
        public OdDbDatabase readFile(string fileName) { throw Globals.NotActivated(); }
        public OdDbDatabase recoverFile(OdStreamBuf streamBuf) { throw Globals.NotActivated(); }
        public OdDbDatabase createDatabase() { throw Globals.NotActivated(); }
        public OdDbPlotSettingsValidator plotSettingsValidator() { throw Globals.NotActivated(); }
        public void setEnv(string name, string value) { throw Globals.NotActivated(); }
    }

    public class OdDwfImport : OdRxObject
    {
        public enum ImportResult { success = 0, fail = 1, bad_password = 2, bad_file = 3, bad_database = 4, encrypted_file = 5 }

        public OdRxDictionary properties() { throw Globals.NotActivated(); }
        public ImportResult import() { throw Globals.NotActivated(); }
    }

    public class OdDwfImportModule : OdRxModule
    {
        public OdDwfImportModule(IntPtr cPtr, bool cMemoryOwn) { throw Globals.NotActivated(); }
        public OdDwfImport create() { throw Globals.NotActivated(); }
    }
}
