/*
 * Validates an XML descriptor of a disc file system against its schema and copies its contents
 * into a shared volume manager. Read is the entry point. CheckFsXml loads the file into the typed
 * NewDataSet and checks the schema version. GetInfoFromFsXml then runs a fixed chain of steps: it
 * builds the logical directory tree, links SSIF files to their clips, and registers physical
 * allocation groups. It goes on to read the mirror position, layer break, volume identifiers,
 * output names, seamless connections and clip information. Each step records an error in ErrDetail
 * and returns false on failure, which stops the chain.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Data;
using System.Xml;
using System.Xml.Schema;
using System.Security.Cryptography;

namespace FSComp
{
    /// <summary>
    /// class to analyze XML of FS description
    /// </summary>
    class CFSDescriptorReader : MuxBase.CMuxBase
    {

        /// <summary>
        /// Error and warning callbacks received by the constructor; the same delegates are also
        /// handed to the base class.
        /// </summary>
        private MuxBase.ErrorDelegate m_pED;
        private MuxBase.WarningDelegate m_pWD;
        private string m_xmlPath;
        /// <summary>
        /// Typed data set holding the whole descriptor. CheckFsXml fills it, and most later steps
        /// read it, usually taking the first row of a table and assuming that row exists.
        /// </summary>
        private NewDataSet m_pFsDescriptor;
        /// <summary>
        /// Error list that every failure in this class is written to. It is used without a null
        /// check, so it must be assigned through ErrDetail before Read is called.
        /// </summary>
        private FSCommon.CErrorDetail m_pError;
        /// <summary>
        /// Defaults to BD9. Under BD9, SetSSIFRelationClip rejects any SSIF file found in the
        /// logical structure.
        /// </summary>
        private MuxBase.MuxDriveType m_driveType = MuxBase.MuxDriveType.BD9;

        /// <summary>
        /// Clip information searched by clip name. SSIF pairing and SetClipFileInfo both read it,
        /// so it must be set before Read whenever the descriptor holds stream or SSIF files.
        /// </summary>
        private MuxBase.DbInformation_SeenFromClip[] m_clips = null;
        /// <summary>
        /// Shared model of directories, files, physical groups, layer-break and volume fields that
        /// Read fills step by step. Read refuses to start without it.
        /// </summary>
        private FSCommon.CVolumeManager m_volMan = null;
        /// <summary>
        /// Taken from the descriptor's optional Common_date_time; it stays null when that element
        /// is absent.
        /// </summary>
        private DateTime? m_dCommonDate = null;

        /// <summary>
        /// Output file names resolved by GetOutputInfo. They stay null until that step succeeds.
        /// Names that do not apply to the chosen output type are stored as empty strings rather
        /// than null.
        /// </summary>
        private string m_outPathIMAGE = null;
        private string m_outPathIMAGE_0 = null;
        private string m_outPathIMAGE_1 = null;
        private string m_outPathMDC_IMAGE = null;
        private string m_outPathMDC_IMAGE_0 = null;
        private string m_outPathMDC_IMAGE_1 = null;
        private string m_outPathUCD = null;
        private string m_outPathUCD_0 = null;
        private string m_outPathUCD_1 = null;
        private string m_outPathCPTBL = null;
        private string m_outPathCPTBL_0 = null;
        private string m_outPathCPTBL_1 = null;
        private string m_outPathBDCMF = null;
        private string m_outPathBDCMF_UCD = null;
        private string m_outPathBDCMF_FAI = null;
        private string m_outPathAddrMap = null;
        private string m_outPathPicInfo = null;

        /// <summary>
        /// Folder taken from FS_Intermediatefile_dir with one trailing backslash removed.
        /// GetOutputInfo requires it to exist on disk and to differ from the directory of every
        /// output file.
        /// </summary>
        private string m_fsIntermediateFolder = null;

        /// <summary>
        /// Seamless connection table built by GetSeamlessConUnit; a new instance replaces it each
        /// time that step runs.
        /// </summary>
        private FileAllocator.CSeamlessConUnit m_pScUnit = null;
        /// <summary>
        /// Output type: 1 when the output row has no BDCMF_Filename child, 2 when it has one.
        /// GetOutputInfo uses it to choose which names are required and which are cleared.
        /// </summary>
        private short m_cmfType = 1;

        /// <summary>
        /// constructor
        /// </summary>
        public CFSDescriptorReader(MuxBase.ErrorDelegate pED , MuxBase.WarningDelegate pWD) : base(pED, pWD)
        {
            m_pED = pED;
            m_pWD = pWD;
        }

        /// <summary>
        /// Xml path
        /// </summary>
        public string XmlPath
        {
            get { return m_xmlPath; }
            set { m_xmlPath = value; }
        }

        /// <summary>
        /// FSCommon.CErrorDetail
        /// </summary>
        public FSCommon.CErrorDetail ErrDetail
        {
            get { return m_pError; }
            set { m_pError = value; }
        }

        /// <summary>
        /// Volume Manager
        /// </summary>
        public FSCommon.CVolumeManager VolumeManager
        {
            get { return m_volMan; }
            set { m_volMan = value; }
        }

        /// <summary>
        /// drive type
        /// </summary>
        public MuxBase.MuxDriveType DriveType
        {
            get { return m_driveType; }
            set { m_driveType = value; }
        }

        /// <summary>
        /// Clip Info
        /// </summary>
        public MuxBase.DbInformation_SeenFromClip[] Clips
        {
            get { return m_clips; }
            set { m_clips = value; }
        }

        /// <summary>
        /// creation date of volume
        /// </summary>
        public DateTime? CommonDate
        {
            get { return m_dCommonDate; }
            set { m_dCommonDate = value; }
        }

        /// <summary>
        /// For BD, Output file name of Index.indx
        /// For DVD, Output file name of VIDEO_TS.IFO
        /// </summary>
        public string OutPathIMAGE
        {
            get { return m_outPathIMAGE; }
        }

        /// <summary>
        /// For BD, Output file name of Index.bdmv
        /// For DVD, Output file name of VIDEO_TS.VOB
        /// </summary>
        public string OutPathIMAGE_0
        {
            get { return m_outPathIMAGE_0; }
        }

        /// <summary>
        /// For DVD, Output file name of VIDEO_TS.BUP
        /// </summary>
        public string OutPathIMAGE_1
        {
            get { return m_outPathIMAGE_1; }
        }

        /// <summary>
        /// For BD, Output file name of MovieObject.mobj
        /// For DVD, Output file name of VTS_01_0.IFO
        /// </summary>
        public string OutPathMDC_IMAGE
        {
            get { return m_outPathMDC_IMAGE; }
        }

        /// <summary>
        /// For BD, Output file name of latest MovieObject.mobj
        /// For DVD, Output file name of VTS_01_0.VOB
        /// </summary>
        public string OutPathMDC_IMAGE_0
        {
            get { return m_outPathMDC_IMAGE_0; }
        }

        /// <summary>
        /// For DVD, Output file name of VTS_01_0.BUP
        /// </summary>
        public string OutPathMDC_IMAGE_1
        {
            get { return m_outPathMDC_IMAGE_1; }
        }

        /// <summary>
        /// For BD, Output file name of 00000.ucf
        /// </summary>
        public string OutPathUCD
        {
            get { return m_outPathUCD; }
        }

        /// <summary>
        /// For Sony CMF, Output file name of 00000.ucf
        /// </summary>
        public string OutPathUCD_0
        {
            get { return m_outPathUCD_0; }
        }

        /// <summary>
        /// For Sony CMF, Output file name of 00001.ucf
        /// </summary>
        public string OutPathUCD_1
        {
            get { return m_outPathUCD_1; }
        }

        /// <summary>
        /// For BD, Output file name of 00000.cpi
        /// </summary>
        public string OutPathCPTBL
        {
            get { return m_outPathCPTBL; }
        }

        /// <summary>
        /// For Sony CMF, Output file name of 00000.cpi
        /// </summary>
        public string OutPathCPTBL_0
        {
            get { return m_outPathCPTBL_0; }
        }

        /// <summary>
        /// For Sony CMF, Output file name of 00001.cpi
        /// </summary>
        public string OutPathCPTBL_1
        {
            get { return m_outPathCPTBL_1; }
        }

        /// <summary>
        /// Empty unless the output row has a BDCMF_Filename child; in that case it holds the
        /// trimmed BDCMF name.
        /// </summary>
        public string OutPathBDCMF
        {
            get { return m_outPathBDCMF; }
        }

        /// <summary>
        /// When BDCMF output is chosen, this holds the default UCD name, while OutPathUCD itself is
        /// cleared to an empty string.
        /// </summary>
        public string OutPathBDCMF_UCD
        {
            get { return m_outPathBDCMF_UCD; }
        }

        /// <summary>
        /// Trimmed FAI name from the first BDCMF_Filename row; empty when there is no such row.
        /// </summary>
        public string OutPathBDCMF_FAI
        {
            get { return m_outPathBDCMF_FAI; }
        }

        /// <summary>
        /// Trimmed File_addr_map name, which GetOutputInfo requires for every output type.
        /// </summary>
        public string OutPathAddrMap
        {
            get { return m_outPathAddrMap; }
        }

        /// <summary>
        /// Trimmed PIC_info_mux name, which GetOutputInfo requires for every output type.
        /// </summary>
        public string OutPathPicInfo
        {
            get { return m_outPathPicInfo; }
        }

        /// <summary>
        /// Intermediate folder as normalised by GetFsIntermediateFolder, set near the end of
        /// GetOutputInfo.
        /// </summary>
        public string FsIntermediateFolder
        {
            get { return m_fsIntermediateFolder; }
        }

        /// <summary>
        /// Get the seamless unit
        /// </summary>
        public FileAllocator.CSeamlessConUnit SeamlessConUnit
        {
            get { return m_pScUnit; }
        }

        /// <summary>
        /// Read the XML file indicated by XMLPath.
        /// In analyzing, it checks the data correctness
        /// </summary>
        /// <returns></returns>
        public bool Read()
        {
            // Starts true, so a run without exceptions returns whatever the two analysis steps
            // return.
            bool flag = true;

            // Both preconditions are checked before any file access. Each one records its own
            // status code and leaves every output untouched.
            if ((m_xmlPath == null) || (m_xmlPath.Length == 0))
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_NOT_FOUND, this, "Path of FSDescriptor.xml is a null or empty.");
                return (false);
            }
            if (m_volMan == null)
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_INTERNAL_ERROR, this, "VolumeManager is null.");
                return (false);
            }

            // Generated typed row getters throw StrongTypingException when the column they read is
            // DBNull. A required value missing from the XML is therefore reported from here as a
            // DBNull analysis error instead of escaping to the caller.
            try
            {
                // The data set must be loaded and its schema version accepted before
                // GetInfoFromFsXml reads any row from it.
                flag = CheckFsXml();
                if (flag)
                {
                    flag = GetInfoFromFsXml();
                }
            }
            catch (StrongTypingException)
            {
                // Same DBNull handling as inside CheckFsXml, but for exceptions raised by the
                // analysis steps after loading.
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_ANALYZE_FS_XML, this, string.Format("DBNull was detected. {0}", m_xmlPath));
                flag = false;
            }

            return (flag);
        }

        /// <summary>
        /// Check the xml of the content info and verify the contents
        /// </summary>
        /// <returns>Succeeded in the verification(true),  </returns>
        private bool CheckFsXml()
        {
            XmlReader reader = null;
            XmlReaderSettings settings = null;

            //read xml
            try
            {
                // Schema validation uses the schemas named by the document's own schema-location
                // attributes, so validation errors surface as exceptions during ReadXml below.
                settings = new XmlReaderSettings();
                settings.ValidationType = ValidationType.Schema;
                settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation;
                // Any exception thrown while creating the reader is reported as FS_XML_NOT_FOUND
                // with the exception's message.
                reader = XmlReader.Create(m_xmlPath, settings);
            }
            catch (Exception ex)
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_NOT_FOUND, this, ex.Message);
                return (false);
            }

            // A new data set replaces any earlier one, so a second Read works on fresh rows. The
            // volume manager, however, is not reset here.
            m_pFsDescriptor = new NewDataSet();
            try
            {
                // ReadXml pulls the whole document through the validating reader and fills the
                // typed tables.
                m_pFsDescriptor.ReadXml(reader);

                //schema version check
                string xmlVersion = null;
                string nowVersion = null;
                // Only the first schema in the reader's schema set is inspected. Its version
                // attribute must equal CFSComp.XSD_VERSION exactly, with case. A schema without a
                // version attribute also fails.
                XmlSchemaSet schemaSet = reader.Settings.Schemas;
                foreach (XmlSchema schema in schemaSet.Schemas())
                {
                    xmlVersion = schema.Version;
                    break;
                }
                nowVersion = CFSComp.XSD_VERSION;
                if ((xmlVersion == null) || (string.Compare(xmlVersion, nowVersion) != 0))
                {
                    string errMessage = string.Format("The version of FSDescriptor.xsd is not {0}.", nowVersion);
                    m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XSD_VERSION_INVALID, this, errMessage);

                    //write Error in log
                    string[] tags = new string[7];
                    for (int index = 0; index < tags.Length; index++)
                    {
                        tags[index] = "";
                    }
                    // The version error also goes to the base class with seven tags. Slots 3 and 4
                    // stay empty, and slot 6 carries the expected version.
                    tags[0] = "FS Component";
                    tags[1] = "CFSDescriptorReader";
                    tags[2] = "CheckFsXml";
                    tags[5] = "FSDescriptor.xsd";
                    tags[6] = nowVersion;

                    base.SetErrorInfo(MuxCommon.MuxStatusCode.FS_XSD_VERSION_INVALID, tags);

                    reader.Close();
                    return (false);
                }
            }
            catch (DirectoryNotFoundException ex)
            {
                // Every failure path closes the reader before returning false; the success path
                // closes it after the try block.
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_NOT_FOUND, this, ex.Message);
                reader.Close();
                return (false);
            }
            catch (FileNotFoundException ex)
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_NOT_FOUND, this, ex.Message);
                reader.Close();
                return (false);
            }
            catch (StrongTypingException)
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_ANALYZE_FS_XML, this, string.Format("DBNull was detected. {0}", m_xmlPath));
                reader.Close();
                return (false);
            }
            catch (XmlSchemaException ex)
            {
                // Validation failures carry the offending line and column, which are placed into
                // the recorded message.
                string strLog = string.Format("XML validation Error(line={0},position={1}). {2}.", ex.LineNumber, ex.LinePosition, ex.Message);
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_ANALYZE_FS_XML, this, strLog);
                reader.Close();
                return (false);
            }
            catch (Exception ex)
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_ANALYZE_FS_XML, this, ex.Message);
                reader.Close();
                return (false);
            }

            // Reached only when the data set loaded and the version matched.
            reader.Close();

            return (true);
        }

        /// <summary>
        /// Runs the analysis steps in a fixed order, each only if all earlier ones succeeded. The
        /// logical tree must exist before SSIF files can be linked. The links must exist before the
        /// physical, mirror, layer-break and seamless checks can refuse SSIF-related clips.
        /// Physical groups must be registered before the mirror and layer-break targets are looked
        /// up in them.
        /// </summary>
        private bool GetInfoFromFsXml()
        {
            //common date/time in fs.dll
            GetCommonDataTime();

            bool flag = GetLogicalDirStruct();

            //verify SSIF, register relation SSIF with Clip
            if (flag) flag = SetSSIFRelationClip();

            if (flag) flag = GetPhysicalDirStruct();
            if (flag) flag = GetMetadataMirrorPos();
            if (flag) flag = GetLayerBreak();
            if (flag) flag = GetVolumeInfo();
            if (flag) flag = GetOutputInfo();
            if (flag) flag = GetSeamlessConUnit();
            if (flag) flag = GetCPSFileInfo();

            // A step may return false without recording an error of its own. A generic
            // FS_XML_VALUE_INVALID is added only when the error list still reports NO_ERROR, so a
            // more specific earlier error is never overwritten.
            if (flag == false)
            {
                if (m_pError.GetLastError() == MuxCommon.MuxStatusCode.NO_ERROR)
                {
                    m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, "Failed in the analysis of FS Descriptor XML.");
                }
                return false;
            }

            return (true);
        }

        /// <summary>
        /// Reads the first FSDescriptor row. When the date is absent, CommonDate keeps whatever
        /// value it already had.
        /// </summary>
        private void GetCommonDataTime()
        {
            NewDataSet.FSDescriptorRow fsRow = m_pFsDescriptor.FSDescriptor[0];
            if (fsRow.IsCommon_date_timeNull() == false)
            {
                CommonDate = fsRow.Common_date_time;
            }
        }

        /// <summary>
        /// Walks each directory row of the first Logical_dir_struct and adds its File_entry
        /// children to the volume manager under that directory's File_ID. Entries flagged is_dir
        /// become directories and the rest become files. Every entry's File_ID is kept as a string,
        /// so CheckDupFileID can look for repeats once all rows are in.
        /// </summary>
        private bool GetLogicalDirStruct()
        {
            ArrayList fileIdList = new ArrayList();
            // Only the first Logical_dir_struct row is read, and its directory rows are visited in
            // document order.
            NewDataSet.Logical_dir_structRow logT = m_pFsDescriptor.Logical_dir_struct[0];
            NewDataSet.directoryRow[] directoryRows = logT.GetdirectoryRows();
            for (int i = 0; i < directoryRows.Length; i++)
            {
                #region Root
                uint parentID = directoryRows[i].File_ID;
                // The first directory row must be the root, with File_ID 0. Later directory rows
                // refer to directories that earlier entries created.
                if ((i == 0) && (parentID != 0))
                {
                    m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, "In the first entry specified for <Logical_dir_struct>, it shall be a root directory and FileID shall be 0.");
                    return (false);
                }
                // Directory and entry IDs above 4294967263 are rejected before anything is added.
                if (parentID > 4294967263)
                {
                    m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, "FileID is larger than the maximum value.");
                    return (false);
                }
                #endregion

                // Each File_entry row under this directory is added with the directory row's
                // File_ID as its parent.
                NewDataSet.File_entryRow[] fileRows = directoryRows[i].GetFile_entryRows();
                for (int f = 0; f < fileRows.Length; f++)
                {
                    if (fileRows[f].File_ID > 4294967263)
                    {
                        m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, "FileID is larger than the maximum value.");
                        return (false);
                    }

                    // Directory rows' own File_IDs are not collected; only File_entry IDs enter
                    // the duplicate check, including the entries that create subdirectories.
                    fileIdList.Add(Convert.ToString(fileRows[f].File_ID));

                    // The trimmed name is written back into the row, so later readers of the data
                    // set see it without surrounding spaces. A name that is blank after trimming
                    // is rejected.
                    fileRows[f].Filename = fileRows[f].Filename.Trim();
                    if (fileRows[f].Filename.Length == 0)
                    {
                        m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, "FileName");
                        return (false);
                    }

                    if (fileRows[f].is_dir == true)
                    {
                        //directory
                        FSCommon.CAllocationDirectory direc = m_volMan.AddDirectory(parentID, fileRows[f].File_ID, fileRows[f].Filename);
                        // Per the error it reports, a null result means parentID is not yet a
                        // known directory. An entry's directory row must therefore come after the
                        // entry that creates that directory.
                        if (direc == null)
                        {
                            m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, string.Format("The parent directory of the file specified for <Logical_dir_struct> is not defined. FileID={0}, FileName={1}", fileRows[f].File_ID, fileRows[f].Filename));
                            return (false);
                        }

                        //date
                        if (fileRows[f].IsCreation_date_timeNull() == false)
                        {
                            direc.CreationDate = fileRows[f].Creation_date_time;
                        }
                        if (fileRows[f].IsModification_date_timeNull() == false)
                        {
                            direc.ModificationDate = fileRows[f].Modification_date_time;
                        }
                        if (fileRows[f].IsAccess_date_timeNull() == false)
                        {
                            direc.AccessDate = fileRows[f].Access_date_time;
                        }

                        //file attribute
                        NewDataSet.File_attributesRow[] attrRows = fileRows[f].GetFile_attributesRows();
                        // Only the first File_attributes row is used; its mask and flag text are
                        // copied unchanged. Files get the same treatment further down.
                        if (attrRows.Length > 0 && attrRows[0] != null)
                        {
                            direc.AttrMask = attrRows[0].Mask;
                            direc.AttrFlags = attrRows[0].File_attributes_text;
                        }
                    }
                    else
                    {
                        //File

                        string tsInterFileDir = null;
                        // The intermediate folder is optional at this point. It becomes mandatory
                        // below once AddFile has classified the file as a stream file.
                        string xmlSourcePath = null;

                        //intermediate folder for streamfile
                        if (fileRows[f].IsTS_Intermediatefile_dirNull() == false)
                        {
                            tsInterFileDir = fileRows[f].TS_Intermediatefile_dir;
                        }

                        // Sourcepath
                        if (fileRows[f].IsSourcepathNull() == false)
                        {
                            xmlSourcePath = fileRows[f].Sourcepath;
                        }
                        else
                        {
                            //filename is NOT .ssif

                            string strExt = Path.GetExtension(fileRows[f].Filename);
                            // Sourcepath may be omitted only for names whose extension is .ssif,
                            // compared without case. For example, movie.SSIF passes without a
                            // source, while movie.m2ts fails.
                            if ((strExt == null) || (string.Compare(strExt, ".ssif", true) != 0))
                            {
                                string strLog = string.Format("<Sourcepath> of File_ID({0}) is not specified. ", fileRows[f].File_ID);
                                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, strLog);
                                return (false);
                            }
                        }

                        FSCommon.CAllocationFile pFile = null;
                        try
                        {
                            // AddFile receives the optional source path and intermediate folder,
                            // either of which may be null. An IOException from it is reported as a
                            // missing file.
                            pFile = m_volMan.AddFile(
                                parentID,
                                fileRows[f].File_ID,
                                fileRows[f].Filename,
                                xmlSourcePath,
                                tsInterFileDir);
                        }
                        catch (IOException ex)
                        {
                            m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_NOT_FOUND, this, ex.Message);
                            return (false);
                        }

                        // A null result is reported as an unknown parent directory ID.
                        if (pFile == null)
                        {
                            string strLog = string.Format("Parent directory ID({0}) is not found. --- {1}", parentID, fileRows[f].Filename);
                            m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, strLog);
                            return (false);
                        }

                        // For non-SSIF files the source path is trimmed and written back, then
                        // opened for reading and closed at once. This only proves the file exists
                        // and can be read.
                        if (pFile.IsSSIFFile == false)
                        {
                            //filename of sourcepath must be verified
                            fileRows[f].Sourcepath = fileRows[f].Sourcepath.Trim();
                            if (fileRows[f].Sourcepath.Length == 0)
                            {
                                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_NOT_FOUND_XML_NODE, this, "Sourcepath");
                                return (false);
                            }
                            try
                            {
                                FileStream file = File.OpenRead(fileRows[f].Sourcepath);
                                file.Close();
                            }
                            catch (Exception ex)
                            {
                                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_NOT_FOUND, this, ex.Message);
                                return (false);
                            }
                        }

                        #region Check Dup

                        //filename overlap
                        int nCount = 0;
                        // The new file is already inside its parent, so it matches itself once. A
                        // second case-sensitive name match means a sibling file or directory
                        // already uses the name. Example: adding a.txt to a folder that holds
                        // a.txt gives nCount 2 and fails, while A.TXT would give 1 and pass.
                        FSCommon.CAllocationDirectory pPerentDir = (FSCommon.CAllocationDirectory)pFile.ParentDir;
                        for (int d = 0; d < pPerentDir.NumOfFilesAndDirectories; d++)
                        {
                            FSCommon.CBaseFile pBaseFile = pPerentDir.GetDirectoryOrFile(d);
                            if (string.Compare(pBaseFile.FileName, pFile.FileName) == 0)
                            {
                                nCount++;
                            }
                        }
                        if (nCount > 1)
                        {
                            string strLog = string.Format("The file name overlaps. Name={0}, Directory={1}", pFile.FileName, pPerentDir.FileName);
                            m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, strLog);
                            return (false);
                        }
                        #endregion

                        // Whether a file is a stream file is decided inside AddFile. A stream file
                        // without an intermediate folder is rejected.
                        if (pFile.IsStreamFile && (tsInterFileDir == null))
                        {
                            string strLog = string.Format("<TS_Intermediatefile_dir> of the Clip is not specified. --- {0}", pFile.FileName);
                            m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, strLog);
                            return (false);
                        }

                        //date
                        if (fileRows[f].IsCreation_date_timeNull() == false)
                        {
                            pFile.CreationDate = fileRows[f].Creation_date_time;
                        }
                        if (fileRows[f].IsModification_date_timeNull() == false)
                        {
                            pFile.ModificationDate = fileRows[f].Modification_date_time;
                        }
                        if (fileRows[f].IsAccess_date_timeNull() == false)
                        {
                            pFile.AccessDate = fileRows[f].Access_date_time;
                        }

                        //file attribute
                        NewDataSet.File_attributesRow[] attrRows = fileRows[f].GetFile_attributesRows();
                        if (attrRows.Length > 0 && attrRows[0] != null)
                        {
                            pFile.AttrMask = attrRows[0].Mask;
                            pFile.AttrFlags = attrRows[0].File_attributes_text;
                        }
                    }
                } // end of for
            } // end of for

            // Duplicate IDs are checked only after the whole tree is built, so a repeated ID is
            // caught even when both entries were otherwise valid.
            return (CheckDupFileID(fileIdList));
        }

        /// <summary>
        /// For every SSIF file in the logical tree, finds the two stream files it joins. The stream
        /// file whose base name equals the SSIF's base name becomes File2D. The stream file named
        /// by the clip information's dependent pair becomes FileDependent. Names compare without
        /// case, across all directories.
        /// </summary>
        private bool SetSSIFRelationClip()
        {
            // The volume manager fills this list with the logical files. It is walked twice: the
            // outer loop picks SSIF files and the inner loop scans candidate stream files.
            List<FSCommon.CAllocationFile> pFileList = new List<FSCommon.CAllocationFile>();
            m_volMan.GetLogicalFileList(pFileList);

            for (int f = 0; f < pFileList.Count; f++)
            {
                if (pFileList[f].IsSSIFFile == true)
                {
                    // BD9
                    if (m_driveType == MuxBase.MuxDriveType.BD9)
                    {
                        // SSIF content is refused outright when the drive type is BD9.
                        m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, string.Format("The BD9 data including SSIF cannot be created. {0}", pFileList[f].FileName));
                        return (false);
                    }

                    // Example: for 00001.ssif the base name is 00001. If the clip entry 00001 has
                    // a pair of type Type_B_TS_RefToBaseView named 00002, then the stream files
                    // 00001 and 00002 become File2D and FileDependent.
                    string ssifBaseName = Path.GetFileNameWithoutExtension(pFileList[f].FileName);
                    string depClipName = GetDependentClipName(ssifBaseName);
                    if ((depClipName == null) || (depClipName.Length == 0))
                    {
                        m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, string.Format("Dependent Clip is not found. {0}", pFileList[f].FileName));
                        return (false);
                    }

                    //search Clip for 2D/B_-view and M2TS for dependent-view(directory structure is unknown, so search all Clips)
                    for (int c = 0; c < pFileList.Count; c++)
                    {
                        if (pFileList[c].IsStreamFile == true)
                        {
                            // Each link is filled only once, so the first matching stream file in
                            // list order wins. The scan stops as soon as both links are set.
                            if ((pFileList[f].File2D == null) && (string.Compare(ssifBaseName, Path.GetFileNameWithoutExtension(pFileList[c].FileName), true) == 0))
                            {
                                pFileList[f].File2D = pFileList[c];
                            }

                            if ((pFileList[f].FileDependent == null) && (string.Compare(depClipName, Path.GetFileNameWithoutExtension(pFileList[c].FileName), true) == 0))
                            {
                                pFileList[f].FileDependent = pFileList[c];
                            }

                            if ((pFileList[f].File2D != null) && (pFileList[f].FileDependent != null))
                            {
                                break;
                            }
                        }
                    }

                    // Both links must be found, because later steps read File2D and FileDependent
                    // of SSIF files directly.
                    if ((pFileList[f].File2D == null) || (pFileList[f].FileDependent == null))
                    {
                        m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, string.Format("Clip for Base or Dependent is not found. {0}", pFileList[f].FileName));
                        return (false);
                    }
                } // end of if
            } // end of for
            pFileList.Clear();
            pFileList = null;

            return (true);
        }

        /// <summary>
        /// Searches the clip list for the first entry that has a pair list and whose ClipFileName
        /// matches the given base name ignoring case. It returns the name of that entry's first
        /// pair of type Type_B_TS_RefToBaseView, or null when nothing matches. m_clips itself must
        /// not be null when this runs.
        /// </summary>
        private string GetDependentClipName(string baseClipName)
        {
            //search downloading Info
            for (int c = 0; c < m_clips.Length; c++)
            {
                // 2D Clip which has MVC Ext. Data and similar to SSIF name
                if ((m_clips[c].PairClip != null) && (string.Compare(m_clips[c].ClipFileName, baseClipName, true) == 0))
                {
                    for (int p = 0; p < m_clips[c].PairClip.Count; p++)
                    {
                        // M2TS:(MVC Mode of 2D Clip in this Clip Info) Clip is used as Dependent
                        if (m_clips[c].PairClip[p].MyClipType == MuxBase.MVC_Type.Type_B_TS_RefToBaseView)
                        {
                            return m_clips[c].PairClip[p].ClipFileName;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Sorts the ID strings numerically and compares neighbours, so a repeated ID shows up as
        /// two equal adjacent values. Example: 7, 3, 7 sorts to 3, 7, 7, and the error names
        /// File_ID=7. The list is sorted in place; an empty or single-entry list passes.
        /// </summary>
        private bool CheckDupFileID(ArrayList IDs)
        {
            uint FileID1, FileID2;
            bool bDup = false;

            // The comparer converts each string to uint, so "10" sorts after "9" instead of before
            // it as plain text would.
            CFileIDCompare pCompare = new CFileIDCompare();
            IDs.Sort(pCompare);

            if (IDs.Count > 0)
            {
                FileID1 = Convert.ToUInt32(IDs[0]);
            }
            else
            {
                FileID1 = 0;
            }
            for (int c = 1; c < IDs.Count; c++)
            {
                FileID2 = Convert.ToUInt32(IDs[c]);
                if (FileID1 == FileID2)
                {
                    bDup = true;
                    break;
                }
                FileID1 = FileID2;
            }
            if (bDup == true)
            {
                string strLog = string.Format("File_ID in <Logical_dir_struct> overlaps. File_ID={0}.", FileID1);
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, strLog);
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Validates Physical_dir_struct and registers each Sequence_unit or Interleaved_unit as a
        /// physical file group in the volume manager. The SSIF, File_ID and Seq_ID checks run
        /// first. Groups are then registered in the order SortGroupID returns: by Group_ID when one
        /// is given, otherwise in document order.
        /// </summary>
        private bool GetPhysicalDirStruct()
        {
            if (CheckPhysicalDirStructForSSIF() == false)
            {
                return (false);
            }

            if (CheckPhisicalFileID() == false)
            {
                return (false);
            }
            if (CheckGroupSeqID() == false)
            {
                return (false);
            }
            // A null list means SortGroupID has already recorded a Group_ID overlap.
            ArrayList pSortList = SortGroupID();
            if (pSortList == null)
            {
                return (false);
            }

            // One comparer serves both row types. m_nAttr selects which cast it applies and is set
            // before each sort.
            CSeqIDCompareClass pSortCompare = new CSeqIDCompareClass();
            for (int sl = 0; sl < pSortList.Count; sl++)
            {
                CGroupSortItem pInfo = (CGroupSortItem)pSortList[sl];
                if (pInfo.m_attr == CGroupSortItem.GROUP_SORT_ITEM_SEQUENCE)
                {
                    NewDataSet.Sequence_unitRow pSequRow = (NewDataSet.Sequence_unitRow)pInfo.m_pObject;
                    NewDataSet.Sequence_File_IDRow[] pRows = pSequRow.GetSequence_File_IDRows();
                    pSortCompare.m_nAttr = 0;
                    // Testing only the first row is enough, because CheckGroupSeqID has already
                    // ensured Seq_ID appears on all rows of a group or on none.
                    if ((pRows.Length > 0) && (pRows[0].IsSeq_IDNull() == false))
                    {
                        Array.Sort(pRows, pSortCompare);
                        if (SeqOverlapCheck(pRows, 0) == false)
                        {
                            return (false);
                        }
                    }

                    // File IDs go to the volume manager in the row order produced above, which
                    // sets the physical order of files inside the group: by Seq_ID when given,
                    // otherwise as written.
                    uint[] fileIDs = new uint[pRows.Length];
                    for (int r = 0; r < pRows.Length; r++)
                    {
                        fileIDs[r] = pRows[r].Sequence_File_ID_text;
                    }
                    byte allocType = (byte)MuxBase.SequenceAllocType.Normal;
                    // A Type of BS, in any case, makes a sequence group a browsable slideshow
                    // group; any other or missing Type gives a normal group.
                    if ((pSequRow.IsTypeNull() == false) && (string.Compare(pSequRow.Type, "BS", true) == 0))
                    {
                        allocType = (byte)MuxBase.SequenceAllocType.BrowsableSlideshow;
                    }
                    // A false from the volume manager stops registration of the remaining groups.
                    if (m_volMan.AddPhysicalFileGroup(allocType, pRows.Length, fileIDs) == false)
                    {
                        return (false);
                    }
                    fileIDs = null;
                }
                else
                {
                    NewDataSet.Interleaved_unitRow pInterRow = (NewDataSet.Interleaved_unitRow)pInfo.m_pObject;
                    NewDataSet.Interleaved_File_IDRow[] pRows = pInterRow.GetInterleaved_File_IDRows();
                    pSortCompare.m_nAttr = 1;
                    if ((pRows.Length > 0) && (pRows[0].IsSeq_IDNull() == false))
                    {
                        Array.Sort(pRows, pSortCompare);
                        if (SeqOverlapCheck(pRows, 1) == false)
                        {
                            return (false);
                        }
                    }

                    uint[] fileIDs = new uint[pRows.Length];
                    for (int r = 0; r < pRows.Length; r++)
                    {
                        fileIDs[r] = pRows[r].Interleaved_File_ID_text;
                    }
                    byte allocType = (byte)MuxBase.SequenceAllocType.Interleave;
                    // Seamless_Angle_Change set to true turns an interleaved group into an angle
                    // interleave group.
                    if (IsSeamlessAngleChange(pInterRow) == true)
                    {
                        allocType = (byte)MuxBase.SequenceAllocType.InterleaveAngle;
                    }
                    if (m_volMan.AddPhysicalFileGroup(allocType, pRows.Length, fileIDs) == false)
                    {
                        return (false);
                    }
                    fileIDs = null;
                }
            }
            pSortList = null;

            return (true);
        }

        /// <summary>
        /// Expects rows already sorted by Seq_ID and flags the first pair of equal neighbours. attr
        /// 0 treats the rows as Sequence_File_ID rows and 1 as Interleaved_File_ID rows. Any other
        /// value returns false without recording an error. Example: Seq_IDs 1, 2, 2 report "Seq_ID
        /// overlaps. ID=2".
        /// </summary>
        private bool SeqOverlapCheck(object[] pRows, int attr)
        {
            NewDataSet.Sequence_File_IDRow pSequRow = null;
            NewDataSet.Interleaved_File_IDRow pInterRow = null;
            uint lastID = uint.MaxValue;
            string seqError = null;

            switch (attr)
            {
                case 0: // Sequence
                    for (int i = 0; i < pRows.Length; i++)
                    {
                        pSequRow = (NewDataSet.Sequence_File_IDRow)pRows[i];
                        if (lastID == pSequRow.Seq_ID)
                        {
                            seqError = string.Format("Seq_ID overlaps. ID={0}", pSequRow.Seq_ID);
                            break;
                        }
                        lastID = pSequRow.Seq_ID;
                    }
                    break;
                case 1: // Interleaved
                    for (int i = 0; i < pRows.Length; i++)
                    {
                        pInterRow = (NewDataSet.Interleaved_File_IDRow)pRows[i];
                        if (lastID == pInterRow.Seq_ID)
                        {
                            seqError = string.Format("Seq_ID overlaps. ID={0}", pInterRow.Seq_ID);
                            break;
                        }
                        lastID = pInterRow.Seq_ID;
                    }
                    break;
                default:
                    return (false);
            }

            if (seqError != null)
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, seqError);
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Checks that the physical groups list each file once, and that they list exactly the
        /// logical files apart from SSIF-linked clips. IDs from every group are gathered as
        /// strings, sorted numerically and scanned for equal neighbours. The two sets are then
        /// compared by count and by membership in both directions. Example: logical 1, 2, 3 against
        /// physical 1, 2, 4 have equal counts but fail because File_ID 3 is missing from the
        /// physical side.
        /// </summary>
        private bool CheckPhisicalFileID()
        {
            NewDataSet.Sequence_unitRow[] pSequRows = m_pFsDescriptor.Physical_dir_struct[0].GetSequence_unitRows();
            NewDataSet.Interleaved_unitRow[] pInterRows = m_pFsDescriptor.Physical_dir_struct[0].GetInterleaved_unitRows();
            NewDataSet.Sequence_File_IDRow[] pSeqRow = null;
            NewDataSet.Interleaved_File_IDRow[] pInterRow = null;
            ArrayList IDs = new ArrayList();

            //file ids of all groups
            for (int d = 0; d < pSequRows.Length; d++)
            {
                pSeqRow = pSequRows[d].GetSequence_File_IDRows();
                for (int s = 0; s < pSeqRow.Length; s++)
                {
                    IDs.Add(Convert.ToString(pSeqRow[s].Sequence_File_ID_text));
                }
            }
            for (int d = 0; d < pInterRows.Length; d++)
            {
                pInterRow = pInterRows[d].GetInterleaved_File_IDRows();
                for (int i = 0; i < pInterRow.Length; i++)
                {
                    IDs.Add(Convert.ToString(pInterRow[i].Interleaved_File_ID_text));
                }
            }

            //Check Dup
            CFileIDCompare pCompare = new CFileIDCompare();
            IDs.Sort(pCompare);
            uint fileID1, fileID2;
            bool bDup = false;
            if (IDs.Count > 0)
            {
                fileID1 = Convert.ToUInt32(IDs[0]);
            }
            else
            {
                fileID1 = 0;
            }
            for (int i = 1; i < IDs.Count; i++)
            {
                fileID2 = Convert.ToUInt32(IDs[i]);
                if (fileID1 == fileID2)
                {
                    bDup = true;
                    break;
                }
                fileID1 = fileID2;
            }
            if (bDup == true)
            {
                string strLog = string.Format("File_ID in <Physical_dir_struct> overlaps. File_ID={0}.", fileID1);
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, strLog);
                return (false);
            }

            //Check rlation between Phiysical dir struct and Logical dir struct
            // Excluding the SSIF's M2TS
            ArrayList fileIDs = new ArrayList();
            // This logical list is compared with the physical IDs gathered above. After
            // CheckPhysicalDirStructForSSIF, those physical IDs cannot include SSIF-linked clips.
            m_volMan.GetLogicalFileIDsWithoutClipOfSSIF(fileIDs);
            fileIDs.Sort(pCompare);
            if (fileIDs.Count != IDs.Count)
            {
                string strLog = string.Format("The number of files of <Logical_dir_struct> and <Physical_dir_struct> is different. <Logical_dir_struct>={0}, <Physical_dir_struct>={1}", fileIDs.Count, IDs.Count);
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, strLog);
                return (false);
            }

            bool found;
            // Membership is tested both ways with nested linear scans, so the message names the
            // missing ID and the side it is missing from.
            for (int f = 0; f < fileIDs.Count; f++)
            {
                found = false;
                fileID1 = Convert.ToUInt32(fileIDs[f]);
                for (int i = 0; i < IDs.Count; i++)
                {
                    fileID2 = Convert.ToUInt32(IDs[i]);
                    if (fileID1 == fileID2)
                    {
                        found = true;
                        break;
                    }
                }

                if (found == false)
                {
                    string strLog = string.Format("File_ID({0}) in <Logical_dir_struct> is not in <Physical_dir_struct>.", fileID1);
                    m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, strLog);
                    return (false);
                }
            }
            for (int i = 0; i < IDs.Count; i++)
            {
                found = false;
                fileID2 = Convert.ToUInt32(IDs[i]);
                for (int f = 0; f < fileIDs.Count; f++)
                {
                    fileID1 = Convert.ToUInt32(fileIDs[f]);
                    if (fileID1 == fileID2)
                    {
                        found = true;
                        break;
                    }
                }

                if (found == false)
                {
                    string strLog = string.Format("File_ID({0}) in <Physical_dir_struct> is not in <Logical_dir_struct>.", fileID2);
                    m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, strLog);
                    return (false);
                }
            }

            return (true);
        }

        /// <summary>
        /// Enforces two all-or-none rules. Within one group, either every file row has Seq_ID or
        /// none does. Across all groups, either every group has Group_ID or none does. Example:
        /// three groups with Group_ID on only two give nGroupIDCount 2 against nGroupCount 3, and
        /// the check fails.
        /// </summary>
        private bool CheckGroupSeqID()
        {
            NewDataSet.Sequence_unitRow[] sequRows = m_pFsDescriptor.Physical_dir_struct[0].GetSequence_unitRows();
            NewDataSet.Interleaved_unitRow[] interRows = m_pFsDescriptor.Physical_dir_struct[0].GetInterleaved_unitRows();
            string strGroupSeqError = "Seq_ID specification item and a unspecified item are in Sequence_unit Group.";
            string strGroupIDError = "Group_ID specification item and a unspecified item are in Sequence_unit or Interleaved_unit Group.";
            int i;

            int nGroupCount = sequRows.Length + interRows.Length;
            int nGroupIDCount = 0;
            int nGroupIDFileCount = 0;

            // A Physical_dir_struct with no groups at all is rejected before any other rule is
            // checked.
            if (nGroupCount <= 0)
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, "Not found <Sequence_unit> or <Interleaved_unit> in <Physical_dir_struct>");
                return (false);
            }

            //Sequence Group
            NewDataSet.Sequence_unitRow sequRow;
            // nGroupIDCount is not reset between the sequence and interleaved loops, so it counts
            // Group_IDs over both kinds of group.
            nGroupIDCount = 0;
            for (int d = 0; d < sequRows.Length; d++)
            {
                sequRow = sequRows[d];
                if (sequRow.IsGroup_IDNull() == false)
                {
                    nGroupIDCount++;
                }

                nGroupIDFileCount = 0;
                NewDataSet.Sequence_File_IDRow[] sequFileRows = sequRow.GetSequence_File_IDRows();
                for (i = 0; i < sequFileRows.Length; ++i)
                {
                    if (sequFileRows[i].IsSeq_IDNull() == false)
                    {
                        nGroupIDFileCount++;
                    }
                }

                if (nGroupIDFileCount != 0) // Specified
                {
                    if (nGroupIDFileCount != sequFileRows.Length) // SeqID specified Item + Unspecified Item
                    {
                        m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, strGroupSeqError);
                        return (false);
                    }
                }
            }

            //Interleaved Group
            NewDataSet.Interleaved_unitRow interRow;
            for (int d = 0; d < interRows.Length; d++)
            {
                interRow = interRows[d];
                if (interRow.IsGroup_IDNull() == false)
                {
                    nGroupIDCount++;
                }

                nGroupIDFileCount = 0;
                NewDataSet.Interleaved_File_IDRow[] interFileRows = interRow.GetInterleaved_File_IDRows();
                for (i = 0; i < interFileRows.Length; ++i)
                {
                    if (interFileRows[i].IsSeq_IDNull() == false)
                    {
                        nGroupIDFileCount++;
                    }
                }

                if (nGroupIDFileCount != 0) // Specified
                {
                    if (nGroupIDFileCount != interFileRows.Length) // SeqID specified item + Unspecified Item
                    {
                        m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, strGroupSeqError);
                        return (false);
                    }
                }
            }

            //check Group_ID
            if (nGroupIDCount != 0)
            {
                if (nGroupIDCount != nGroupCount) // Group_ID specified Item + unspecified Item
                {
                    m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, strGroupIDError);
                    return (false);
                }
            }

            return (true);
        }

        /// <summary>
        /// Builds the list of groups in document order and, when any Group_ID exists, reorders it
        /// by Group_ID. The typed tables keep sequence and interleaved rows apart, so their
        /// relative order is lost there. The file is therefore loaded again as an XmlDocument, and
        /// its child nodes are walked. The nth Sequence_unit node is paired with the nth sequence
        /// row, and likewise for Interleaved_unit. Returns null after recording an error when two
        /// groups share a Group_ID.
        /// </summary>
        private ArrayList SortGroupID()
        {
            NewDataSet.Sequence_unitRow[] sequRows = m_pFsDescriptor.Physical_dir_struct[0].GetSequence_unitRows();
            NewDataSet.Interleaved_unitRow[] interRows = m_pFsDescriptor.Physical_dir_struct[0].GetInterleaved_unitRows();

            XmlDocument pXmlDoc = new XmlDocument();
            // A null resolver keeps loading from fetching external resources.
            pXmlDoc.XmlResolver = null;
            pXmlDoc.Load(m_xmlPath);

            // Only the first Physical_dir_struct element is walked, matching the
            // Physical_dir_struct[0] rows used elsewhere.
            XmlNodeList xmlNodes = pXmlDoc.GetElementsByTagName("Physical_dir_struct");
            XmlNode pNode = xmlNodes.Item(0);
            bool bGroupIDExist = false;
            int indexSequRows = 0;
            int indexInterRows = 0;
            int nGroupID = 0;
            int lastGroupID = 0;

            xmlNodes = pNode.ChildNodes;
            ArrayList sortList = new ArrayList(xmlNodes.Count);

            for (int i = 0; i < xmlNodes.Count; i++)
            {
                pNode = xmlNodes.Item(i);
                // Comment nodes carry no attributes and are skipped so they never become groups.
                if (pNode.NodeType == XmlNodeType.Comment)
                {
                    continue;
                }

                XmlAttributeCollection attrs = pNode.Attributes;
                XmlAttribute attr = (XmlAttribute)attrs.GetNamedItem("Group_ID");
                if (attr != null)
                {
                    bGroupIDExist = true;
                    // Group_ID text is parsed as Int32. Groups without one get -1, which matters
                    // only when no group has a Group_ID and the list stays in document order.
                    nGroupID = Convert.ToInt32(attr.Value);
                }
                else
                {
                    nGroupID = -1;
                }

                if (string.Compare(pNode.Name, "Sequence_unit", true) == 0)
                {
                    sortList.Add(new CGroupSortItem(CGroupSortItem.GROUP_SORT_ITEM_SEQUENCE, sequRows[indexSequRows], nGroupID));
                    indexSequRows++;
                }
                else if (string.Compare(pNode.Name, "Interleaved_unit", true) == 0)
                {
                    sortList.Add(new CGroupSortItem(CGroupSortItem.GROUP_SORT_ITEM_INTERLEAVE, interRows[indexInterRows], nGroupID));
                    indexInterRows++;
                }
            }

            //sorting
            if (bGroupIDExist == true)
            {
                // sorting
                CGroupIDCompareClass pCompare = new CGroupIDCompareClass();
                // Sorted ascending, so equal neighbours after the sort are duplicates. Example:
                // Group_IDs 3, 1, 3 sort to 1, 3, 3 and fail on ID=3, while 3, 1, 2 give the order
                // 1, 2, 3.
                sortList.Sort(pCompare);

                // Duplicate check
                lastGroupID = -1;
                for (int i = 0; i < sortList.Count; i++)
                {
                    CGroupSortItem pInfo = (CGroupSortItem)sortList[i];
                    if (lastGroupID == pInfo.m_nGroup)
                    {
                        string strLog = string.Format("Group_ID overlaps. ID={0}", pInfo.m_nGroup);
                        m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, strLog);
                        return (null);
                    }
                    lastGroupID = pInfo.m_nGroup;
                }
            }

            return (sortList);
        }

        /// <summary>
        /// True only when Seamless_Angle_Change is present and true; an absent value counts as
        /// false.
        /// </summary>
        private bool IsSeamlessAngleChange(NewDataSet.Interleaved_unitRow pInvRow)
        {
            if ((pInvRow.IsSeamless_Angle_ChangeNull() == false) && (pInvRow.Seamless_Angle_Change == true))
            {
                return (true);
            }

            return (false);
        }

        /// <summary>
        /// Rejects any physical group entry whose file is a clip joined by an SSIF file, as
        /// reported by GetSSIFFileFromClip. IDs that SearchFile cannot resolve are passed over here
        /// and left to CheckPhisicalFileID.
        /// </summary>
        private bool CheckPhysicalDirStructForSSIF()
        {
            NewDataSet.Sequence_unitRow[] sequRows = m_pFsDescriptor.Physical_dir_struct[0].GetSequence_unitRows();
            NewDataSet.Interleaved_unitRow[] interRows = m_pFsDescriptor.Physical_dir_struct[0].GetInterleaved_unitRows();

            uint fileID;
            FSCommon.CAllocationFile pClip = null;

            //Sequence Group
            for (int s = 0; s < sequRows.Length; s++)
            {
                NewDataSet.Sequence_unitRow sequRow = sequRows[s];
                NewDataSet.Sequence_File_IDRow[] sequFileRows = sequRow.GetSequence_File_IDRows();
                foreach (NewDataSet.Sequence_File_IDRow seqID in sequFileRows)
                {
                    fileID = seqID.Sequence_File_ID_text;
                    pClip = m_volMan.SearchFile(fileID);
                    if ((pClip != null) && (m_volMan.GetSSIFFileFromClip(pClip, null) != null))
                    {
                        m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, string.Format("Clip({0}) related to SSIF cannot be specified for Physical_dir_struct.", pClip.FileName));
                        return (false);
                    }
                }
            }

            //Interleaved Group
            for (int i = 0; i < interRows.Length; i++)
            {
                NewDataSet.Interleaved_unitRow interRow = interRows[i];
                NewDataSet.Interleaved_File_IDRow[] interFileRows = interRow.GetInterleaved_File_IDRows();
                foreach (NewDataSet.Interleaved_File_IDRow interID in interFileRows)
                {
                    fileID = interID.Interleaved_File_ID_text;
                    pClip = m_volMan.SearchFile(fileID);
                    if ((pClip != null) && (m_volMan.GetSSIFFileFromClip(pClip, null) != null))
                    {
                        m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, string.Format("Clip({0}) related to SSIF cannot be specified for Physical_dir_struct.", pClip.FileName));
                        return (false);
                    }
                }
            }

            return (true);
        }

        /// <summary>
        /// Metadata_mirror is optional. When present, only its first row is read, and
        /// mirror_before_File_ID is stored in the volume manager only after IsMirrorBeforeOK
        /// accepts it.
        /// </summary>
        private bool GetMetadataMirrorPos()
        {
            if (m_pFsDescriptor.Metadata_mirror.Count <= 0)
            {
                return (true);
            }
            NewDataSet.Metadata_mirrorRow entry = m_pFsDescriptor.Metadata_mirror[0];

            uint beforeID = entry.mirror_before_File_ID;
            if (IsMirrorBeforeOK(beforeID) == false)
            {
                return (false);
            }
            m_volMan.MirrorBeforeID = beforeID;

            return (true);
        }

        /// <summary>
        /// Scans the registered physical groups for the file the mirror is to be placed before. The
        /// target may not be a clip joined by an SSIF in those groups. It is accepted when its
        /// group is Normal or when it is the first file of its group; otherwise the message names
        /// the slideshow or interleave case. An ID found in no group is reported as invalid.
        /// Example: ID 12 at index 2 of an Interleave group fails, but at index 0 it passes.
        /// </summary>
        public bool IsMirrorBeforeOK(uint nFileID)
        {
            string Msg = null;
            for (int pg = 0; pg < m_volMan.PhysicalGroupList.Count; pg++)
            {
                FSCommon.CPhysicalAllocationInfo pInf = (FSCommon.CPhysicalAllocationInfo)m_volMan.PhysicalGroupList[pg];
                for (int f = 0; f < pInf.NumOfFiles; f++)
                {
                    FSCommon.CAllocationFile pFiles = pInf.GetFile(f);
                    if (pFiles.IsSSIFFile == true)
                    {
                        if ((pFiles.File2D.FileId == nFileID) || (pFiles.FileDependent.FileId == nFileID))
                        {
                            m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, "Clip related to SSIF cannot be specified for Metadata_mirror.");
                            return (false);
                        }
                    }
                    if (pFiles.FileId == nFileID)
                    {
                        // AllocType
                        if (pInf.AllocationType == (byte)MuxBase.SequenceAllocType.Normal)
                        {
                            return (true);
                        }
                        if (f == 0)	// First file is necessary so that AllocType is not the Interleaved method
                        {
                            return (true);
                        }

                        if (pInf.AllocationType == (byte)MuxBase.SequenceAllocType.BrowsableSlideshow)
                        {
                            Msg = "Metadata Mirror cannot be allocated in the Browsable Slide Show group.";
                        }
                        else
                        {
                            Msg = "Metadata Mirror cannot be allocated in the Interleave group.";
                        }
                        m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, Msg);
                        return (false);
                    }
                }
            }

            m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, "mirror_before_File_ID is invalid.");
            return (false);
        }

        /// <summary>
        /// Reads the layer break and passes it to the volume manager. When Layer_break rows exist
        /// and an M2TSFile row is present, the first M2TSFile row supplies file, stc_id, PTS and an
        /// optional permission scope, and LayerBreakOver is set. Otherwise break_before_File_ID is
        /// required. Without Layer_break all values stay zero and LayerBreakSpec is false, and they
        /// are still written over any earlier values.
        /// </summary>
        private bool GetLayerBreak()
        {
            uint pbpFileID = 0;
            uint pbpStcID = 0;
            uint pbpPTS = 0;
            uint pbpRange = 0;
            bool bSpec = false;
            bool bOver = false;

            // pbp
            if (m_pFsDescriptor.Layer_break.Count != 0)
            {
                if (m_pFsDescriptor.M2TSFile.Count != 0)
                {
                    pbpFileID = m_pFsDescriptor.M2TSFile[0].File_ID;
                    pbpStcID = m_pFsDescriptor.M2TSFile[0].stc_id;
                    pbpPTS = m_pFsDescriptor.M2TSFile[0].Layer_break_PTS;
                    if (m_pFsDescriptor.M2TSFile[0].IsPermission_scopeNull() == false)
                    {
                        pbpRange = m_pFsDescriptor.M2TSFile[0].Permission_scope;
                    }
                    bOver = true;
                }
                else
                {
                    if (m_pFsDescriptor.Layer_break[0].Isbreak_before_File_IDNull() == true)
                    {
                        m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, "break_before_File_ID is not specified.");
                        return (false);
                    }
                    pbpFileID = m_pFsDescriptor.Layer_break[0].break_before_File_ID;
                }

                bSpec = true;
            }

            if (bSpec == true)
            {
                string errLog = null;
                bool found = false;

                // Verify as AVCHD Clip => Mirror range
                ArrayList pPList = m_volMan.GetPhysicalFileList();
                // The chosen file must be one of the physical files and must not be a clip joined
                // by any SSIF among them. The SSIF error takes precedence over the not-found
                // error.
                for (int l = 0; l < pPList.Count; l++)
                {
                    FSCommon.CAllocationFile pFile = (FSCommon.CAllocationFile)pPList[l];
                    if (pbpFileID == pFile.FileId)
                    {
                        found = true; //Found file
                    }
                    if (pFile.IsSSIFFile == true)
                    {
                        if ((pbpFileID == pFile.File2D.FileId) || (pbpFileID == pFile.FileDependent.FileId))
                        {
                            errLog = "Clip related to SSIF cannot be specified for Layer_break.";
                        }
                    }

                    if (errLog != null)
                    {
                        break;
                    }
                }
                pPList.Clear();
                pPList = null;

                if ((errLog == null) && (found == false))
                {
                    errLog = string.Format("FileID({0}) specified for Layer_break is not found.", pbpFileID);
                }
                if (errLog != null)
                {
                    m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, errLog);
                    return (false);
                }
            }

            m_volMan.LayerBreakSpec = bSpec;
            m_volMan.LayerBreakOver = bOver;
            m_volMan.LayerBreakFileID = pbpFileID;
            m_volMan.LayerBreakStcID = pbpStcID;
            m_volMan.LayerBreakPTS = pbpPTS;
            m_volMan.LayerBreakRange = pbpRange;

            //max_size
            if (m_pFsDescriptor.Layer_Info.Count > 0)
            {
                // Layer_max_size is optional and is copied whether or not a break was given.
                m_volMan.LayerMaxSize = m_pFsDescriptor.Layer_Info[0].Layer_max_size;
            }

            return (true);
        }

        /// <summary>
        /// Requires seven volume identifier strings to be non-empty, with Application_ID and
        /// Implementation_ID starting with '*', then copies them to the volume manager. The
        /// recording date is copied first, so it is kept even when a later check fails. The
        /// identifiers are written only after every check passes.
        /// </summary>
        private bool GetVolumeInfo()
        {
            NewDataSet.VolumeRow VolRow = m_pFsDescriptor.Volume[0];

            // Recording_date_time
            if (VolRow.IsRecording_date_timeNull() == false)
            {
                m_volMan.RecordingDate = VolRow.Recording_date_time;
            }

            string Volume_ID = VolRow.Volume_ID;
            string Volume_Set_ID = VolRow.Volume_Set_ID;
            string Application_ID = VolRow.Application_ID;
            string Implementation_ID = VolRow.Implementation_ID;
            string Implementation_Use = VolRow.Implementation_Use;
            string Logical_Volume_ID = VolRow.Logical_Volume_ID;
            string File_Set_ID = VolRow.File_Set_ID;

            string strWarning = null;

            if ((Volume_ID == null) || (Volume_ID.Length == 0))
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, "Length of <Volume_ID> is invalid.");
                return (false);
            }

            if ((Volume_Set_ID == null) || (Volume_Set_ID.Length == 0))
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, "Length of <Volume_Set_ID> is invalid.");
                return (false);
            }

            if ((Application_ID == null) || (Application_ID.Length == 0))
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, "Length of <Application_ID> is invalid.");
                return (false);
            }
            if (Application_ID[0] != '*')
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, "The first character of <Application_ID> is not '*'.");
                return (false);
            }

            if ((Implementation_ID == null) || (Implementation_ID.Length == 0))
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, "Length of <Implementation_ID> is invalid.");
                return (false);
            }
            if (Implementation_ID[0] != '*')
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, "The first character of <Implementation_ID> is not '*'.");
                return (false);
            }

            if ((Implementation_Use == null) || (Implementation_Use.Length == 0))
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, "Length of <Implementation_Use> is invalid.");
                return (false);
            }

            if ((Logical_Volume_ID == null) || (Logical_Volume_ID.Length == 0))
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, "Length of <Logical_Volume_ID> is invalid.");
                return (false);
            }

            if ((File_Set_ID == null) || (File_Set_ID.Length == 0))
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, "Length of <File_Set_ID> is invalid.");
                return (false);
            }

            // A Volume_Set_ID shorter than 16 characters raises an FS_XML_VALUE_TRUNC warning. A
            // non-zero reply from the warning handler turns it into an error; zero lets the value
            // through unchanged.
            if (Volume_Set_ID.Length < 16)
            {
                strWarning = "The length of <Volume_Set_ID> is necessary for 16 or more.";
                if (DoWarning(MuxCommon.MuxStatusCode.FS_XML_VALUE_TRUNC, strWarning) != 0)
                {
                    m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, strWarning);
                    return (false);
                }
            }

            m_volMan.VolumeID = Volume_ID;
            m_volMan.VolumeSetID = Volume_Set_ID;
            m_volMan.ApplicationID = Application_ID;
            m_volMan.ImplementationID = Implementation_ID;
            m_volMan.ImplementationUse = Implementation_Use;
            m_volMan.LogicalVolumeID = Logical_Volume_ID;
            m_volMan.FileSetID = File_Set_ID;

            return (true);
        }

        /// <summary>
        /// Sends a warning to the base class with six tags: component, class name, the name of the
        /// calling method, and the message in slot 5. The calling method is taken from the stack
        /// frame just above this one. The base class result is returned unchanged, and
        /// GetVolumeInfo treats a non-zero result as a request to stop.
        /// </summary>
        private int DoWarning(MuxCommon.MuxStatusCode code, string pMsg)
        {
            string[] tags = new string[6];
            string methodName = "";
            for (int i = 0; i < tags.Length; i++)
            {
                tags[i] = "";
            }

            //method
            StackTrace stackTrace = new StackTrace();
            if (stackTrace.FrameCount >= 2)
            {
                StackFrame stackFrame = stackTrace.GetFrame(1);
                methodName = stackFrame.GetMethod().Name;
            }

            tags[0] = "FS Component";
            tags[1] = "FSDescriptorReader";
            tags[2] = methodName;
            tags[5] = pMsg;

            int ret = base.InternalWarning(code, tags);
            tags = null;

            return (ret);
        }

        /// <summary>
        /// Validates and stores the output names from the first FS_OutputFilename row. It picks the
        /// output type, turns missing names into empty strings, and blanks names that do not belong
        /// to that type. It then checks which names are mandatory for the type and layer layout,
        /// rejects names that repeat ignoring case, and checks the intermediate folder. Trimmed and
        /// cleared values are written back into the row, and only the first failing rule is
        /// reported.
        /// </summary>
        private bool GetOutputInfo()
        {
            // XML info of multiple cases
            m_cmfType = 1; // not BD normally
            // The type is reset at the start, so a repeated call does not keep the previous
            // result.
            NewDataSet.FS_OutputFilenameRow output = m_pFsDescriptor.FS_OutputFilename[0];

            NewDataSet.BDCMF_FilenameRow[] bdList = output.GetBDCMF_FilenameRows();
            if ((bdList != null) && (bdList.Length > 0))
            {
                m_cmfType = 2; // BD
            }

            string Msg = null;
            // Missing image names become empty strings, so the Length checks below need no null
            // tests.
            if (output.IsIMAGENull() == true)
            {
                output.IMAGE = "";
            }
            if (output.IsIMAGE_0Null() == true)
            {
                output.IMAGE_0 = "";
            }
            if (output.IsIMAGE_1Null() == true)
            {
                output.IMAGE_1 = "";
            }
            if (output.IsMDC_IMAGENull() == true)
            {
                output.MDC_IMAGE = "";
            }
            if (output.IsMDC_IMAGE_0Null() == true)
            {
                output.MDC_IMAGE_0 = "";
            }
            if (output.IsMDC_IMAGE_1Null() == true)
            {
                output.MDC_IMAGE_1 = "";
            }
            // Trimmed values are written back, so later checks and the stored paths see the
            // trimmed names.
            output.IMAGE = output.IMAGE.Trim();
            output.IMAGE_0 = output.IMAGE_0.Trim();
            output.IMAGE_1 = output.IMAGE_1.Trim();
            output.MDC_IMAGE = output.MDC_IMAGE.Trim();
            output.MDC_IMAGE_0 = output.MDC_IMAGE_0.Trim();
            output.MDC_IMAGE_1 = output.MDC_IMAGE_1.Trim();

            // Common Case
            string pathUCD = GetUCDPath(-1); //default
            // UCD and CPTBL names each come in a default form and two numbered forms. The BDCMF
            // UCD name reuses the default UCD name.
            string pathUCD_0 = GetUCDPath(0);		// sony
            string pathUCD_1 = GetUCDPath(1);		// sony
            string pathCPTBL = GetSonyCmfCPTBLPath(-1);	//default
            string pathCPTBL_0 = GetSonyCmfCPTBLPath(0);		//sony
            string pathCPTBL_1 = GetSonyCmfCPTBLPath(1);		//sony
            string pathBDCMF = GetBDCmfPath();
            string pathBDCMF_UCD = pathUCD;							//BD
            string pathBDCMF_FAI = GetBDCmfFaiPath();	//BD

            // Type 1 keeps the UCD and CPTBL names and drops the BDCMF ones. Type 2 keeps IMAGE,
            // MDC_IMAGE and the BDCMF names, and drops UCD, CPTBL and the numbered image names.
            if (m_cmfType == 1) // not BD
            {
                string clearStr = "";
                pathBDCMF_FAI = clearStr;
                pathBDCMF_UCD = clearStr;
                pathBDCMF = clearStr;
            }
            else //BD
            {
                string clearStr = "";
                pathCPTBL_1 = clearStr;	// Common Use
                pathCPTBL_0 = clearStr;	// Common Use;
                pathCPTBL = clearStr;	// Common Use
                pathUCD_1 = clearStr;	// Common Use
                pathUCD_0 = clearStr;	// Common Use;
                pathUCD = clearStr;	// Common Use
                output.IMAGE_0 = clearStr;
                output.IMAGE_1 = clearStr;
                output.MDC_IMAGE_0 = clearStr;
                output.MDC_IMAGE_1 = clearStr;
            }

            // Obligatory case warning
            {
                // These combination rules apply to type 1 only. With a layer break the image names
                // work in pairs; without one, both IMAGE and MDC_IMAGE are required.
                if (m_cmfType == 1)
                {
                    // Combination check of disk creation

                    if (m_pFsDescriptor.Layer_break.Count != 0)
                    {
                        // Check disk level

                        // Is effective besides 0,when belonging in Layer 0
                        if (Msg == null)
                        {
                            // At least one IMAGE variant and one MDC_IMAGE variant are needed.
                            // IMAGE_0 and IMAGE_1 must be given together, and each IMAGE variant
                            // needs its MDC_IMAGE counterpart. Example: IMAGE_0 and IMAGE_1 with
                            // only MDC_IMAGE_0 pass every rule until the MDC_IMAGE_1 one.
                            if ((output.IMAGE.Length == 0)
                                && (output.IMAGE_0.Length == 0)
                                && (output.IMAGE_1.Length == 0))
                            {
                                Msg = "IMAGE or IMAGE_0 or IMAGE_1 is not specified.";
                            }
                        }

                        // Is effective besides 0,when belonging in Layer 0
                        if (Msg == null)
                        {
                            if ((output.MDC_IMAGE.Length == 0)
                                && (output.MDC_IMAGE_0.Length == 0)
                                && (output.MDC_IMAGE_1.Length == 0))
                            {
                                Msg = "MDC_IMAGE or MDC_IMAGE_0 or MDC_IMAGE_1 is not specified.";
                            }
                        }

                        if (Msg == null)
                        {
                            if ((output.IMAGE_0.Length == 0) && (output.IMAGE_1.Length > 0))
                            {
                                Msg = "IMAGE_0 is not specified.";
                            }
                        }

                        if (Msg == null)
                        {
                            if ((output.IMAGE_0.Length > 0) && (output.IMAGE_1.Length == 0))
                            {
                                Msg = "IMAGE_1 is not specified.";
                            }
                        }

                        if (Msg == null)
                        {
                            if ((output.IMAGE.Length > 0) && (output.MDC_IMAGE.Length == 0))
                            {
                                Msg = "MDC_MAGE is not specified.";
                            }
                        }

                        if (Msg == null)
                        {
                            if ((output.IMAGE_0.Length > 0) && (output.MDC_IMAGE_0.Length == 0))
                            {
                                Msg = "MDC_MAGE_0 is not specified.";
                            }
                        }

                        if (Msg == null)
                        {
                            if ((output.IMAGE_1.Length > 0) && (output.MDC_IMAGE_1.Length == 0))
                            {
                                Msg = "MDC_MAGE_1 is not specified.";
                            }
                        }
                    }
                    else
                    {
                        // Begin of Single Layer

                        // Is effective besides 0
                        if (Msg == null)
                        {
                            if (output.IMAGE.Length == 0)
                            {
                                Msg = "IMAGE is not specified.";
                            }
                        }

                        // Is effective besides 0
                        if (Msg == null)
                        {
                            if (output.MDC_IMAGE.Length == 0)
                            {
                                Msg = "MDC_IMAGE is not specified.";
                            }
                        }
                    } // end of single Layer
                }

                // Combination check in BD
                if (Msg == null)
                {
                    // With a layer break, UCD_0 and UCD_1 must both be given or both be absent;
                    // the default UCD name plays no part.
                    if ((m_cmfType == 1) && (m_pFsDescriptor.Layer_break.Count != 0))
                    {
                        if (Msg == null)
                        {
                            if ((pathUCD_0.Length > 0) && (pathUCD_1.Length == 0))
                            {
                                Msg = "UCD_1 is not specified.";
                            }
                        }

                        if (Msg == null)
                        {
                            if ((pathUCD_0.Length == 0) && (pathUCD_1.Length > 0))
                            {
                                Msg = "UCD_0 is not specified.";
                            }
                        }
                    }
                }
            }

            if (Msg == null)
            {
                // Type 2 requires IMAGE, the BDCMF name, the default UCD name carried in
                // pathBDCMF_UCD, and the FAI name.
                if (m_cmfType == 2)
                {
                    output.IMAGE = output.IMAGE.Trim();
                    if (output.IMAGE.Length == 0)
                    {
                        Msg = "IMAGE(for BDCMF) is not specified.";
                    }
                    if (Msg == null)
                    {
                        pathBDCMF = pathBDCMF.Trim();
                        if (pathBDCMF.Length == 0)
                        {
                            Msg = "BDCMF_File is not specified.";
                        }
                    }
                    if (Msg == null)
                    {
                        pathBDCMF_UCD = pathBDCMF_UCD.Trim();
                        if (pathBDCMF_UCD.Length == 0)
                        {
                            Msg = "UCD(for BDCMF) is not specified.";
                        }
                    }
                    if (Msg == null)
                    {
                        pathBDCMF_FAI = pathBDCMF_FAI.Trim();
                        if (pathBDCMF_FAI.Length == 0)
                        {
                            Msg = "FAI(for BDCMF) is not specified.";
                        }
                    }
                }
            }

            // Obligatory case warning
            output.File_addr_map = output.File_addr_map.Trim();
            // File_addr_map and PIC_info_mux are required for every type. They are read without a
            // null test, so a missing element shows up as the DBNull error from Read.
            if ((Msg == null) && (output.File_addr_map.Length == 0))
            {
                Msg = "File_addr_map is not specified.";
            }
            output.PIC_info_mux = output.PIC_info_mux.Trim();
            if ((Msg == null) && (output.PIC_info_mux.Length == 0))
            {
                Msg = "PIC_info_mux is not specified.";
            }

            // 異常检知
            if (Msg != null)
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, Msg);
                return (false);
            }

            // ファイル名のOverlapがある场合にはEndする
            ArrayList pList = new ArrayList();

            // Every non-empty name goes into one list, sorted case-insensitively, so names that
            // differ only in case end up next to each other. Example: out\a.bin as IMAGE and
            // OUT\A.BIN as MDC_IMAGE are reported as overlapping.
            COutFileNameCompareClass pCompare = new COutFileNameCompareClass();

            if (output.IMAGE.Length > 0)
            {
                pList.Add(output.IMAGE);
            }
            if (output.IMAGE_0.Length > 0)
            {
                pList.Add(output.IMAGE_0);
            }
            if (output.IMAGE_1.Length > 0)
            {
                pList.Add(output.IMAGE_1);
            }
            if (output.MDC_IMAGE.Length > 0)
            {
                pList.Add(output.MDC_IMAGE);
            }
            if (output.MDC_IMAGE_0.Length > 0)
            {
                pList.Add(output.MDC_IMAGE_0);
            }
            if (output.MDC_IMAGE_1.Length > 0)
            {
                pList.Add(output.MDC_IMAGE_1);
            }
            pList.Add(output.File_addr_map);
            pList.Add(output.PIC_info_mux);
            if (pathUCD.Length > 0)
            {
                pList.Add(pathUCD);
            }
            if (pathUCD_0.Length > 0)
            {
                pList.Add(pathUCD_0);
            }
            if (pathUCD_1.Length > 0)
            {
                pList.Add(pathUCD_1);
            }
            if (pathCPTBL.Length > 0)
            {
                pList.Add(pathCPTBL);
            }
            if (pathCPTBL_0.Length > 0)
            {
                pList.Add(pathCPTBL_0);
            }
            if (pathCPTBL_1.Length > 0)
            {
                pList.Add(pathCPTBL_1);
            }
            if (pathBDCMF.Length > 0)
            {
                pList.Add(pathBDCMF);
            }
            if (pathBDCMF_UCD.Length > 0)
            {
                pList.Add(pathBDCMF_UCD);
            }
            if (pathBDCMF_FAI.Length > 0)
            {
                pList.Add(pathBDCMF_FAI);
            }

            Array pArray = pList.ToArray();
            Array.Sort(pArray, pCompare);

            string file1, file2;
            for (int i = 1; i < pArray.Length; i++)
            {
                file1 = (string)pArray.GetValue(i - 1);
                file2 = (string)pArray.GetValue(i);
                if (string.Compare(file1, file2, true) == 0)
                {
                    Msg = string.Format("A part of <FS_OutputFilename> overlaps. {0}", file1);
                    break;
                }
            }

            if (Msg != null)
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, Msg);
                return (false);
            }

            //Output path name(BluRay.)
            m_outPathIMAGE = output.IMAGE;
            // The fields are stored only after every name check has passed. Cleared names are
            // stored as empty strings, and the fields stay set even if the folder check below
            // fails.
            m_outPathIMAGE_0 = output.IMAGE_0;
            m_outPathIMAGE_1 = output.IMAGE_1;
            m_outPathMDC_IMAGE = output.MDC_IMAGE;
            m_outPathMDC_IMAGE_0 = output.MDC_IMAGE_0;
            m_outPathMDC_IMAGE_1 = output.MDC_IMAGE_1;
            m_outPathUCD = pathUCD;
            m_outPathUCD_0 = pathUCD_0;
            m_outPathUCD_1 = pathUCD_1;
            m_outPathCPTBL = pathCPTBL;
            m_outPathCPTBL_0 = pathCPTBL_0;
            m_outPathCPTBL_1 = pathCPTBL_1;
            m_outPathBDCMF = pathBDCMF;
            m_outPathBDCMF_UCD = pathBDCMF_UCD;
            m_outPathBDCMF_FAI = pathBDCMF_FAI;
            m_outPathAddrMap = output.File_addr_map;
            m_outPathPicInfo = output.PIC_info_mux;

            // The intermediate folder must exist and must not be the directory of any output name,
            // compared without case. Example: D:\work\ becomes D:\work, so an output
            // D:\work\map.bin is rejected.
            m_fsIntermediateFolder = GetFsIntermediateFolder();
            if ((m_fsIntermediateFolder == null) || !Directory.Exists(m_fsIntermediateFolder))
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, "The directory specified for <FS_Intermediatefile_dir> is not found.");
                return (false);
            }

            // pList holds every non-empty output name gathered for the overlap check.
            for (int f = 0; f < pList.Count; f++)
            {
                string pathDir = Path.GetDirectoryName((string)pList[f]);
                if (string.Compare(m_fsIntermediateFolder, pathDir, true) == 0)
                {
                    m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, "<FS_Intermediatefile_dir> overlaps with other output directories.");
                    return (false);
                }
            }

            return (true);
        }

        /// <summary>
        /// Builds the seamless connection table from the single Seamless_connection_unit. Each
        /// Previous row names a source file, and its Current_File_ID children name the files it
        /// connects to. Every ID is validated through CheckClip, clips joined by SSIF files are
        /// refused, and an SSIF may connect only with an SSIF. Each accepted pair is added together
        /// with the source's multi-angle flag. When CheckClip fails, the unit's m_errStr becomes
        /// the error text.
        /// </summary>
        private bool GetSeamlessConUnit()
        {
            bool flag = true;
            // A fresh unit is created even when the descriptor has no seamless connections, so
            // SeamlessConUnit is set after this step runs.
            m_pScUnit = new FileAllocator.CSeamlessConUnit(m_volMan);
            uint fileID_prev = 0;
            uint fileID_cur = 0;
            FSCommon.CAllocationFile fileSC_prev = null;
            FSCommon.CAllocationFile fileSC_cur = null;

            if (m_pFsDescriptor.Seamless_connection_unit.Count > 0)
            {
                //Only one in XSD
                NewDataSet.PreviousRow[] previousT = m_pFsDescriptor.Seamless_connection_unit[0].GetPreviousRows();
                NewDataSet.Current_File_IDRow[] currentT = null;
                for (int i = 0, rowLen = previousT.Length; i < rowLen; ++i)
                {
                    fileID_prev = previousT[i].File_ID;
                    fileSC_prev = m_volMan.SearchFile(fileID_prev);
                    // Clips joined by an SSIF file cannot be sources or destinations; the SSIF
                    // itself has to be named instead.
                    if ((fileSC_prev != null) && (m_volMan.GetSSIFFileFromClip(fileSC_prev, null) != null))
                    {
                        m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, string.Format("Clip({0}) related to SSIF cannot be specified for Seamless_connection_unit.", fileSC_prev.FileName));
                        return (false);
                    }
                    if (m_pScUnit.CheckClip(fileID_prev) == false)
                    {
                        flag = false;
                        break;
                    }

                    currentT = previousT[i].GetCurrent_File_IDRows();
                    for (int j = 0, jLen = currentT.Length; j < jLen; ++j)
                    {
                        fileID_cur = currentT[j].Current_File_ID_text;
                        fileSC_cur = m_volMan.SearchFile(fileID_cur);
                        if ((fileSC_cur != null) && (m_volMan.GetSSIFFileFromClip(fileSC_cur, null) != null))
                        {
                            m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, string.Format("Clip({0}) related to SSIF cannot be specified for Seamless_connection_unit.", fileSC_cur.FileName));
                            return (false);
                        }
                        if (m_pScUnit.CheckClip(fileID_cur) == false)
                        {
                            flag = false;
                            break;
                        }
                        // A pair whose ends differ in being SSIF is refused. When either file
                        // cannot be found, this test is skipped.
                        if ((fileSC_prev != null) && (fileSC_cur != null) && (fileSC_prev.IsSSIFFile != fileSC_cur.IsSSIFFile))
                        {
                            m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this,
                                string.Format("Clip other than SSIF and SSIF cannot specify Seamless connection."));
                            return (false);
                        }

                        // The multi-angle flag comes from the source file's interleaved group,
                        // looked up by IsSeamlessMultiAngle.
                        m_pScUnit.AddListFsDesc(fileID_prev, fileID_cur, IsSeamlessMultiAngle(fileID_prev));
                    }

                    #region Checking for Check
                    // For an SSIF source, the first recorded destination must also be an SSIF.
                    // When exactly one file connects into the source, that file must be an SSIF
                    // too.
                    if (fileSC_prev.IsSSIFFile == true)
                    {
                        ArrayList fileIDs = m_pScUnit.GetToIDs(fileID_prev);
                        if ((fileIDs == null) || (fileIDs.Count == 0))
                        {
                            m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, string.Format("FileID({0}) specified for <Seamless_connection_unit> is contradicted(internal error).", fileID_prev));
                            return (false);
                        }
                        fileSC_cur = m_volMan.SearchFile((uint)fileIDs[0]);
                        if ((fileSC_cur != null) && (fileSC_cur.IsSSIFFile == false))
                        {
                            m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, string.Format("FileID({0}) cannot connect the seamless with m2ts({1}).", fileID_prev, fileIDs[0]));
                            return (false);
                        }

                        fileIDs = m_pScUnit.GetFromIDs(fileID_prev);
                        if (fileIDs == null)
                        {
                            m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, string.Format("FileID({0}) specified for <Seamless_connection_unit> is contradicted(internal error).", fileID_prev));
                            return (false);
                        }
                        if (1 == fileIDs.Count)
                        {
                            fileSC_cur = m_volMan.SearchFile((uint)fileIDs[0]);
                            if ((fileSC_cur != null) && (fileSC_cur.IsSSIFFile == false))
                            {
                                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, string.Format("FileID({0}) cannot connect the seamless with m2ts({1}).", fileID_prev, fileIDs[0]));
                                return (false);
                            }
                        }
                    }
                    #endregion

                    if (flag == false)
                    {
                        break;
                    }
                } // end of for
            }

            // Reached with flag false only after a CheckClip failure, whose message the unit has
            // kept in m_errStr.
            if (flag == false)
            {
                m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, m_pScUnit.m_errStr);
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Whether ID is Seamless AngleChange
        /// </summary>
        /// <param name="nID"> File_ID</param>
        /// <returns>Seamless AngleChange(true),otherwise(false)</returns>
        private bool IsSeamlessMultiAngle(uint nID)
        {
            // The first interleaved file row with this ID decides the result from its parent
            // unit's Seamless_Angle_Change, with an absent value counting as false. An ID found
            // only in sequence groups, or nowhere, also gives false.
            NewDataSet.Physical_dir_structRow stRow = m_pFsDescriptor.Physical_dir_struct[0];
            NewDataSet.Interleaved_unitRow[] interRows = stRow.GetInterleaved_unitRows();

            foreach (NewDataSet.Interleaved_unitRow row in interRows)
            {
                NewDataSet.Interleaved_File_IDRow[] interFileRows = row.GetInterleaved_File_IDRows();
                for (int i = 0; i < interFileRows.Length; i++)
                {
                    if (nID == interFileRows[i].Interleaved_File_ID_text)
                    {
                        NewDataSet.Interleaved_unitRow invRow = interFileRows[i].Interleaved_unitRow;
                        if ((invRow.IsSeamless_Angle_ChangeNull() == false) && (invRow.Seamless_Angle_Change == true))
                        {
                            return (true);
                        }
                        else
                        {
                            return (false);
                        }
                    }
                }
            }
            return false;
        }

        private bool CheckCPVersion(string version)
        {
            string msg = string.Format("Version(CP_Info) is invalid. ",
                "0920",
                "0933");
            m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_XML_VALUE_INVALID, this, msg);
            return (false);
        }

        private bool CheckCPVolumeID(string id)
        {
            if (id == null)
            {
                return (true);
            }

            if ((id.Length % 2) > 0)
            {
                return (false);
            }

            char[] list = id.ToCharArray();
            for (int i = 0; i < list.Length; i++)
            {
                if ((list[i] < '0') || (list[i] > '9'))
                {
                    if ((list[i] < 'A') || (list[i] > 'F'))
                    {
                        if ((list[i] < 'a') || (list[i] > 'f'))
                        {
                            return (false);
                        }
                    }
                }
            }

            return (true);
        }

        /// <summary>
        /// Attaches clip information to stream files by delegating to SetClipFileInfo.
        /// </summary>
        private bool GetCPSFileInfo()
        {
            return SetClipFileInfo();
        }

        /// <summary>
        /// Gives every stream file in the logical tree its clip information by matching the file
        /// name against each clip's ClipFileName plus .m2ts, with case. Example: ClipFileName 00005
        /// matches 00005.m2ts but not 00005.M2TS. A null clip list, a stream file without
        /// ClipFileInfo, or no match stops the run with FS_INTERNAL_ERROR.
        /// </summary>
        private bool SetClipFileInfo()
        {
            FSCommon.CAllocationFile pFileInfo = null;
            List<FSCommon.CAllocationFile> pFileList = new List<FSCommon.CAllocationFile>();
            m_volMan.GetLogicalFileList(pFileList);

            for (int i = 0; i < pFileList.Count; i++)
            {
                pFileInfo = pFileList[i];
                if (pFileInfo.IsStreamFile == true)
                {
                    if (m_clips == null)
                    {
                        m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_INTERNAL_ERROR, this, "Clip list information is Null.");
                        return (false);
                    }
                    if (pFileInfo.ClipFileInfo == null)
                    {
                        m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_INTERNAL_ERROR, this, string.Format("Clip information is Null. {0}", pFileInfo.FileName));
                        return (false);
                    }

                    int c = 0;
                    for (; c < m_clips.Length; c++)
                    {
                        MuxBase.DbInformation_SeenFromClip clip = m_clips[c];
                        if ((clip != null) && (clip.ClipFileName != null))
                        {
                            // Clip entries that are null or have no name are skipped.
                            string path = string.Format("{0}.m2ts", clip.ClipFileName);
                            if (string.Compare(path, pFileInfo.FileName) == 0)
                            {
                                pFileInfo.CLPI = clip;
                                break;
                            }
                        }
                    }

                    // c reaches the array length only when no clip matched.
                    if (c >= m_clips.Length)
                    {
                        m_pError.SetErrorList(MuxCommon.MuxStatusCode.FS_INTERNAL_ERROR, this, string.Format("Clip information was not found. {0}", pFileInfo.FileName));
                        return (false);
                    }
                } // end of if
            } // end of for

            return true;
        }

        /// <summary>
        /// Get the CPTBL output path of Sony CMF
        /// </summary>
        /// <param name="no">-1: default, 0: CPTBL_0, 1: CPTBL_1</param>
        /// <returns>trimmed path, or empty</returns>
        public string GetSonyCmfCPTBLPath(short no)
        {
            // Only the first CMF filename child of the output row is consulted. A missing row, a
            // missing element, or a number other than -1, 0 and 1 all give an empty string.
            string strPath = "";

            NewDataSet ds = m_pFsDescriptor;
            NewDataSet.FS_OutputFilenameRow outputRow = ds.FS_OutputFilename[0];
            NewDataSet.SonyCMF_FilenameRow[] sonyRows = outputRow.GetSonyCMF_FilenameRows();
            NewDataSet.SonyCMF_FilenameRow sony = null;
            if ((sonyRows != null) && (sonyRows.Length > 0))
            {
                sony = sonyRows[0];
            }

            if (sony != null)
            {
                switch (no)
                {
                    case -1://default
                        if (sony.IsCPTBLNull() == false) strPath = sony.CPTBL;
                        break;
                    case 0:
                        if (sony.IsCPTBL_0Null() == false) strPath = sony.CPTBL_0;
                        break;
                    case 1:
                        if (sony.IsCPTBL_1Null() == false) strPath = sony.CPTBL_1;
                        break;
                }
            }

            return (strPath.Trim());
        }

        /// <summary>
        /// Returns the trimmed BDCMF name from the first BDCMF_Filename row, or an empty string
        /// when there is no such row.
        /// </summary>
        public string GetBDCmfPath()
        {
            string strPath = "";

            NewDataSet ds = m_pFsDescriptor;
            NewDataSet.FS_OutputFilenameRow outputRow = ds.FS_OutputFilename[0];
            NewDataSet.BDCMF_FilenameRow[] bdRows = outputRow.GetBDCMF_FilenameRows();
            NewDataSet.BDCMF_FilenameRow bd = null;
            if ((bdRows != null) && (bdRows.Length > 0))
            {
                bd = bdRows[0];
            }

            if (bd != null)
            {
                strPath = bd.BDCMF;
                if (strPath == null)
                {
                    strPath = "";
                }
            }

            return (strPath.Trim());
        }

        /// <summary>
        /// Returns the trimmed FAI name from the first BDCMF_Filename row, or an empty string when
        /// there is no such row.
        /// </summary>
        public string GetBDCmfFaiPath()
        {
            string strPath = "";

            NewDataSet ds = m_pFsDescriptor;
            NewDataSet.FS_OutputFilenameRow outputRow = ds.FS_OutputFilename[0];
            NewDataSet.BDCMF_FilenameRow[] bdRows = outputRow.GetBDCMF_FilenameRows();
            NewDataSet.BDCMF_FilenameRow bd = null;
            if ((bdRows != null) && (bdRows.Length > 0))
            {
                bd = bdRows[0];
            }

            if (bd != null)
            {
                strPath = bd.FAI;
                if (strPath == null)
                {
                    strPath = "";
                }
            }

            return (strPath.Trim());
        }

        /// <summary>
        /// Selects UCD, UCD_0 or UCD_1 for -1, 0 or 1 and trims it. Absent elements and other
        /// numbers give an empty string.
        /// </summary>
        public string GetUCDPath(short no)
        {
            string strPath = "";

            NewDataSet ds = m_pFsDescriptor;
            NewDataSet.FS_OutputFilenameRow outputRow = ds.FS_OutputFilename[0];

            switch (no)
            {
                case -1://default
                    if (outputRow.IsUCDNull() == false) strPath = outputRow.UCD;
                    break;
                case 0:
                    if (outputRow.IsUCD_0Null() == false) strPath = outputRow.UCD_0;
                    break;
                case 1:
                    if (outputRow.IsUCD_1Null() == false) strPath = outputRow.UCD_1;
                    break;
            }

            if (strPath == null)
            {
                strPath = "";
            }

            return (strPath.Trim());
        }

        /// <summary>
        /// Trims FS_Intermediatefile_dir and drops one trailing backslash, so D:\work and D:\work\
        /// both give D:\work. That form compares equal to Path.GetDirectoryName results in
        /// GetOutputInfo.
        /// </summary>
        public string GetFsIntermediateFolder()
        {
            string strPath = "";

            NewDataSet ds = m_pFsDescriptor;
            strPath = ds.FS_OutputFilename[0].FS_Intermediatefile_dir;

            strPath = strPath.Trim();
            if ((strPath.Length > 0) && (strPath[strPath.Length - 1] == '\\'))
            {
                strPath = strPath.Substring(0, strPath.Length - 1);
            }

            return (strPath);
        }

        public bool GetBusEncryptionEnabled()
        {
            return (false);
        }

        /// <summary>
        /// compare class of file ID
        /// </summary>
        private class CFileIDCompare : IComparer
        {
            /// <summary>
            /// Both arguments go through Convert.ToUInt32, so lists of ID strings sort by numeric
            /// value; a non-numeric entry throws from the conversion.
            /// </summary>
            int IComparer.Compare(object x, object y)
            {
                uint value1 = Convert.ToUInt32(x);
                uint value2 = Convert.ToUInt32(y);
                return (value1.CompareTo(value2));
            }
        }

        /// <summary>
        /// compare class of Seq_ID
        /// </summary>
        private class CSeqIDCompareClass : IComparer
        {
            /// <summary>
            /// m_desc selects descending order. m_nAttr 0 reads Sequence_File_ID rows, and any
            /// other value reads Interleaved_File_ID rows.
            /// </summary>
            public bool m_desc = false;
            public int m_nAttr;

            #region IComparer メンバ

            int IComparer.Compare(object x, object y)
            {
                uint value1, value2;

                if (m_nAttr == 0) //Sequence
                {
                    value1 = ((NewDataSet.Sequence_File_IDRow)x).Seq_ID;
                    value2 = ((NewDataSet.Sequence_File_IDRow)y).Seq_ID;
                }
                else
                {
                    value1 = ((NewDataSet.Interleaved_File_IDRow)x).Seq_ID;
                    value2 = ((NewDataSet.Interleaved_File_IDRow)y).Seq_ID;
                }

                if (m_desc == false)
                {
                    return (value1.CompareTo(value2));
                }
                else
                {
                    return (value2.CompareTo(value1));
                }
            }
            #endregion
        }

        /// <summary>
        /// compare class of group ID
        /// </summary>
        private class CGroupIDCompareClass : IComparer
        {
            /// <summary>
            /// Static, so the direction is shared by every instance of this comparer.
            /// </summary>
            public static bool m_desc = false;

            #region IComparer メンバ
            int IComparer.Compare(object x, object y)
            {
                CGroupSortItem group1 = (CGroupSortItem)x;
                CGroupSortItem group2 = (CGroupSortItem)y;

                if (m_desc == false)
                {
                    // The difference of the two Group_IDs gives ascending order while m_desc is
                    // false.
                    return (group1.m_nGroup - group2.m_nGroup);
                }
                else
                {
                    return (group2.m_nGroup - group1.m_nGroup);
                }
            }
            #endregion
        }

        /// <summary>
        /// comarison class for the output file name
        /// </summary>
        private class COutFileNameCompareClass : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                string pPath1 = (string)x;
                string pPath2 = (string)y;
                // Case-insensitive culture comparison, matching the case-insensitive equality test
                // GetOutputInfo applies to neighbours after sorting.
                return (string.Compare(pPath1, pPath2, true));
            }
        }
    }
}
