// Stand-in for the native half of the DWG reader (the C++ reader on the drawing library behind CDwgReader): compiled into 004's assembly, since CDwgReader is one class. The drawing library is not activated in this build, so no drawing is ever opened.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace FenveTor.Accessors.TeighaDwgNative.DwgReader
{
    /// <summary>The native reader object a CDwgReader holds while a drawing is open.</summary>
    public struct CReaderLink
    {
        public int m_nResult;
    }

    public enum dwgRefTypes
    {
        DWG_REF_NONE = 0,
        DWG_REF_EXTERNAL,
        DWG_REF_OVERLAID,
        DWG_REF_UNDERLAY,
        DWG_REF_RASTER,
    }

    public partial class CDwgReader
    {
        private static bool s_fInitialized;
        private string m_sErrorDescription;

        private static void InitializeTeigha()
        {
            s_fInitialized = true;
        }

        private static void DeInitializeTeigha()
        {
            s_fInitialized = false;
        }

        /// <summary>
        /// Returns 0 when open, -1 when the file does not exist, -2 when it is no drawing (not a
        /// .dwg or no "AC" header), -3 on any other error with GetErrorDescription telling why.
        /// </summary>
        unsafe public int Open(string szFileName)
        {
            this.CloseLink();
            m_sErrorDescription = null;

            if (string.IsNullOrEmpty(szFileName) || !File.Exists(szFileName))
                return -1;
            if (!IsFileSupported(szFileName) || !HasDrawingHeader(szFileName))
                return -2;

            m_pReaderLink = (CReaderLink*)Marshal.AllocHGlobal(sizeof(CReaderLink));
            if (!s_fInitialized)
            {
                m_sErrorDescription = "The drawing library has not been initialized.";
            }
            else
            {
                // The drawing library needs its activation, which this build does not have.
                m_sErrorDescription = "The drawing library is not activated: this build has no activation data.";
            }
            m_pReaderLink->m_nResult = -3;
            return m_pReaderLink->m_nResult;
        }

        public string GetErrorDescription()
        {
            return m_sErrorDescription;
        }

        /// <summary>Texts of the open drawing; none while no drawing is open.</summary>
        unsafe public List<string> GetTextCollection()
        {
            return new List<string>();
        }

        /// <summary>Fills the requested blocks' attributes from the open drawing; none while no
        /// drawing is open.</summary>
        unsafe public void GetPropCollection(CDwgBlockCollection tBlocks)
        {
        }

        unsafe public List<CDwgReference> GetRefCollection()
        {
            return new List<CDwgReference>();
        }

        unsafe private void CloseLink()
        {
            if (m_pReaderLink != (CReaderLink*)0)
            {
                Marshal.FreeHGlobal((IntPtr)m_pReaderLink);
                m_pReaderLink = (CReaderLink*)0;
            }
        }

        private static bool HasDrawingHeader(string szFileName)
        {
            var header = new byte[2];
            using (var stream = File.OpenRead(szFileName))
            {
                return stream.Read(header, 0, 2) == 2 && header[0] == (byte)'A' && header[1] == (byte)'C';
            }
        }
    }
}
