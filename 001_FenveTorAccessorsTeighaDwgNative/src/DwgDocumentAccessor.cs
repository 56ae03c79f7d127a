/*
 * Scans one DWG drawing through the native CDwgReader and turns what it reads into the accessor
 * framework's references, properties and text bits. The static reader library is set up in
 * InitializeStart and torn down in Dispose, so every scan must fall between the two. ReadFileData
 * checks and opens the file, maps failure codes to exceptions, then runs each scan the target asks
 * for and reports progress along the way. Requested properties arrive as "Block.Property" names,
 * are grouped into blocks for the reader, and come back under the same dotted form.
 */
using System;
using System.Collections.Generic;
using System.IO;

using FenveTor.Accessors.TeighaDwgNative.DwgReader;

namespace FenveTor.Accessors.TeighaDwgNative
{
    public class DwgDocumentAccessor : Accessor.ModuleLoader.AbstractDocumentAccessor
    {
        protected override bool IsFileSupported(string filePath)
        {
            // Support is decided by the native reader alone, from the path.
            return CDwgReader.IsFileSupported(filePath);
        }

        protected override void InitializeStart(Accessor.IDocumentAccessActivityManifest documentAccessManifest)
        {
            // Global, static set-up of the native reader; it must run before any CDwgReader is
            // created in ReadFileData, and CloseReader undoes it.
            CDwgReader.Initialize();
        }

        protected override void SupportedRefTypes(Accessor.ITargetFileActivity targetFile)
        {
            // Each read of ListID builds a new list of the four reference type ids.
            targetFile.SupportedRefTypes = DwgReferenceType.ListID;
        }

        protected override bool ReadFileData(Accessor.ITargetFileActivity targetFile)
        {
            string file_path = targetFile.Path;
            // An empty path or a file that does not exist fails with the generic open error before
            // the reader is touched.
            if (string.IsNullOrEmpty(file_path) || !File.Exists(file_path))
            {
                throw new InvalidOperationException(Properties.Resources.errOpen);
            }

            ((Accessor.IActivity)targetFile).SetProgress(string.Format("Beginning to scan file '{0}'", file_path), 0, 100);

            ((Accessor.IActivity)targetFile).SetProgress("Opening file", 20, 100);
            using (CDwgReader dwgReader = new CDwgReader())
            {

                // Open returns an integer code; casting it to the private enum lets the switch
                // below name the four known outcomes, and any other value falls to the default
                // case.
                rdrResultCode res = (rdrResultCode)dwgReader.Open(file_path);
                if (res != rdrResultCode.rdrResult_OK)
                {
                    // The error text is taken before Close and Dispose so it is still at hand for
                    // the exception message.
                    string errorDesc = dwgReader.GetErrorDescription();
                    dwgReader.Close();
                    dwgReader.Dispose();

                    switch (res)
                    {
                        case rdrResultCode.rdrResult_NotFound:
                            throw new InvalidOperationException(string.Format(Properties.Resources.errNotFound, file_path));
                        case rdrResultCode.rdrResult_NotSupported:
                            throw new InvalidOperationException(string.Format(Properties.Resources.errNotSupported, file_path));
                        case rdrResultCode.rdrResult_Error:
                            // A missing description is normalised to an empty string before it is
                            // formatted into the message.
                            if (string.IsNullOrEmpty(errorDesc))
                                errorDesc = "";
                            throw new InvalidOperationException(string.Format(Properties.Resources.errMessage, errorDesc));
                        default:
                            throw new InvalidOperationException(Properties.Resources.errOpen);
                    }
                }


                ((Accessor.IActivity)targetFile).SetProgress("Reading References", 40, 100);
                // Each of the three scans runs only when its flag is set, while the progress steps
                // are reported either way.
                if (targetFile.IsScanReferencesRequired)
                {
                    targetFile.References = this.ReadReferences(dwgReader);
                }

                ((Accessor.IActivity)targetFile).SetProgress("Processing Properties", 60, 100);
                if (targetFile.IsScanPropertiesRequired)
                {
                    // The current property list doubles as the request: its ReadOrWrite entries
                    // name what to read, and the result replaces the whole list.
                    targetFile.Properties = this.ReadProperties(dwgReader, targetFile.Properties);
                }

                ((Accessor.IActivity)targetFile).SetProgress("Extracting text", 80, 100);
                if (targetFile.IsScanTextRequired)
                {
                    targetFile.TextBits = this.ScanTextStrings(dwgReader);
                }

                ((Accessor.IActivity)targetFile).SetProgress("Closing File", 90, 100);

                ((Accessor.IActivity)targetFile).SetProgress("File scanning finished", 100, 100);

            }//each file

            // The method returns false on every path that does not throw.
            return false;
        }

        private void CloseReader()
        {
            // Undoes the static Initialize call for the whole reader library, not for a single
            // file.
            CDwgReader.DeInitialize();
        }

        public override void Dispose()
        {
            // Disposing the accessor tears down the native library, so no scan may run after it.
            this.CloseReader();
        }

        #region Text Strings
        private IList<Accessor.ITextBit> ScanTextStrings(CDwgReader dwgReader)
        {
            var texts = new List<Accessor.ITextBit>();
            if (texts != null && dwgReader != null)
            {
                // Each string from the reader becomes one text bit in the reader's order; a null
                // collection yields an empty list.
                List<string> texts_ = dwgReader.GetTextCollection();
                if (texts_ != null)
                {
                    int count = texts_.Count;
                    for (int i = 0; i < count; i++)
                    {
                        texts.Add(new Accessor.TextBit(texts_[i]));
                    }
                }
            }
            return texts;
        }
        #endregion

        #region Properties
        private IList<Accessor.IProperty> ReadProperties(CDwgReader dwgReader, IList<Accessor.IProperty> props)
        {

            List<Accessor.IProperty> i_props = new List<Accessor.IProperty>();
            if (i_props != null && dwgReader != null)
            {
                // The request list is first turned into blocks, which GetPropCollection then works
                // on before their property lists are walked below.
                CDwgBlockCollection tBlocks = this.CreateBlockList(props);
                if (tBlocks != null)
                {
                    dwgReader.GetPropCollection(tBlocks);

                    int qBlocks = tBlocks.m_lstBlocks.Count;
                    for (int i = 0; i < qBlocks; i++)
                    {
                        CDwgBlock block = tBlocks.m_lstBlocks[i];

                        int qProps = block.m_lstProperties.Count;
                        for (int k = 0; k < qProps; k++)
                        {
                            CDwgProperty prop = block.m_lstProperties[k];
                            // Entries that fail IsValid are dropped, so the result can be shorter
                            // than the request.
                            if (prop.IsValid())
                            {
                                DwgAccessProperty dbxProp = new DwgAccessProperty();
                                // The name is rebuilt as block name, dot, property name, the same
                                // form CreateBlockList parses.
                                dbxProp.Name = block.m_sBlockName + "." + prop.GetName();
                                dbxProp.Value = prop.GetValue();
                                dbxProp.PropertyAction = Accessor.PropertyActions.ReadOrWrite;

                                i_props.Add(dbxProp);
                            }
                        }
                    }
                }
            }

            return i_props;
        }

        private CDwgBlockCollection CreateBlockList(IList<Accessor.IProperty> props)
        {

            CDwgBlockCollection tBlocks = new CDwgBlockCollection();

            // props must not be null, since its Count is read without a check.
            int qProps = props.Count;
            CDwgBlock tCurrBlock = null;
            for (int k = 0; k < qProps; k++)
            {
                Accessor.IProperty prop = props[k];
                // Only ReadOrWrite entries count as requests; entries with any other action are
                // ignored.
                if (prop.PropertyAction == Accessor.PropertyActions.ReadOrWrite)
                {
                    // Only the first two dot-separated parts are used: "Title.Author.X" asks for
                    // Author in block Title, and a name with no dot is skipped.
                    string[] vals = prop.Name.Split('.');
                    if (vals.Length >= 2)
                    {
                        string strBlockName = vals[0].Trim();
                        string strPropName = vals[1].Trim();

                        // The last block is reused while consecutive entries share its name,
                        // compared ignoring case; otherwise the collection is searched and a new
                        // block is added only if none is found.
                        if (tCurrBlock == null || String.Compare(tCurrBlock.m_sBlockName, strBlockName, StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            tCurrBlock = tBlocks.GetBlock(strBlockName);
                            if (tCurrBlock == null)
                            {
                                tCurrBlock = new CDwgBlock(strBlockName);
                                tBlocks.AddBlock(tCurrBlock);
                            }
                        }

                        // Once a block is set to read all, later names for it are skipped:
                        // "Title.Author", "Title.*", "Title.Date" adds Author, then sets all, then
                        // ignores Date.
                        if (!tCurrBlock.m_fAll)
                        {
                            if (String.Compare(strPropName, "*", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                tCurrBlock.SetAll(true);
                            }
                            else
                            {
                                tCurrBlock.AddProperty(strPropName);
                            }
                        }
                    }
                }
            }

            return tBlocks;
        }
        #endregion

        #region References
        private IList<Accessor.IReference> ReadReferences(CDwgReader reader)
        {
            var refs = new List<Accessor.IReference>();
            if (refs != null && reader != null)
            {
                var lstRefs = reader.GetRefCollection();
                if (lstRefs != null)
                {

                    int cnt = lstRefs.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        CDwgReference tRef = lstRefs[i];
                        // Null entries are skipped, so the result can be shorter than the reader's
                        // list.
                        if (tRef != null)
                        {
                            var rf = new DwgAccessReference();
                            rf.Name = tRef.GetName();
                            rf.Path = tRef.GetPath();
                            // Each reference is marked complete, and whether its file was found
                            // comes from IsResolved.
                            rf.IsCompleted = true;
                            rf.FileFound = tRef.IsResolved();
                            // TypeID takes the reader's type name, and TypeName takes its display
                            // name.
                            rf.TypeID = tRef.GetRefTypeName();
                            rf.TypeName = tRef.GetRefTypeDispName();

                            refs.Add(rf);
                        }
                    }

                }
            }
            return refs;
        }
        #endregion

        /// <summary>
        /// Matches the integer codes that CDwgReader.Open returns: zero for success and a distinct
        /// negative value for each failure.
        /// </summary>
        private enum rdrResultCode
        {
            rdrResult_OK = 0,
            rdrResult_NotFound = -1,
            rdrResult_NotSupported = -2,
            rdrResult_Error = -3,
        };

        private enum dwgRefTypes
        {
            eRefTypeUnknown,
            eRefTypeExternal,
            eRefTypeOverlay,
            eRefTypeUnderlay,
            eRefTypeRasterImage,
        }
    }
}
