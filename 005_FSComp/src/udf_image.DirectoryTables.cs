/*
 * Holds typed DataTable classes nested in the udf_image DataSet for directory records, file
 * entries and file attribute records, each with strongly typed columns and rows. The directory and
 * file entry tables build their columns and a primary-key constraint in InitClass and cache the
 * DataColumn objects in fields. InitVars rebinds those fields by column name after cloning or
 * deserialization, so the typed properties keep pointing at the live columns. Rows link to a
 * parent by copying the parent's key into a hidden integer column; for example, a file entry
 * stores its directory's directory_Id. The directory and file entry tables re-raise the base row
 * events as typed events, and their static schema method registers the DataSet schema with a
 * schema set only once.
 */
namespace FSComp
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public partial class udf_image : DataSet
    {
        public partial class directoryDataTable : DataTable, IEnumerable
        {
            /// <summary>
            /// Returns the cached column object from the field that InitClass or InitVars sets; it
            /// is null until one of them has run.
            /// </summary>
            [DebuggerNonUserCode]
            public DataColumn file_idColumn
            {
                get
                {
                    return this.columnfile_id;
                }
            }

            /// <summary>
            /// The auto-numbered primary key of this table; Addfile_entryRow copies it into a file
            /// entry's own directory_Id column to link the entry to its directory.
            /// </summary>
            [DebuggerNonUserCode]
            public DataColumn directory_IdColumn
            {
                get
                {
                    return this.columndirectory_Id;
                }
            }

            /// <summary>
            /// Holds the key copied from a parent logical_dir_structRow; it stays DBNull when
            /// AdddirectoryRow gets no parent.
            /// </summary>
            [DebuggerNonUserCode]
            public DataColumn logical_dir_struct_IdColumn
            {
                get
                {
                    return this.columnlogical_dir_struct_Id;
                }
            }

            /// <summary>
            /// Same value as Rows.Count; Browsable(false) keeps the property out of designer
            /// property grids.
            /// </summary>
            [DebuggerNonUserCode, Browsable(false)]
            public int Count
            {
                get
                {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// Casts the row at that position to the typed row; an index outside 0..Count-1 makes
            /// the row collection throw.
            /// </summary>
            [DebuggerNonUserCode]
            public udf_image.directoryRow this[int index]
            {
                get
                {
                    return (udf_image.directoryRow) this.Rows[index];
                }
            }

            /// <summary>
            /// Add and remove are Synchronized, so they lock on this table instance while
            /// Delegate.Combine or Delegate.Remove builds a new invocation list; OnRowChanged reads
            /// the field to raise the event.
            /// </summary>
            public event directoryRowChangeEventHandler directoryRowChanged
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.directoryRowChangedEvent = (directoryRowChangeEventHandler) Delegate.Combine(this.directoryRowChangedEvent, value);
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    this.directoryRowChangedEvent = (directoryRowChangeEventHandler) Delegate.Remove(this.directoryRowChangedEvent, value);
                }
            }

            /// <summary>
            /// Raised from OnRowChanging before a change is applied, with the same typed arguments
            /// as directoryRowChanged.
            /// </summary>
            public event directoryRowChangeEventHandler directoryRowChanging
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.directoryRowChangingEvent = (directoryRowChangeEventHandler) Delegate.Combine(this.directoryRowChangingEvent, value);
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    this.directoryRowChangingEvent = (directoryRowChangeEventHandler) Delegate.Remove(this.directoryRowChangingEvent, value);
                }
            }

            /// <summary>
            /// Raised from OnRowDeleted after a row has been deleted.
            /// </summary>
            public event directoryRowChangeEventHandler directoryRowDeleted
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.directoryRowDeletedEvent = (directoryRowChangeEventHandler) Delegate.Combine(this.directoryRowDeletedEvent, value);
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    this.directoryRowDeletedEvent = (directoryRowChangeEventHandler) Delegate.Remove(this.directoryRowDeletedEvent, value);
                }
            }

            /// <summary>
            /// Raised from OnRowDeleting before a row is deleted.
            /// </summary>
            public event directoryRowChangeEventHandler directoryRowDeleting
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.directoryRowDeletingEvent = (directoryRowChangeEventHandler) Delegate.Combine(this.directoryRowDeletingEvent, value);
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    this.directoryRowDeletingEvent = (directoryRowChangeEventHandler) Delegate.Remove(this.directoryRowDeletingEvent, value);
                }
            }

            /// <summary>
            /// Adds a row made by NewdirectoryRow; the row collection applies the table's unique
            /// and non-null rules when the row is added.
            /// </summary>
            [DebuggerNonUserCode]
            public void AdddirectoryRow(udf_image.directoryRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Fills a fresh row through ItemArray, where a null entry leaves the column's current
            /// value in place. directory_Id therefore keeps the number NewRow already assigned, and
            /// logical_dir_struct_Id stays DBNull unless a parent is given. For example,
            /// AdddirectoryRow(7, null) yields file_id 7, the next directory_Id, and no parent
            /// link.
            /// </summary>
            [DebuggerNonUserCode]
            public udf_image.directoryRow AdddirectoryRow(uint file_id, udf_image.logical_dir_structRow parentlogical_dir_structRowBylogical_dir_struct_directory)
            {
                udf_image.directoryRow row = (udf_image.directoryRow) this.NewRow();
                object[] columnValuesArray = new object[] { file_id, null, null };
                if (parentlogical_dir_structRowBylogical_dir_struct_directory != null)
                {
                    // Position 2 is logical_dir_struct_Id; it receives the parent row's column 0
                    // value.
                    columnValuesArray[2] = parentlogical_dir_structRowBylogical_dir_struct_directory[0];
                }
                row.ItemArray = columnValuesArray;
                this.Rows.Add(row);
                return row;
            }

            /// <summary>
            /// base.Clone copies the schema into a new instance made by CreateInstance; InitVars
            /// then points the column fields at the clone's own columns.
            /// </summary>
            [DebuggerNonUserCode]
            public override DataTable Clone()
            {
                udf_image.directoryDataTable table = (udf_image.directoryDataTable) base.Clone();
                table.InitVars();
                return table;
            }

            /// <summary>
            /// Lets DataTable build its copies, for example in Clone, as this typed class rather
            /// than as a plain DataTable.
            /// </summary>
            [DebuggerNonUserCode]
            protected override DataTable CreateInstance()
            {
                return new udf_image.directoryDataTable();
            }

            /// <summary>
            /// Enumerates the row collection, which yields each row as object; callers must cast
            /// each item to directoryRow.
            /// </summary>
            [DebuggerNonUserCode]
            public virtual IEnumerator GetEnumerator()
            {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Adds three columns in a fixed order: file_id at index 0, directory_Id at index 1 and
            /// logical_dir_struct_Id at index 2. Code elsewhere reads rows by position, so this
            /// order matters. The two integer key columns use Hidden mapping; file_id is a normal
            /// element.
            /// </summary>
            [DebuggerNonUserCode]
            private void InitClass()
            {
                this.columnfile_id = new DataColumn("file_id", typeof(uint), null, MappingType.Element);
                base.Columns.Add(this.columnfile_id);
                this.columndirectory_Id = new DataColumn("directory_Id", typeof(int), null, MappingType.Hidden);
                base.Columns.Add(this.columndirectory_Id);
                this.columnlogical_dir_struct_Id = new DataColumn("logical_dir_struct_Id", typeof(int), null, MappingType.Hidden);
                base.Columns.Add(this.columnlogical_dir_struct_Id);
                // The true argument makes directory_Id the primary key; the settings below also
                // make it auto-incremented and non-null.
                base.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] { this.columndirectory_Id }, true));
                this.columnfile_id.AllowDBNull = false;
                this.columndirectory_Id.AutoIncrement = true;
                this.columndirectory_Id.AllowDBNull = false;
                this.columndirectory_Id.Unique = true;
            }

            /// <summary>
            /// Finds the columns by name, so it must run after the columns exist, as after Clone or
            /// deserialization. If a column were renamed, its field would be left null.
            /// </summary>
            [DebuggerNonUserCode]
            internal void InitVars()
            {
                this.columnfile_id = base.Columns["file_id"];
                this.columndirectory_Id = base.Columns["directory_Id"];
                this.columnlogical_dir_struct_Id = base.Columns["logical_dir_struct_Id"];
            }

            /// <summary>
            /// Returns a detached typed row that already has its auto-incremented directory_Id; the
            /// row joins the table only when it is passed to AdddirectoryRow.
            /// </summary>
            [DebuggerNonUserCode]
            public udf_image.directoryRow NewdirectoryRow()
            {
                return (udf_image.directoryRow) this.NewRow();
            }

            /// <summary>
            /// NewRow calls this, so every row in the table is a directoryRow; the casts in the
            /// indexer and the event methods rely on that.
            /// </summary>
            [DebuggerNonUserCode]
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new udf_image.directoryRow(builder);
            }

            /// <summary>
            /// Tells the base table which row class this table uses.
            /// </summary>
            [DebuggerNonUserCode]
            protected override Type GetRowType()
            {
                return typeof(udf_image.directoryRow);
            }

            /// <summary>
            /// The base table raises its untyped RowChanged first; the typed event is then raised
            /// only if it has subscribers, with the row cast to directoryRow and the same action.
            /// </summary>
            [DebuggerNonUserCode]
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.directoryRowChangedEvent != null)
                {
                    this.directoryRowChangedEvent(this, new udf_image.directoryRowChangeEvent((udf_image.directoryRow) e.Row, e.Action));
                }
            }

            /// <summary>
            /// Same pattern as OnRowChanged, for the event raised before a change is applied.
            /// </summary>
            [DebuggerNonUserCode]
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.directoryRowChangingEvent != null)
                {
                    this.directoryRowChangingEvent(this, new udf_image.directoryRowChangeEvent((udf_image.directoryRow) e.Row, e.Action));
                }
            }

            /// <summary>
            /// Same pattern as OnRowChanged, for deletions that have already happened.
            /// </summary>
            [DebuggerNonUserCode]
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.directoryRowDeletedEvent != null)
                {
                    this.directoryRowDeletedEvent(this, new udf_image.directoryRowChangeEvent((udf_image.directoryRow) e.Row, e.Action));
                }
            }

            /// <summary>
            /// Same pattern as OnRowChanged, for the event raised before a deletion.
            /// </summary>
            [DebuggerNonUserCode]
            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.directoryRowDeletingEvent != null)
                {
                    this.directoryRowDeletingEvent(this, new udf_image.directoryRowChangeEvent((udf_image.directoryRow) e.Row, e.Action));
                }
            }

            /// <summary>
            /// Takes the row out of the collection instead of only marking it deleted as row.Delete
            /// would.
            /// </summary>
            [DebuggerNonUserCode]
            public void RemovedirectoryRow(udf_image.directoryRow row)
            {
                this.Rows.Remove(row);
            }

            /// <summary>
            /// Supplies XmlSerializer with a complex type for this table. The type allows any XML
            /// Schema content followed by diffgram content, and has fixed namespace and
            /// tableTypeName attributes. It also adds the DataSet's schema to xs unless an
            /// identical schema for the same target namespace is already there.
            /// </summary>
            [DebuggerNonUserCode]
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                XmlSchemaComplexType type = new XmlSchemaComplexType();
                XmlSchemaSequence sequence = new XmlSchemaSequence();
                // A temporary DataSet instance provides both the Namespace value and the
                // serializable schema used below.
                udf_image udf_image = new udf_image();
                // This wildcard admits zero or more elements from the XML Schema namespace,
                // validated laxly.
                XmlSchemaAny item = new XmlSchemaAny();
                item.Namespace = "http://www.w3.org/2001/XMLSchema";
                item.MinOccurs = new decimal(0);
                item.MaxOccurs = decimal.MaxValue;
                item.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(item);
                // This wildcard requires at least one element from the DataSet diffgram namespace,
                // also validated laxly.
                XmlSchemaAny any2 = new XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                // Fixed attribute values let a reader tie the type back to the DataSet's namespace
                // and to this table's class name.
                XmlSchemaAttribute attribute = new XmlSchemaAttribute();
                attribute.Name = "namespace";
                attribute.FixedValue = udf_image.Namespace;
                type.Attributes.Add(attribute);
                XmlSchemaAttribute attribute2 = new XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "directoryDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                XmlSchema schemaSerializable = udf_image.GetSchemaSerializable();
                // The duplicate check runs only when the set already holds a schema with the same
                // target namespace.
                if (xs.Contains(schemaSerializable.TargetNamespace))
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        using (MemoryStream stream2 = new MemoryStream())
                        {
                            // Our schema is written once; each candidate is then written into
                            // stream2 after SetLength(0) clears the previous candidate.
                            schemaSerializable.Write(stream);
                            IEnumerator enumerator = xs.Schemas(schemaSerializable.TargetNamespace).GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                XmlSchema current = (XmlSchema) enumerator.Current;
                                stream2.SetLength(0L);
                                current.Write(stream2);
                                // The lengths must be equal before any byte comparison; Write
                                // leaves both positions at the end, so both streams are rewound
                                // first.
                                if (stream.Length == stream2.Length)
                                {
                                    stream.Position = 0L;
                                    stream2.Position = 0L;
                                    // Reads both streams one byte at a time until a byte pair
                                    // differs or the first stream is used up.
                                    while ((stream.Position != stream.Length) && (stream.ReadByte() == stream2.ReadByte()))
                                    {
                                    }
                                    // Reaching the end of the first stream counts as a match, so
                                    // the method returns without adding the schema again.
                                    if (stream.Position == stream.Length)
                                    {
                                        return type;
                                    }
                                }
                            }
                        }
                    }
                }
                // Runs when no schema for the namespace exists yet or when no candidate compared
                // equal.
                xs.Add(schemaSerializable);
                return type;
            }
        }

        /// <summary>
        /// Typed table of file entries. XmlSchemaProvider makes XmlSerializer call
        /// GetTypedTableSchema for its schema, and Serializable pairs with the protected
        /// SerializationInfo constructor.
        /// </summary>
        [Serializable, XmlSchemaProvider("GetTypedTableSchema"), GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class file_entryDataTable : DataTable, IEnumerable
        {
            /// <summary>
            /// Cached column objects, set by InitClass on construction and by InitVars after
            /// cloning or deserialization; the typed column properties return them.
            /// </summary>
            private DataColumn columnAccess_date_time;
            private DataColumn columnCreation_date_time;
            private DataColumn columndirectory_Id;
            private DataColumn columnfile_entry_Id;
            private DataColumn columnfile_id;
            private DataColumn columnfile_name;
            private DataColumn columnis_dir;
            private DataColumn columnis_real_time_file;
            private DataColumn columnis_SSIF_file;
            private DataColumn columnModification_date_time;
            /// <summary>
            /// Backing delegates for the four typed row events; a null field means no subscriber,
            /// and each On* method checks for that before raising.
            /// </summary>
            private file_entryRowChangeEventHandler file_entryRowChangedEvent;
            private file_entryRowChangeEventHandler file_entryRowChangingEvent;
            private file_entryRowChangeEventHandler file_entryRowDeletedEvent;
            private file_entryRowChangeEventHandler file_entryRowDeletingEvent;

            /// <summary>
            /// InitClass runs between BeginInit and EndInit, so the columns and the constraint are
            /// complete before the table is used.
            /// </summary>
            [DebuggerNonUserCode]
            public file_entryDataTable()
            {
                this.TableName = "file_entry";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Copies table-level settings from another table but not its columns or rows.
            /// </summary>
            [DebuggerNonUserCode]
            internal file_entryDataTable(DataTable table)
            {
                this.TableName = table.TableName;
                // A setting that equals the DataSet's value is not copied, so the new table keeps
                // following the DataSet for it. table.DataSet is read here, so the source table
                // must belong to a DataSet.
                if (table.CaseSensitive != table.DataSet.CaseSensitive)
                {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared by their ToString names, not as culture objects.
                if (table.Locale.ToString() != table.DataSet.Locale.ToString())
                {
                    this.Locale = table.Locale;
                }
                if (table.Namespace != table.DataSet.Namespace)
                {
                    this.Namespace = table.Namespace;
                }
                // Prefix and MinimumCapacity are copied whatever their values.
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            /// <summary>
            /// The base constructor restores the columns from the serialized data; InitVars then
            /// rebinds the cached fields to them.
            /// </summary>
            [DebuggerNonUserCode]
            protected file_entryDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
                this.InitVars();
            }

            /// <summary>
            /// Required unsigned integer column, the first value Addfile_entryRow writes.
            /// </summary>
            [DebuggerNonUserCode]
            public DataColumn file_idColumn
            {
                get
                {
                    return this.columnfile_id;
                }
            }

            /// <summary>
            /// Required string column; it may not be DBNull.
            /// </summary>
            [DebuggerNonUserCode]
            public DataColumn file_nameColumn
            {
                get
                {
                    return this.columnfile_name;
                }
            }

            /// <summary>
            /// Required flag column, like the other two boolean columns below.
            /// </summary>
            [DebuggerNonUserCode]
            public DataColumn is_dirColumn
            {
                get
                {
                    return this.columnis_dir;
                }
            }

            [DebuggerNonUserCode]
            public DataColumn is_real_time_fileColumn
            {
                get
                {
                    return this.columnis_real_time_file;
                }
            }

            [DebuggerNonUserCode]
            public DataColumn is_SSIF_fileColumn
            {
                get
                {
                    return this.columnis_SSIF_file;
                }
            }

            /// <summary>
            /// The three timestamp columns allow DBNull, unlike the name and flag columns.
            /// </summary>
            [DebuggerNonUserCode]
            public DataColumn Creation_date_timeColumn
            {
                get
                {
                    return this.columnCreation_date_time;
                }
            }

            [DebuggerNonUserCode]
            public DataColumn Modification_date_timeColumn
            {
                get
                {
                    return this.columnModification_date_time;
                }
            }

            [DebuggerNonUserCode]
            public DataColumn Access_date_timeColumn
            {
                get
                {
                    return this.columnAccess_date_time;
                }
            }

            /// <summary>
            /// Auto-numbered primary key of this table.
            /// </summary>
            [DebuggerNonUserCode]
            public DataColumn file_entry_IdColumn
            {
                get
                {
                    return this.columnfile_entry_Id;
                }
            }

            /// <summary>
            /// Holds the owning directory's directory_Id, copied by Addfile_entryRow; it stays
            /// DBNull when no directory is given.
            /// </summary>
            [DebuggerNonUserCode]
            public DataColumn directory_IdColumn
            {
                get
                {
                    return this.columndirectory_Id;
                }
            }

            /// <summary>
            /// Same value as Rows.Count and hidden from property grids.
            /// </summary>
            [Browsable(false), DebuggerNonUserCode]
            public int Count
            {
                get
                {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// Casts the row at that position to file_entryRow; an index outside 0..Count-1 makes
            /// the row collection throw.
            /// </summary>
            [DebuggerNonUserCode]
            public udf_image.file_entryRow this[int index]
            {
                get
                {
                    return (udf_image.file_entryRow) this.Rows[index];
                }
            }

            /// <summary>
            /// The add and remove accessors lock on the table instance while they rebuild the
            /// delegate list; OnRowChanged raises the event.
            /// </summary>
            public event file_entryRowChangeEventHandler file_entryRowChanged
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.file_entryRowChangedEvent = (file_entryRowChangeEventHandler) Delegate.Combine(this.file_entryRowChangedEvent, value);
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    this.file_entryRowChangedEvent = (file_entryRowChangeEventHandler) Delegate.Remove(this.file_entryRowChangedEvent, value);
                }
            }

            /// <summary>
            /// Raised from OnRowChanging before a change is applied.
            /// </summary>
            public event file_entryRowChangeEventHandler file_entryRowChanging
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.file_entryRowChangingEvent = (file_entryRowChangeEventHandler) Delegate.Combine(this.file_entryRowChangingEvent, value);
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    this.file_entryRowChangingEvent = (file_entryRowChangeEventHandler) Delegate.Remove(this.file_entryRowChangingEvent, value);
                }
            }

            /// <summary>
            /// Raised from OnRowDeleted after a deletion.
            /// </summary>
            public event file_entryRowChangeEventHandler file_entryRowDeleted
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.file_entryRowDeletedEvent = (file_entryRowChangeEventHandler) Delegate.Combine(this.file_entryRowDeletedEvent, value);
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    this.file_entryRowDeletedEvent = (file_entryRowChangeEventHandler) Delegate.Remove(this.file_entryRowDeletedEvent, value);
                }
            }

            /// <summary>
            /// Raised from OnRowDeleting before a deletion.
            /// </summary>
            public event file_entryRowChangeEventHandler file_entryRowDeleting
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.file_entryRowDeletingEvent = (file_entryRowChangeEventHandler) Delegate.Combine(this.file_entryRowDeletingEvent, value);
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    this.file_entryRowDeletingEvent = (file_entryRowChangeEventHandler) Delegate.Remove(this.file_entryRowDeletingEvent, value);
                }
            }

            /// <summary>
            /// Adds a row made by Newfile_entryRow; the non-null and unique rules are applied when
            /// the row is added.
            /// </summary>
            [DebuggerNonUserCode]
            public void Addfile_entryRow(udf_image.file_entryRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// The array follows the column order from InitClass. Index 8 (file_entry_Id) is null,
            /// so it keeps the number NewRow assigned; index 9 (directory_Id) is null unless a
            /// parent is given. For example, Addfile_entryRow(3, "a", false, false, false, t, t, t,
            /// dir) copies dir's directory_Id into the new row. A null file_name leaves that column
            /// DBNull, which its non-null rule rejects.
            /// </summary>
            [DebuggerNonUserCode]
            public udf_image.file_entryRow Addfile_entryRow(uint file_id, string file_name, bool is_dir, bool is_real_time_file, bool is_SSIF_file, DateTime Creation_date_time, DateTime Modification_date_time, DateTime Access_date_time, udf_image.directoryRow parentdirectoryRowBydirectory_file_entry)
            {
                udf_image.file_entryRow row = (udf_image.file_entryRow) this.NewRow();
                object[] columnValuesArray = new object[] { file_id, file_name, is_dir, is_real_time_file, is_SSIF_file, Creation_date_time, Modification_date_time, Access_date_time, null, null };
                if (parentdirectoryRowBydirectory_file_entry != null)
                {
                    // Index 1 of a directoryRow is directory_Id, because the directory table's
                    // InitClass adds file_id, directory_Id and logical_dir_struct_Id in that
                    // order.
                    columnValuesArray[9] = parentdirectoryRowBydirectory_file_entry[1];
                }
                row.ItemArray = columnValuesArray;
                this.Rows.Add(row);
                return row;
            }

            /// <summary>
            /// Clones the schema, then rebinds the cached column fields to the clone's own columns.
            /// </summary>
            [DebuggerNonUserCode]
            public override DataTable Clone()
            {
                udf_image.file_entryDataTable table = (udf_image.file_entryDataTable) base.Clone();
                table.InitVars();
                return table;
            }

            /// <summary>
            /// Makes copies created by DataTable use this typed class.
            /// </summary>
            [DebuggerNonUserCode]
            protected override DataTable CreateInstance()
            {
                return new udf_image.file_entryDataTable();
            }

            /// <summary>
            /// Enumerates the row collection, which yields each row as object; callers cast each
            /// item to file_entryRow.
            /// </summary>
            [DebuggerNonUserCode]
            public virtual IEnumerator GetEnumerator()
            {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Builds ten columns in the order that Addfile_entryRow's value array depends on; the
            /// two integer key columns at the end are mapped as Hidden.
            /// </summary>
            [DebuggerNonUserCode]
            private void InitClass()
            {
                this.columnfile_id = new DataColumn("file_id", typeof(uint), null, MappingType.Element);
                base.Columns.Add(this.columnfile_id);
                this.columnfile_name = new DataColumn("file_name", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnfile_name);
                this.columnis_dir = new DataColumn("is_dir", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnis_dir);
                this.columnis_real_time_file = new DataColumn("is_real_time_file", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnis_real_time_file);
                this.columnis_SSIF_file = new DataColumn("is_SSIF_file", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnis_SSIF_file);
                this.columnCreation_date_time = new DataColumn("Creation_date_time", typeof(DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnCreation_date_time);
                this.columnModification_date_time = new DataColumn("Modification_date_time", typeof(DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnModification_date_time);
                this.columnAccess_date_time = new DataColumn("Access_date_time", typeof(DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnAccess_date_time);
                this.columnfile_entry_Id = new DataColumn("file_entry_Id", typeof(int), null, MappingType.Hidden);
                base.Columns.Add(this.columnfile_entry_Id);
                this.columndirectory_Id = new DataColumn("directory_Id", typeof(int), null, MappingType.Hidden);
                base.Columns.Add(this.columndirectory_Id);
                // The true argument makes file_entry_Id the primary key; it is also set to
                // auto-increment and to reject DBNull.
                base.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] { this.columnfile_entry_Id }, true));
                // The name and the three flags are required; file_id is also required, while the
                // timestamps and directory_Id remain optional.
                this.columnfile_id.AllowDBNull = false;
                this.columnfile_name.AllowDBNull = false;
                this.columnis_dir.AllowDBNull = false;
                this.columnis_real_time_file.AllowDBNull = false;
                this.columnis_SSIF_file.AllowDBNull = false;
                this.columnfile_entry_Id.AutoIncrement = true;
                this.columnfile_entry_Id.AllowDBNull = false;
                this.columnfile_entry_Id.Unique = true;
            }

            /// <summary>
            /// Finds each column by name; it must run after the columns exist, and a missing name
            /// leaves its field null.
            /// </summary>
            [DebuggerNonUserCode]
            internal void InitVars()
            {
                this.columnfile_id = base.Columns["file_id"];
                this.columnfile_name = base.Columns["file_name"];
                this.columnis_dir = base.Columns["is_dir"];
                this.columnis_real_time_file = base.Columns["is_real_time_file"];
                this.columnis_SSIF_file = base.Columns["is_SSIF_file"];
                this.columnCreation_date_time = base.Columns["Creation_date_time"];
                this.columnModification_date_time = base.Columns["Modification_date_time"];
                this.columnAccess_date_time = base.Columns["Access_date_time"];
                this.columnfile_entry_Id = base.Columns["file_entry_Id"];
                this.columndirectory_Id = base.Columns["directory_Id"];
            }

            /// <summary>
            /// Returns a detached row that already has its auto-incremented file_entry_Id; it joins
            /// the table only through Addfile_entryRow(row).
            /// </summary>
            [DebuggerNonUserCode]
            public udf_image.file_entryRow Newfile_entryRow()
            {
                return (udf_image.file_entryRow) this.NewRow();
            }

            /// <summary>
            /// NewRow calls this, so every row in the table is a file_entryRow and the typed casts
            /// hold.
            /// </summary>
            [DebuggerNonUserCode]
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new udf_image.file_entryRow(builder);
            }

            [DebuggerNonUserCode]
            protected override Type GetRowType()
            {
                return typeof(udf_image.file_entryRow);
            }

            /// <summary>
            /// The base table raises its event first; the typed event follows only when it has
            /// subscribers.
            /// </summary>
            [DebuggerNonUserCode]
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.file_entryRowChangedEvent != null)
                {
                    this.file_entryRowChangedEvent(this, new udf_image.file_entryRowChangeEvent((udf_image.file_entryRow) e.Row, e.Action));
                }
            }

            /// <summary>
            /// Same pattern as OnRowChanged, for the event raised before a change is applied.
            /// </summary>
            [DebuggerNonUserCode]
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.file_entryRowChangingEvent != null)
                {
                    this.file_entryRowChangingEvent(this, new udf_image.file_entryRowChangeEvent((udf_image.file_entryRow) e.Row, e.Action));
                }
            }

            /// <summary>
            /// Same pattern as OnRowChanged, for deletions that have already happened.
            /// </summary>
            [DebuggerNonUserCode]
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.file_entryRowDeletedEvent != null)
                {
                    this.file_entryRowDeletedEvent(this, new udf_image.file_entryRowChangeEvent((udf_image.file_entryRow) e.Row, e.Action));
                }
            }

            /// <summary>
            /// Same pattern as OnRowChanged, for the event raised before a deletion.
            /// </summary>
            [DebuggerNonUserCode]
            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.file_entryRowDeletingEvent != null)
                {
                    this.file_entryRowDeletingEvent(this, new udf_image.file_entryRowChangeEvent((udf_image.file_entryRow) e.Row, e.Action));
                }
            }

            /// <summary>
            /// Takes the row out of the collection rather than only marking it deleted.
            /// </summary>
            [DebuggerNonUserCode]
            public void Removefile_entryRow(udf_image.file_entryRow row)
            {
                this.Rows.Remove(row);
            }

            /// <summary>
            /// Builds the same schema shape as the directory table's method, except that
            /// tableTypeName is fixed to file_entryDataTable. It shares the byte-by-byte check that
            /// keeps one copy of the DataSet schema per schema set.
            /// </summary>
            [DebuggerNonUserCode]
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                XmlSchemaComplexType type = new XmlSchemaComplexType();
                XmlSchemaSequence sequence = new XmlSchemaSequence();
                udf_image udf_image = new udf_image();
                XmlSchemaAny item = new XmlSchemaAny();
                item.Namespace = "http://www.w3.org/2001/XMLSchema";
                item.MinOccurs = new decimal(0);
                item.MaxOccurs = decimal.MaxValue;
                item.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(item);
                XmlSchemaAny any2 = new XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                XmlSchemaAttribute attribute = new XmlSchemaAttribute();
                attribute.Name = "namespace";
                attribute.FixedValue = udf_image.Namespace;
                type.Attributes.Add(attribute);
                XmlSchemaAttribute attribute2 = new XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "file_entryDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                XmlSchema schemaSerializable = udf_image.GetSchemaSerializable();
                // Existing schemas are compared only when the target namespace is already in the
                // set.
                if (xs.Contains(schemaSerializable.TargetNamespace))
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        MemoryStream stream2;
                        using (stream2 = new MemoryStream())
                        {
                            schemaSerializable.Write(stream);
                            IEnumerator enumerator = xs.Schemas(schemaSerializable.TargetNamespace).GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                XmlSchema current = (XmlSchema) enumerator.Current;
                                stream2.SetLength(0L);
                                current.Write(stream2);
                                // A candidate whose serialized length differs is skipped without a
                                // byte comparison.
                                if (stream.Length == stream2.Length)
                                {
                                    stream.Position = 0L;
                                    stream2.Position = 0L;
                                    while ((stream.Position != stream.Length) && (stream.ReadByte() == stream2.ReadByte()))
                                    {
                                    }
                                    if (stream.Position == stream.Length)
                                    {
                                        return type;
                                    }
                                }
                            }
                        }
                    }
                }
                // Runs when no schema for the namespace exists yet or when none compared equal.
                xs.Add(schemaSerializable);
                return type;
            }
        }

        [Serializable, XmlSchemaProvider("GetTypedTableSchema"), GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class File_attributesDataTable : DataTable, IEnumerable
        {
            /// <summary>
            /// Cached columns that MaskColumn, File_attributes_textColumn and file_entry_IdColumn
            /// return.
            /// </summary>
            private DataColumn columnFile_attributes_text;
            private DataColumn columnfile_entry_Id;
            private DataColumn columnMask;
            /// <summary>
            /// Backing delegates for the typed attribute row events; a null field means no
            /// subscriber.
            /// </summary>
            private File_attributesRowChangeEventHandler File_attributesRowChangedEvent;
            private File_attributesRowChangeEventHandler File_attributesRowChangingEvent;
            private File_attributesRowChangeEventHandler File_attributesRowDeletedEvent;
            private File_attributesRowChangeEventHandler File_attributesRowDeletingEvent;

            /// <summary>
            /// InitClass runs between BeginInit and EndInit, so the table is complete before it is
            /// used.
            /// </summary>
            [DebuggerNonUserCode]
            public File_attributesDataTable()
            {
                this.TableName = "File_attributes";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Copies only table-level settings; a setting equal to the DataSet's value is left to
            /// follow the DataSet, and the source table must belong to a DataSet.
            /// </summary>
            [DebuggerNonUserCode]
            internal File_attributesDataTable(DataTable table)
            {
                this.TableName = table.TableName;
                if (table.CaseSensitive != table.DataSet.CaseSensitive)
                {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if (table.Locale.ToString() != table.DataSet.Locale.ToString())
                {
                    this.Locale = table.Locale;
                }
                if (table.Namespace != table.DataSet.Namespace)
                {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            /// <summary>
            /// The base constructor restores the columns; InitVars then rebinds the cached column
            /// fields.
            /// </summary>
            [DebuggerNonUserCode]
            protected File_attributesDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
            {
                this.InitVars();
            }

            [DebuggerNonUserCode]
            public DataColumn MaskColumn
            {
                get
                {
                    return this.columnMask;
                }
            }

            [DebuggerNonUserCode]
            public DataColumn File_attributes_textColumn
            {
                get
                {
                    return this.columnFile_attributes_text;
                }
            }

            /// <summary>
            /// Holds the key that links an attribute row to its file entry.
            /// </summary>
            [DebuggerNonUserCode]
            public DataColumn file_entry_IdColumn
            {
                get
                {
                    return this.columnfile_entry_Id;
                }
            }

            /// <summary>
            /// Same value as Rows.Count and hidden from property grids.
            /// </summary>
            [Browsable(false), DebuggerNonUserCode]
            public int Count
            {
                get
                {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// Casts the row at that position to File_attributesRow; an index outside 0..Count-1
            /// makes the row collection throw.
            /// </summary>
            [DebuggerNonUserCode]
            public udf_image.File_attributesRow this[int index]
            {
                get
                {
                    return (udf_image.File_attributesRow) this.Rows[index];
                }
            }

            /// <summary>
            /// The add and remove accessors lock on the table instance while they combine or remove
            /// delegates.
            /// </summary>
            public event File_attributesRowChangeEventHandler File_attributesRowChanged
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.File_attributesRowChangedEvent = (File_attributesRowChangeEventHandler) Delegate.Combine(this.File_attributesRowChangedEvent, value);
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    this.File_attributesRowChangedEvent = (File_attributesRowChangeEventHandler) Delegate.Remove(this.File_attributesRowChangedEvent, value);
                }
            }

            /// <summary>
            /// Subscribers are kept in File_attributesRowChangingEvent and are notified before a
            /// change is applied.
            /// </summary>
            public event File_attributesRowChangeEventHandler File_attributesRowChanging
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.File_attributesRowChangingEvent = (File_attributesRowChangeEventHandler) Delegate.Combine(this.File_attributesRowChangingEvent, value);
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    this.File_attributesRowChangingEvent = (File_attributesRowChangeEventHandler) Delegate.Remove(this.File_attributesRowChangingEvent, value);
                }
            }

            /// <summary>
            /// Subscribers are kept in File_attributesRowDeletingEvent and are notified before a
            /// row is deleted.
            /// </summary>
            public event File_attributesRowChangeEventHandler File_attributesRowDeleting
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.File_attributesRowDeletingEvent = (File_attributesRowChangeEventHandler) Delegate.Combine(this.File_attributesRowDeletingEvent, value);
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    this.File_attributesRowDeletingEvent = (File_attributesRowChangeEventHandler) Delegate.Remove(this.File_attributesRowDeletingEvent, value);
                }
            }
        }
    }
}
