/*
 * Reads and writes OLE structured storage (compound) files through ole32 to move redline data in
 * and out of them. Writing goes through PackRedlineStream or PackRedlineStorage. Each creates a
 * file with an XML "Info" stream whose STREAM element names one child holding the data, either a
 * stream of raw bytes or a storage of named streams. Reading goes through ExtractStream, which
 * opens the file, gets that child name from GetRedlinesStreamName, then hands the child to
 * SaveStreamAsFile or SaveStorageAsFile to write it to disk. COM objects are released with
 * Marshal.ReleaseComObject after use, and the CoTaskMem slots that receive byte counts are freed
 * after each read or write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using System.IO;

namespace CompoundFileNS
{
    class CompoundFile
    {
        /// <summary>
        /// Checks the file to see if it is a structured storage file 
        /// </summary>
        /// <param name="pwcsName"></param>
        /// <returns></returns>
        [DllImport("ole32.dll", EntryPoint = "StgIsStorageFile")]
        public static extern int StgIsStorageFile([MarshalAs(UnmanagedType.LPWStr)] string pwcsName);
        /// <summary>
        /// Opens a structured storage file 
        /// </summary>
        /// <param name="pwcsName"></param>
        /// <param name="pstgPriority"></param>
        /// <param name="grfMode"></param>
        /// <param name="snbExclude"></param>
        /// <param name="reserved"></param>
        /// <param name="ppstgOpen"></param>
        /// <returns></returns>
        [DllImport("ole32.dll", EntryPoint = "StgOpenStorage")]
        public static extern int StgOpenStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IStorage pstgPriority, STGM grfMode, IntPtr snbExclude, uint reserved, out IStorage ppstgOpen);
        /// <summary>
        /// Creates a new structured storage file 
        /// </summary>
        /// <param name="pwcsName"></param>
        /// <param name="grfMode"></param>
        /// <param name="reserved"></param>
        /// <param name="ppstgOpen"></param>
        /// <returns></returns>
        [DllImport("ole32.dll", EntryPoint = "StgCreateDocfile")]
        public static extern int StgCreateDocfile([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, STGM grfMode, uint reserved, out IStorage ppstgOpen);
        /// <summary>
        /// Extracts the specified stream from the compound file. 
        /// </summary>
        /// <param name="strFilename">The compound file to dump.</param>
        /// <param name="strRedStreamFileName">The stream to retrieve.</param>
        /// <returns></returns>
        public bool ExtractStream(string strFilename, string strRedStreamFileName)
        {
            // Stays false unless the named child is found and written out; an exception thrown
            // after the open resets it to false in the catch below.
            bool bRet = false;
            // make sure its a compound storage
            if (StgIsStorageFile(strFilename) == 0)
            {
                // Reached only when StgIsStorageFile returned 0 (S_OK); an ordinary file gives
                // S_FALSE (1), and that ends the method with false without opening anything.
                IStorage pStorage = null;
                // open the file
                
                if (StgOpenStorage(strFilename, null, STGM.SHARE_EXCLUSIVE, IntPtr.Zero, 0, out pStorage) == 0)
                {
                    // The storage was opened with exclusive sharing, so the file stays locked
                    // until the finally block releases pStorage; exceptions from reading Info or
                    // writing the child are turned into a false result here.
                    try
                    {
                    // get redlines stream (or storage) name from 'Info' stream.
                    string strRedLinesStreamName = GetRedlinesStreamName(pStorage);

                    // open the redlines stream (or storage);
                    if (strRedLinesStreamName != null && strRedLinesStreamName.Length > 0)
                    {
                        // The name from Info may refer to a stream (as PackRedlineStream creates)
                        // or a storage (as PackRedlineStorage creates), so it is tried as a stream
                        // first; if that open throws, pIStream stays null and the storage branch
                        // runs.
                        IStream pIStream = null;
                        try
                        {
                            pStorage.OpenStream(strRedLinesStreamName, IntPtr.Zero, (uint)(STGM.READ | STGM.SHARE_EXCLUSIVE), 0, out pIStream);
                        }
                        catch (Exception)
                        {
                            //ignore this exception, assume that it is just not a stream,it may well be a storage
                        }
                        if (pIStream != null)
                        {
                            // Exceptions from SaveStreamAsFile, for example an output path that
                            // cannot be created, propagate to the outer catch and give false.
                            bRet = SaveStreamAsFile(pIStream, strRedStreamFileName);

                            Marshal.ReleaseComObject(pIStream);
                            pIStream = null;
                            bRet = true;
                        }
                        else
                        {
                            // Second attempt with the same name as a sub-storage; if this open
                            // throws too, nothing is written and the method returns false.
                            IStorage pIStorage = null;
                            try
                            {
                                pStorage.OpenStorage(strRedLinesStreamName, null, (uint)(STGM.READ | STGM.SHARE_EXCLUSIVE), IntPtr.Zero, 0, out pIStorage);
                            }
                            catch (Exception)
                            {
                                //ignore this exception, it may not be a storage either
                            }
                            if (pIStorage != null)
                            {
                                // A child storage is copied into a new compound file at the output
                                // path rather than flattened to raw bytes.
                                SaveStorageAsFile(pIStorage, strRedStreamFileName);

                                Marshal.ReleaseComObject(pIStorage);
                                pIStorage = null;
                                bRet = true;

                            }
                        }

                    }


                    }
                    catch (Exception)
                    {
                        bRet = false;
                    }
                    finally
                    {
                    // Runs both on success and after a caught exception, so the exclusive lock on
                    // the source file is dropped before returning.
                    Marshal.ReleaseComObject(pStorage);
                    pStorage = null;
                    }
                }
            }
            return bRet;
        }
        /// <summary>
        /// Saves the Storage as a red-line file. 
        /// </summary>
        /// <param name="pStorage">The storage.</param>
        /// <param name="tmpFile">The pathname to which to write the storage.</param>
        /// <returns>Returns true.</returns>
        public bool SaveStorageAsFile(IStorage pStorage, string tmpFile)
        {
            IStorage pIDestStorage;

            // No STGM.TRANSACTED flag is set, so the new storage is in direct mode and CopyTo
            // writes straight into the file.
            STGM grfMode = STGM.WRITE | STGM.SHARE_EXCLUSIVE;

            // For an existing output file STGM.CONVERT is used, which in COM keeps the old file's
            // bytes in a stream named CONTENTS inside the new storage; a new path uses
            // STGM.CREATE.
            if (System.IO.File.Exists(tmpFile))
                grfMode |= STGM.CONVERT;
            else
                grfMode |= STGM.CREATE;

            // Create a new IStorage
            int ret = StgCreateDocfile(tmpFile, grfMode, 0, out pIDestStorage);


            // Copy source to dest
            if (ret == 0)
            {

                if (pIDestStorage != null)
                {
                    // Passing 0 exclusions and a null exclusion list copies all streams and
                    // sub-storages of the source into the destination.
                    pStorage.CopyTo(0, (Guid[])null, (IntPtr)0, pIDestStorage);
                    
                    // Releasing the destination storage closes the new file.
                    Marshal.ReleaseComObject(pIDestStorage);
                    pIDestStorage = null;
                }

            }
            return true;
        }
        /// <summary>
        /// Saves the stream as a red-line file. 
        /// </summary>
        /// <param name="pIStream">The IStream.</param>
        /// <param name="strRedStreamFileName">The resulting filename.</param>
        /// <returns>Returns true.</returns>
        public bool SaveStreamAsFile(IStream pIStream, string strRedStreamFileName)
        {
            bool bReturn = false;
            IntPtr pcbWritten = IntPtr.Zero;
            try
            {
                // FileMode.Create truncates an existing file, so the output holds only this
                // stream's bytes.
                System.IO.FileStream fs = new System.IO.FileStream(strRedStreamFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                // A 4-byte unmanaged slot into which IStream.Read stores how many bytes it
                // actually read on each call.
                pcbWritten = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32)));

                int cbWrite;
                byte[] buffer = new byte[8192];
                int BytesRead = 0;

                // Reads in 8192-byte chunks until a read returns 0 bytes; for example, a
                // 20000-byte stream gives reads of 8192, 8192 and 3616 bytes, then a read of 0
                // ends the loop.
                while (true)
                {
                    pIStream.Read(buffer, buffer.Length, pcbWritten);
                    cbWrite = System.Runtime.InteropServices.Marshal.ReadInt32(pcbWritten);
                    if (cbWrite <= 0)
                        break;

                    fs.Write(buffer, 0, cbWrite);
                    BytesRead += cbWrite;
                }
                // bReturn becomes true only once the loop finishes; an exception propagates to the
                // caller after the finally block frees the count slot.
                fs.Close();
                bReturn = true;
            }
            finally
            {
                if (pcbWritten != IntPtr.Zero)
                    System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pcbWritten);
            }
            return bReturn;
        }
        /// <summary>
        /// Gets the redlines stream name from the "Info" stream. 
        /// </summary>
        /// <param name="storage">The storage containing the "Info" stream.</param>
        /// <returns>Returns the redlines stream name.</returns>
        public string GetRedlinesStreamName(IStorage storage)
        {
            // Stays empty when Info has no STREAM element or cannot be read in full, and
            // ExtractStream treats an empty name as nothing to extract.
            string strRedLinesStreamName = "";
            IStream pInfoStream = null;
            // Nothing here catches locally, so anything thrown while opening or parsing Info
            // propagates to the caller.
            storage.OpenStream("Info", IntPtr.Zero, (uint)(STGM.READ | STGM.SHARE_EXCLUSIVE), 0, out pInfoStream);
            if (pInfoStream != null)
            {
                XmlDocument xmlDoc = new XmlDocument();
                System.Runtime.InteropServices.ComTypes.STATSTG stat;
                // Flag 1 (STATFLAG_NONAME) tells Stat not to return the element name; only cbSize
                // is needed, to size the buffer so one Read can take the whole stream.
                pInfoStream.Stat(out stat, 1);
                long cbSize = stat.cbSize;
                byte[] buffer = new byte[cbSize];
                System.IntPtr pcbWritten = IntPtr.Zero;
                pcbWritten = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32)));
                // The XML is parsed only when this single read reports exactly cbSize bytes; a
                // short read leaves the name empty.
                pInfoStream.Read(buffer, (int)cbSize, pcbWritten);
                //compare
                if (System.Runtime.InteropServices.Marshal.ReadInt32(pcbWritten) == (int)cbSize)
                {
                    // Decoded as UTF-8, while the pack methods write Info as ASCII; ASCII text
                    // decodes the same way under UTF-8, so files written by those methods read
                    // back correctly.
                    string info = System.Text.Encoding.UTF8.GetString(buffer);
                    xmlDoc.LoadXml(info);
                    // GetElementsByTagName searches the whole document, so the first STREAM
                    // element at any depth supplies the name; in the Info the pack methods write,
                    // that is the name of the child they create.
                    XmlNodeList nList = xmlDoc.GetElementsByTagName("STREAM");
                    if (nList.Count > 0)
                        strRedLinesStreamName = nList[0].InnerXml;
                }
                if (pcbWritten != IntPtr.Zero)
                    System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pcbWritten);
                Marshal.ReleaseComObject(pInfoStream);
                pInfoStream = null;
            }
            return strRedLinesStreamName;
        }

        /// <summary>
        /// Packs the redlines into a compoundfile. 
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="strFilename"></param>
        /// <returns></returns>
        public bool PackRedlineStream(byte[] buffer,string strFilename)
        {
            bool bRet = false;
            IStorage pStorage = null;

            // STGM.CREATE replaces any existing file at strFilename with a new, empty compound
            // file; a nonzero result skips all writing and returns false.
            int ret = CompoundFile.StgCreateDocfile(strFilename, STGM.WRITE | STGM.SHARE_EXCLUSIVE | STGM.CREATE, 0, out pStorage);

            if(ret == 0) 
            {
                IStream pStream= null;

                // Info is written first; its STREAM element must match the child name created
                // below, because GetRedlinesStreamName uses it to find the data.
                pStorage.CreateStream("Info", (uint)(STGM.WRITE | STGM.CREATE | STGM.SHARE_EXCLUSIVE), 0, 0, out pStream);
                if(pStream != null)
                {
                    // PackRedlineStorage writes the same XML text, and the STREAM value equals the
                    // literal child name each method creates.
                    string info = "<Redlines><STORAGE><Count>1</Count><ITEM0><RED_ID>AMM</RED_ID><STREAM>8phebm53oln99074af44fc4gpj99</STREAM><VIEWER>{E397501C-9222-4FF0-BF7D-80E2F5D319EB}</VIEWER></ITEM0></STORAGE></Redlines>";
                    System.IntPtr cbWritten = IntPtr.Zero;
                    cbWritten = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32)));
                    byte[]toInfo = System.Text.Encoding.ASCII.GetBytes(info); 
                    pStream.Write(toInfo, toInfo.Length, cbWritten);

                    if(cbWritten != IntPtr.Zero)
                            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(cbWritten);
                    Marshal.ReleaseComObject(pStream);
                    pStream = null;
                }

                //write redline stream
                pStorage.CreateStream("8phebm53oln99074af44fc4gpj99", (uint)(STGM.WRITE | STGM.CREATE | STGM.SHARE_EXCLUSIVE), 0, 0, out pStream);
                // bRet turns true only once the data stream has been created and written.
                if(pStream != null)
                {
                    System.IntPtr cbWritten = IntPtr.Zero;
                    cbWritten = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32)));
                    pStream.Write(buffer, buffer.Length, cbWritten);
                    if (cbWritten != IntPtr.Zero)
                        System.Runtime.InteropServices.Marshal.FreeCoTaskMem(cbWritten);
                    Marshal.ReleaseComObject(pStream);
                    pStream = null;
                    bRet = true;
                }

                Marshal.ReleaseComObject(pStorage);
                pStorage = null;
            }
            return bRet;
        }
        /// <summary>
        /// Write redline to a compound file, Format in Redline.Meridian.Markup.Storage, markuplist should be prepared. 
        /// </summary>
        /// <param name="markupList"></param>
        /// <param name="strFilename"></param>
        /// <returns></returns>
        public bool PackRedlineStorage(List<markupList> markupList, string strFilename)
        {
            bool bRet = false;
            IStorage pStorage = null;

            // File creation and Info content match PackRedlineStream; the difference is that the
            // named child below is a storage holding one stream per list entry.
            int ret = CompoundFile.StgCreateDocfile(strFilename, STGM.WRITE | STGM.SHARE_EXCLUSIVE | STGM.CREATE, 0, out pStorage);

            if(ret == 0)
            {
                IStream pStream = null;	//Used to add stream.
                IStorage pRedlStorage = null;	//Used to add storage.

                //Info stream.
                pStorage.CreateStream("Info", (uint)(STGM.WRITE | STGM.CREATE | STGM.SHARE_EXCLUSIVE), 0, 0, out pStream);
                if(pStream != null)
                {
                    string info = "<Redlines><STORAGE><Count>1</Count><ITEM0><RED_ID>AMM</RED_ID><STREAM>8phebm53oln99074af44fc4gpj99</STREAM><VIEWER>{E397501C-9222-4FF0-BF7D-80E2F5D319EB}</VIEWER></ITEM0></STORAGE></Redlines>";
                    System.IntPtr cbWritten = IntPtr.Zero;
                    cbWritten = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32)));
                    byte[]toInfo = System.Text.Encoding.ASCII.GetBytes(info); 
                    pStream.Write(toInfo, toInfo.Length, cbWritten);

                    if(cbWritten != IntPtr.Zero)
                        System.Runtime.InteropServices.Marshal.FreeCoTaskMem(cbWritten);
                    Marshal.ReleaseComObject(pStream);
                    pStream = null;
                }

                //Storage								
                pRedlStorage = null;					
                //Redline storage
                pStorage.CreateStorage("8phebm53oln99074af44fc4gpj99", (uint)(STGM.WRITE | STGM.CREATE | STGM.SHARE_EXCLUSIVE), 0, 0, out pRedlStorage);
                // Each entry with non-null markupData becomes a stream named by its name field,
                // and null entries or entries without data are skipped; because CreateStream uses
                // STGM.CREATE, a later entry with a repeated name replaces the earlier stream.
                if(pRedlStorage != null)
                {
                    for(int i = 0; i < markupList.Count; i++)
                    {
                        markupList subMarkupList = (markupList)markupList[i];
                        if(subMarkupList != null)
                        {
                            if(subMarkupList.markupData != null)
                            {
                                //Write redline
                                pRedlStorage.CreateStream(subMarkupList.name, (uint)(STGM.WRITE | STGM.CREATE | STGM.SHARE_EXCLUSIVE), 0, 0, out pStream);							
                                if(pStream != null)
                                {
                                    System.IntPtr cbWritten = IntPtr.Zero;
                                    cbWritten = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32)));							
                                    pStream.Write(subMarkupList.markupData, subMarkupList.markupData.Length, cbWritten);
                                    if (cbWritten != IntPtr.Zero)
                                        System.Runtime.InteropServices.Marshal.FreeCoTaskMem(cbWritten);
                                    Marshal.ReleaseComObject(pStream);
                                    pStream = null;
                                    bRet = true;
                                }
                            }
                        }
                    }
                    Marshal.ReleaseComObject(pRedlStorage);
                    pRedlStorage = null;
                    // Set once the sub-storage exists, even when the list is empty or every entry
                    // was skipped; ExtractStream would then copy out an empty storage.
                    bRet = true;
                }

                Marshal.ReleaseComObject(pStorage);
                pStorage = null;
            }

            return(bRet);


        }
    }
}
