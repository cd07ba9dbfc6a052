/*
 * Strongly typed row classes over the tables of a DataSet. Each row class shown in full caches its
 * typed table when it is built, then exposes every column as a property that reads by casting the
 * value from the DataRow indexer and writes back through the same indexer. Columns that may hold
 * DBNull come with an Is...Null and Set...Null pair, and their getters turn the failed cast of
 * DBNull into a StrongTypingException that names the column and table. Parent and child navigation
 * uses relations looked up by name in the table's ParentRelations and ChildRelations. Those
 * relations link directory to File_entry to File_attributes, FSDescriptor to Physical_dir_struct
 * to Sequence_unit or Interleaved_unit to their File_ID rows, and FSDescriptor to
 * Seamless_connection_unit to Previous. No getter falls back to a default value, so callers test
 * Is...Null before reading a nullable property.
 */
namespace FSComp {
    using System;
    using System.Data;

    public partial class NewDataSet : DataSet {
        public partial class directoryRow : DataRow {
            /// <summary>
            /// Returns the File_entry rows linked to this directory through the relation named
            /// directory_File_entry. The name is looked up again on every call. If the table has no
            /// relation by that name, the indexer yields null and the method returns an empty array
            /// instead of throwing, so callers can loop over the result without a null check.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public File_entryRow[] GetFile_entryRows() {
                if ((this.Table.ChildRelations["directory_File_entry"] == null)) {
                    return new File_entryRow[0];
                }
                else {
                    // GetChildRows is typed as DataRow[]. The cast to File_entryRow[] succeeds
                    // only when the array's runtime element type really is File_entryRow.
                    // Otherwise it throws InvalidCastException; it does not filter the rows.
                    return ((File_entryRow[])(base.GetChildRows(this.Table.ChildRelations["directory_File_entry"])));
                }
            }
        }
        
        /// <summary>
        /// Typed view of one File_entry row. Apart from the cached table reference it stores
        /// nothing itself. Every property reads or writes the underlying DataRow storage, so
        /// changes made here appear in the DataTable and in the row's change tracking.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class File_entryRow : DataRow {
            /// <summary>
            /// Set once in the constructor so that each accessor reaches its DataColumn objects
            /// without recasting Table on every read or write.
            /// </summary>
            private File_entryDataTable tableFile_entry;

            /// <summary>
            /// The constructor is internal and takes a DataRowBuilder, so these rows come from the
            /// table's own row-creation path rather than from callers constructing them directly.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            internal File_entryRow(DataRowBuilder rb) : 
                    base(rb) {
                // If the owning table is not a File_entryDataTable this cast throws
                // InvalidCastException, so a File_entryRow cannot exist for any other table.
                this.tableFile_entry = ((File_entryDataTable)(this.Table));
            }

            /// <summary>
            /// Unboxes the stored value directly to uint with no catch. Unboxing requires the exact
            /// boxed type, so DBNull or a value boxed as another numeric type surfaces as a bare
            /// InvalidCastException, not a StrongTypingException. With 7u stored, the getter
            /// returns 7u.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public uint File_ID {
                get {
                    return ((uint)(this[this.tableFile_entry.File_IDColumn]));
                }
                set {
                    // Writing through the DataRow indexer raises the table's column-change events.
                    // A value that the column's DataType cannot hold is rejected with an exception
                    // rather than stored.
                    this[this.tableFile_entry.File_IDColumn] = value;
                }
            }

            /// <summary>
            /// Same unguarded cast as File_ID: DBNull here causes InvalidCastException, and this
            /// class has no IsFilenameNull helper to test first.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public string Filename {
                get {
                    return ((string)(this[this.tableFile_entry.FilenameColumn]));
                }
                set {
                    this[this.tableFile_entry.FilenameColumn] = value;
                }
            }
            
            /// <summary>
            /// Nullable column. Casting DBNull to string fails, and the catch rethrows it as
            /// StrongTypingException with the original as the inner exception. For example, after
            /// SetSourcepathNull this getter throws; after Sourcepath = "x" it returns "x".
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public string Sourcepath {
                get {
                    try {
                        return ((string)(this[this.tableFile_entry.SourcepathColumn]));
                    }
                    catch (InvalidCastException e) {
                        // Only InvalidCastException is translated here. Any other exception raised
                        // by the indexer passes through unchanged.
                        throw new StrongTypingException("The value for column \'Sourcepath\' in table \'File_entry\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFile_entry.SourcepathColumn] = value;
                }
            }

            /// <summary>
            /// Unguarded bool unbox with no null helpers, so only a stored bool reads back. DBNull
            /// throws InvalidCastException directly.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool is_dir {
                get {
                    return ((bool)(this[this.tableFile_entry.is_dirColumn]));
                }
                set {
                    this[this.tableFile_entry.is_dirColumn] = value;
                }
            }

            /// <summary>
            /// Nullable string column guarded like Sourcepath. Check IsTS_Intermediatefile_dirNull
            /// first to avoid the StrongTypingException.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public string TS_Intermediatefile_dir {
                get {
                    try {
                        return ((string)(this[this.tableFile_entry.TS_Intermediatefile_dirColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'TS_Intermediatefile_dir\' in table \'File_entry\' is DBNull." +
                                "", e);
                    }
                }
                set {
                    this[this.tableFile_entry.TS_Intermediatefile_dirColumn] = value;
                }
            }

            /// <summary>
            /// DateTime is a value type, so a missing value can be seen only through
            /// IsCreation_date_timeNull. The getter never returns a default such as
            /// DateTime.MinValue; it throws StrongTypingException instead.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public System.DateTime Creation_date_time {
                get {
                    try {
                        return ((System.DateTime)(this[this.tableFile_entry.Creation_date_timeColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Creation_date_time\' in table \'File_entry\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFile_entry.Creation_date_timeColumn] = value;
                }
            }

            /// <summary>
            /// Same pattern as Creation_date_time. Pair reads with IsModification_date_timeNull,
            /// because DBNull cannot be represented in the DateTime return type.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public System.DateTime Modification_date_time {
                get {
                    try {
                        return ((System.DateTime)(this[this.tableFile_entry.Modification_date_timeColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Modification_date_time\' in table \'File_entry\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFile_entry.Modification_date_timeColumn] = value;
                }
            }
            
            /// <summary>
            /// Same pattern as the other date columns. SetAccess_date_timeNull is the only member
            /// here that clears the value back to DBNull.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public System.DateTime Access_date_time {
                get {
                    try {
                        return ((System.DateTime)(this[this.tableFile_entry.Access_date_timeColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Access_date_time\' in table \'File_entry\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFile_entry.Access_date_timeColumn] = value;
                }
            }

            /// <summary>
            /// Unguarded int unbox with no null helpers. DBNull, or a value boxed as anything other
            /// than Int32, throws InvalidCastException.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public int File_entry_Id {
                get {
                    return ((int)(this[this.tableFile_entry.File_entry_IdColumn]));
                }
                set {
                    this[this.tableFile_entry.File_entry_IdColumn] = value;
                }
            }

            /// <summary>
            /// Nullable int column. When the row holds DBNull, Isdirectory_IdNull returns true and
            /// this getter throws StrongTypingException rather than returning 0.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public int directory_Id {
                get {
                    try {
                        return ((int)(this[this.tableFile_entry.directory_IdColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'directory_Id\' in table \'File_entry\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFile_entry.directory_IdColumn] = value;
                }
            }

            /// <summary>
            /// Resolves the parent through the relation named directory_File_entry. GetParentRow
            /// returns null when no parent row matches this row's key values, so a null result
            /// means there is no linked directory row, not an error. The setter passes the parent
            /// to SetParentRow, which copies that parent's key values into this row's child columns
            /// for the relation.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public directoryRow directoryRow {
                get {
                    return ((directoryRow)(this.GetParentRow(this.Table.ParentRelations["directory_File_entry"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["directory_File_entry"]);
                }
            }
            
            /// <summary>
            /// DataRow.IsNull compares the column's current value with DBNull. This is the guard to
            /// call before reading Sourcepath.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsSourcepathNull() {
                return this.IsNull(this.tableFile_entry.SourcepathColumn);
            }
            
            /// <summary>
            /// Convert.DBNull is the same object as DBNull.Value. After this call, IsSourcepathNull
            /// returns true and the Sourcepath getter throws until a string is assigned.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetSourcepathNull() {
                this[this.tableFile_entry.SourcepathColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// Guard for TS_Intermediatefile_dir. It returns true only when the stored value is
            /// DBNull.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsTS_Intermediatefile_dirNull() {
                return this.IsNull(this.tableFile_entry.TS_Intermediatefile_dirColumn);
            }
            
            /// <summary>
            /// Clears TS_Intermediatefile_dir to DBNull. Later reads of the typed property throw
            /// StrongTypingException.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetTS_Intermediatefile_dirNull() {
                this[this.tableFile_entry.TS_Intermediatefile_dirColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// Guard for Creation_date_time. Test this before reading, because the typed getter has
            /// no null return.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsCreation_date_timeNull() {
                return this.IsNull(this.tableFile_entry.Creation_date_timeColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Creation_date_time. This is the only way in this class to mark that
            /// date as absent.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetCreation_date_timeNull() {
                this[this.tableFile_entry.Creation_date_timeColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// Guard for Modification_date_time.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsModification_date_timeNull() {
                return this.IsNull(this.tableFile_entry.Modification_date_timeColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Modification_date_time, so the guard above starts returning true.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetModification_date_timeNull() {
                this[this.tableFile_entry.Modification_date_timeColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// Guard for Access_date_time.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsAccess_date_timeNull() {
                return this.IsNull(this.tableFile_entry.Access_date_timeColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Access_date_time.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetAccess_date_timeNull() {
                this[this.tableFile_entry.Access_date_timeColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// Guard for directory_Id. It is true when the column holds DBNull.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool Isdirectory_IdNull() {
                return this.IsNull(this.tableFile_entry.directory_IdColumn);
            }
            
            /// <summary>
            /// Stores DBNull in directory_Id. Because this writes one of the row's own columns, it
            /// also changes what GetParentRow can match through directory_File_entry if that column
            /// is part of the relation.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public void Setdirectory_IdNull() {
                this[this.tableFile_entry.directory_IdColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// Same lookup as GetFile_entryRows, but over the relation named
            /// File_entry_File_attributes. A missing relation gives an empty array, and an array of
            /// another element type makes the cast throw.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public File_attributesRow[] GetFile_attributesRows() {
                if ((this.Table.ChildRelations["File_entry_File_attributes"] == null)) {
                    return new File_attributesRow[0];
                }
                else {
                    return ((File_attributesRow[])(base.GetChildRows(this.Table.ChildRelations["File_entry_File_attributes"])));
                }
            }
        }
        
        /// <summary>
        /// Typed view of one File_attributes row. Mask and File_attributes_text are read without
        /// null guards; File_entry_Id is nullable and guarded.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class File_attributesRow : DataRow {
            /// <summary>
            /// Cached typed table, set once by the constructor and used by every accessor to reach
            /// its columns.
            /// </summary>
            private File_attributesDataTable tableFile_attributes;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal File_attributesRow(DataRowBuilder rb) : 
                    base(rb) {
                // Throws InvalidCastException if the owning table is not a
                // File_attributesDataTable.
                this.tableFile_attributes = ((File_attributesDataTable)(this.Table));
            }
            
            /// <summary>
            /// Unguarded uint unbox. DBNull or a value boxed as a non-UInt32 type throws
            /// InvalidCastException. With 0x10u stored, the getter returns 16.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public uint Mask {
                get {
                    return ((uint)(this[this.tableFile_attributes.MaskColumn]));
                }
                set {
                    this[this.tableFile_attributes.MaskColumn] = value;
                }
            }
            
            /// <summary>
            /// Despite the _text suffix, this column is read and written as uint. Assigning a
            /// string through this property does not compile, and the getter only succeeds on a
            /// boxed UInt32.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public uint File_attributes_text {
                get {
                    return ((uint)(this[this.tableFile_attributes.File_attributes_textColumn]));
                }
                set {
                    this[this.tableFile_attributes.File_attributes_textColumn] = value;
                }
            }
            
            /// <summary>
            /// Nullable int column. DBNull is rethrown as StrongTypingException; check
            /// IsFile_entry_IdNull first.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public int File_entry_Id {
                get {
                    try {
                        return ((int)(this[this.tableFile_attributes.File_entry_IdColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'File_entry_Id\' in table \'File_attributes\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFile_attributes.File_entry_IdColumn] = value;
                }
            }
            
            /// <summary>
            /// Navigates to the owning File_entryRow through File_entry_File_attributes. It returns
            /// null when no parent row matches, and the setter writes the parent's key values into
            /// this row.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public File_entryRow File_entryRow {
                get {
                    return ((File_entryRow)(this.GetParentRow(this.Table.ParentRelations["File_entry_File_attributes"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["File_entry_File_attributes"]);
                }
            }
            
            /// <summary>
            /// Guard for File_entry_Id. It is true when the column holds DBNull.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsFile_entry_IdNull() {
                return this.IsNull(this.tableFile_attributes.File_entry_IdColumn);
            }
            
            /// <summary>
            /// Stores DBNull in File_entry_Id, which may leave the row with no matching File_entry
            /// parent.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetFile_entry_IdNull() {
                this[this.tableFile_attributes.File_entry_IdColumn] = System.Convert.DBNull;
            }
        }

        /// <summary>
        /// Typed view of one Physical_dir_struct row. It has one parent, FSDescriptor, and two
        /// child tables, Sequence_unit and Interleaved_unit, reached through separate relations.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class Physical_dir_structRow : DataRow {
            private Physical_dir_structDataTable tablePhysical_dir_struct;

            /// <summary>
            /// Internal constructor taking a DataRowBuilder. It throws InvalidCastException if the
            /// owning table is not a Physical_dir_structDataTable.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            internal Physical_dir_structRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tablePhysical_dir_struct = ((Physical_dir_structDataTable)(this.Table));
            }
            
            /// <summary>
            /// Unguarded int unbox with no null helpers. DBNull here throws InvalidCastException.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public int Physical_dir_struct_Id {
                get {
                    return ((int)(this[this.tablePhysical_dir_struct.Physical_dir_struct_IdColumn]));
                }
                set {
                    this[this.tablePhysical_dir_struct.Physical_dir_struct_IdColumn] = value;
                }
            }
            
            /// <summary>
            /// Nullable int column. The getter rethrows the failed DBNull cast as
            /// StrongTypingException.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public int FSDescriptor_Id {
                get {
                    try {
                        return ((int)(this[this.tablePhysical_dir_struct.FSDescriptor_IdColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'FSDescriptor_Id\' in table \'Physical_dir_struct\' is DBNull" +
                                ".", e);
                    }
                }
                set {
                    this[this.tablePhysical_dir_struct.FSDescriptor_IdColumn] = value;
                }
            }
            
            /// <summary>
            /// Parent FSDescriptor row through FSDescriptor_Physical_dir_struct, or null when no
            /// parent matches. The setter copies the parent's key values into this row.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public FSDescriptorRow FSDescriptorRow {
                get {
                    return ((FSDescriptorRow)(this.GetParentRow(this.Table.ParentRelations["FSDescriptor_Physical_dir_struct"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FSDescriptor_Physical_dir_struct"]);
                }
            }
            
            /// <summary>
            /// Guard for FSDescriptor_Id.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsFSDescriptor_IdNull() {
                return this.IsNull(this.tablePhysical_dir_struct.FSDescriptor_IdColumn);
            }
            
            /// <summary>
            /// Stores DBNull in FSDescriptor_Id.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetFSDescriptor_IdNull() {
                this[this.tablePhysical_dir_struct.FSDescriptor_IdColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// Child Sequence_unit rows through Physical_dir_struct_Sequence_unit. It returns an
            /// empty array when that relation name is not registered on the table.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public Sequence_unitRow[] GetSequence_unitRows() {
                if ((this.Table.ChildRelations["Physical_dir_struct_Sequence_unit"] == null)) {
                    return new Sequence_unitRow[0];
                }
                else {
                    return ((Sequence_unitRow[])(base.GetChildRows(this.Table.ChildRelations["Physical_dir_struct_Sequence_unit"])));
                }
            }
            
            /// <summary>
            /// Child Interleaved_unit rows through a different relation from the Sequence_unit
            /// children. Nothing here makes the two child sets exclusive, so callers wanting all
            /// units must query both.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public Interleaved_unitRow[] GetInterleaved_unitRows() {
                if ((this.Table.ChildRelations["Physical_dir_struct_Interleaved_unit"] == null)) {
                    return new Interleaved_unitRow[0];
                }
                else {
                    return ((Interleaved_unitRow[])(base.GetChildRows(this.Table.ChildRelations["Physical_dir_struct_Interleaved_unit"])));
                }
            }
        }
        
        /// <summary>
        /// Typed view of one Sequence_unit row. Every column except Sequence_unit_Id is nullable
        /// and guarded with a StrongTypingException.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class Sequence_unitRow : DataRow {
            private Sequence_unitDataTable tableSequence_unit;
            
            [System.Diagnostics.DebuggerNonUserCode()]
            internal Sequence_unitRow(DataRowBuilder rb) : 
                    base(rb) {
                // Throws InvalidCastException if the owning table is not a Sequence_unitDataTable.
                this.tableSequence_unit = ((Sequence_unitDataTable)(this.Table));
            }
            
            /// <summary>
            /// Nullable uint column. A stored 3u reads back as 3, and DBNull throws
            /// StrongTypingException, so check IsGroup_IDNull first.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public uint Group_ID {
                get {
                    try {
                        return ((uint)(this[this.tableSequence_unit.Group_IDColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Group_ID\' in table \'Sequence_unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSequence_unit.Group_IDColumn] = value;
                }
            }
            
            /// <summary>
            /// Nullable string column. DBNull reads throw StrongTypingException rather than
            /// returning null.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public string Type {
                get {
                    try {
                        return ((string)(this[this.tableSequence_unit.TypeColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Type\' in table \'Sequence_unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSequence_unit.TypeColumn] = value;
                }
            }
            
            /// <summary>
            /// Unguarded int unbox with no null helpers. DBNull throws InvalidCastException.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public int Sequence_unit_Id {
                get {
                    return ((int)(this[this.tableSequence_unit.Sequence_unit_IdColumn]));
                }
                set {
                    this[this.tableSequence_unit.Sequence_unit_IdColumn] = value;
                }
            }
            
            /// <summary>
            /// Nullable int column, guarded like the other nullable Id columns.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public int Physical_dir_struct_Id {
                get {
                    try {
                        return ((int)(this[this.tableSequence_unit.Physical_dir_struct_IdColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Physical_dir_struct_Id\' in table \'Sequence_unit\' is DBNull" +
                                ".", e);
                    }
                }
                set {
                    this[this.tableSequence_unit.Physical_dir_struct_IdColumn] = value;
                }
            }
            
            /// <summary>
            /// Parent Physical_dir_struct row through Physical_dir_struct_Sequence_unit, or null
            /// when no parent matches.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public Physical_dir_structRow Physical_dir_structRow {
                get {
                    return ((Physical_dir_structRow)(this.GetParentRow(this.Table.ParentRelations["Physical_dir_struct_Sequence_unit"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Physical_dir_struct_Sequence_unit"]);
                }
            }
            
            /// <summary>
            /// Guard for Group_ID.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsGroup_IDNull() {
                return this.IsNull(this.tableSequence_unit.Group_IDColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Group_ID.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetGroup_IDNull() {
                this[this.tableSequence_unit.Group_IDColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// Guard for Type.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsTypeNull() {
                return this.IsNull(this.tableSequence_unit.TypeColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Type. Reading Type afterwards throws until a string is assigned.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetTypeNull() {
                this[this.tableSequence_unit.TypeColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// Guard for Physical_dir_struct_Id.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsPhysical_dir_struct_IdNull() {
                return this.IsNull(this.tableSequence_unit.Physical_dir_struct_IdColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Physical_dir_struct_Id, which can change what the parent lookup
            /// above finds.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetPhysical_dir_struct_IdNull() {
                this[this.tableSequence_unit.Physical_dir_struct_IdColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// Child Sequence_File_ID rows through Sequence_unit_Sequence_File_ID. It returns an
            /// empty array if that relation is absent.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public Sequence_File_IDRow[] GetSequence_File_IDRows() {
                if ((this.Table.ChildRelations["Sequence_unit_Sequence_File_ID"] == null)) {
                    return new Sequence_File_IDRow[0];
                }
                else {
                    return ((Sequence_File_IDRow[])(base.GetChildRows(this.Table.ChildRelations["Sequence_unit_Sequence_File_ID"])));
                }
            }
        }
        
        /// <summary>
        /// Typed view of one Sequence_File_ID row. Its shape mirrors Interleaved_File_IDRow, except
        /// that it points at a Sequence_unit parent.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class Sequence_File_IDRow : DataRow {
            private Sequence_File_IDDataTable tableSequence_File_ID;
            
            [System.Diagnostics.DebuggerNonUserCode()]
            internal Sequence_File_IDRow(DataRowBuilder rb) : 
                    base(rb) {
                // Throws InvalidCastException if the owning table is not a
                // Sequence_File_IDDataTable.
                this.tableSequence_File_ID = ((Sequence_File_IDDataTable)(this.Table));
            }
            
            /// <summary>
            /// Nullable uint column. DBNull becomes StrongTypingException; check IsSeq_IDNull
            /// first.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public uint Seq_ID {
                get {
                    try {
                        return ((uint)(this[this.tableSequence_File_ID.Seq_IDColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Seq_ID\' in table \'Sequence_File_ID\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSequence_File_ID.Seq_IDColumn] = value;
                }
            }
            
            /// <summary>
            /// Typed as uint despite the _text suffix. The unbox is unguarded and has no null
            /// helpers, so DBNull throws InvalidCastException.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public uint Sequence_File_ID_text {
                get {
                    return ((uint)(this[this.tableSequence_File_ID.Sequence_File_ID_textColumn]));
                }
                set {
                    this[this.tableSequence_File_ID.Sequence_File_ID_textColumn] = value;
                }
            }
            
            /// <summary>
            /// Nullable int column, guarded with StrongTypingException.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public int Sequence_unit_Id {
                get {
                    try {
                        return ((int)(this[this.tableSequence_File_ID.Sequence_unit_IdColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Sequence_unit_Id\' in table \'Sequence_File_ID\' is DBNull." +
                                "", e);
                    }
                }
                set {
                    this[this.tableSequence_File_ID.Sequence_unit_IdColumn] = value;
                }
            }
            
            /// <summary>
            /// Parent Sequence_unit row through Sequence_unit_Sequence_File_ID, or null when none
            /// matches.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public Sequence_unitRow Sequence_unitRow {
                get {
                    return ((Sequence_unitRow)(this.GetParentRow(this.Table.ParentRelations["Sequence_unit_Sequence_File_ID"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Sequence_unit_Sequence_File_ID"]);
                }
            }
            
            /// <summary>
            /// Guard for Seq_ID.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsSeq_IDNull() {
                return this.IsNull(this.tableSequence_File_ID.Seq_IDColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Seq_ID.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetSeq_IDNull() {
                this[this.tableSequence_File_ID.Seq_IDColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// Guard for Sequence_unit_Id.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsSequence_unit_IdNull() {
                return this.IsNull(this.tableSequence_File_ID.Sequence_unit_IdColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Sequence_unit_Id.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetSequence_unit_IdNull() {
                this[this.tableSequence_File_ID.Sequence_unit_IdColumn] = System.Convert.DBNull;
            }
        }
        
        /// <summary>
        /// Typed view of one Interleaved_unit row, a sibling of Sequence_unitRow under
        /// Physical_dir_struct with a Seamless_Angle_Change flag in place of Type.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class Interleaved_unitRow : DataRow {
            private Interleaved_unitDataTable tableInterleaved_unit;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal Interleaved_unitRow(DataRowBuilder rb) : 
                    base(rb) {
                // Throws InvalidCastException if the owning table is not an
                // Interleaved_unitDataTable.
                this.tableInterleaved_unit = ((Interleaved_unitDataTable)(this.Table));
            }
            
            /// <summary>
            /// Nullable uint column. DBNull becomes StrongTypingException.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public uint Group_ID {
                get {
                    try {
                        return ((uint)(this[this.tableInterleaved_unit.Group_IDColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Group_ID\' in table \'Interleaved_unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInterleaved_unit.Group_IDColumn] = value;
                }
            }
            
            /// <summary>
            /// Guarded bool. Unlike File_entryRow.is_dir it has Is and Set null helpers, so the
            /// column can be true, false or DBNull, and only the first two can be read through this
            /// property.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool Seamless_Angle_Change {
                get {
                    try {
                        return ((bool)(this[this.tableInterleaved_unit.Seamless_Angle_ChangeColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Seamless_Angle_Change\' in table \'Interleaved_unit\' is DBN" +
                                "ull.", e);
                    }
                }
                set {
                    this[this.tableInterleaved_unit.Seamless_Angle_ChangeColumn] = value;
                }
            }
            
            /// <summary>
            /// Unguarded int unbox with no null helpers. DBNull throws InvalidCastException.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public int Interleaved_unit_Id {
                get {
                    return ((int)(this[this.tableInterleaved_unit.Interleaved_unit_IdColumn]));
                }
                set {
                    this[this.tableInterleaved_unit.Interleaved_unit_IdColumn] = value;
                }
            }
            
            /// <summary>
            /// Nullable int column, guarded with StrongTypingException.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public int Physical_dir_struct_Id {
                get {
                    try {
                        return ((int)(this[this.tableInterleaved_unit.Physical_dir_struct_IdColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Physical_dir_struct_Id\' in table \'Interleaved_unit\' is DB" +
                                "Null.", e);
                    }
                }
                set {
                    this[this.tableInterleaved_unit.Physical_dir_struct_IdColumn] = value;
                }
            }
            
            /// <summary>
            /// Parent Physical_dir_struct row through Physical_dir_struct_Interleaved_unit, or null
            /// when no parent matches.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public Physical_dir_structRow Physical_dir_structRow {
                get {
                    return ((Physical_dir_structRow)(this.GetParentRow(this.Table.ParentRelations["Physical_dir_struct_Interleaved_unit"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Physical_dir_struct_Interleaved_unit"]);
                }
            }
            
            /// <summary>
            /// Guard for Group_ID.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsGroup_IDNull() {
                return this.IsNull(this.tableInterleaved_unit.Group_IDColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Group_ID.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetGroup_IDNull() {
                this[this.tableInterleaved_unit.Group_IDColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// Guard for Seamless_Angle_Change. Call it first to tell DBNull from false.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsSeamless_Angle_ChangeNull() {
                return this.IsNull(this.tableInterleaved_unit.Seamless_Angle_ChangeColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Seamless_Angle_Change, the third state this bool column can hold.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetSeamless_Angle_ChangeNull() {
                this[this.tableInterleaved_unit.Seamless_Angle_ChangeColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// Guard for Physical_dir_struct_Id.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsPhysical_dir_struct_IdNull() {
                return this.IsNull(this.tableInterleaved_unit.Physical_dir_struct_IdColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Physical_dir_struct_Id.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetPhysical_dir_struct_IdNull() {
                this[this.tableInterleaved_unit.Physical_dir_struct_IdColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// Child Interleaved_File_ID rows through Interleaved_unit_Interleaved_File_ID. It
            /// returns an empty array if that relation is absent.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public Interleaved_File_IDRow[] GetInterleaved_File_IDRows() {
                if ((this.Table.ChildRelations["Interleaved_unit_Interleaved_File_ID"] == null)) {
                    return new Interleaved_File_IDRow[0];
                }
                else {
                    return ((Interleaved_File_IDRow[])(base.GetChildRows(this.Table.ChildRelations["Interleaved_unit_Interleaved_File_ID"])));
                }
            }
        }
        
        /// <summary>
        /// Typed view of one Interleaved_File_ID row, with the same column shape as
        /// Sequence_File_IDRow but an Interleaved_unit parent.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class Interleaved_File_IDRow : DataRow {
            private Interleaved_File_IDDataTable tableInterleaved_File_ID;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal Interleaved_File_IDRow(DataRowBuilder rb) : 
                    base(rb) {
                // Throws InvalidCastException if the owning table is not an
                // Interleaved_File_IDDataTable.
                this.tableInterleaved_File_ID = ((Interleaved_File_IDDataTable)(this.Table));
            }
            
            /// <summary>
            /// Nullable uint column. DBNull becomes StrongTypingException.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public uint Seq_ID {
                get {
                    try {
                        return ((uint)(this[this.tableInterleaved_File_ID.Seq_IDColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Seq_ID\' in table \'Interleaved_File_ID\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInterleaved_File_ID.Seq_IDColumn] = value;
                }
            }
            
            /// <summary>
            /// uint despite the _text suffix. The unbox is unguarded, so DBNull throws
            /// InvalidCastException.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public uint Interleaved_File_ID_text {
                get {
                    return ((uint)(this[this.tableInterleaved_File_ID.Interleaved_File_ID_textColumn]));
                }
                set {
                    this[this.tableInterleaved_File_ID.Interleaved_File_ID_textColumn] = value;
                }
            }
            
            /// <summary>
            /// Nullable int column, guarded with StrongTypingException.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public int Interleaved_unit_Id {
                get {
                    try {
                        return ((int)(this[this.tableInterleaved_File_ID.Interleaved_unit_IdColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Interleaved_unit_Id\' in table \'Interleaved_File_ID\' is DBN" +
                                "ull.", e);
                    }
                }
                set {
                    this[this.tableInterleaved_File_ID.Interleaved_unit_IdColumn] = value;
                }
            }
            
            /// <summary>
            /// Parent Interleaved_unit row through Interleaved_unit_Interleaved_File_ID, or null
            /// when none matches.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public Interleaved_unitRow Interleaved_unitRow {
                get {
                    return ((Interleaved_unitRow)(this.GetParentRow(this.Table.ParentRelations["Interleaved_unit_Interleaved_File_ID"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Interleaved_unit_Interleaved_File_ID"]);
                }
            }
            
            /// <summary>
            /// Guard for Seq_ID.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsSeq_IDNull() {
                return this.IsNull(this.tableInterleaved_File_ID.Seq_IDColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Seq_ID.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetSeq_IDNull() {
                this[this.tableInterleaved_File_ID.Seq_IDColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// Guard for Interleaved_unit_Id.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsInterleaved_unit_IdNull() {
                return this.IsNull(this.tableInterleaved_File_ID.Interleaved_unit_IdColumn);
            }
            
            /// <summary>
            /// Stores DBNull in Interleaved_unit_Id.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetInterleaved_unit_IdNull() {
                this[this.tableInterleaved_File_ID.Interleaved_unit_IdColumn] = System.Convert.DBNull;
            }
        }
        
        /// <summary>
        /// Typed view of one Seamless_connection_unit row. It has an FSDescriptor parent and
        /// Previous children.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class Seamless_connection_unitRow : DataRow {
            private Seamless_connection_unitDataTable tableSeamless_connection_unit;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal Seamless_connection_unitRow(DataRowBuilder rb) : 
                    base(rb) {
                // Throws InvalidCastException if the owning table is not a
                // Seamless_connection_unitDataTable.
                this.tableSeamless_connection_unit = ((Seamless_connection_unitDataTable)(this.Table));
            }
            
            /// <summary>
            /// Unguarded int unbox with no null helpers. DBNull throws InvalidCastException.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public int Seamless_connection_unit_Id {
                get {
                    return ((int)(this[this.tableSeamless_connection_unit.Seamless_connection_unit_IdColumn]));
                }
                set {
                    this[this.tableSeamless_connection_unit.Seamless_connection_unit_IdColumn] = value;
                }
            }
            
            /// <summary>
            /// Nullable int column, guarded with StrongTypingException.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public int FSDescriptor_Id {
                get {
                    try {
                        return ((int)(this[this.tableSeamless_connection_unit.FSDescriptor_IdColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'FSDescriptor_Id\' in table \'Seamless_connection_unit\' is DB" +
                                "Null.", e);
                    }
                }
                set {
                    this[this.tableSeamless_connection_unit.FSDescriptor_IdColumn] = value;
                }
            }
            
            /// <summary>
            /// Parent FSDescriptor row through FSDescriptor_Seamless_connection_unit, or null when
            /// no parent matches.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public FSDescriptorRow FSDescriptorRow {
                get {
                    return ((FSDescriptorRow)(this.GetParentRow(this.Table.ParentRelations["FSDescriptor_Seamless_connection_unit"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FSDescriptor_Seamless_connection_unit"]);
                }
            }
            
            /// <summary>
            /// Guard for FSDescriptor_Id.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsFSDescriptor_IdNull() {
                return this.IsNull(this.tableSeamless_connection_unit.FSDescriptor_IdColumn);
            }
            
            /// <summary>
            /// Stores DBNull in FSDescriptor_Id.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetFSDescriptor_IdNull() {
                this[this.tableSeamless_connection_unit.FSDescriptor_IdColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// Child Previous rows through Seamless_connection_unit_Previous. It returns an empty
            /// array when the relation is missing, and the cast throws if the returned array is not
            /// of PreviousRow elements.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public PreviousRow[] GetPreviousRows() {
                if ((this.Table.ChildRelations["Seamless_connection_unit_Previous"] == null)) {
                    return new PreviousRow[0];
                }
                else {
                    return ((PreviousRow[])(base.GetChildRows(this.Table.ChildRelations["Seamless_connection_unit_Previous"])));
                }
            }
        }
    }
}
