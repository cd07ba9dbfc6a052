/*
 * A typed DataSet whose tables hold volume, partition, identifier, directory, file, extent,
 * metadata, named stream, SSIF and output records, linked from parent to child by integer key
 * columns. Most tables declared here derive from CTypedTable and describe their columns as
 * "name:type" strings, while the directory, File_attributes and Dependent_file tables build
 * DataColumn fields by hand and raise typed row events. A child table carries a hidden integer
 * column named after its parent's key column, and its Add method fills that column through
 * Key(parent, name). The DataRelation fields pair those parents and children, and the constructor
 * builds the schema inside BeginInit/EndInit before it subscribes SchemaChanged.
 */
namespace FSComp
{
	using System;
	using System.ComponentModel;
	using System.Data;

	/// <summary>
	/// The rest of the typed DataSet of udf_image.xml: its body, the tables the other files lack,
	/// the head of directoryDataTable and Dependent_fileDataTable, the tail of
	/// File_attributesDataTable, the Base_file and Dependent_file rows and the row events used.
	/// </summary>
	public partial class udf_image : DataSet
	{
		/// <summary>
		/// Each field holds one table instance; the public properties further down return these
		/// same references without creating anything, so a property yields null until its field is
		/// assigned.
		/// </summary>
		private volumeDataTable tablevolume;
		private layer_break_pointDataTable tablelayer_break_point;
		private partitionDataTable tablepartition;
		private identifierDataTable tableidentifier;
		private logical_dir_structDataTable tablelogical_dir_struct;
		private directoryDataTable tabledirectory;
		private file_entryDataTable tablefile_entry;
		private File_attributesDataTable tableFile_attributes;
		private physical_dir_structDataTable tablephysical_dir_struct;
		private fileDataTable tablefile;
		private file_extentDataTable tablefile_extent;
		private unallocated_space_bitmapDataTable tableunallocated_space_bitmap;
		private metadataDataTable tablemetadata;
		private metadata_extentDataTable tablemetadata_extent;
		private metadata_mirrorDataTable tablemetadata_mirror;
		private metadata_mirror_extentDataTable tablemetadata_mirror_extent;
		private named_streamsDataTable tablenamed_streams;
		private named_streamDataTable tablenamed_stream;
		private compressed_fileDataTable tablecompressed_file;
		private outputDataTable tableoutput;
		private alloc_logDataTable tablealloc_log;
		private Common_dataDataTable tableCommon_data;
		private UID_mapping_dataDataTable tableUID_mapping_data;
		private UID_mapping_data_extentDataTable tableUID_mapping_data_extent;
		private SSIF_infoDataTable tableSSIF_info;
		private SSIF_fileDataTable tableSSIF_file;
		private Base_fileDataTable tableBase_file;
		private Dependent_fileDataTable tableDependent_file;
		/// <summary>
		/// Each relation name joins a parent and a child table, and the pairs match the key and
		/// hidden link columns declared below, e.g. metadata.metadata_Id (key) against
		/// metadata_extent.metadata_Id (hidden link).
		/// </summary>
		private DataRelation relationlogical_dir_struct_directory, relationdirectory_file_entry, relationfile_entry_File_attributes,
			relationphysical_dir_struct_file, relationfile_file_extent, relationmetadata_metadata_extent,
			relationmetadata_mirror_metadata_mirror_extent, relationnamed_streams_named_stream,
			relationUID_mapping_data_UID_mapping_data_extent, relationSSIF_info_SSIF_file, relationSSIF_file_Base_file,
			relationSSIF_file_Dependent_file;

		/// <summary>
		/// Builds the schema between BeginInit and EndInit so that tables and relations added by
		/// InitClass are taken as one initialization.
		/// </summary>
		public udf_image()
		{
			this.BeginInit();
			this.InitClass();
			// The SchemaChanged handler is attached only after InitClass has run, so the tables
			// and relations InitClass adds do not raise it; only later changes to Tables or
			// Relations do.
			CollectionChangeEventHandler schemaChangedHandler = new CollectionChangeEventHandler(this.SchemaChanged);
			base.Tables.CollectionChanged += schemaChangedHandler;
			base.Relations.CollectionChanged += schemaChangedHandler;
			this.EndInit();
		}

		/// <summary>
		/// Forwards to the InitVars overload, always passing true.
		/// </summary>
		internal void InitVars()
		{
			this.InitVars(true);
		}

		/// <summary>
		/// Plain read-only accessors: each returns its table field as stored.
		/// </summary>
		public volumeDataTable volume { get { return this.tablevolume; } }
		public layer_break_pointDataTable layer_break_point { get { return this.tablelayer_break_point; } }
		public partitionDataTable partition { get { return this.tablepartition; } }
		public identifierDataTable identifier { get { return this.tableidentifier; } }
		public logical_dir_structDataTable logical_dir_struct { get { return this.tablelogical_dir_struct; } }
		public directoryDataTable directory { get { return this.tabledirectory; } }
		public file_entryDataTable file_entry { get { return this.tablefile_entry; } }
		public File_attributesDataTable File_attributes { get { return this.tableFile_attributes; } }
		public physical_dir_structDataTable physical_dir_struct { get { return this.tablephysical_dir_struct; } }
		public fileDataTable file { get { return this.tablefile; } }
		public metadataDataTable metadata { get { return this.tablemetadata; } }
		public metadata_extentDataTable metadata_extent { get { return this.tablemetadata_extent; } }
		public metadata_mirrorDataTable metadata_mirror { get { return this.tablemetadata_mirror; } }
		public metadata_mirror_extentDataTable metadata_mirror_extent { get { return this.tablemetadata_mirror_extent; } }
		public outputDataTable output { get { return this.tableoutput; } }
		public alloc_logDataTable alloc_log { get { return this.tablealloc_log; } }
		public Common_dataDataTable Common_data { get { return this.tableCommon_data; } }
		public UID_mapping_dataDataTable UID_mapping_data { get { return this.tableUID_mapping_data; } }
		public UID_mapping_data_extentDataTable UID_mapping_data_extent { get { return this.tableUID_mapping_data_extent; } }
		public SSIF_infoDataTable SSIF_info { get { return this.tableSSIF_info; } }
		public SSIF_fileDataTable SSIF_file { get { return this.tableSSIF_file; } }
		public Base_fileDataTable Base_file { get { return this.tableBase_file; } }
		public Dependent_fileDataTable Dependent_file { get { return this.tableDependent_file; } }

		/// <summary>
		/// Handler signatures for the typed row events of the hand-written tables; the sender is
		/// the table and the event object pairs the typed row with its DataRowAction.
		/// </summary>
		public delegate void directoryRowChangeEventHandler(object sender, directoryRowChangeEvent e);
		public delegate void file_entryRowChangeEventHandler(object sender, file_entryRowChangeEvent e);
		public delegate void File_attributesRowChangeEventHandler(object sender, File_attributesRowChangeEvent e);
		public delegate void Dependent_fileRowChangeEventHandler(object sender, Dependent_fileRowChangeEvent e);

		/// <summary>
		/// Each event class only forwards the typed row and the action to CRowChangeEvent&lt;T&gt;,
		/// so handlers get the row already cast to its row class instead of a plain DataRow.
		/// </summary>
		public class directoryRowChangeEvent : CRowChangeEvent<directoryRow> { public directoryRowChangeEvent(directoryRow row, DataRowAction action) : base(row, action) { } }
		public class file_entryRowChangeEvent : CRowChangeEvent<file_entryRow> { public file_entryRowChangeEvent(file_entryRow row, DataRowAction action) : base(row, action) { } }
		public class File_attributesRowChangeEvent : CRowChangeEvent<File_attributesRow> { public File_attributesRowChangeEvent(File_attributesRow row, DataRowAction action) : base(row, action) { } }
		public class Dependent_fileRowChangeEvent : CRowChangeEvent<Dependent_fileRow> { public Dependent_fileRowChangeEvent(Dependent_fileRow row, DataRowAction action) : base(row, action) { } }

		public partial class directoryDataTable
		{
			/// <summary>
			/// directory_Id and logical_dir_struct_Id follow the Id naming of the key and link
			/// columns that relationdirectory_file_entry and relationlogical_dir_struct_directory
			/// join.
			/// </summary>
			private DataColumn columnfile_id;
			private DataColumn columndirectory_Id;
			private DataColumn columnlogical_dir_struct_Id;
			/// <summary>
			/// Backing delegates for the four typed row events; each stays null while no handler is
			/// subscribed.
			/// </summary>
			private directoryRowChangeEventHandler directoryRowChangedEvent, directoryRowChangingEvent, directoryRowDeletedEvent, directoryRowDeletingEvent;

			/// <summary>
			/// TableName is set before the columns are built, and InitClass runs between BeginInit
			/// and EndInit so its column additions are applied as one initialization.
			/// </summary>
			public directoryDataTable()
			{
				this.TableName = "directory";
				this.BeginInit();
				this.InitClass();
				this.EndInit();
			}
		}

		public partial class File_attributesDataTable
		{

			/// <summary>
			/// NewRow goes through the NewRowFromBuilder override below, so the cast to
			/// File_attributesRow cannot fail; the returned row is detached until
			/// AddFile_attributesRow adds it.
			/// </summary>
			public File_attributesRow NewFile_attributesRow()
			{
				return (File_attributesRow)this.NewRow();
			}

			/// <summary>
			/// Adding the row raises the RowChanging and RowChanged overrides below;
			/// DataRowCollection.Add throws if the row already belongs to this or another table.
			/// </summary>
			public void AddFile_attributesRow(File_attributesRow row)
			{
				this.Rows.Add(row);
			}

			/// <summary>
			/// Walks the underlying Rows collection, so items come out as DataRow objects that
			/// callers cast to File_attributesRow.
			/// </summary>
			public virtual System.Collections.IEnumerator GetEnumerator()
			{
				return this.Rows.GetEnumerator();
			}

			/// <summary>
			/// Builds the three columns in a fixed order: Mask becomes an XML attribute,
			/// File_attributes_text the element's text, and file_entry_Id a hidden link column.
			/// </summary>
			private void InitClass()
			{
				// MappingType.Attribute writes Mask as an attribute of each File_attributes
				// element rather than as a child element.
				this.columnMask = new DataColumn("Mask", typeof(uint), null, MappingType.Attribute);
				base.Columns.Add(this.columnMask);
				// MappingType.SimpleContent makes this uint the text of the File_attributes
				// element itself; DataSet allows at most one such column per table, and that table
				// may have no element-mapped columns.
				this.columnFile_attributes_text = new DataColumn("File_attributes_text", typeof(uint), null, MappingType.SimpleContent);
				base.Columns.Add(this.columnFile_attributes_text);
				// Hidden columns are left out of the XML; this int value links each row to its
				// file_entry parent, matching relationfile_entry_File_attributes.
				this.columnfile_entry_Id = new DataColumn("file_entry_Id", typeof(int), null, MappingType.Hidden);
				base.Columns.Add(this.columnfile_entry_Id);
				this.columnMask.Namespace = "";
			}

			/// <summary>
			/// Rebinds the three column fields by name to columns already present in Columns,
			/// adding nothing; a name that is not found leaves its field null, since the string
			/// indexer returns null.
			/// </summary>
			internal void InitVars()
			{
				this.columnMask = base.Columns["Mask"];
				this.columnFile_attributes_text = base.Columns["File_attributes_text"];
				this.columnfile_entry_Id = base.Columns["file_entry_Id"];
			}

			/// <summary>
			/// DataTable creates every row of this table through this override, which is what makes
			/// the typed casts in NewFile_attributesRow and the event overrides hold.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new File_attributesRow(builder);
			}

			/// <summary>
			/// Tells DataTable which row class to use, and must agree with the class
			/// NewRowFromBuilder builds.
			/// </summary>
			protected override Type GetRowType()
			{
				return typeof(File_attributesRow);
			}

			/// <summary>
			/// Each override runs the base DataTable event first and then raises the typed event
			/// only when a handler is subscribed, wrapping the same row and action.
			/// </summary>
			protected override void OnRowChanged(DataRowChangeEventArgs e) { base.OnRowChanged(e); if (this.File_attributesRowChangedEvent != null) this.File_attributesRowChangedEvent(this, new File_attributesRowChangeEvent((File_attributesRow)e.Row, e.Action)); }
			protected override void OnRowChanging(DataRowChangeEventArgs e) { base.OnRowChanging(e); if (this.File_attributesRowChangingEvent != null) this.File_attributesRowChangingEvent(this, new File_attributesRowChangeEvent((File_attributesRow)e.Row, e.Action)); }
			protected override void OnRowDeleted(DataRowChangeEventArgs e) { base.OnRowDeleted(e); if (this.File_attributesRowDeletedEvent != null) this.File_attributesRowDeletedEvent(this, new File_attributesRowChangeEvent((File_attributesRow)e.Row, e.Action)); }
			protected override void OnRowDeleting(DataRowChangeEventArgs e) { base.OnRowDeleting(e); if (this.File_attributesRowDeletingEvent != null) this.File_attributesRowDeletingEvent(this, new File_attributesRowChangeEvent((File_attributesRow)e.Row, e.Action)); }
		}

		public partial class Dependent_fileDataTable
		{
			/// <summary>
			/// file_id is the row's own value; SSIF_file_Id is the link to the parent SSIF_file
			/// row, the same link Base_file keeps as a hidden column.
			/// </summary>
			private DataColumn columnfile_id;
			private DataColumn columnSSIF_file_Id;
			/// <summary>
			/// Backing delegates for the typed Dependent_file events; each is null until a handler
			/// subscribes.
			/// </summary>
			private Dependent_fileRowChangeEventHandler Dependent_fileRowChangingEvent, Dependent_fileRowChangedEvent, Dependent_fileRowDeletingEvent, Dependent_fileRowDeletedEvent;

			/// <summary>
			/// Same construction order as the directory table: name first, then InitClass inside
			/// BeginInit/EndInit.
			/// </summary>
			public Dependent_fileDataTable()
			{
				this.TableName = "Dependent_file";
				this.BeginInit();
				this.InitClass();
				this.EndInit();
			}

			/// <summary>
			/// Exposes the link column so callers can filter or join Dependent_file rows by their
			/// SSIF_file parent.
			/// </summary>
			public DataColumn SSIF_file_IdColumn { get { return this.columnSSIF_file_Id; } }
		}

		/// <summary>
		/// Column specs are "name:type[:flag]" strings read by CTypedTable; the Add methods in this
		/// file show u columns taking uint, s columns string and d columns DateTime. Here one uint
		/// column, sectors: AddvolumeRow(2048) adds a row whose sectors is 2048 and returns it
		/// typed.
		/// </summary>
		public class volumeDataTable : CTypedTable<volumeRow>
		{
			public volumeDataTable() : base("volume", "sectors:u") { }
			public DataColumn sectorsColumn { get { return this.Columns["sectors"]; } }
			public volumeRow AddvolumeRow(uint sectors) { return this.AddRow(sectors); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new volumeRow(builder); }
		}

		public class layer_break_pointDataTable : CTypedTable<layer_break_pointRow>
		{
			/// <summary>
			/// A single uint column, LBN, so each row stores one LBN value.
			/// </summary>
			public layer_break_pointDataTable() : base("layer_break_point", "LBN:u") { }
			public DataColumn LBNColumn { get { return this.Columns["LBN"]; } }
			public layer_break_pointRow Addlayer_break_pointRow(uint LBN) { return this.AddRow(LBN); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new layer_break_pointRow(builder); }
		}

		public class partitionDataTable : CTypedTable<partitionRow>
		{
			/// <summary>
			/// A single uint column, access_type, filled by AddpartitionRow.
			/// </summary>
			public partitionDataTable() : base("partition", "access_type:u") { }
			public DataColumn access_typeColumn { get { return this.Columns["access_type"]; } }
			public partitionRow AddpartitionRow(uint access_type) { return this.AddRow(access_type); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new partitionRow(builder); }
		}

		public class identifierDataTable : CTypedTable<identifierRow>
		{
			/// <summary>
			/// Eight columns in this order: seven strings and Recording_date_time as a DateTime;
			/// rows are created as identifierRow by the override below.
			/// </summary>
			public identifierDataTable() : base("identifier", "volume_id:s", "volume_set_id:s", "application_id:s", "implementation_id:s",
				"implementation_use:s", "logical_volume_id:s", "file_set_id:s", "Recording_date_time:d") { }
			public DataColumn volume_idColumn { get { return this.Columns["volume_id"]; } }
			public DataColumn volume_set_idColumn { get { return this.Columns["volume_set_id"]; } }
			public DataColumn application_idColumn { get { return this.Columns["application_id"]; } }
			public DataColumn implementation_idColumn { get { return this.Columns["implementation_id"]; } }
			public DataColumn implementation_useColumn { get { return this.Columns["implementation_use"]; } }
			public DataColumn logical_volume_idColumn { get { return this.Columns["logical_volume_id"]; } }
			public DataColumn file_set_idColumn { get { return this.Columns["file_set_id"]; } }
			public DataColumn Recording_date_timeColumn { get { return this.Columns["Recording_date_time"]; } }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new identifierRow(builder); }
		}

		public class logical_dir_structDataTable : CTypedTable<logical_dir_structRow>
		{
			/// <summary>
			/// Holds only a key column (flag k), which other tables reference through their hidden
			/// logical_dir_struct_Id column.
			/// </summary>
			public logical_dir_structDataTable() : base("logical_dir_struct", "logical_dir_struct_Id:i:k") { }
			public DataColumn logical_dir_struct_IdColumn { get { return this.Columns["logical_dir_struct_Id"]; } }
			/// <summary>
			/// The explicit array makes the single null reach AddRow as the one value for the key
			/// column; passing null on its own would hand AddRow a null array instead.
			/// </summary>
			public logical_dir_structRow Addlogical_dir_structRow() { return this.AddRow(new object[] { null }); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new logical_dir_structRow(builder); }
		}

		public class physical_dir_structDataTable : CTypedTable<physical_dir_structRow>
		{
			/// <summary>
			/// Same key-only shape as logical_dir_struct; file rows point at it through their
			/// hidden physical_dir_struct_Id column.
			/// </summary>
			public physical_dir_structDataTable() : base("physical_dir_struct", "physical_dir_struct_Id:i:k") { }
			public DataColumn physical_dir_struct_IdColumn { get { return this.Columns["physical_dir_struct_Id"]; } }
			public physical_dir_structRow Addphysical_dir_structRow() { return this.AddRow(new object[] { null }); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new physical_dir_structRow(builder); }
		}

		public class fileDataTable : CTypedTable<fileRow>
		{
			/// <summary>
			/// Columns in order: file_id, file_path, the table's own key file_Id_0, and the hidden
			/// link physical_dir_struct_Id to the parent physical_dir_struct row.
			/// </summary>
			public fileDataTable() : base("file", "file_id:u:r", "file_path:s", "file_Id_0:i:k", "physical_dir_struct_Id:i:h") { }
			public DataColumn file_idColumn { get { return this.Columns["file_id"]; } }
			public DataColumn file_pathColumn { get { return this.Columns["file_path"]; } }
			public DataColumn file_Id_0Column { get { return this.Columns["file_Id_0"]; } }
			public DataColumn physical_dir_struct_IdColumn { get { return this.Columns["physical_dir_struct_Id"]; } }
			/// <summary>
			/// Values follow column order: AddfileRow(7, "dir/a", p) stores 7 and "dir/a", passes
			/// null for the key file_Id_0, and takes the link value from Key(p,
			/// "physical_dir_struct_Id").
			/// </summary>
			public fileRow AddfileRow(uint file_id, string file_path, physical_dir_structRow parent) { return this.AddRow(file_id, file_path, null, Key(parent, "physical_dir_struct_Id")); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new fileRow(builder); }
		}

		public class file_extentDataTable : CTypedTable<file_extentRow>
		{
			/// <summary>
			/// Child of file: the hidden file_Id_0 column names the file table's key column, which
			/// is the pair relationfile_file_extent joins.
			/// </summary>
			public file_extentDataTable() : base("file_extent", "LBN:u", "extent_length:u", "offset_in_source_file:l", "is_SSIF_only:b", "file_Id_0:i:h") { }
			public DataColumn LBNColumn { get { return this.Columns["LBN"]; } }
			public DataColumn extent_lengthColumn { get { return this.Columns["extent_length"]; } }
			public DataColumn offset_in_source_fileColumn { get { return this.Columns["offset_in_source_file"]; } }
			public DataColumn is_SSIF_onlyColumn { get { return this.Columns["is_SSIF_only"]; } }
			public DataColumn file_Id_0Column { get { return this.Columns["file_Id_0"]; } }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new file_extentRow(builder); }
		}

		public class unallocated_space_bitmapDataTable : CTypedTable<unallocated_space_bitmapRow>
		{
			/// <summary>
			/// A single uint LBN column per row.
			/// </summary>
			public unallocated_space_bitmapDataTable() : base("unallocated_space_bitmap", "LBN:u") { }
			public DataColumn LBNColumn { get { return this.Columns["LBN"]; } }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new unallocated_space_bitmapRow(builder); }
		}

		public class metadataDataTable : CTypedTable<metadataRow>
		{
			/// <summary>
			/// file_entry_LBN plus the table's own key metadata_Id, which metadata_extent rows
			/// point back to.
			/// </summary>
			public metadataDataTable() : base("metadata", "file_entry_LBN:u", "metadata_Id:i:k") { }
			public DataColumn file_entry_LBNColumn { get { return this.Columns["file_entry_LBN"]; } }
			public DataColumn metadata_IdColumn { get { return this.Columns["metadata_Id"]; } }
			/// <summary>
			/// Passes null for the key column: AddmetadataRow(500) supplies the values (500, null).
			/// </summary>
			public metadataRow AddmetadataRow(uint file_entry_LBN) { return this.AddRow(file_entry_LBN, null); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new metadataRow(builder); }
		}

		public class metadata_extentDataTable : CTypedTable<metadata_extentRow>
		{
			/// <summary>
			/// Child of metadata through the hidden metadata_Id column, holding one LBN and length
			/// pair per row.
			/// </summary>
			public metadata_extentDataTable() : base("metadata_extent", "LBN:u", "extent_length:u", "metadata_Id:i:h") { }
			public DataColumn LBNColumn { get { return this.Columns["LBN"]; } }
			public DataColumn extent_lengthColumn { get { return this.Columns["extent_length"]; } }
			public DataColumn metadata_IdColumn { get { return this.Columns["metadata_Id"]; } }
			/// <summary>
			/// Addmetadata_extentRow(10, 4, m) supplies (10, 4, Key(m, "metadata_Id")), tying the
			/// extent to row m.
			/// </summary>
			public metadata_extentRow Addmetadata_extentRow(uint LBN, uint extent_length, metadataRow parent) { return this.AddRow(LBN, extent_length, Key(parent, "metadata_Id")); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new metadata_extentRow(builder); }
		}

		public class metadata_mirrorDataTable : CTypedTable<metadata_mirrorRow>
		{
			/// <summary>
			/// Same shape as metadata: one uint plus its own key metadata_mirror_Id for its extents
			/// to reference.
			/// </summary>
			public metadata_mirrorDataTable() : base("metadata_mirror", "file_entry_LBN:u", "metadata_mirror_Id:i:k") { }
			public DataColumn file_entry_LBNColumn { get { return this.Columns["file_entry_LBN"]; } }
			public DataColumn metadata_mirror_IdColumn { get { return this.Columns["metadata_mirror_Id"]; } }
			/// <summary>
			/// The key column gets null, as in AddmetadataRow.
			/// </summary>
			public metadata_mirrorRow Addmetadata_mirrorRow(uint file_entry_LBN) { return this.AddRow(file_entry_LBN, null); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new metadata_mirrorRow(builder); }
		}

		public class metadata_mirror_extentDataTable : CTypedTable<metadata_mirror_extentRow>
		{
			/// <summary>
			/// Child of metadata_mirror through the hidden metadata_mirror_Id column, with the same
			/// LBN and length columns as metadata_extent.
			/// </summary>
			public metadata_mirror_extentDataTable() : base("metadata_mirror_extent", "LBN:u", "extent_length:u", "metadata_mirror_Id:i:h") { }
			public DataColumn LBNColumn { get { return this.Columns["LBN"]; } }
			public DataColumn extent_lengthColumn { get { return this.Columns["extent_length"]; } }
			public DataColumn metadata_mirror_IdColumn { get { return this.Columns["metadata_mirror_Id"]; } }
			/// <summary>
			/// The last value comes from Key with the parent row and the parent's key column name.
			/// </summary>
			public metadata_mirror_extentRow Addmetadata_mirror_extentRow(uint LBN, uint extent_length, metadata_mirrorRow parent) { return this.AddRow(LBN, extent_length, Key(parent, "metadata_mirror_Id")); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new metadata_mirror_extentRow(builder); }
		}

		public class named_streamsDataTable : CTypedTable<named_streamsRow>
		{
			/// <summary>
			/// Key-only table; named_stream rows reference it through their hidden named_streams_Id
			/// column.
			/// </summary>
			public named_streamsDataTable() : base("named_streams", "named_streams_Id:i:k") { }
			public DataColumn named_streams_IdColumn { get { return this.Columns["named_streams_Id"]; } }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new named_streamsRow(builder); }
		}

		public class named_streamDataTable : CTypedTable<named_streamRow>
		{
			/// <summary>
			/// Five value columns (two uint ids/addresses, two strings, one uint length) plus the
			/// hidden named_streams_Id link to the parent named_streams row.
			/// </summary>
			public named_streamDataTable() : base("named_stream", "file_id:u", "file_name:s", "file_path:s", "LBN:u", "extent_length:u", "named_streams_Id:i:h") { }
			public DataColumn file_idColumn { get { return this.Columns["file_id"]; } }
			public DataColumn file_nameColumn { get { return this.Columns["file_name"]; } }
			public DataColumn file_pathColumn { get { return this.Columns["file_path"]; } }
			public DataColumn LBNColumn { get { return this.Columns["LBN"]; } }
			public DataColumn extent_lengthColumn { get { return this.Columns["extent_length"]; } }
			public DataColumn named_streams_IdColumn { get { return this.Columns["named_streams_Id"]; } }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new named_streamRow(builder); }
		}

		public class compressed_fileDataTable : CTypedTable<compressed_fileRow>
		{
			/// <summary>
			/// Two uint columns, LSNss and LSNse, and the string original_file_name, in that order.
			/// </summary>
			public compressed_fileDataTable() : base("compressed_file", "LSNss:u", "LSNse:u", "original_file_name:s") { }
			public DataColumn LSNssColumn { get { return this.Columns["LSNss"]; } }
			public DataColumn LSNseColumn { get { return this.Columns["LSNse"]; } }
			public DataColumn original_file_nameColumn { get { return this.Columns["original_file_name"]; } }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new compressed_fileRow(builder); }
		}

		public class outputDataTable : CTypedTable<outputRow>
		{
			/// <summary>
			/// Six string columns: three file names and, in the same order, a digest string for
			/// each.
			/// </summary>
			public outputDataTable() : base("output", "Filename_Image:s", "Filename_Image0:s", "Filename_Image1:s", "Filename_Image_digest:s",
				"Filename_Image0_digest:s", "Filename_Image1_digest:s") { }
			public DataColumn Filename_ImageColumn { get { return this.Columns["Filename_Image"]; } }
			public DataColumn Filename_Image0Column { get { return this.Columns["Filename_Image0"]; } }
			public DataColumn Filename_Image1Column { get { return this.Columns["Filename_Image1"]; } }
			public DataColumn Filename_Image_digestColumn { get { return this.Columns["Filename_Image_digest"]; } }
			public DataColumn Filename_Image0_digestColumn { get { return this.Columns["Filename_Image0_digest"]; } }
			public DataColumn Filename_Image1_digestColumn { get { return this.Columns["Filename_Image1_digest"]; } }
			/// <summary>
			/// Arguments map one to one onto the six columns in declaration order, so swapping two
			/// strings stores them under the wrong columns with no error.
			/// </summary>
			public outputRow AddoutputRow(string Filename_Image, string Filename_Image0, string Filename_Image1, string Filename_Image_digest,
				string Filename_Image0_digest, string Filename_Image1_digest)
			{
				return this.AddRow(Filename_Image, Filename_Image0, Filename_Image1, Filename_Image_digest, Filename_Image0_digest, Filename_Image1_digest);
			}
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new outputRow(builder); }
		}

		public class alloc_logDataTable : CTypedTable<alloc_logRow>
		{
			/// <summary>
			/// Three uint lengths in the order logical volume, metadata file, unallocated space
			/// bitmap.
			/// </summary>
			public alloc_logDataTable() : base("alloc_log", "logical_volume_length:u", "metadata_file_length:u", "unallocated_space_bitmap_length:u") { }
			public DataColumn logical_volume_lengthColumn { get { return this.Columns["logical_volume_length"]; } }
			public DataColumn metadata_file_lengthColumn { get { return this.Columns["metadata_file_length"]; } }
			public DataColumn unallocated_space_bitmap_lengthColumn { get { return this.Columns["unallocated_space_bitmap_length"]; } }
			public alloc_logRow Addalloc_logRow(uint logical_volume_length, uint metadata_file_length, uint unallocated_space_bitmap_length)
			{
				// Values go in the same order as the column specs.
				return this.AddRow(logical_volume_length, metadata_file_length, unallocated_space_bitmap_length);
			}
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new alloc_logRow(builder); }
		}

		public class Common_dataDataTable : CTypedTable<Common_dataRow>
		{
			/// <summary>
			/// One DateTime column; AddCommon_dataRow stores the given value as is.
			/// </summary>
			public Common_dataDataTable() : base("Common_data", "Common_date_time:d") { }
			public DataColumn Common_date_timeColumn { get { return this.Columns["Common_date_time"]; } }
			public Common_dataRow AddCommon_dataRow(DateTime Common_date_time) { return this.AddRow(Common_date_time); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Common_dataRow(builder); }
		}

		public class UID_mapping_dataDataTable : CTypedTable<UID_mapping_dataRow>
		{
			/// <summary>
			/// Key-only parent for UID_mapping_data_extent rows.
			/// </summary>
			public UID_mapping_dataDataTable() : base("UID_mapping_data", "UID_mapping_data_Id:i:k") { }
			public DataColumn UID_mapping_data_IdColumn { get { return this.Columns["UID_mapping_data_Id"]; } }
			/// <summary>
			/// Wrapped in an array so the single null is the key column's value, as in
			/// Addlogical_dir_structRow.
			/// </summary>
			public UID_mapping_dataRow AddUID_mapping_dataRow() { return this.AddRow(new object[] { null }); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new UID_mapping_dataRow(builder); }
		}

		public class UID_mapping_data_extentDataTable : CTypedTable<UID_mapping_data_extentRow>
		{
			/// <summary>
			/// Child of UID_mapping_data through the hidden UID_mapping_data_Id column, one LBN and
			/// length per row.
			/// </summary>
			public UID_mapping_data_extentDataTable() : base("UID_mapping_data_extent", "LBN:u", "extent_length:u", "UID_mapping_data_Id:i:h") { }
			public DataColumn LBNColumn { get { return this.Columns["LBN"]; } }
			public DataColumn extent_lengthColumn { get { return this.Columns["extent_length"]; } }
			public DataColumn UID_mapping_data_IdColumn { get { return this.Columns["UID_mapping_data_Id"]; } }
			public UID_mapping_data_extentRow AddUID_mapping_data_extentRow(uint LBN, uint extent_length, UID_mapping_dataRow parent)
			{
				// The link value comes from Key on the parent row's UID_mapping_data_Id column.
				return this.AddRow(LBN, extent_length, Key(parent, "UID_mapping_data_Id"));
			}
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new UID_mapping_data_extentRow(builder); }
		}

		public class SSIF_infoDataTable : CTypedTable<SSIF_infoRow>
		{
			/// <summary>
			/// Key-only root of the SSIF tables: SSIF_file rows link to it, and Base_file and
			/// Dependent_file link to SSIF_file.
			/// </summary>
			public SSIF_infoDataTable() : base("SSIF_info", "SSIF_info_Id:i:k") { }
			public DataColumn SSIF_info_IdColumn { get { return this.Columns["SSIF_info_Id"]; } }
			public SSIF_infoRow AddSSIF_infoRow() { return this.AddRow(new object[] { null }); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SSIF_infoRow(builder); }
		}

		public class SSIF_fileDataTable : CTypedTable<SSIF_fileRow>
		{
			/// <summary>
			/// Columns in order: file_id, the table's own key SSIF_file_Id, and the hidden link
			/// SSIF_info_Id to the parent SSIF_info row.
			/// </summary>
			public SSIF_fileDataTable() : base("SSIF_file", "file_id:u:r", "SSIF_file_Id:i:k", "SSIF_info_Id:i:h") { }
			public DataColumn file_idColumn { get { return this.Columns["file_id"]; } }
			public DataColumn SSIF_file_IdColumn { get { return this.Columns["SSIF_file_Id"]; } }
			public DataColumn SSIF_info_IdColumn { get { return this.Columns["SSIF_info_Id"]; } }
			/// <summary>
			/// AddSSIF_fileRow(3, s) supplies (3, null, Key(s, "SSIF_info_Id")): the middle null is
			/// the row's own key column.
			/// </summary>
			public SSIF_fileRow AddSSIF_fileRow(uint file_id, SSIF_infoRow parent) { return this.AddRow(file_id, null, Key(parent, "SSIF_info_Id")); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SSIF_fileRow(builder); }
		}

		public class Base_fileDataTable : CTypedTable<Base_fileRow>
		{
			/// <summary>
			/// file_id plus the hidden SSIF_file_Id link; this spec declares no key column of its
			/// own, so no table here references Base_file rows.
			/// </summary>
			public Base_fileDataTable() : base("Base_file", "file_id:u:a", "SSIF_file_Id:i:h") { }
			public DataColumn SSIF_file_IdColumn { get { return this.Columns["SSIF_file_Id"]; } }
			/// <summary>
			/// Base_file rows hang under an SSIF_file row through Key(parent, "SSIF_file_Id").
			/// </summary>
			public Base_fileRow AddBase_fileRow(uint file_id, SSIF_fileRow parent) { return this.AddRow(file_id, Key(parent, "SSIF_file_Id")); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Base_fileRow(builder); }
		}

		/// <summary>
		/// Row class built only by Base_fileDataTable.NewRowFromBuilder; the internal constructor
		/// keeps code outside this assembly from creating one directly.
		/// </summary>
		public class Base_fileRow : CTypedRow
		{
			internal Base_fileRow(DataRowBuilder rb) : base(rb) { }
		}

		/// <summary>
		/// Row class for Dependent_file, likewise built from a DataRowBuilder through an internal
		/// constructor.
		/// </summary>
		public class Dependent_fileRow : CTypedRow
		{
			internal Dependent_fileRow(DataRowBuilder rb) : base(rb) { }
		}
	}
}
