namespace FenveTor.Hyperion
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Security.Principal;
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using Abstracts;
    using EnterpriseService.Contracts.DataContracts.Identity;
    using ExplorerServer;
    using Scripts.Deployment;
    using Supports;

    public class CKeyEntry
    {
        public _KEYENTRY m_Header;
        public string m_strName;
        public uint m_ulValPos;

        public bool Read(Stream fs)
        {
            bool bRet = false;
            try
            {
                m_Header = TeldavioProfile.ReadStruct<_KEYENTRY>(fs);

                BinaryReader bis = new BinaryReader(fs);
                byte[] arrStr = bis.ReadBytes(m_Header.usSize - 12);
                Encoding enc = Encoding.ASCII;
                m_strName = enc.GetString(arrStr);

                m_ulValPos = bis.ReadUInt32();

                bRet = true;
            }
            catch (Exception ex)
            {
            }

            return bRet;
        }
    }

    public class CRedLayerDef
    {
        public REDLAYERDEFINT m_LayerDef;
        public string m_strDescr;
        public byte[] m_pData;

        public bool ReadDef(Stream fs)
        {
            bool bRet = false;
            m_LayerDef = TeldavioProfile.ReadStruct<REDLAYERDEFINT>(fs);

            return bRet;
        }
    }

    public class TeldavioProfile
    {
        #region Public method

        public static T ReadStruct<T>(Stream stream)
        {
            var sz = Marshal.SizeOf(typeof(T));
            var buffer = new byte[sz];
            stream.Read(buffer, 0, Marshal.SizeOf(typeof(T)));
            var pinnedBuffer = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            var structure = (T)Marshal.PtrToStructure(pinnedBuffer.AddrOfPinnedObject(), typeof(T));
            pinnedBuffer.Free();
            return structure;
        }

        public static string ReadString(Stream stream, int nCount)
        {
            BinaryReader bis = new BinaryReader(stream);
            byte[] arrStr = bis.ReadBytes(nCount);
            Encoding enc = Encoding.ASCII;
            return enc.GetString(arrStr);
        }

        public ulong GetBlockHash(ulong ulBlockNr)
        {
            return ((ulBlockNr & 0x00F0) >> 4) ^ ((ulBlockNr & 0x0F00) >> 8) ^ ((ulBlockNr & 0xF000) >> 12);
        }

        public ushort _PrfFalWhichTableEntry(string pszSecName)
        {
            ushort usVal = 0;
            int i;
            ushort usTemp;
            for (i = 0; i < pszSecName.Length; i++)
            {
                var chr = (char)pszSecName[i];
                usVal = unchecked((ushort)((usVal << 2) + chr));
                usTemp = unchecked((ushort)(usVal & 0xC000));

                if (usTemp != 0)
                {
                    usVal = unchecked((ushort)((usVal) ^ (usTemp >> 12)));
                    usVal = unchecked((ushort)((usVal) ^ (usTemp)));
                }
            }

            // Profile.prf handles up to 991 addresses for every (defined) section in a HashTable..
            return (ushort)(usVal % 991);
        }

        public CKeyEntry GetKey(List<CKeyEntry> tblKeyEntry, string strKey)
        {
            return tblKeyEntry.Find(ke => ke.m_strName.Equals(strKey));
        }

        public string GetKeyValue(Stream fs, List<CKeyEntry> tblKeyEntry, string strKey)
        {
            string strRet = null;
            var ke = GetKey(tblKeyEntry, strKey);
            if (ke != null)
            {
                fs.Seek(ke.m_ulValPos - 8L, SeekOrigin.Begin);
                var bi = TeldavioProfile.ReadStruct<_BLOCK_INFO>(fs);
                var vh = TeldavioProfile.ReadStruct<_VALHEADER>(fs);
                long nPos = ke.m_ulValPos + vh.usSize; // Since usSize is including 12 byte header.
                fs.Seek(nPos, SeekOrigin.Begin);
                strRet = TeldavioProfile.ReadString(fs, (int)ke.m_Header.ulTotalSize);
            }

            return strRet;
        }

        public bool GetLayerDef()
        {
            bool bRet = false;

            return bRet;
        }

        public int GetNumRedlines(Stream fs)
        {
            int nRet = 0;

            var fh = TeldavioProfile.ReadStruct<_FAL_HDR>(fs);
            fs.Seek((long)fh.ulUserInfoStartPos, SeekOrigin.Begin);

            var pi = TeldavioProfile.ReadStruct<_PRFHEADER>(fs);
            var strSecName = "RL.LayerDefinitions";
            var usTableEntry = _PrfFalWhichTableEntry(strSecName);

            ulong ulBlockNrLayerDef = pi.ulSecTable[usTableEntry];
            var ulHashBlockNr = GetBlockHash(ulBlockNrLayerDef);

            var ulSec = 8UL;
            var ulCurrPos = ulBlockNrLayerDef - ulSec; // Reduce header
            fs.Seek((long)ulCurrPos, SeekOrigin.Begin);
            var bi = TeldavioProfile.ReadStruct<_BLOCK_INFO>(fs);
            fs.Seek(6, SeekOrigin.Current);
            var se = TeldavioProfile.ReadStruct<_SECENTRY>(fs);
            unchecked
            {
                ulCurrPos = se.ulBlockNr - ulSec;
            }

            fs.Seek((long)ulCurrPos, SeekOrigin.Begin);

            // Read Section/KeyValues
            var biSection = TeldavioProfile.ReadStruct<_BLOCK_INFO>(fs);
            int usLenBlockData = biSection.usDataUsed;

            var kh = TeldavioProfile.ReadStruct<_KEYHEADER>(fs);
            string strSection = TeldavioProfile.ReadString(fs, kh.usSize - 12);
            usLenBlockData -= kh.usSize;
            var tblKeyEntry = new List<CKeyEntry>();

            while (usLenBlockData > 0)
            {
                var ke = new CKeyEntry();

                if (!ke.Read(fs))
                {
                    break;
                }

                usLenBlockData -= ke.m_Header.usSize;
                tblKeyEntry.Add(ke);
            }

            if (tblKeyEntry.Count > 0)
            {
                var strNoLayers = GetKeyValue(fs, tblKeyEntry, "NoLayers\0");
                int nVal = 0;
                if (int.TryParse(strNoLayers, out nVal))
                {
                    nRet = nVal;
                }

                if (nRet > 0)
                {
                    m_arrLayers = new CRedLayerDef[nRet];
                    for (var i = 0; i < nRet; i++)
                    {
                        var strKey = "LayerDescr." + i.ToString() + "\0";
                        var layer = new CRedLayerDef();
                        layer.m_strDescr = GetKeyValue(fs, tblKeyEntry, strKey);

                        var strKeyFmt = "Layer." + i.ToString() + "\0";
                        var ke = GetKey(tblKeyEntry, strKeyFmt);
                        if (ke != null)
                        {
                            fs.Seek(ke.m_ulValPos - 8L, SeekOrigin.Begin);
                            var bi2 = TeldavioProfile.ReadStruct<_BLOCK_INFO>(fs);
                            var vh = TeldavioProfile.ReadStruct<_VALHEADER>(fs);
                            long nPos = ke.m_ulValPos + vh.usSize; // Since usSize is including 12 byte header.
                            fs.Seek(nPos, SeekOrigin.Begin);

                            layer.ReadDef(fs);
                        }

                        m_arrLayers[i] = layer;
                    }
                }
            }

            return nRet;
        }
        #endregion Public method

        public CRedLayerDef[] m_arrLayers;
    }

    public class TemporaryFile : IDisposable
    {
        #region Constructors and Destructor

        public TemporaryFile() : this(Path.GetTempPath())
        {
        }

        public TemporaryFile(string directory)
        {
            this.Create(Path.Combine(directory, Path.GetRandomFileName()));
        }

        ~TemporaryFile()
        {
            this.Delete();
        }
        #endregion Constructors and Destructor

        #region IDisposable

        public void Dispose()
        {
            this.Delete();
            GC.SuppressFinalize(this);
        }
        #endregion IDisposable

        #region Properties

        public string FilePath { get; private set; }
        #endregion Properties

        #region Other Methods

        private void Create(string path)
        {
            this.FilePath = path;
            using (File.Create(this.FilePath)) { }
        }

        private void Delete()
        {
            try
            {
                File.Delete(this.FilePath);
            }
            catch (Exception)
            {
                // Ignore
            }
            finally
            {
                this.FilePath = null;
            }
        }
        #endregion Other Methods
    }
}
