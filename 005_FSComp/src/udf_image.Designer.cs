#pragma warning disable 1591

namespace FSComp {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class udf_image : global::System.Data.DataSet {
        public partial class Dependent_fileDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {

            /// <summary>
            ///Occurs when a Dependent_fileRow is deleting.
            ///</summary>
            public event Dependent_fileRowChangeEventHandler Dependent_fileRowDeleting {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.Dependent_fileRowDeletingEvent += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.Dependent_fileRowDeletingEvent -= value;
                }
            }

            /// <summary>
            ///Occurs when a Dependent_fileRow has been deleted.
            ///</summary>
            public event Dependent_fileRowChangeEventHandler Dependent_fileRowDeleted {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.Dependent_fileRowDeletedEvent += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.Dependent_fileRowDeletedEvent -= value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void AddDependent_fileRow(Dependent_fileRow row) {
                this.Rows.Add(row);
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Dependent_fileRow AddDependent_fileRow(uint file_id, SSIF_fileRow parentSSIF_fileRowBySSIF_file_Dependent_file) {
                Dependent_fileRow rowDependent_fileRow = ((Dependent_fileRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        file_id,
                        null};
                if ((parentSSIF_fileRowBySSIF_file_Dependent_file != null)) {
                    columnValuesArray[1] = parentSSIF_fileRowBySSIF_file_Dependent_file[1];
                }
                rowDependent_fileRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowDependent_fileRow);
                return rowDependent_fileRow;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public override global::System.Data.DataTable Clone() {
                Dependent_fileDataTable cln = ((Dependent_fileDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new Dependent_fileDataTable();
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal void InitVars() {
                this.columnfile_id = base.Columns["file_id"];
                this.columnSSIF_file_Id = base.Columns["SSIF_file_Id"];
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            private void InitClass() {
                this.columnfile_id = new global::System.Data.DataColumn("file_id", typeof(uint), null, global::System.Data.MappingType.Attribute);
                base.Columns.Add(this.columnfile_id);
                this.columnSSIF_file_Id = new global::System.Data.DataColumn("SSIF_file_Id", typeof(int), null, global::System.Data.MappingType.Hidden);
                base.Columns.Add(this.columnSSIF_file_Id);
                this.columnfile_id.AllowDBNull = false;
                this.columnfile_id.Namespace = "";
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Dependent_fileRow NewDependent_fileRow() {
                return ((Dependent_fileRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new Dependent_fileRow(builder);
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Type GetRowType() {
                return typeof(Dependent_fileRow);
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.Dependent_fileRowChangedEvent != null)) {
                    this.Dependent_fileRowChangedEvent(this, new Dependent_fileRowChangeEvent(((Dependent_fileRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.Dependent_fileRowChangingEvent != null)) {
                    this.Dependent_fileRowChangingEvent(this, new Dependent_fileRowChangeEvent(((Dependent_fileRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.Dependent_fileRowDeletedEvent != null)) {
                    this.Dependent_fileRowDeletedEvent(this, new Dependent_fileRowChangeEvent(((Dependent_fileRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.Dependent_fileRowDeletingEvent != null)) {
                    this.Dependent_fileRowDeletingEvent(this, new Dependent_fileRowChangeEvent(((Dependent_fileRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void RemoveDependent_fileRow(Dependent_fileRow row) {
                this.Rows.Remove(row);
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                udf_image ds = new udf_image();
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "Dependent_fileDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class volumeRow : global::System.Data.DataRow {
            private volumeDataTable tablevolume;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal volumeRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablevolume = ((volumeDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public uint sectors {
                get {
                    return ((uint)(this[this.tablevolume.sectorsColumn]));
                }
                set {
                    this[this.tablevolume.sectorsColumn] = value;
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class layer_break_pointRow : global::System.Data.DataRow {
            private layer_break_pointDataTable tablelayer_break_point;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal layer_break_pointRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablelayer_break_point = ((layer_break_pointDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public uint LBN {
                get {
                    return ((uint)(this[this.tablelayer_break_point.LBNColumn]));
                }
                set {
                    this[this.tablelayer_break_point.LBNColumn] = value;
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class partitionRow : global::System.Data.DataRow {
            private partitionDataTable tablepartition;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal partitionRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablepartition = ((partitionDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public uint access_type {
                get {
                    return ((uint)(this[this.tablepartition.access_typeColumn]));
                }
                set {
                    this[this.tablepartition.access_typeColumn] = value;
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class identifierRow : global::System.Data.DataRow {
            private identifierDataTable tableidentifier;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal identifierRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableidentifier = ((identifierDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public string volume_id {
                get {
                    return ((string)(this[this.tableidentifier.volume_idColumn]));
                }
                set {
                    this[this.tableidentifier.volume_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public string volume_set_id {
                get {
                    return ((string)(this[this.tableidentifier.volume_set_idColumn]));
                }
                set {
                    this[this.tableidentifier.volume_set_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public string application_id {
                get {
                    return ((string)(this[this.tableidentifier.application_idColumn]));
                }
                set {
                    this[this.tableidentifier.application_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public string implementation_id {
                get {
                    return ((string)(this[this.tableidentifier.implementation_idColumn]));
                }
                set {
                    this[this.tableidentifier.implementation_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public string implementation_use {
                get {
                    return ((string)(this[this.tableidentifier.implementation_useColumn]));
                }
                set {
                    this[this.tableidentifier.implementation_useColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public string logical_volume_id {
                get {
                    return ((string)(this[this.tableidentifier.logical_volume_idColumn]));
                }
                set {
                    this[this.tableidentifier.logical_volume_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public string file_set_id {
                get {
                    return ((string)(this[this.tableidentifier.file_set_idColumn]));
                }
                set {
                    this[this.tableidentifier.file_set_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public System.DateTime Recording_date_time {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableidentifier.Recording_date_timeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Recording_date_time\' in table \'identifier\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableidentifier.Recording_date_timeColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsRecording_date_timeNull() {
                return this.IsNull(this.tableidentifier.Recording_date_timeColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetRecording_date_timeNull() {
                this[this.tableidentifier.Recording_date_timeColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class logical_dir_structRow : global::System.Data.DataRow {
            private logical_dir_structDataTable tablelogical_dir_struct;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal logical_dir_structRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablelogical_dir_struct = ((logical_dir_structDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public int logical_dir_struct_Id {
                get {
                    return ((int)(this[this.tablelogical_dir_struct.logical_dir_struct_IdColumn]));
                }
                set {
                    this[this.tablelogical_dir_struct.logical_dir_struct_IdColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public directoryRow[] GetdirectoryRows() {
                if ((this.Table.ChildRelations["logical_dir_struct_directory"] == null)) {
                    return new directoryRow[0];
                }
                else {
                    return ((directoryRow[])(base.GetChildRows(this.Table.ChildRelations["logical_dir_struct_directory"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class directoryRow : global::System.Data.DataRow {
            private directoryDataTable tabledirectory;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal directoryRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tabledirectory = ((directoryDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public uint file_id {
                get {
                    return ((uint)(this[this.tabledirectory.file_idColumn]));
                }
                set {
                    this[this.tabledirectory.file_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public int directory_Id {
                get {
                    return ((int)(this[this.tabledirectory.directory_IdColumn]));
                }
                set {
                    this[this.tabledirectory.directory_IdColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public int logical_dir_struct_Id {
                get {
                    try {
                        return ((int)(this[this.tabledirectory.logical_dir_struct_IdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'logical_dir_struct_Id\' in table \'directory\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tabledirectory.logical_dir_struct_IdColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public logical_dir_structRow logical_dir_structRow {
                get {
                    return ((logical_dir_structRow)(this.GetParentRow(this.Table.ParentRelations["logical_dir_struct_directory"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["logical_dir_struct_directory"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool Islogical_dir_struct_IdNull() {
                return this.IsNull(this.tabledirectory.logical_dir_struct_IdColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void Setlogical_dir_struct_IdNull() {
                this[this.tabledirectory.logical_dir_struct_IdColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public file_entryRow[] Getfile_entryRows() {
                if ((this.Table.ChildRelations["directory_file_entry"] == null)) {
                    return new file_entryRow[0];
                }
                else {
                    return ((file_entryRow[])(base.GetChildRows(this.Table.ChildRelations["directory_file_entry"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class file_entryRow : global::System.Data.DataRow {
            private file_entryDataTable tablefile_entry;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal file_entryRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablefile_entry = ((file_entryDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public uint file_id {
                get {
                    return ((uint)(this[this.tablefile_entry.file_idColumn]));
                }
                set {
                    this[this.tablefile_entry.file_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public string file_name {
                get {
                    return ((string)(this[this.tablefile_entry.file_nameColumn]));
                }
                set {
                    this[this.tablefile_entry.file_nameColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool is_dir {
                get {
                    return ((bool)(this[this.tablefile_entry.is_dirColumn]));
                }
                set {
                    this[this.tablefile_entry.is_dirColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool is_real_time_file {
                get {
                    return ((bool)(this[this.tablefile_entry.is_real_time_fileColumn]));
                }
                set {
                    this[this.tablefile_entry.is_real_time_fileColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool is_SSIF_file {
                get {
                    return ((bool)(this[this.tablefile_entry.is_SSIF_fileColumn]));
                }
                set {
                    this[this.tablefile_entry.is_SSIF_fileColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public System.DateTime Creation_date_time {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tablefile_entry.Creation_date_timeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Creation_date_time\' in table \'file_entry\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablefile_entry.Creation_date_timeColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public System.DateTime Modification_date_time {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tablefile_entry.Modification_date_timeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Modification_date_time\' in table \'file_entry\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablefile_entry.Modification_date_timeColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public System.DateTime Access_date_time {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tablefile_entry.Access_date_timeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Access_date_time\' in table \'file_entry\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablefile_entry.Access_date_timeColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public int file_entry_Id {
                get {
                    return ((int)(this[this.tablefile_entry.file_entry_IdColumn]));
                }
                set {
                    this[this.tablefile_entry.file_entry_IdColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public int directory_Id {
                get {
                    try {
                        return ((int)(this[this.tablefile_entry.directory_IdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'directory_Id\' in table \'file_entry\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablefile_entry.directory_IdColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public directoryRow directoryRow {
                get {
                    return ((directoryRow)(this.GetParentRow(this.Table.ParentRelations["directory_file_entry"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["directory_file_entry"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsCreation_date_timeNull() {
                return this.IsNull(this.tablefile_entry.Creation_date_timeColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetCreation_date_timeNull() {
                this[this.tablefile_entry.Creation_date_timeColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsModification_date_timeNull() {
                return this.IsNull(this.tablefile_entry.Modification_date_timeColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetModification_date_timeNull() {
                this[this.tablefile_entry.Modification_date_timeColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsAccess_date_timeNull() {
                return this.IsNull(this.tablefile_entry.Access_date_timeColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetAccess_date_timeNull() {
                this[this.tablefile_entry.Access_date_timeColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool Isdirectory_IdNull() {
                return this.IsNull(this.tablefile_entry.directory_IdColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void Setdirectory_IdNull() {
                this[this.tablefile_entry.directory_IdColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public File_attributesRow[] GetFile_attributesRows() {
                if ((this.Table.ChildRelations["file_entry_File_attributes"] == null)) {
                    return new File_attributesRow[0];
                }
                else {
                    return ((File_attributesRow[])(base.GetChildRows(this.Table.ChildRelations["file_entry_File_attributes"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class File_attributesRow : global::System.Data.DataRow {
            private File_attributesDataTable tableFile_attributes;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal File_attributesRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableFile_attributes = ((File_attributesDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public uint Mask {
                get {
                    return ((uint)(this[this.tableFile_attributes.MaskColumn]));
                }
                set {
                    this[this.tableFile_attributes.MaskColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public uint File_attributes_text {
                get {
                    return ((uint)(this[this.tableFile_attributes.File_attributes_textColumn]));
                }
                set {
                    this[this.tableFile_attributes.File_attributes_textColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public int file_entry_Id {
                get {
                    try {
                        return ((int)(this[this.tableFile_attributes.file_entry_IdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'file_entry_Id\' in table \'File_attributes\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFile_attributes.file_entry_IdColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public file_entryRow file_entryRow {
                get {
                    return ((file_entryRow)(this.GetParentRow(this.Table.ParentRelations["file_entry_File_attributes"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["file_entry_File_attributes"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool Isfile_entry_IdNull() {
                return this.IsNull(this.tableFile_attributes.file_entry_IdColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void Setfile_entry_IdNull() {
                this[this.tableFile_attributes.file_entry_IdColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class physical_dir_structRow : global::System.Data.DataRow {
            private physical_dir_structDataTable tablephysical_dir_struct;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal physical_dir_structRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablephysical_dir_struct = ((physical_dir_structDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public int physical_dir_struct_Id {
                get {
                    return ((int)(this[this.tablephysical_dir_struct.physical_dir_struct_IdColumn]));
                }
                set {
                    this[this.tablephysical_dir_struct.physical_dir_struct_IdColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public fileRow[] GetfileRows() {
                if ((this.Table.ChildRelations["physical_dir_struct_file"] == null)) {
                    return new fileRow[0];
                }
                else {
                    return ((fileRow[])(base.GetChildRows(this.Table.ChildRelations["physical_dir_struct_file"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class fileRow : global::System.Data.DataRow {
            private fileDataTable tablefile;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal fileRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablefile = ((fileDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public uint file_id {
                get {
                    return ((uint)(this[this.tablefile.file_idColumn]));
                }
                set {
                    this[this.tablefile.file_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public string file_path {
                get {
                    return ((string)(this[this.tablefile.file_pathColumn]));
                }
                set {
                    this[this.tablefile.file_pathColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public int file_Id_0 {
                get {
                    return ((int)(this[this.tablefile.file_Id_0Column]));
                }
                set {
                    this[this.tablefile.file_Id_0Column] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public int physical_dir_struct_Id {
                get {
                    try {
                        return ((int)(this[this.tablefile.physical_dir_struct_IdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'physical_dir_struct_Id\' in table \'file\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablefile.physical_dir_struct_IdColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public physical_dir_structRow physical_dir_structRow {
                get {
                    return ((physical_dir_structRow)(this.GetParentRow(this.Table.ParentRelations["physical_dir_struct_file"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["physical_dir_struct_file"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool Isphysical_dir_struct_IdNull() {
                return this.IsNull(this.tablefile.physical_dir_struct_IdColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void Setphysical_dir_struct_IdNull() {
                this[this.tablefile.physical_dir_struct_IdColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public file_extentRow[] Getfile_extentRows() {
                if ((this.Table.ChildRelations["file_file_extent"] == null)) {
                    return new file_extentRow[0];
                }
                else {
                    return ((file_extentRow[])(base.GetChildRows(this.Table.ChildRelations["file_file_extent"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class file_extentRow : global::System.Data.DataRow {
            private file_extentDataTable tablefile_extent;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal file_extentRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablefile_extent = ((file_extentDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public uint LBN {
                get {
                    return ((uint)(this[this.tablefile_extent.LBNColumn]));
                }
                set {
                    this[this.tablefile_extent.LBNColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public uint extent_length {
                get {
                    return ((uint)(this[this.tablefile_extent.extent_lengthColumn]));
                }
                set {
                    this[this.tablefile_extent.extent_lengthColumn] = value;
                }
            }
        }
    }
}

#pragma warning restore 1591
