/*
 * Allocates physical extents for a disc volume and writes an intermediate description of the
 * result: an XML file checked against udf_image.xsd, a matching .bin file and a shared extent.bin.
 * Init stores the descriptor reader and the XML path, and VolumeManager must be set before
 * Allocate or LoadExtentInfo, because both read these fields without null checks. Allocate drives
 * a FileAllocator.CAllocator in a loop with a CReAllocationChecker until no further pass is
 * needed, optionally updates CCtrlDB, and then calls CreateUdfIfFile. CreateUdfXml walks the
 * volume manager's directory tree into typed DataSet rows and binary extent records. Failures are
 * recorded in the shared m_pError and reported as a false return, not thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;
using System.Reflection;
using MuxCommon;
using MuxBase;
using MuxBase.FS;
using MuxDebug;

namespace FSComp
{
    /// <summary>
    /// Public methods report failure by returning false after recording a status in m_pError;
    /// callers read the text with GetLastError.
    /// </summary>
    internal class CCtrlAllocator : CMuxBase
    {
        /// <summary>
        /// Chooses how ConvertStrintToBytes packs each character: one byte per character, or both
        /// bytes of the char.
        /// </summary>
        public enum ByteSize
        {
            /// <summary>
            /// Keeps only the first byte BitConverter gives for each character.
            /// </summary>
            OneByte,
            /// <summary>
            /// Keeps both bytes of each character, in BitConverter order.
            /// </summary>
            TwoByte,
        }
        /// <summary>
        /// Written as the first 10 bytes of every .bin header. The string is exactly 10 characters
        /// long, and the header loop reads indexes 0 to 9 of the converted bytes, so a shorter
        /// string would make that loop throw.
        /// </summary>
        public const string UDF_BIN_VERSION = "3.0.0.0006";

        /// <summary>
        /// Set only by a successful Init. It supplies the intermediate folder, the six output
        /// paths, the seamless unit and the common date, and Allocate and LoadExtentInfo
        /// dereference it without a check.
        /// </summary>
        private CFSDescriptorReader m_fsDescReader;
        /// <summary>
        /// Source of every layout value written out here. It is never checked for null, so the
        /// VolumeManager property must be set before any allocation or write call.
        /// </summary>
        private FSCommon.CVolumeManager m_volMan;
        /// <summary>
        /// Forwarded to the extent allocator in Allocate. It defaults to CAV when DriveType is
        /// never set.
        /// </summary>
        private MuxDriveType m_driveType = MuxDriveType.CAV;
        /// <summary>
        /// Output path of the XML that Allocate writes once allocation has settled.
        /// </summary>
        private string m_pUdfXml;
        /// <summary>
        /// Error sink shared with the extent allocator and the extent reader. SetError can swap it
        /// for an outside object, and later errors then go there.
        /// </summary>
        private FSCommon.CErrorDetail m_pError;
        /// <summary>
        /// Set only by Init and never cleared in this class, so Init can succeed once per instance.
        /// </summary>
        private bool m_bInitDone;
        /// <summary>
        /// These two flags are set the first time a header is written and are reset by each
        /// CreateUdfXml, so every .bin file it writes starts with the 16-byte version header.
        /// </summary>
        private bool m_bInitBinaryDone;
        /// <summary>
        /// m_bInitBinaryDone covers the udf .bin and this flag covers extent.bin. The udf argument
        /// of WritePhysicalStructToUdfBinary selects which one is checked and set.
        /// </summary>
        private bool m_bInitExtentBinaryDone;
        /// <summary>
        /// Kept here as well as in the base so they can be passed to the helpers built in this
        /// class: the extent allocator, the extent reader and CAllocationDescriptor.
        /// </summary>
        ErrorDelegate m_pED;
        WarningDelegate m_pWD;
        /// <summary>
        /// Optional. When it is null, Allocate skips DBUpdate and goes straight to the
        /// re-allocation check.
        /// </summary>
        private CCtrlDB m_ctrlDB;

        /// <summary>
        /// Starts with its own error detail object, so errors can be recorded even if SetError is
        /// never called.
        /// </summary>
        public CCtrlAllocator(ErrorDelegate pED, WarningDelegate pWD)
            : base(pED, pWD)
        {
            m_pError = new FSCommon.CErrorDetail();
            m_pED = pED;
            m_pWD = pWD;
        }

        /// <summary>
        /// Allocate hands the current m_pError to the extent allocator, so call this before
        /// Allocate if both should record into the given object.
        /// </summary>
        public void SetError(FSCommon.CErrorDetail pError) { m_pError = pError; }

        /// <summary>
        /// Read only when Allocate configures the extent allocator, so a change made later has no
        /// effect on a pass already started.
        /// </summary>
        public MuxDriveType DriveType
        {
            get{ return m_driveType;}
            set{ m_driveType = value;}
        }

        /// <summary>
        /// Must be assigned before Allocate, LoadExtentInfo or CreateUdfXml. None of them test it
        /// for null.
        /// </summary>
        public FSCommon.CVolumeManager VolumeManager
        {
            get { return m_volMan; }
            set { m_volMan = value; }
        }

        /// <summary>
        /// Leave unset to skip the DB update step in Allocate.
        /// </summary>
        public CCtrlDB CtrlDB
        {
            get { return m_ctrlDB; }
            set { m_ctrlDB = value; }
        }

        /// <summary>
        /// Fails with MUX_ILLEGAL on a second call or on a null argument. Neither field is assigned
        /// on failure, so a failed call leaves the instance uninitialised.
        /// </summary>
        public bool Init(
        CFSDescriptorReader fsDescReader,
        string pUdfXml)
        {
            // Checked before the arguments, so a repeated call fails even when its arguments are
            // valid.
            if (true == m_bInitDone)
            {
                m_pError.SetErrorList(MuxStatusCode.MUX_ILLEGAL, this, "It has already initialized.");
                return false;
            }
            if (null == fsDescReader || null==pUdfXml)
            {
                m_pError.SetErrorList(MuxStatusCode.MUX_ILLEGAL, this, "The parameter is illegal.");
                return false;
            }
            m_fsDescReader = fsDescReader;
            m_pUdfXml = pUdfXml;
            m_bInitDone = true;
            return true;
        }

        /// <summary>
        /// Copies the volume and descriptor settings into a fresh extent allocator, then loops:
        /// check for abort, save clip sizes, allocate, update the DB, and ask the checker whether
        /// to repeat. The loop ends on the first failure or when no re-allocation is needed.
        /// Cleanup runs after the loop whether or not a pass failed. The XML is written only on
        /// success, and only a failure ends the notice here.
        /// </summary>
        public bool Allocate(CNotice pNotice)
        {
            FileAllocator.CAllocator extAllocator = new FileAllocator.CAllocator(m_pED, m_pWD);
            // Set member
            extAllocator.SetError(m_pError);
            extAllocator.VolumeManager = m_volMan;
            extAllocator.SetDriveType(m_driveType);
            extAllocator.SetSeamlessConUnit(m_fsDescReader.SeamlessConUnit);
            extAllocator.MaxLayerEcc = m_volMan.LayerMaxSize;
            extAllocator.IsMirrorSpec = m_volMan.IsMirrorSpec;
            if (m_volMan.IsMirrorSpec)
            {
                // .Value is read only when IsMirrorSpec is true, so a mirror spec requires
                // MirrorBeforeID to hold a value or this line throws.
                extAllocator.MirrorBeforeID = m_volMan.MirrorBeforeID.Value;
            }
            extAllocator.SetLayerBreak(
                m_volMan.LayerBreakSpec,
                m_volMan.LayerBreakOver,
                m_volMan.LayerBreakFileID,
                m_volMan.LayerBreakStcID,
                m_volMan.LayerBreakPTS,
                m_volMan.LayerBreakRange);
            extAllocator.FsIntermediateFolder = m_fsDescReader.FsIntermediateFolder;

            extAllocator.Notice = pNotice;
            // Every setter above runs before Init, and Init runs before the first Allocate pass.
            extAllocator.Init();

            bool bRet = true;
            bool bReAllocateRequired = false;
            // Shared across all passes and disposed once, after the loop.
            CReAllocationChecker reAllocChecker = new CReAllocationChecker(m_volMan);
            while (true)
            {// while re-allocate
                try
                {
                    // Check notification
                    if (pNotice.IsAborted() == true)
                    {
                        // An abort does not break at once. It clears bRet so the save and allocate
                        // steps are skipped, and the break below leaves the loop.
                        bRet = false;
                        // no adding error to vector. it is not error.
                        m_pError.SetErrorList(MuxStatusCode.MUX_ABORT, this);
                    }

                    //Call Allocation
                    if (true == bRet)
                    {// save clip info size
                        // Save runs before each extAllocator.Allocate and IsReAllocateRequired
                        // runs after it, so each check covers exactly one pass.
                        bRet = SaveClipInfoSize(reAllocChecker);
                    }
                    if (true == bRet)
                    {
                        bRet = extAllocator.Allocate();	// allocate physical data
                    }
                    if (false == bRet)
                    {
                        break;
                    }
                }
                catch (MuxApplicationException e)
                {
                    // Only MuxApplicationException is converted here; its details go into the
                    // error list through the base class.
                    SetErrorInfo(e);
                    bRet = false;
                    break;
                }

                // update db
                if (true == bRet && null != m_ctrlDB)
                {// update new clip size
                    // A DB failure clears bRet, which skips the re-allocation check and ends the
                    // loop.
                    bRet = DBUpdate();
                }

                // check re-allocate required
                if (true == bRet)
                {// check re-alloc flag
                    // On a checker error this returns false and bReAllocateRequired stays false,
                    // so the loop stops.
                    bRet = ReAllocateRequired(reAllocChecker, ref bReAllocateRequired);
                }
                // Check re-allocate required
                if (false == bRet || false == bReAllocateRequired)
                {// leave loop
                    // Leaves after one pass in the normal case, when the checker reports that no
                    // re-allocation is needed.
                    break;
                }

                // remove all extent info without base clip file.
                m_volMan.RemoveAllExtentItemWithoutBeseDependent();

                // Loop retry.
            }
            // Allocation fixed
            reAllocChecker.ResizeAllFile();
            reAllocChecker.Dispose();
            extAllocator.Terminal();

            // Created udf system xml file.
            if (true == bRet)
            {
                // Reached only when every pass step succeeded. It writes to the path given to
                // Init.
                bRet = CreateUdfIfFile(m_pUdfXml);
            }

            if (false == bRet)
            {
                // On failure the notice is ended and marked as failed. On success it is left open
                // for the caller.
                pNotice.End();
                pNotice.EndNotice(EndCode.EndCode_Fail);
            }
            return bRet;
        }

        /// <summary>
        /// Loads udf_image.xml from the intermediate folder back into the volume manager through
        /// CVolumeManagerExtentReader, which is disposed before anything is written. When
        /// partialAlloc is false, it then rewrites the same XML, its .bin and extent.bin from the
        /// reloaded state. A read failure returns false and writes nothing.
        /// </summary>
        public bool LoadExtentInfo(bool partialAlloc)
        {
            // Paths in this class are joined with a backslash, so they assume Windows-style
            // separators.
            string pUdfXml = string.Format("{0}\\udf_image.xml", m_fsDescReader.FsIntermediateFolder);

            using (CVolumeManagerExtentReader extentReader = new CVolumeManagerExtentReader(m_pED, m_pWD, m_volMan, m_pError, partialAlloc))
            {
                if (false == extentReader.GetDataFromFile(pUdfXml))
                {
                    return false;
                }
            }

            bool bRet = true;
            // bRet is still true here, so in the full case the result is simply that of
            // CreateUdfIfFile.
            if (false == partialAlloc)
            {
                // Created udf system xml file.
                if (true == bRet)
                {
                    bRet = CreateUdfIfFile(pUdfXml);
                }
            }
            return bRet;
        }

        /// <summary>
        /// Builds udf_image_cur.xml and its .bin from the current volume state, then compares them
        /// with the saved udf_image.xml and .bin. When they match, the saved pair is renamed to
        /// _prev and the new pair takes the main names. Any mismatch or I/O error is recorded as
        /// MUX_ERROR_INCONSISTENCYINDB, and the files are not renamed. Building the new pair also
        /// overwrites extent.bin in the same folder.
        /// </summary>
        private bool CheckBeforeUdfIfFile()
        {
            string pUdfXmlNew = string.Format("{0}\\udf_image_cur.xml", m_fsDescReader.FsIntermediateFolder);
            string pUdfXmlOld = string.Format("{0}\\udf_image.xml", m_fsDescReader.FsIntermediateFolder);

            // The saved XML must exist before any new file is created.
            if (!File.Exists(pUdfXmlOld))
            {
                m_pError.SetErrorList(MuxStatusCode.MUX_ERROR_INCONSISTENCYINDB, this, "Intermediate file of Allocation information is not found. Please ReExecution DB and Allocation.");
                return false;
            }

            // CreateUdfXml has already recorded the cause, so nothing is added here.
            if (false == CreateUdfIfFile(pUdfXmlNew))
            {
                return false;
            }

            // Each mismatch throws a plain Exception carrying errMsg. It is caught at the end of
            // the method, which records the same status for mismatches and for file or index
            // errors.
            try
            {
                // make error text
                string errMsg = "There are differences in Allocation information made last time and Image made this time. Please recreate DB.";

                // load schema
                Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
                // The schema is read from the folder of the executing assembly, the same place
                // CreateUdfXml uses.
                string szSchemaPath = string.Format("{0}\\udf_image.xsd", Path.GetDirectoryName(asm.Location));

                // load schema
                udf_image udfNew = new udf_image();
                udf_image udfOld = new udf_image();
                udfNew.ReadXmlSchema(szSchemaPath);
                udfOld.ReadXmlSchema(szSchemaPath);

                // load xml
                udfNew.ReadXml(pUdfXmlNew);
                udfOld.ReadXml(pUdfXmlOld);

                // check layer break size
                if (udfNew.layer_break_point[0].LBN != udfOld.layer_break_point[0].LBN)
                {
                    throw new Exception(errMsg);
                }

                // check Ldir Struct
                udf_image.directoryRow[] ldirNew = udfNew.logical_dir_struct[0].GetdirectoryRows();
                udf_image.directoryRow[] ldirOld = udfOld.logical_dir_struct[0].GetdirectoryRows();
                if (ldirNew.Length != ldirOld.Length)
                {
                    throw new Exception(errMsg);
                }
                for (int ldirIndex = 0; ldirIndex < ldirNew.Length; ldirIndex++)
                {
                    if (ldirNew[ldirIndex].file_id != ldirOld[ldirIndex].file_id)
                    {
                        throw new Exception(errMsg);
                    }
                    // Only id, name, directory flag and real-time flag are compared per entry.
                    // Dates, SSIF flags and attributes may differ without failing the check.
                    udf_image.file_entryRow[] fileNew = ldirNew[ldirIndex].Getfile_entryRows();
                    udf_image.file_entryRow[] fileOld = ldirOld[ldirIndex].Getfile_entryRows();
                    if (fileNew.Length != fileOld.Length)
                    {
                        throw new Exception(errMsg);
                    }
                    for (int i = 0; i < fileNew.Length; i++)
                    {
                        if (fileNew[i].file_id != fileOld[i].file_id)
                        {
                            throw new Exception(errMsg);
                        }
                        // string.Compare with no options is case-sensitive, so a rename that only
                        // changes letter case counts as a difference.
                        if (string.Compare(fileNew[i].file_name, fileOld[i].file_name) != 0)
                        {
                            throw new Exception(errMsg);
                        }
                        if (fileNew[i].is_dir != fileOld[i].is_dir)
                        {
                            throw new Exception(errMsg);
                        }
                        if (fileNew[i].is_real_time_file != fileOld[i].is_real_time_file)
                        {
                            throw new Exception(errMsg);
                        }
                    }
                }

                // check file structure
                string szExtBinNew = string.Format("{0}\\{1}.bin", Path.GetDirectoryName(pUdfXmlNew), Path.GetFileNameWithoutExtension(pUdfXmlNew));
                string szExtBinOld = string.Format("{0}\\{1}.bin", Path.GetDirectoryName(pUdfXmlOld), Path.GetFileNameWithoutExtension(pUdfXmlOld));
                using (FileStream binReadNew = new FileStream(szExtBinNew, FileMode.Open, FileAccess.Read))
                {
                    using (FileStream binReadOld = new FileStream(szExtBinOld, FileMode.Open, FileAccess.Read))
                    {
                        // check file size
                        if (binReadNew.Length != binReadOld.Length)
                        {
                            throw new Exception(errMsg);
                        }
                        // check file data
                        int readLength = (2048 > binReadNew.Length) ? (int)binReadNew.Length : 2048;
                        byte[] bytesNew = new byte[readLength];
                        byte[] bytesOld = new byte[readLength];
                        ulong remLength = (ulong)binReadNew.Length;
                        while (0 < remLength)
                        {
                            if (remLength < (ulong)readLength)
                            {
                                readLength = (int)remLength;
                            }
                            binReadNew.Read(bytesNew, 0, readLength);
                            binReadOld.Read(bytesOld, 0, readLength);
                            for (int index = 0; index < readLength; index++)
                            {
                                if (bytesNew[index] != bytesOld[index])
                                {
                                    throw new Exception(errMsg);
                                }
                            }
                            remLength -= (ulong)readLength;
                        }
                    }
                }

                // check metadata file info
                if (udfNew.metadata[0].file_entry_LBN != udfOld.metadata[0].file_entry_LBN)
                {
                    throw new Exception(errMsg);
                }
                {
                    udf_image.metadata_extentRow[] extNew = udfNew.metadata[0].Getmetadata_extentRows();
                    udf_image.metadata_extentRow[] extOld = udfOld.metadata[0].Getmetadata_extentRows();
                    if (extNew.Length != extOld.Length)
                    {
                        throw new Exception(errMsg);
                    }
                    for (int index = 0; index < extNew.Length; index++)
                    {
                        if (extNew[index].LBN != extOld[index].LBN)
                        {
                            throw new Exception(errMsg);
                        }
                        if (extNew[index].extent_length != extOld[index].extent_length)
                        {
                            throw new Exception(errMsg);
                        }
                    }
                    // Row counts are compared before row [0] is read, so a saved file without a
                    // mirror row is reported as a difference and does not throw.
                    if (udfNew.metadata_mirror.Count != udfOld.metadata_mirror.Count)
                    {
                        throw new Exception(errMsg);
                    }
                    if (0 < udfNew.metadata_mirror.Count)
                    {
                        if (udfNew.metadata_mirror[0].file_entry_LBN != udfOld.metadata_mirror[0].file_entry_LBN)
                        {
                            throw new Exception(errMsg);
                        }
                        udf_image.metadata_mirror_extentRow[] extMirrorNew = udfNew.metadata_mirror[0].Getmetadata_mirror_extentRows();
                        udf_image.metadata_mirror_extentRow[] extMirrorOld = udfOld.metadata_mirror[0].Getmetadata_mirror_extentRows();
                        if (extMirrorNew.Length != extMirrorOld.Length)
                        {
                            throw new Exception(errMsg);
                        }
                        for (int index = 0; index < extMirrorNew.Length; index++)
                        {
                            if (extMirrorNew[index].LBN != extMirrorOld[index].LBN)
                            {
                                throw new Exception(errMsg);
                            }
                            if (extMirrorNew[index].extent_length != extMirrorOld[index].extent_length)
                            {
                                throw new Exception(errMsg);
                            }
                        }
                    }
                }

                // check UID mapping data info
                {
                    // Each file carries one UID_mapping_data row written by
                    // WriteUIDMappingDataToUdfXml. Its extents must match in count, start and
                    // length.
                    udf_image.UID_mapping_data_extentRow[] extNew = udfNew.UID_mapping_data[0].GetUID_mapping_data_extentRows();
                    udf_image.UID_mapping_data_extentRow[] extOld = udfOld.UID_mapping_data[0].GetUID_mapping_data_extentRows();
                    if (extNew.Length != extOld.Length)
                    {
                        throw new Exception(errMsg);
                    }
                    for (int index = 0; index < extNew.Length; index++)
                    {
                        if (extNew[index].LBN != extOld[index].LBN)
                        {
                            throw new Exception(errMsg);
                        }
                        if (extNew[index].extent_length != extOld[index].extent_length)
                        {
                            throw new Exception(errMsg);
                        }
                    }
                }

                // delete prev file and replace cur to prev
                {
                    string szPrev = string.Format("{0}\\udf_image_prev.xml", m_fsDescReader.FsIntermediateFolder);
                    if (File.Exists(szPrev))
                    {
                        File.Delete(szPrev);
                    }
                    File.Move(pUdfXmlOld, szPrev);
                }
                {
                    // The previous move already freed this name, so the existence check normally
                    // finds nothing to delete.
                    string szPrev = string.Format("{0}\\udf_image.xml", m_fsDescReader.FsIntermediateFolder);
                    if (File.Exists(szPrev))
                    {
                        File.Delete(szPrev);
                    }
                    File.Move(pUdfXmlNew, szPrev);
                }
                {
                    string szPrev = string.Format("{0}\\udf_image_prev.bin", m_fsDescReader.FsIntermediateFolder);
                    if (File.Exists(szPrev))
                    {
                        File.Delete(szPrev);
                    }
                    File.Move(szExtBinOld, szPrev);
                }
                {
                    string szPrev = string.Format("{0}\\udf_image.bin", m_fsDescReader.FsIntermediateFolder);
                    if (File.Exists(szPrev))
                    {
                        File.Delete(szPrev);
                    }
                    File.Move(szExtBinNew, szPrev);
                }

                // Allocation information is the same.
                return true;
            }
            catch (Exception e)
            {
                // The recorded text is errMsg for a content mismatch, or the system message for
                // I/O and indexing errors.
                m_pError.SetErrorList(MuxStatusCode.MUX_ERROR_INCONSISTENCYINDB, this, e.Message);
            }

            return false;
        }

        /// <summary>
        /// Fetches the six output paths from the descriptor reader and passes them to CreateUdfXml,
        /// which stores them in the output row of the XML.
        /// </summary>
        private bool CreateUdfIfFile(string udfXmlPath)
        {
            string pImage = m_fsDescReader.OutPathIMAGE;
            string pDigest = m_fsDescReader.OutPathMDC_IMAGE;
            string pImage0 = m_fsDescReader.OutPathIMAGE_0;
            string pDigest0 = m_fsDescReader.OutPathMDC_IMAGE_0;
            string pImage1 = m_fsDescReader.OutPathIMAGE_1;
            string pDigest1 = m_fsDescReader.OutPathMDC_IMAGE_1;

            if (false == CreateUdfXml( udfXmlPath, pImage, pDigest, pImage0, pDigest0, pImage1, pDigest1))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// UDF for intermediate file(s) write out.
        /// </summary>
        public bool CreateUdfXml(
            string pOutputFile,
            string pImage,
            string pDigest,
            string pImage0,
            string pDigest0,
            string pImage1,
            string pDigest1
            )
        {
            try
            {
                // Cleared on every call so that each .bin file gets its 16-byte header once, on
                // the first file record written to it.
                m_bInitBinaryDone = false;
                m_bInitExtentBinaryDone = false;
                string szExtBin = string.Format("{0}\\{1}.bin", Path.GetDirectoryName(pOutputFile), Path.GetFileNameWithoutExtension(pOutputFile));

                // load schema
                Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
                // The typed DataSet needs the schema before rows are added, and the schema
                // location is fixed relative to the assembly.
                string szSchemaPath = string.Format("{0}\\udf_image.xsd", Path.GetDirectoryName(asm.Location));
                udf_image udf = new udf_image();
                udf.ReadXmlSchema(szSchemaPath);

                //Writes intermediate XML file.
                udf.volume.AddvolumeRow(
                    m_volMan.GetVolumeSpaceLength());	// LBN of partition
                // Stays 0 unless the volume manager reports a positive layer break point.
                uint layBrNum = 0;	// no layer break
                if (0 < m_volMan.LayerBreakPoint)
                {
                    layBrNum = m_volMan.LayerBreakPoint;
                }
                udf.layer_break_point.Addlayer_break_pointRow(
                    layBrNum);
                udf.partition.AddpartitionRow(
                    1);					// partition mode = 1 (spare used)
                // Write identifier
                udf_image.identifierRow ident = (udf_image.identifierRow)udf.identifier.NewRow();
                ident.volume_id = m_volMan.VolumeID;
                ident.volume_set_id = m_volMan.VolumeSetID;
                ident.application_id = m_volMan.ApplicationID;
                ident.implementation_id = m_volMan.ImplementationID;
                ident.implementation_use = m_volMan.ImplementationUse;
                ident.logical_volume_id = m_volMan.LogicalVolumeID;
                ident.file_set_id = m_volMan.FileSetID;
                // An invalid recording date is stored as DBNull rather than as a default date.
                if (true == m_volMan.IsRecordingDateValid)
                {
                    ident.Recording_date_time = m_volMan.RecordingDate;
                }
                else
                {
                    ident.SetRecording_date_timeNull();
                }
                udf.identifier.Rows.Add(ident);
                // write logical directory struct
                udf_image.logical_dir_structRow pLDST = udf.logical_dir_struct.Addlogical_dir_structRow();
                // The same root is passed to the logical, physical and binary walks, so all three
                // list files in the same traversal order.
                WriteLogicalStructToUdfXml(udf, pLDST, m_volMan.GetLogicalRootDirectory());
                // write ext struct
                udf_image.physical_dir_structRow pEDST = udf.physical_dir_struct.Addphysical_dir_structRow();
                // Adds one flat file row per file under a single physical_dir_struct row.
                WritePhysicalStructToUdfXml(udf, pEDST, m_volMan.GetLogicalRootDirectory());
                // Write binary extent files for image or extent
                using (FileStream binWrite = new FileStream(szExtBin, FileMode.Create, FileAccess.Write))
                {
                    using (BinaryWriter binw = new BinaryWriter(binWrite))
                    {
                        bool UDF = true;
                        //Writes XML into binary and writes it out to "udf*.bin" file.
                        WritePhysicalStructToUdfBinary(udf, pEDST, m_volMan.GetLogicalRootDirectory(), binw, UDF);
                        binw.Close();
                    }
                }
                //writes "extent.bin"
                string szExtExtentBin = string.Format("{0}\\{1}.bin", Path.GetDirectoryName(szExtBin), "extent");
                using (FileStream binExWrite = new FileStream(szExtExtentBin, FileMode.Create, FileAccess.Write))
                {
                    using (BinaryWriter binw = new BinaryWriter(binExWrite))
                    {
                        bool UDF_IMAGE = false;
                        //Writes the extent list out to "extent.bin" file.
                        WritePhysicalStructToUdfBinary(udf, pEDST, m_volMan.GetLogicalRootDirectory(), binw, UDF_IMAGE);
                        binw.Close();
                    }
                }

                // Write metadata file info
                udf_image.metadataRow metadata = udf.metadata.AddmetadataRow(0);	// metadata file entry is at LBN 0
                // The metadata extent starts at METADATA_START_LBN, with a length given by
                // MetadataFile.
                udf.metadata_extent.Addmetadata_extentRow(FSCommon.CVolumeManager.METADATA_START_LBN, m_volMan.MetadataFile, metadata);

                // Places the metadata mirror extent. With a mirror spec it starts at MirrorLBN.
                // With a layer break at 1000 and a MetadataMirrorFile of 32, it starts at 968,
                // just before the break. With neither, and a logical space of 50000, it starts at
                // 49968, at the end of the space.
                if (m_volMan.IsMirrorSpec)
                {// mirror
                    layBrNum = m_volMan.MirrorLBN;
                }
                else if (0 < m_volMan.LayerBreakPoint)
                {// normal layer break
                    layBrNum = m_volMan.LayerBreakPoint - m_volMan.MetadataMirrorFile;
                }
                else
                {
                    layBrNum = m_volMan.GetLogicalVolumeSpaceLength() - m_volMan.MetadataMirrorFile;
                }
                udf_image.metadata_mirrorRow metaMirror = udf.metadata_mirror.Addmetadata_mirrorRow(layBrNum - 1);	// metadata mirror file entry precedes the mirror extent
                udf.metadata_mirror_extent.Addmetadata_mirror_extentRow(layBrNum, m_volMan.MetadataMirrorFile, metaMirror);

                // The row is added with six empty strings so its columns are not null, then each
                // column is overwritten below.
                udf.output.AddoutputRow("", "", "", "", "", "");
                udf.output[0].Filename_Image = pImage;
                udf.output[0].Filename_Image_digest = pDigest;
                udf.output[0].Filename_Image0 = pImage0;
                udf.output[0].Filename_Image0_digest = pDigest0;
                udf.output[0].Filename_Image1 = pImage1;
                udf.output[0].Filename_Image1_digest = pDigest1;
                //Writes alloc_log xml
                udf.alloc_log.Addalloc_logRow(
                    m_volMan.GetLogicalVolumeSpaceLength(),	// usable space
                    m_volMan.MetadataMirrorFile,	// used unit of metadata
                    0);								// used unit of others

                //Writes common_data xml
                if (m_fsDescReader.CommonDate.HasValue)
                {
                    udf.Common_data.AddCommon_dataRow(m_fsDescReader.CommonDate.Value);
                }

                // write uid mapping data
                WriteUIDMappingDataToUdfXml(udf);

                // write ssif info
                WriteSsifInfoDataToUdfXml(udf);

                //writes the intermediate XML file
                udf.WriteXml(pOutputFile);
            }
            catch (DirectoryNotFoundException e)
            {
                m_pError.SetErrorList(MuxStatusCode.MUX_XML, this, e.Message);
                return false;
            }
            catch (FileNotFoundException e)
            {
                m_pError.SetErrorList(MuxStatusCode.MUX_XML, this, e.Message);
                return false;
            }
            catch (StrongTypingException)
            {
                // A typed row column read while it holds DBNull throws StrongTypingException. The
                // output path is recorded, not the exception text.
                m_pError.SetErrorList(MuxStatusCode.MUX_XML, this, string.Format("DBNull was detected. {0}", pOutputFile));
                return false;
            }
            catch (Exception e)
            {
                // Any other failure, including a missing SSIF clip, is recorded as MUX_ERROR.
                m_pError.SetErrorList(MuxStatusCode.MUX_ERROR, this, e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds a directory row for pParent and a file_entry row for each child, linked to that
        /// directory. Each subdirectory's own entry is added before recursing into it, so directory
        /// rows come out in depth-first preorder, all under the same logical_dir_struct row. It
        /// returns false only if a recursive call does.
        /// </summary>
        private bool WriteLogicalStructToUdfXml(udf_image pUdf, udf_image.logical_dir_structRow pDirStruct, FSCommon.CAllocationDirectory pParent)
        {
            FSCommon.CBaseFile pFile = null;

            // add directory to udf
            udf_image.directoryRow dir = pUdf.directory.AdddirectoryRow(
                pParent.FileId,		// directory id
                pDirStruct);

            for (int i = 0; i < pParent.NumOfFilesAndDirectories; i++)
            {
                pFile = pParent.GetDirectoryOrFile(i);
                if (pFile.FileType == FSCommon.FILE_TYPE.FILE)
                {
                    FSCommon.CAllocationFile file = (FSCommon.CAllocationFile)pFile;
                    bool realTime = false;
                    // A file is real-time if its extension is exactly ".m2ts" (case-sensitive) or
                    // it is an SSIF file.
                    if (0 == string.Compare(file.FileExt, ".m2ts") || true == file.IsSSIFFile)
                    {
                        realTime = true;
                    }

                    udf_image.file_entryRow pFileStruct = (udf_image.file_entryRow)pUdf.file_entry.NewRow();
                    pFileStruct.file_id = file.FileId;
                    pFileStruct.file_name = file.FileName;
                    pFileStruct.is_dir = false;
                    pFileStruct.is_real_time_file = realTime;
                    pFileStruct.is_SSIF_file = file.IsSSIFFile;
                    pFileStruct.directoryRow = dir;
                    // Each date column is set only when valid. Otherwise it is explicitly nulled
                    // so the row does not hold a default date.
                    if (file.IsCreationDateValid)
                    {
                        pFileStruct.Creation_date_time = file.CreationDate;
                    }
                    else
                    {
                        pFileStruct.SetCreation_date_timeNull();
                    }
                    if (file.IsModificationDateValid)
                    {
                        pFileStruct.Modification_date_time = file.ModificationDate;
                    }
                    else
                    {
                        pFileStruct.SetModification_date_timeNull();
                    }
                    if (file.IsAccessDateValid)
                    {
                        pFileStruct.Access_date_time = file.AccessDate;
                    }
                    else
                    {
                        pFileStruct.SetAccess_date_timeNull();
                    }
                    pUdf.file_entry.Rows.Add(pFileStruct);
                    // add attribute data
                    if (0 != file.AttrMask)
                    {
                        udf_image.File_attributesRow pFileAttStruct = pUdf.File_attributes.NewFile_attributesRow();
                        pFileAttStruct.Mask = file.AttrMask;
                        pFileAttStruct.File_attributes_text = file.AttrFlags;
                        pFileAttStruct.file_entryRow = pFileStruct;
                        pUdf.File_attributes.AddFile_attributesRow(pFileAttStruct);
                    }
                }
                else
                {
                    pFile = pParent.GetDirectoryOrFile(i);
                    // Children that are neither FILE nor DIRECTORY get no rows in either table.
                    if (pFile.FileType == FSCommon.FILE_TYPE.DIRECTORY)
                    {
                        FSCommon.CAllocationDirectory subDir = (FSCommon.CAllocationDirectory)pFile;

                        udf_image.file_entryRow pSubDirStruct = (udf_image.file_entryRow)pUdf.file_entry.NewRow();
                        pSubDirStruct.file_id = subDir.FileId;
                        pSubDirStruct.file_name = subDir.FileName;
                        pSubDirStruct.is_dir = true;
                        pSubDirStruct.is_real_time_file = false;
                        pSubDirStruct.is_SSIF_file = false;
                        pSubDirStruct.directoryRow = dir;
                        if (subDir.IsCreationDateValid)
                        {
                            pSubDirStruct.Creation_date_time = subDir.CreationDate;
                        }
                        else
                        {
                            pSubDirStruct.SetCreation_date_timeNull();
                        }
                        if (subDir.IsModificationDateValid)
                        {
                            pSubDirStruct.Modification_date_time = subDir.ModificationDate;
                        }
                        else
                        {
                            pSubDirStruct.SetModification_date_timeNull();
                        }
                        if (subDir.IsAccessDateValid)
                        {
                            pSubDirStruct.Access_date_time = subDir.AccessDate;
                        }
                        else
                        {
                            pSubDirStruct.SetAccess_date_timeNull();
                        }
                        pUdf.file_entry.Rows.Add(pSubDirStruct);
                        // add attribute data
                        if (0 != subDir.AttrMask)
                        {
                            udf_image.File_attributesRow pSubDirAttStruct = pUdf.File_attributes.NewFile_attributesRow();
                            pSubDirAttStruct.Mask = subDir.AttrMask;
                            pSubDirAttStruct.File_attributes_text = subDir.AttrFlags;
                            pSubDirAttStruct.file_entryRow = pSubDirStruct;
                            pUdf.File_attributes.AddFile_attributesRow(pSubDirAttStruct);
                        }
                        // Recursion passes the same logical_dir_struct row, so nested directories
                        // are not stored as separate structures.
                        if (false == WriteLogicalStructToUdfXml(pUdf, pDirStruct, subDir))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Lists every file in the tree depth-first as one flat set of rows under pExtentStruct.
        /// Directories are only descended into.
        /// </summary>
        private void WritePhysicalStructToUdfXml(udf_image pUdf, udf_image.physical_dir_structRow pExtentStruct, FSCommon.CAllocationDirectory pParent)
        {
            FSCommon.CBaseFile pFile = null;

            for (int i = 0; i < pParent.NumOfFilesAndDirectories; i++)
            {
                pFile = pParent.GetDirectoryOrFile(i);
                if (pFile.FileType == FSCommon.FILE_TYPE.FILE)
                {
                    FSCommon.CAllocationFile file = (FSCommon.CAllocationFile)pFile;
                    if (true == file.IsSSIFFile)
                    {
                        // An SSIF file gets an empty path instead of FilePath.
                        pUdf.file.AddfileRow(
                            file.FileId,			// file id
                            "",	// file path is null
                            pExtentStruct);
                    }
                    else
                    {
                        pUdf.file.AddfileRow(
                            file.FileId,			// file id
                            file.FilePath,	// file path
                            pExtentStruct);
                    }
                }
                else
                {
                    pFile = pParent.GetDirectoryOrFile(i);
                    if (pFile.FileType == FSCommon.FILE_TYPE.DIRECTORY)
                    {
                        FSCommon.CAllocationDirectory dir = (FSCommon.CAllocationDirectory)pFile;
                        WritePhysicalStructToUdfXml(pUdf, pExtentStruct, dir);
                    }
                }
            }
        }

        /// <summary>
        /// StringToBytes
        /// </summary>
        /// <param name="str"></param>
        /// <param name="byteSize"> ByteSize.OneByte:1byte ByteSize.TwoBytes:2bytes</param>
        /// <returns></returns>
        public byte[] ConvertStrintToBytes(string str, ByteSize byteSize)
        {
            // Each string character gives exactly one output byte in OneByte mode and two in the
            // other mode.
            byte[] result;
            byte[][] bytes;

            // A null str throws here at str.Length.
            char[] cha = str.ToCharArray(0, str.Length);

            //Sets a value to an element.
            if (byteSize == ByteSize.OneByte)
            {
                // BitConverter.GetBytes(char) returns two bytes in machine order. On a
                // little-endian machine, [0] is the low byte: '3' (0x0033) gives 0x33. Characters
                // above 0xFF lose their high byte.
                result = new byte[str.Length];
                bytes = new byte[str.Length][];
                for (int i = 0; i < cha.Length; i++)
                {
                    bytes[i] = BitConverter.GetBytes(cha[i]);

                    //cha[i] is char type. Therefore, only the 1st byte is extracted.
                    result[i] = bytes[i][0];
                }
            }
            else
            {
                // Writes both bytes of each character one after another. On a little-endian
                // machine "AB" gives 41 00 42 00.
                result = new byte[str.Length * 2];
                bytes = new byte[str.Length * 2][];
                int count = 0;
                for (int i = 0; i < cha.Length; i++)
                {
                    bytes[i] = BitConverter.GetBytes(cha[i]);
                    for (int j = 0; j < bytes[i].Length; j++)
                    {
                        result[count + j] = bytes[i][j];
                    }
                    // Advances two bytes per character, matching the result length of str.Length *
                    // 2.
                    count = count + 2;
                }
            }

            return result;
        }

        /// <summary>
        /// Writes XML into binary and writes it out to "udf*.bin" file.
        /// </summary>
        private void WritePhysicalStructToUdfBinary(udf_image pUdf, udf_image.physical_dir_structRow pExtentStruct, FSCommon.CAllocationDirectory pParent, BinaryWriter bw, bool udf)
        {
            FSCommon.CBaseFile pFile = null;
            // Shared by every record in this call and temporarily changed for SSIF-only AD
            // entries. Each recursive call starts with a fresh zeroed array.
            byte[] reserved = new byte[4];
            ulong fileOffset = 0;

            //Search for the content of a directory or the content of it found.
            for (int i = 0; i < pParent.NumOfFilesAndDirectories; i++)
            {

                pFile = pParent.GetDirectoryOrFile(i);

                //When it is a file.
                if (pFile.FileType == FSCommon.FILE_TYPE.FILE)
                {
                    //Gets the content of the file.
                    FSCommon.CAllocationFile file = (FSCommon.CAllocationFile)pFile;

                    //The feed of the first version train.
                    if ((true == udf && false == m_bInitBinaryDone) || (false == udf && false == m_bInitExtentBinaryDone))
                    {

                        //Secure 10byte as a field to which a version is put in.
                        byte[] bytVer = new byte[10];

                        //The version of the file name is an array.
                        bytVer = ConvertStrintToBytes(UDF_BIN_VERSION, ByteSize.OneByte);

                        //Writes a version made from XML in binary.
                        for (int j = 0; j < 10; j++)
                        {
                            // Ten version bytes followed by six zero bytes make a 16-byte header.
                            bw.Write(bytVer[j]);
                        }

                        //10byte of later version 6byte of the field are reserved to confirm.
                        for (int j = 0; j < 6; j++)
                        {
                            bw.Write((byte)0);
                        }

                        //return initialize complete to flag.
                        if (true == udf)
                        {
                            m_bInitBinaryDone = true;
                        }
                        else
                        {
                            m_bInitExtentBinaryDone = true;
                        }
                    }

                    //Writes the FileID made from XML in binary.
                    //Writes it after changing it into a big-endian.
                    bw.Write(FSCommon.CIMFBase.CVT_ENDIAN32(file.FileId));

                    // no extent
                    if (0 == file.NumOfExtents)
                    {
                        //Extent number = 0.
                        //Writes the number of Extent based on "file_entry" tag.
                        //Writes it after changing it into a big-endian.
                        bw.Write(FSCommon.CIMFBase.CVT_ENDIAN32(1));
                        //LBN of zero.
                        bw.Write(FSCommon.CIMFBase.CVT_ENDIAN32(0));
                        //0 of extent length
                        bw.Write(FSCommon.CIMFBase.CVT_ENDIAN32(0));
                        //Writes the extent attributes reservation field.
                        bw.Write(reserved);
                        //Writes the number of Extent based on "physical_file" tag.
                        bw.Write(FSCommon.CIMFBase.CVT_ENDIAN32(1));
                        //LBN of zero.
                        bw.Write(FSCommon.CIMFBase.CVT_ENDIAN32(0));
                        //0 of extent length
                        bw.Write(FSCommon.CIMFBase.CVT_ENDIAN32(0));
                        //LBN0 offset length 0
                        bw.Write((ulong)0);

                        //Writes the extent attributes reservation field.
                        bw.Write(reserved);
                    }
                    else
                    {
                        // judge if the data is ssif
                        if (1 < file.NumOfExtents && (true == file.IsStreamFile || true == file.IsSSIFFile))
                        {
                            // create ext list
                            FSCommon.CAllocationDescriptor ads = new FSCommon.CAllocationDescriptor(m_pED, m_pWD);
                            // The udf flag is passed on here, which is the only place the two
                            // outputs can produce different records.
                            ads.Init(m_volMan, file, udf);
                            ads.Attach();

                            // write ad list
                            // write ad num
                            bw.Write(FSCommon.CIMFBase.CVT_ENDIAN32(ads.AD_num));
                            for (int index = 0; index < ads.AD_num; index++)
                            {
                                bw.Write(FSCommon.CIMFBase.CVT_ENDIAN32(ads.ADList[index].LBN));
                                bw.Write(FSCommon.CIMFBase.CVT_ENDIAN32(ads.ADList[index].Size));
                                // Bit 0x80 of the first reserved byte marks an extent that belongs
                                // only to the SSIF file. It is cleared after the AD list, so the
                                // extent list and later files are not marked.
                                if(true == file.IsSSIFFile && true == ads.ADList[index].ExtSSOnly)
                                {
                                    reserved[0] = 0x80;
                                }
                                else
                                {
                                    reserved[0] = 0x00;
                                }
                                bw.Write(reserved);
                            }
                            // Reset so that the extent list and every later record are written
                            // with a zero first reserved byte.
                            reserved[0] = 0x00;

                            // write extent list
                            // write extent num
                            bw.Write(FSCommon.CIMFBase.CVT_ENDIAN32(ads.ExtentList_num));
                            for (int index = 0; index < ads.ExtentList_num; index++)
                            {
                                bw.Write(FSCommon.CIMFBase.CVT_ENDIAN32(ads.ExtentList[index].LBN));
                                bw.Write(FSCommon.CIMFBase.CVT_ENDIAN32(ads.ExtentList[index].Size));
                                // The offset comes from the descriptor, not from a running sum as
                                // in the branch below.
                                bw.Write(FSCommon.CIMFBase.CVT_ENDIAN64(ads.ExtentList[index].Offset));
                                bw.Write(reserved);
                            }
                        }
                        else
                        {
                            //Writes the number of Extents based on "file_entry" tag.
                            bw.Write(FSCommon.CIMFBase.CVT_ENDIAN32((uint)file.NumOfExtents));

                            // write extent
                            for (int j = 0; j < file.NumOfExtents; j++)
                            {

                                FSCommon.CExtent ext = file.GetExtent(j);

                                //Writes the LBN of the Extent based on "file_entry" tag.
                                bw.Write(FSCommon.CIMFBase.CVT_ENDIAN32(ext.LBN));

                                bw.Write(FSCommon.CIMFBase.CVT_ENDIAN32(ext.ExtentLength));
                                //Writes the extent attributes reservation field.
                                bw.Write(reserved);
                            }

                            // Reset per file so offsets start at 0 for each file.
                            fileOffset = 0;

                            //Writes the number of Extents based on "physical_file" tag.
                            bw.Write(FSCommon.CIMFBase.CVT_ENDIAN32((uint)file.NumOfExtents));

                            //An extent prod is computed.
                            for (int j = 0; j < file.NumOfExtents; j++)
                            {

                                FSCommon.CExtent ext = file.GetExtent(j);

                                //The LBN of the Extent writes in the physical_file tag.
                                bw.Write(FSCommon.CIMFBase.CVT_ENDIAN32(ext.LBN));

                                bw.Write(FSCommon.CIMFBase.CVT_ENDIAN32(ext.ExtentLength));
                                //Writes the initial value based on a variable.
                                bw.Write(FSCommon.CIMFBase.CVT_ENDIAN64(fileOffset));
                                //Writes the extent attributes reservation field.
                                bw.Write(reserved);
                                // Offsets are running sums of ExtentLength. Extents of 100 and 50
                                // get offsets 0 and 100.
                                fileOffset += ext.ExtentLength;
                            }
                        }
                    }
                }
                else
                {
                    //Re-retrieves the content of the directory.
                    pFile = pParent.GetDirectoryOrFile(i);

                    //When it is a directory.
                    if (pFile.FileType == FSCommon.FILE_TYPE.DIRECTORY)
                    {
                        FSCommon.CAllocationDirectory dir = (FSCommon.CAllocationDirectory)pFile;
                        // Recursion carries the same writer and udf flag, so nested files continue
                        // the same binary stream without another header.
                        WritePhysicalStructToUdfBinary(pUdf, pExtentStruct, dir, bw, udf);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one UID_mapping_data row and one extent row for it, using the start LBN and byte
        /// length from the volume manager. CheckBeforeUdfIfFile compares this extent.
        /// </summary>
        private void WriteUIDMappingDataToUdfXml(udf_image pUdf)
        {
            // get uid mapping data from volume manager
            uint startLBN = m_volMan.GetUIDMappingDataStartLBN();
            uint length = m_volMan.GetUIDMappingDataBytes();

            // set id for foreign key
            udf_image.UID_mapping_dataRow idRow = pUdf.UID_mapping_data.AddUID_mapping_dataRow();

            // add to udf
            pUdf.UID_mapping_data_extent.AddUID_mapping_data_extentRow(
                startLBN,
                length,
                idRow);
        }

        /// <summary>
        /// Adds an SSIF_file row for each SSIF file in the physical file list, with Base_file and
        /// Dependent_file rows holding the file IDs of its base and dependent clips. At most one
        /// SSIF_info row is created, and only when the first SSIF file is found. A missing base or
        /// dependent clip throws, which stops CreateUdfXml before the XML is written.
        /// </summary>
        private void WriteSsifInfoDataToUdfXml(udf_image pUdf)
        {
            ArrayList pFileList = m_volMan.GetPhysicalFileList();
            FSCommon.CAllocationFile physFile = null;
            udf_image.SSIF_infoRow ssifRow = null;
            for (int index = 0; index < pFileList.Count; index++)
            {
                physFile = (FSCommon.CAllocationFile)pFileList[index];
                if (true == physFile.IsSSIFFile)
                {
                    if (null == physFile.File2D || null == physFile.FileDependent)
                    {
                        throw new Exception(string.Format("Base Clip or Dependent Clip that relates to SSIF is not found. SSIF={0}", physFile.FileName));
                    }
                    // Created lazily, so a volume with no SSIF files gets no SSIF_info row.
                    if (null == ssifRow)
                    {
                        ssifRow = pUdf.SSIF_info.AddSSIF_infoRow();
                    }
                    udf_image.SSIF_fileRow row = pUdf.SSIF_file.AddSSIF_fileRow(physFile.FileId, ssifRow);
                    pUdf.Base_file.AddBase_fileRow(physFile.File2D.FileId, row);
                    pUdf.Dependent_file.AddDependent_fileRow(physFile.FileDependent.FileId, row);
                }
            }
        }

        //Saves the size of updated ClipInfo.
        private bool SaveClipInfoSize(CReAllocationChecker reAllocChecker)
        {
            // The checker's message is copied into m_pError as MUX_ERROR, so callers see it
            // through GetLastError.
            if (false == reAllocChecker.Save())
            {
                m_pError.SetErrorList(MuxStatusCode.MUX_ERROR, this, reAllocChecker.ErrorMsg);
                return false;
            }
            return true;
        }

        //Checks if re-generation of label structure is required.
        private bool ReAllocateRequired(CReAllocationChecker reAllocChecker, ref bool reAlloc)
        {
            // Cleared first so a failing check never leaves a true value from an earlier pass.
            reAlloc = false;
            if (false == reAllocChecker.IsReAllocateRequired(ref reAlloc))
            {
                m_pError.SetErrorList(MuxStatusCode.MUX_ERROR, this, reAllocChecker.ErrorMsg);
                return false;
            }
            return true;
        }


        //Updates DB.
        private bool DBUpdate()
        {
            try
            {
                ArrayList pFileList = m_volMan.GetPhysicalFileList();
                if (null == pFileList)
                {// no ssif
                    return true;
                }

                List<int> lstClpiId = new List<int>();
                // search update clpi file
                FSCommon.CAllocationFile physFile;
                for (int index = 0; index < pFileList.Count; index++)
                {
                    physFile = (FSCommon.CAllocationFile)pFileList[index];
                    if (true == physFile.IsSSIFFile)
                    {// ssif clpi updated
                        // Int32.Parse rejects names with letters, so SSIF files here must have
                        // purely numeric base names.
                        lstClpiId.Add(Int32.Parse(Path.GetFileNameWithoutExtension(physFile.FileName)));
                    }
                }
                pFileList.Clear();
                pFileList = null;
                // update ssif clpi
                return m_ctrlDB.UpdateSsifClpi(lstClpiId);
            }
            catch (MuxApplicationException e)
            {
                // A MuxApplicationException keeps its own details through the base class, while
                // other exceptions keep only their message.
                SetErrorInfo(e);
            }
            catch (Exception e)
            {
                m_pError.SetErrorList(MuxStatusCode.MUX_ERROR, this, e.Message);
            }
            return false;
        }

        /// <summary>
        /// Returns the most recent description held by the current error sink, which may be one set
        /// through SetError.
        /// </summary>
        public string GetLastError()
        {
            return m_pError.GetLastErrorDescription();
        }
    }
}
