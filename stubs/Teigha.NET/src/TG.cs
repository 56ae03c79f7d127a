// Stand-in for the Teigha .NET SDK (DGN database, Teigha.TG): the members the DGN rendition module calls. Nothing here runs, since activation refuses first.
using System;
using Teigha.Core;

namespace Teigha.TG
{
    public class OdDgElement : OdRxObject
    {
        /// <summary>
        /// Every member that throws here stands in for a working call: in the Teigha SDK, elementId
        /// returns the element's object id and readFile loads the DGN file into a database. In this
        /// stub they throw the not-activated error from Globals instead. Only constructing and
        /// disposing the host services, and the cast helpers, complete without throwing.
        /// </summary>
        public OdDgElementId elementId() { throw Globals.NotActivated(); }
        public void disableUndoRecording(bool disable) { throw Globals.NotActivated(); }
    }

    public class OdDgElementId
    {
        public bool isNull() { throw Globals.NotActivated(); }
        public OdDgElement openObject() { throw Globals.NotActivated(); }
        public OdDgElement openObject(OpenMode openMode) { throw Globals.NotActivated(); }
        public OdDgElement openObject(OpenMode openMode, bool openErasedOne) { throw Globals.NotActivated(); }
    }

    public class OdDgElementIterator : OdRxObject
    {
        public bool done() { throw Globals.NotActivated(); }
        public OdDgElementId item() { throw Globals.NotActivated(); }
        public void step() { throw Globals.NotActivated(); }
    }

    public class OdDgViewGroup : OdDgElement
    {
        public static OdDgViewGroup cast(OdRxObject obj) { return obj as OdDgViewGroup; }
        public OdDgElementIterator createIterator() { throw Globals.NotActivated(); }
    }

    public class OdDgView : OdDgElement
    {
        public static OdDgView cast(OdRxObject obj) { return obj as OdDgView; }
        public bool getVisibleFlag() { throw Globals.NotActivated(); }
        public void setShowDataFieldsFlag(bool value) { throw Globals.NotActivated(); }
        public void setShowTextNodesFlag(bool value) { throw Globals.NotActivated(); }
        public void setShowLineWeightsFlag(bool value) { throw Globals.NotActivated(); }
        public OdDgElementId getVolumeClipElementId() { throw Globals.NotActivated(); }
        public bool getShowClipVolumeFlag() { throw Globals.NotActivated(); }
        public void setShowClipVolumeFlag(bool value) { throw Globals.NotActivated(); }
        public void setVolumeClipElementId(OdDgElementId id) { throw Globals.NotActivated(); }
    }

    public class OdDgGraphicsElement : OdDgElement
    {
        public static OdDgGraphicsElement cast(OdRxObject obj) { return obj as OdDgGraphicsElement; }
        public void setInvisibleFlag(bool value) { throw Globals.NotActivated(); }
    }

    public class OdDgDictionaryTable : OdDgElement
    {
        public OdDgElementIterator createIterator() { throw Globals.NotActivated(); }
    }

    public class OdDgDictionary : OdDgElement
    {
        public static OdDgDictionary cast(OdRxObject obj) { return obj as OdDgDictionary; }
        public string getName() { throw Globals.NotActivated(); }
        public OdDgElementIterator createIterator() { throw Globals.NotActivated(); }
        public void getLinkages(OdRxObjectPtrArray linkages) { throw Globals.NotActivated(); }
    }

    public class OdDgDepLinkageElementId : OdRxObject
    {
        public static OdDgDepLinkageElementId cast(OdRxObject obj) { return obj as OdDgDepLinkageElementId; }
        public uint getCount() { throw Globals.NotActivated(); }
        public ulong getAt(uint index) { throw Globals.NotActivated(); }
    }

    public class OdDgModelTable : OdDgElement
    {
        public OdDgElementIterator createIterator() { throw Globals.NotActivated(); }
    }

    public class OdDgModel : OdDgElement
    {
        public static OdDgModel cast(OdRxObject obj) { return obj as OdDgModel; }
        public string getName() { throw Globals.NotActivated(); }
    }

    public static class OdDgColorTable
    {
        /// <summary>
        /// In the SDK this returns the database's current colour palette. In this stub it throws,
        /// so no palette is ever read or corrected for a white background.
        /// </summary>
        public static uint[] currentPalette(OdDgDatabase database) { throw Globals.NotActivated(); }
        public static void correctPaletteForWhiteBackground(uint[] palette) { throw Globals.NotActivated(); }
    }

    public class OdDgDatabase : OdRxObject
    {
        public void setCurrentPenTableFile(string fileName) { throw Globals.NotActivated(); }
        public OdDgElementId getActiveViewGroupId() { throw Globals.NotActivated(); }
        public OdDgElementId recommendActiveViewGroupId() { throw Globals.NotActivated(); }
        public OdDgDictionaryTable getDictionaryTable(OpenMode openMode) { throw Globals.NotActivated(); }
        public OdDgElementId getElementId(OdDbHandle handle) { throw Globals.NotActivated(); }
        public OdDgModelTable getModelTable() { throw Globals.NotActivated(); }
    }

    public class OdGiContextForDgDatabaseToExport : OdRxObject
    {
        public void setDatabase(OdDgDatabase database) { throw Globals.NotActivated(); }
    }

    /// <summary>
    /// The host services of the DGN database. Constructing and disposing it needs no activation,
    /// so a module derived from it can be created and disposed.
    /// </summary>
    public class OdExDgnHostAppServices : OdDbBaseHostAppServices
    {
        public OdDgDatabase readFile(string fileName) { throw Globals.NotActivated(); }
    }
}
