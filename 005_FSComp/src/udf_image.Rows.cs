namespace FSComp {
    using System;
    using System.Data;
    
    
    public partial class udf_image : System.Data.DataSet {
        public partial class file_extentRow : System.Data.DataRow {

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ulong offset_in_source_file {
                get {
                    return ((ulong)(this[this.tablefile_extent.offset_in_source_fileColumn]));
                }
                set {
                    this[this.tablefile_extent.offset_in_source_fileColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool is_SSIF_only {
                get {
                    return ((bool)(this[this.tablefile_extent.is_SSIF_onlyColumn]));
                }
                set {
                    this[this.tablefile_extent.is_SSIF_onlyColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int file_Id_0 {
                get {
                    try {
                        return ((int)(this[this.tablefile_extent.file_Id_0Column]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'file_Id_0\' in table \'file_extent\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablefile_extent.file_Id_0Column] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public udf_image.fileRow fileRow {
                get {
                    return ((udf_image.fileRow)(this.GetParentRow(this.Table.ParentRelations["file_file_extent"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["file_file_extent"]);
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isfile_Id_0Null() {
                return this.IsNull(this.tablefile_extent.file_Id_0Column);
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setfile_Id_0Null() {
                this[this.tablefile_extent.file_Id_0Column] = System.Convert.DBNull;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class unallocated_space_bitmapRow : System.Data.DataRow {
            
            udf_image.unallocated_space_bitmapDataTable tableunallocated_space_bitmap;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal unallocated_space_bitmapRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableunallocated_space_bitmap = ((udf_image.unallocated_space_bitmapDataTable)(this.Table));
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public uint LBN {
                get {
                    return ((uint)(this[this.tableunallocated_space_bitmap.LBNColumn]));
                }
                set {
                    this[this.tableunallocated_space_bitmap.LBNColumn] = value;
                }
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class metadataRow : System.Data.DataRow {
            
            udf_image.metadataDataTable tablemetadata;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal metadataRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablemetadata = ((udf_image.metadataDataTable)(this.Table));
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public uint file_entry_LBN {
                get {
                    return ((uint)(this[this.tablemetadata.file_entry_LBNColumn]));
                }
                set {
                    this[this.tablemetadata.file_entry_LBNColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int metadata_Id {
                get {
                    return ((int)(this[this.tablemetadata.metadata_IdColumn]));
                }
                set {
                    this[this.tablemetadata.metadata_IdColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public udf_image.metadata_extentRow[] Getmetadata_extentRows() {
                if ((this.Table.ChildRelations["metadata_metadata_extent"] == null)) {
                    return new metadata_extentRow[0];
                }
                else {
                    return ((udf_image.metadata_extentRow[])(this.GetChildRows(this.Table.ChildRelations["metadata_metadata_extent"])));
                }
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class metadata_extentRow : System.Data.DataRow {
            
            udf_image.metadata_extentDataTable tablemetadata_extent;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal metadata_extentRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablemetadata_extent = ((udf_image.metadata_extentDataTable)(this.Table));
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public uint LBN {
                get {
                    return ((uint)(this[this.tablemetadata_extent.LBNColumn]));
                }
                set {
                    this[this.tablemetadata_extent.LBNColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public uint extent_length {
                get {
                    return ((uint)(this[this.tablemetadata_extent.extent_lengthColumn]));
                }
                set {
                    this[this.tablemetadata_extent.extent_lengthColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int metadata_Id {
                get {
                    try {
                        return ((int)(this[this.tablemetadata_extent.metadata_IdColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'metadata_Id\' in table \'metadata_extent\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablemetadata_extent.metadata_IdColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public udf_image.metadataRow metadataRow {
                get {
                    return ((udf_image.metadataRow)(this.GetParentRow(this.Table.ParentRelations["metadata_metadata_extent"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["metadata_metadata_extent"]);
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Ismetadata_IdNull() {
                return this.IsNull(this.tablemetadata_extent.metadata_IdColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setmetadata_IdNull() {
                this[this.tablemetadata_extent.metadata_IdColumn] = System.Convert.DBNull;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class metadata_mirrorRow : System.Data.DataRow {
            
            udf_image.metadata_mirrorDataTable tablemetadata_mirror;

           [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal metadata_mirrorRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablemetadata_mirror = ((udf_image.metadata_mirrorDataTable)(this.Table));
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public uint file_entry_LBN {
                get {
                    return ((uint)(this[this.tablemetadata_mirror.file_entry_LBNColumn]));
                }
                set {
                    this[this.tablemetadata_mirror.file_entry_LBNColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int metadata_mirror_Id {
                get {
                    return ((int)(this[this.tablemetadata_mirror.metadata_mirror_IdColumn]));
                }
                set {
                    this[this.tablemetadata_mirror.metadata_mirror_IdColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public udf_image.metadata_mirror_extentRow[] Getmetadata_mirror_extentRows() {
                if ((this.Table.ChildRelations["metadata_mirror_metadata_mirror_extent"] == null)) {
                    return new metadata_mirror_extentRow[0];
                }
                else {
                    return ((udf_image.metadata_mirror_extentRow[])(this.GetChildRows(this.Table.ChildRelations["metadata_mirror_metadata_mirror_extent"])));
                }
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class metadata_mirror_extentRow : System.Data.DataRow {
            
            udf_image.metadata_mirror_extentDataTable tablemetadata_mirror_extent;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal metadata_mirror_extentRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablemetadata_mirror_extent = ((udf_image.metadata_mirror_extentDataTable)(this.Table));
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public uint LBN {
                get {
                    return ((uint)(this[this.tablemetadata_mirror_extent.LBNColumn]));
                }
                set {
                    this[this.tablemetadata_mirror_extent.LBNColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public uint extent_length {
                get {
                    return ((uint)(this[this.tablemetadata_mirror_extent.extent_lengthColumn]));
                }
                set {
                    this[this.tablemetadata_mirror_extent.extent_lengthColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int metadata_mirror_Id {
                get {
                    try {
                        return ((int)(this[this.tablemetadata_mirror_extent.metadata_mirror_IdColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'metadata_mirror_Id\' in table \'metadata_mirror_extent\' is DBNull" +
                                ".", e);
                    }
                }
                set {
                    this[this.tablemetadata_mirror_extent.metadata_mirror_IdColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public udf_image.metadata_mirrorRow metadata_mirrorRow {
                get {
                    return ((udf_image.metadata_mirrorRow)(this.GetParentRow(this.Table.ParentRelations["metadata_mirror_metadata_mirror_extent"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["metadata_mirror_metadata_mirror_extent"]);
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Ismetadata_mirror_IdNull() {
                return this.IsNull(this.tablemetadata_mirror_extent.metadata_mirror_IdColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setmetadata_mirror_IdNull() {
                this[this.tablemetadata_mirror_extent.metadata_mirror_IdColumn] = System.Convert.DBNull;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class named_streamsRow : System.Data.DataRow {
            
            udf_image.named_streamsDataTable tablenamed_streams;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal named_streamsRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablenamed_streams = ((udf_image.named_streamsDataTable)(this.Table));
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int named_streams_Id {
                get {
                    return ((int)(this[this.tablenamed_streams.named_streams_IdColumn]));
                }
                set {
                    this[this.tablenamed_streams.named_streams_IdColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public udf_image.named_streamRow[] Getnamed_streamRows() {
                if ((this.Table.ChildRelations["named_streams_named_stream"] == null)) {
                    return new named_streamRow[0];
                }
                else {
                    return ((udf_image.named_streamRow[])(this.GetChildRows(this.Table.ChildRelations["named_streams_named_stream"])));
                }
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class named_streamRow : System.Data.DataRow {
            
            udf_image.named_streamDataTable tablenamed_stream;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal named_streamRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablenamed_stream = ((udf_image.named_streamDataTable)(this.Table));
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public uint file_id {
                get {
                    return ((uint)(this[this.tablenamed_stream.file_idColumn]));
                }
                set {
                    this[this.tablenamed_stream.file_idColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string file_name {
                get {
                    return ((string)(this[this.tablenamed_stream.file_nameColumn]));
                }
                set {
                    this[this.tablenamed_stream.file_nameColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string file_path {
                get {
                    return ((string)(this[this.tablenamed_stream.file_pathColumn]));
                }
                set {
                    this[this.tablenamed_stream.file_pathColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public uint LBN {
                get {
                    return ((uint)(this[this.tablenamed_stream.LBNColumn]));
                }
                set {
                    this[this.tablenamed_stream.LBNColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public uint extent_length {
                get {
                    return ((uint)(this[this.tablenamed_stream.extent_lengthColumn]));
                }
                set {
                    this[this.tablenamed_stream.extent_lengthColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int named_streams_Id {
                get {
                    try {
                        return ((int)(this[this.tablenamed_stream.named_streams_IdColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'named_streams_Id\' in table \'named_stream\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablenamed_stream.named_streams_IdColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public udf_image.named_streamsRow named_streamsRow {
                get {
                    return ((udf_image.named_streamsRow)(this.GetParentRow(this.Table.ParentRelations["named_streams_named_stream"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["named_streams_named_stream"]);
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isnamed_streams_IdNull() {
                return this.IsNull(this.tablenamed_stream.named_streams_IdColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setnamed_streams_IdNull() {
                this[this.tablenamed_stream.named_streams_IdColumn] = System.Convert.DBNull;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class compressed_fileRow : System.Data.DataRow {
            
            udf_image.compressed_fileDataTable tablecompressed_file;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal compressed_fileRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablecompressed_file = ((udf_image.compressed_fileDataTable)(this.Table));
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public uint LSNss {
                get {
                    return ((uint)(this[this.tablecompressed_file.LSNssColumn]));
                }
                set {
                    this[this.tablecompressed_file.LSNssColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public uint LSNse {
                get {
                    return ((uint)(this[this.tablecompressed_file.LSNseColumn]));
                }
                set {
                    this[this.tablecompressed_file.LSNseColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string original_file_name {
                get {
                    return ((string)(this[this.tablecompressed_file.original_file_nameColumn]));
                }
                set {
                    this[this.tablecompressed_file.original_file_nameColumn] = value;
                }
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class outputRow : System.Data.DataRow {
            
            udf_image.outputDataTable tableoutput;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal outputRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableoutput = ((udf_image.outputDataTable)(this.Table));
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Filename_Image {
                get {
                    try {
                        return ((string)(this[this.tableoutput.Filename_ImageColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Filename_Image\' in table \'output\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableoutput.Filename_ImageColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Filename_Image0 {
                get {
                    try {
                        return ((string)(this[this.tableoutput.Filename_Image0Column]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Filename_Image0\' in table \'output\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableoutput.Filename_Image0Column] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Filename_Image1 {
                get {
                    try {
                        return ((string)(this[this.tableoutput.Filename_Image1Column]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Filename_Image1\' in table \'output\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableoutput.Filename_Image1Column] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Filename_Image_digest {
                get {
                    try {
                        return ((string)(this[this.tableoutput.Filename_Image_digestColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Filename_Image_digest\' in table \'output\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableoutput.Filename_Image_digestColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Filename_Image0_digest {
                get {
                    try {
                        return ((string)(this[this.tableoutput.Filename_Image0_digestColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Filename_Image0_digest\' in table \'output\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableoutput.Filename_Image0_digestColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Filename_Image1_digest {
                get {
                    try {
                        return ((string)(this[this.tableoutput.Filename_Image1_digestColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Filename_Image1_digest\' in table \'output\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableoutput.Filename_Image1_digestColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFilename_ImageNull() {
                return this.IsNull(this.tableoutput.Filename_ImageColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFilename_ImageNull() {
                this[this.tableoutput.Filename_ImageColumn] = System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFilename_Image0Null() {
                return this.IsNull(this.tableoutput.Filename_Image0Column);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFilename_Image0Null() {
                this[this.tableoutput.Filename_Image0Column] = System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFilename_Image1Null() {
                return this.IsNull(this.tableoutput.Filename_Image1Column);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFilename_Image1Null() {
                this[this.tableoutput.Filename_Image1Column] = System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFilename_Image_digestNull() {
                return this.IsNull(this.tableoutput.Filename_Image_digestColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFilename_Image_digestNull() {
                this[this.tableoutput.Filename_Image_digestColumn] = System.Convert.DBNull;
            }
  
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFilename_Image0_digestNull() {
                return this.IsNull(this.tableoutput.Filename_Image0_digestColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFilename_Image0_digestNull() {
                this[this.tableoutput.Filename_Image0_digestColumn] = System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFilename_Image1_digestNull() {
                return this.IsNull(this.tableoutput.Filename_Image1_digestColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFilename_Image1_digestNull() {
                this[this.tableoutput.Filename_Image1_digestColumn] = System.Convert.DBNull;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class alloc_logRow : System.Data.DataRow {
            
            udf_image.alloc_logDataTable tablealloc_log;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal alloc_logRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablealloc_log = ((udf_image.alloc_logDataTable)(this.Table));
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public uint logical_volume_length {
                get {
                    return ((uint)(this[this.tablealloc_log.logical_volume_lengthColumn]));
                }
                set {
                    this[this.tablealloc_log.logical_volume_lengthColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public uint metadata_file_length {
                get {
                    return ((uint)(this[this.tablealloc_log.metadata_file_lengthColumn]));
                }
                set {
                    this[this.tablealloc_log.metadata_file_lengthColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public uint unallocated_space_bitmap_length {
                get {
                    return ((uint)(this[this.tablealloc_log.unallocated_space_bitmap_lengthColumn]));
                }
                set {
                    this[this.tablealloc_log.unallocated_space_bitmap_lengthColumn] = value;
                }
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class Common_dataRow : System.Data.DataRow {
            
            udf_image.Common_dataDataTable tableCommon_data;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Common_dataRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableCommon_data = ((udf_image.Common_dataDataTable)(this.Table));
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime Common_date_time {
                get {
                    try {
                        return ((System.DateTime)(this[this.tableCommon_data.Common_date_timeColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Common_date_time\' in table \'Common_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCommon_data.Common_date_timeColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCommon_date_timeNull() {
                return this.IsNull(this.tableCommon_data.Common_date_timeColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCommon_date_timeNull() {
                this[this.tableCommon_data.Common_date_timeColumn] = System.Convert.DBNull;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class UID_mapping_dataRow : System.Data.DataRow {
            
            udf_image.UID_mapping_dataDataTable tableUID_mapping_data;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UID_mapping_dataRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUID_mapping_data = ((udf_image.UID_mapping_dataDataTable)(this.Table));
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UID_mapping_data_Id {
                get {
                    return ((int)(this[this.tableUID_mapping_data.UID_mapping_data_IdColumn]));
                }
                set {
                    this[this.tableUID_mapping_data.UID_mapping_data_IdColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public udf_image.UID_mapping_data_extentRow[] GetUID_mapping_data_extentRows() {
                if ((this.Table.ChildRelations["UID_mapping_data_UID_mapping_data_extent"] == null)) {
                    return new UID_mapping_data_extentRow[0];
                }
                else {
                    return ((udf_image.UID_mapping_data_extentRow[])(this.GetChildRows(this.Table.ChildRelations["UID_mapping_data_UID_mapping_data_extent"])));
                }
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class UID_mapping_data_extentRow : System.Data.DataRow {
            
            udf_image.UID_mapping_data_extentDataTable tableUID_mapping_data_extent;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UID_mapping_data_extentRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUID_mapping_data_extent = ((udf_image.UID_mapping_data_extentDataTable)(this.Table));
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public uint LBN {
                get {
                    return ((uint)(this[this.tableUID_mapping_data_extent.LBNColumn]));
                }
                set {
                    this[this.tableUID_mapping_data_extent.LBNColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public uint extent_length {
                get {
                    return ((uint)(this[this.tableUID_mapping_data_extent.extent_lengthColumn]));
                }
                set {
                    this[this.tableUID_mapping_data_extent.extent_lengthColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UID_mapping_data_Id {
                get {
                    try {
                        return ((int)(this[this.tableUID_mapping_data_extent.UID_mapping_data_IdColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'UID_mapping_data_Id\' in table \'UID_mapping_data_extent\' is DBNu" +
                                "ll.", e);
                    }
                }
                set {
                    this[this.tableUID_mapping_data_extent.UID_mapping_data_IdColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public udf_image.UID_mapping_dataRow UID_mapping_dataRow {
                get {
                    return ((udf_image.UID_mapping_dataRow)(this.GetParentRow(this.Table.ParentRelations["UID_mapping_data_UID_mapping_data_extent"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["UID_mapping_data_UID_mapping_data_extent"]);
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUID_mapping_data_IdNull() {
                return this.IsNull(this.tableUID_mapping_data_extent.UID_mapping_data_IdColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUID_mapping_data_IdNull() {
                this[this.tableUID_mapping_data_extent.UID_mapping_data_IdColumn] = System.Convert.DBNull;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SSIF_infoRow : System.Data.DataRow {
            
            udf_image.SSIF_infoDataTable tableSSIF_info;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SSIF_infoRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSSIF_info = ((udf_image.SSIF_infoDataTable)(this.Table));
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SSIF_info_Id {
                get {
                    return ((int)(this[this.tableSSIF_info.SSIF_info_IdColumn]));
                }
                set {
                    this[this.tableSSIF_info.SSIF_info_IdColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public udf_image.SSIF_fileRow[] GetSSIF_fileRows() {
                if ((this.Table.ChildRelations["SSIF_info_SSIF_file"] == null)) {
                    return new SSIF_fileRow[0];
                }
                else {
                    return ((udf_image.SSIF_fileRow[])(this.GetChildRows(this.Table.ChildRelations["SSIF_info_SSIF_file"])));
                }
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class SSIF_fileRow : System.Data.DataRow {
            
            udf_image.SSIF_fileDataTable tableSSIF_file;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SSIF_fileRow(System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSSIF_file = ((udf_image.SSIF_fileDataTable)(this.Table));
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public uint file_id {
                get {
                    return ((uint)(this[this.tableSSIF_file.file_idColumn]));
                }
                set {
                    this[this.tableSSIF_file.file_idColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SSIF_file_Id {
                get {
                    return ((int)(this[this.tableSSIF_file.SSIF_file_IdColumn]));
                }
                set {
                    this[this.tableSSIF_file.SSIF_file_IdColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SSIF_info_Id {
                get {
                    try {
                        return ((int)(this[this.tableSSIF_file.SSIF_info_IdColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'SSIF_info_Id\' in table \'SSIF_file\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSSIF_file.SSIF_info_IdColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public udf_image.SSIF_infoRow SSIF_infoRow {
                get {
                    return ((udf_image.SSIF_infoRow)(this.GetParentRow(this.Table.ParentRelations["SSIF_info_SSIF_file"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["SSIF_info_SSIF_file"]);
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSSIF_info_IdNull() {
                return this.IsNull(this.tableSSIF_file.SSIF_info_IdColumn);
            }
        }
    }
}
#pragma warning restore 1591
