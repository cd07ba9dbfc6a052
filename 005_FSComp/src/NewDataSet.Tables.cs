/*
 * Builds the typed DataSet for the FS descriptor XML in code instead of loading a schema.
 * InitClass adds 21 typed tables and then links them with 20 nested relations, read as parent and
 * child pairs from s_nesting. Each table subclass passes its column specs to CTypedTable and
 * overrides NewRowFromBuilder, so rows created in it are the typed row classes declared further
 * down. Readers start from the table properties and walk down the tree through the Get...Rows
 * methods. Those methods find their children by relation names, so each name must match one that
 * InitClass builds from s_nesting.
 */
namespace FSComp
{
	using System;
	using System.Data;

	/// <summary>
	/// The rest of the typed DataSet of the FS descriptor XML (root element FSDescriptor): its
	/// body with the tables and nested relations the reader uses, the rows the other files lack,
	/// the head of directoryRow and the row events the delegates name. The CP_Info,
	/// SonyCMF_CP_Info, CPS_File, ApplicationInfo, ForBDCMFCreator and BDCMF_CP_Info elements are
	/// not read, so only their row types exist.
	/// </summary>
	public partial class NewDataSet : DataSet
	{
		// Parent and child table of each nested relation, named "<parent>_<child>".
		private static readonly string[] s_nesting = {
			"FSDescriptor", "Volume", "FSDescriptor", "Logical_dir_struct", "Logical_dir_struct", "directory",
			"directory", "File_entry", "File_entry", "File_attributes", "FSDescriptor", "Physical_dir_struct",
			"Physical_dir_struct", "Sequence_unit", "Sequence_unit", "Sequence_File_ID", "Physical_dir_struct", "Interleaved_unit",
			"Interleaved_unit", "Interleaved_File_ID", "FSDescriptor", "Metadata_mirror", "FSDescriptor", "Layer_break",
			"Layer_break", "M2TSFile", "FSDescriptor", "Layer_Info", "FSDescriptor", "FS_OutputFilename",
			"FS_OutputFilename", "SonyCMF_Filename", "FS_OutputFilename", "BDCMF_Filename", "FSDescriptor", "Seamless_connection_unit",
			"Seamless_connection_unit", "Previous", "Previous", "Current_File_ID" };

		/// <summary>
		/// InitClass runs between BeginInit and EndInit, so the tables, constraints and relations
		/// are all in place before the DataSet is used. A new instance has the full schema but no
		/// rows.
		/// </summary>
		public NewDataSet()
		{
			this.BeginInit();
			this.InitClass();
			this.EndInit();
		}

		/// <summary>
		/// All tables are added before the relation loop because the loop looks tables up by name.
		/// If a name in s_nesting matched no added table, Tables[name] would return null and the
		/// constructor would throw a NullReferenceException.
		/// </summary>
		private void InitClass()
		{
			this.DataSetName = "NewDataSet";
			// With an empty Namespace, table and column elements are matched as XML names without
			// a namespace.
			this.Namespace = "";
			// The foreign keys added below are enforced. A child row whose non-null parent id
			// matches no parent row violates them.
			this.EnforceConstraints = true;
			// FSDescriptor is the one table that never appears as a child in s_nesting. Each of
			// the other 20 tables added here appears as a child exactly once, so the relations
			// form a single tree under FSDescriptor.
			base.Tables.Add(new FSDescriptorDataTable());
			base.Tables.Add(new VolumeDataTable());
			base.Tables.Add(new Logical_dir_structDataTable());
			base.Tables.Add(new directoryDataTable());
			base.Tables.Add(new File_entryDataTable());
			base.Tables.Add(new File_attributesDataTable());
			base.Tables.Add(new Physical_dir_structDataTable());
			base.Tables.Add(new Sequence_unitDataTable());
			base.Tables.Add(new Sequence_File_IDDataTable());
			base.Tables.Add(new Interleaved_unitDataTable());
			base.Tables.Add(new Interleaved_File_IDDataTable());
			base.Tables.Add(new Metadata_mirrorDataTable());
			base.Tables.Add(new Layer_breakDataTable());
			base.Tables.Add(new M2TSFileDataTable());
			base.Tables.Add(new Layer_InfoDataTable());
			base.Tables.Add(new FS_OutputFilenameDataTable());
			base.Tables.Add(new SonyCMF_FilenameDataTable());
			base.Tables.Add(new BDCMF_FilenameDataTable());
			base.Tables.Add(new Seamless_connection_unitDataTable());
			base.Tables.Add(new PreviousDataTable());
			base.Tables.Add(new Current_File_IDDataTable());
			// Each nested relation joins parent.<Parent>_Id to child.<Parent>_Id, like the ones
			// ReadXmlSchema makes from nested elements.
			for (int i = 0; i < s_nesting.Length; i += 2)
			{
				// Entries are read two at a time: i is the parent and i + 1 is the child. For
				// example, i = 4 gives "Logical_dir_struct" and "directory". The array must keep
				// an even length, or the last child read runs past its end.
				string parent = s_nesting[i];
				string child = s_nesting[i + 1];
				// This name is the string the row accessors pass to Children. For example,
				// FS_OutputFilenameRow asks for "FS_OutputFilename_SonyCMF_Filename". Renaming a
				// table here without changing the accessor breaks that lookup.
				string name = parent + "_" + child;
				// The key column is named after the parent table, for example "directory_Id" in
				// directory. The child must carry a column with exactly that name, as File_entry
				// does; a missing column would be null and make the constraint constructor throw.
				DataColumn key = base.Tables[parent].Columns[parent + "_Id"];
				ForeignKeyConstraint fkc = new ForeignKeyConstraint(name, key, base.Tables[child].Columns[parent + "_Id"]);
				base.Tables[child].Constraints.Add(fkc);
				// With None, AcceptChanges or RejectChanges on a parent row does not carry over to
				// its child rows.
				fkc.AcceptRejectRule = AcceptRejectRule.None;
				// Deleting a parent row deletes its children, and changing a parent id rewrites
				// the id in its children. Either way the nested tree never keeps rows that point
				// at a vanished parent.
				fkc.DeleteRule = Rule.Cascade;
				fkc.UpdateRule = Rule.Cascade;
				// createConstraints is false because the matching foreign key was added to the
				// child just above. The relation only records the link and does not build a second
				// constraint.
				DataRelation relation = new DataRelation(name, key, base.Tables[child].Columns[parent + "_Id"], false);
				// A nested relation makes ReadXml treat child elements inside a parent element as
				// child rows and fill in the parent's id. WriteXml writes them back inside that
				// parent.
				relation.Nested = true;
				// Relations.Add rejects a repeated name. Every parent and child pair in s_nesting
				// is distinct, so each built name is unique.
				this.Relations.Add(relation);
			}
		}

		/// <summary>
		/// Each property finds its table by name and casts it to the class added in InitClass.
		/// Tables without a property here, such as directory, are reached through their parent
		/// rows, for example GetdirectoryRows.
		/// </summary>
		public FSDescriptorDataTable FSDescriptor { get { return (FSDescriptorDataTable)base.Tables["FSDescriptor"]; } }
		public VolumeDataTable Volume { get { return (VolumeDataTable)base.Tables["Volume"]; } }
		public Logical_dir_structDataTable Logical_dir_struct { get { return (Logical_dir_structDataTable)base.Tables["Logical_dir_struct"]; } }
		public Physical_dir_structDataTable Physical_dir_struct { get { return (Physical_dir_structDataTable)base.Tables["Physical_dir_struct"]; } }
		public Metadata_mirrorDataTable Metadata_mirror { get { return (Metadata_mirrorDataTable)base.Tables["Metadata_mirror"]; } }
		public Layer_breakDataTable Layer_break { get { return (Layer_breakDataTable)base.Tables["Layer_break"]; } }
		public M2TSFileDataTable M2TSFile { get { return (M2TSFileDataTable)base.Tables["M2TSFile"]; } }
		public Layer_InfoDataTable Layer_Info { get { return (Layer_InfoDataTable)base.Tables["Layer_Info"]; } }
		public FS_OutputFilenameDataTable FS_OutputFilename { get { return (FS_OutputFilenameDataTable)base.Tables["FS_OutputFilename"]; } }
		public Seamless_connection_unitDataTable Seamless_connection_unit { get { return (Seamless_connection_unitDataTable)base.Tables["Seamless_connection_unit"]; } }

		public class FSDescriptorDataTable : CTypedTable<FSDescriptorRow>
		{
			/// <summary>
			/// The text before the first colon of each spec is the column name that the row getters
			/// and the column properties pass to the indexers. FSDescriptor_Id is the key that
			/// eight relations point at: Volume, Logical_dir_struct, Physical_dir_struct,
			/// Metadata_mirror, Layer_break, Layer_Info, FS_OutputFilename and
			/// Seamless_connection_unit.
			/// </summary>
			public FSDescriptorDataTable() : base("FSDescriptor", "Common_date_time:d", "FSDescriptor_Id:i:k") { }
			/// <summary>
			/// DataTable calls this for every new row, including rows that ReadXml creates. The
			/// override makes those rows FSDescriptorRow objects, which the typed casts elsewhere
			/// rely on.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new FSDescriptorRow(builder); }
		}

		public class VolumeDataTable : CTypedTable<VolumeRow>
		{
			/// <summary>
			/// Volume has FSDescriptor_Id but no Volume_Id column. It can only be a leaf; a
			/// relation naming it as parent would find no key column.
			/// </summary>
			public VolumeDataTable() : base("Volume", "Volume_ID:s", "Volume_Set_ID:s", "Application_ID:s", "Implementation_ID:s", "Implementation_Use:s",
				"Logical_Volume_ID:s", "File_Set_ID:s", "Recording_date_time:d", "FSDescriptor_Id:i:h") { }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new VolumeRow(builder); }
		}

		public class Logical_dir_structDataTable : CTypedTable<Logical_dir_structRow>
		{
			/// <summary>
			/// Logical_dir_struct carries its own id, which directory rows point back to, and the
			/// FSDescriptor id of its parent.
			/// </summary>
			public Logical_dir_structDataTable() : base("Logical_dir_struct", "Logical_dir_struct_Id:i:k", "FSDescriptor_Id:i:h") { }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Logical_dir_structRow(builder); }
		}

		public class directoryDataTable : CTypedTable<directoryRow>
		{
			/// <summary>
			/// directory sits between Logical_dir_struct and File_entry. Its directory_Id is the
			/// key that File_entry rows carry.
			/// </summary>
			public directoryDataTable() : base("directory", "File_ID:u:r", "directory_Id:i:k", "Logical_dir_struct_Id:i:h") { }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new directoryRow(builder); }
		}

		public class File_entryDataTable : CTypedTable<File_entryRow>
		{
			/// <summary>
			/// File_entry links to its directory through directory_Id. It is itself the parent of
			/// File_attributes through File_entry_Id.
			/// </summary>
			public File_entryDataTable() : base("File_entry", "File_ID:u:r", "Filename:s:r", "Sourcepath:s", "is_dir:b:r", "TS_Intermediatefile_dir:s",
				"Creation_date_time:d", "Modification_date_time:d", "Access_date_time:d", "File_entry_Id:i:k", "directory_Id:i:h") { }
			/// <summary>
			/// Each column property looks the column up by name on every call. DataColumnCollection
			/// returns null, not an exception, for a name that differs from the constructor's spec.
			/// </summary>
			public DataColumn File_IDColumn { get { return this.Columns["File_ID"]; } }
			public DataColumn FilenameColumn { get { return this.Columns["Filename"]; } }
			public DataColumn SourcepathColumn { get { return this.Columns["Sourcepath"]; } }
			public DataColumn is_dirColumn { get { return this.Columns["is_dir"]; } }
			public DataColumn TS_Intermediatefile_dirColumn { get { return this.Columns["TS_Intermediatefile_dir"]; } }
			public DataColumn Creation_date_timeColumn { get { return this.Columns["Creation_date_time"]; } }
			public DataColumn Modification_date_timeColumn { get { return this.Columns["Modification_date_time"]; } }
			public DataColumn Access_date_timeColumn { get { return this.Columns["Access_date_time"]; } }
			public DataColumn File_entry_IdColumn { get { return this.Columns["File_entry_Id"]; } }
			public DataColumn directory_IdColumn { get { return this.Columns["directory_Id"]; } }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new File_entryRow(builder); }
		}

		public class File_attributesDataTable : CTypedTable<File_attributesRow>
		{
			/// <summary>
			/// File_attributes has no id of its own, so it is a leaf under File_entry.
			/// </summary>
			public File_attributesDataTable() : base("File_attributes", "Mask:u:a", "File_attributes_text:u:t", "File_entry_Id:i:h") { }
			public DataColumn MaskColumn { get { return this.Columns["Mask"]; } }
			public DataColumn File_attributes_textColumn { get { return this.Columns["File_attributes_text"]; } }
			public DataColumn File_entry_IdColumn { get { return this.Columns["File_entry_Id"]; } }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new File_attributesRow(builder); }
		}

		public class Physical_dir_structDataTable : CTypedTable<Physical_dir_structRow>
		{
			public Physical_dir_structDataTable() : base("Physical_dir_struct", "Physical_dir_struct_Id:i:k", "FSDescriptor_Id:i:h") { }
			public DataColumn Physical_dir_struct_IdColumn { get { return this.Columns["Physical_dir_struct_Id"]; } }
			public DataColumn FSDescriptor_IdColumn { get { return this.Columns["FSDescriptor_Id"]; } }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Physical_dir_structRow(builder); }
		}

		public class Sequence_unitDataTable : CTypedTable<Sequence_unitRow>
		{
			/// <summary>
			/// Sequence_unit is a child of Physical_dir_struct. Its own id is the key of its
			/// Sequence_File_ID children.
			/// </summary>
			public Sequence_unitDataTable() : base("Sequence_unit", "Group_ID:u:a", "Type:s", "Sequence_unit_Id:i:k", "Physical_dir_struct_Id:i:h") { }
			public DataColumn Group_IDColumn { get { return this.Columns["Group_ID"]; } }
			public DataColumn TypeColumn { get { return this.Columns["Type"]; } }
			public DataColumn Sequence_unit_IdColumn { get { return this.Columns["Sequence_unit_Id"]; } }
			public DataColumn Physical_dir_struct_IdColumn { get { return this.Columns["Physical_dir_struct_Id"]; } }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Sequence_unitRow(builder); }
		}

		public class Sequence_File_IDDataTable : CTypedTable<Sequence_File_IDRow>
		{
			/// <summary>
			/// Sequence_File_ID has no id of its own and ends the sequence branch.
			/// </summary>
			public Sequence_File_IDDataTable() : base("Sequence_File_ID", "Seq_ID:u:a", "Sequence_File_ID_text:u:t", "Sequence_unit_Id:i:h") { }
			public DataColumn Seq_IDColumn { get { return this.Columns["Seq_ID"]; } }
			public DataColumn Sequence_File_ID_textColumn { get { return this.Columns["Sequence_File_ID_text"]; } }
			public DataColumn Sequence_unit_IdColumn { get { return this.Columns["Sequence_unit_Id"]; } }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Sequence_File_IDRow(builder); }
		}

		public class Interleaved_unitDataTable : CTypedTable<Interleaved_unitRow>
		{
			/// <summary>
			/// Interleaved_unit has the same shape as Sequence_unit, with Seamless_Angle_Change
			/// instead of Type. Its children are the Interleaved_File_ID rows.
			/// </summary>
			public Interleaved_unitDataTable() : base("Interleaved_unit", "Group_ID:u:a", "Seamless_Angle_Change:b", "Interleaved_unit_Id:i:k", "Physical_dir_struct_Id:i:h") { }
			public DataColumn Group_IDColumn { get { return this.Columns["Group_ID"]; } }
			public DataColumn Seamless_Angle_ChangeColumn { get { return this.Columns["Seamless_Angle_Change"]; } }
			public DataColumn Interleaved_unit_IdColumn { get { return this.Columns["Interleaved_unit_Id"]; } }
			public DataColumn Physical_dir_struct_IdColumn { get { return this.Columns["Physical_dir_struct_Id"]; } }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Interleaved_unitRow(builder); }
		}

		public class Interleaved_File_IDDataTable : CTypedTable<Interleaved_File_IDRow>
		{
			public Interleaved_File_IDDataTable() : base("Interleaved_File_ID", "Seq_ID:u:a", "Interleaved_File_ID_text:u:t", "Interleaved_unit_Id:i:h") { }
			public DataColumn Seq_IDColumn { get { return this.Columns["Seq_ID"]; } }
			public DataColumn Interleaved_File_ID_textColumn { get { return this.Columns["Interleaved_File_ID_text"]; } }
			public DataColumn Interleaved_unit_IdColumn { get { return this.Columns["Interleaved_unit_Id"]; } }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Interleaved_File_IDRow(builder); }
		}

		public class Metadata_mirrorDataTable : CTypedTable<Metadata_mirrorRow>
		{
			/// <summary>
			/// Metadata_mirror has no id column and hangs directly under FSDescriptor.
			/// </summary>
			public Metadata_mirrorDataTable() : base("Metadata_mirror", "mirror_before_File_ID:u:r", "FSDescriptor_Id:i:h") { }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Metadata_mirrorRow(builder); }
		}

		public class Layer_breakDataTable : CTypedTable<Layer_breakRow>
		{
			/// <summary>
			/// Layer_break is the parent of M2TSFile rows through Layer_break_Id.
			/// </summary>
			public Layer_breakDataTable() : base("Layer_break", "break_before_File_ID:u", "Layer_break_Id:i:k", "FSDescriptor_Id:i:h") { }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Layer_breakRow(builder); }
		}

		public class M2TSFileDataTable : CTypedTable<M2TSFileRow>
		{
			/// <summary>
			/// M2TSFile rows hang under Layer_break and have no id of their own.
			/// </summary>
			public M2TSFileDataTable() : base("M2TSFile", "File_ID:u:r", "stc_id:u:r", "Layer_break_PTS:u:r", "Permission_scope:u", "Layer_break_Id:i:h") { }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new M2TSFileRow(builder); }
		}

		public class Layer_InfoDataTable : CTypedTable<Layer_InfoRow>
		{
			public Layer_InfoDataTable() : base("Layer_Info", "Layer_max_size:u:r", "FSDescriptor_Id:i:h") { }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Layer_InfoRow(builder); }
		}

		public class FS_OutputFilenameDataTable : CTypedTable<FS_OutputFilenameRow>
		{
			/// <summary>
			/// FS_OutputFilename_Id links this table to both SonyCMF_Filename and BDCMF_Filename.
			/// Two relations share this one key column.
			/// </summary>
			public FS_OutputFilenameDataTable() : base("FS_OutputFilename", "IMAGE:s", "IMAGE_0:s", "IMAGE_1:s", "MDC_IMAGE:s", "MDC_IMAGE_0:s", "MDC_IMAGE_1:s",
				"UCD:s", "UCD_0:s", "UCD_1:s", "File_addr_map:s:r", "PIC_info_mux:s:r", "FS_Intermediatefile_dir:s:r", "FS_OutputFilename_Id:i:k", "FSDescriptor_Id:i:h") { }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new FS_OutputFilenameRow(builder); }
		}

		public class SonyCMF_FilenameDataTable : CTypedTable<SonyCMF_FilenameRow>
		{
			public SonyCMF_FilenameDataTable() : base("SonyCMF_Filename", "CPTBL:s", "CPTBL_0:s", "CPTBL_1:s", "FS_OutputFilename_Id:i:h") { }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SonyCMF_FilenameRow(builder); }
		}

		public class BDCMF_FilenameDataTable : CTypedTable<BDCMF_FilenameRow>
		{
			public BDCMF_FilenameDataTable() : base("BDCMF_Filename", "BDCMF:s:r", "FAI:s:r", "FS_OutputFilename_Id:i:h") { }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BDCMF_FilenameRow(builder); }
		}

		public class Seamless_connection_unitDataTable : CTypedTable<Seamless_connection_unitRow>
		{
			/// <summary>
			/// Seamless_connection_unit heads a three-level chain: Seamless_connection_unit, then
			/// Previous, then Current_File_ID. Each level is keyed by its own id.
			/// </summary>
			public Seamless_connection_unitDataTable() : base("Seamless_connection_unit", "Seamless_connection_unit_Id:i:k", "FSDescriptor_Id:i:h") { }
			public DataColumn Seamless_connection_unit_IdColumn { get { return this.Columns["Seamless_connection_unit_Id"]; } }
			public DataColumn FSDescriptor_IdColumn { get { return this.Columns["FSDescriptor_Id"]; } }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Seamless_connection_unitRow(builder); }
		}

		public class PreviousDataTable : CTypedTable<PreviousRow>
		{
			public PreviousDataTable() : base("Previous", "File_ID:u:r", "Previous_Id:i:k", "Seamless_connection_unit_Id:i:h") { }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PreviousRow(builder); }
		}

		public class Current_File_IDDataTable : CTypedTable<Current_File_IDRow>
		{
			public Current_File_IDDataTable() : base("Current_File_ID", "Current_File_ID_text:u:t", "Previous_Id:i:h") { }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Current_File_IDRow(builder); }
		}

		public class FSDescriptorRow : CTypedRow
		{
			internal FSDescriptorRow(DataRowBuilder rb) : base(rb) { }
			/// <summary>
			/// Callers can test IsCommon_date_timeNull before reading the date, since the XML may
			/// leave the column unset.
			/// </summary>
			public DateTime Common_date_time { get { return this.Get<DateTime>("Common_date_time"); } }
			public bool IsCommon_date_timeNull() { return this.IsNull("Common_date_time"); }
		}

		public class VolumeRow : CTypedRow
		{
			internal VolumeRow(DataRowBuilder rb) : base(rb) { }
			public string Volume_ID { get { return this.Get<string>("Volume_ID"); } }
			public string Volume_Set_ID { get { return this.Get<string>("Volume_Set_ID"); } }
			public string Application_ID { get { return this.Get<string>("Application_ID"); } }
			public string Implementation_ID { get { return this.Get<string>("Implementation_ID"); } }
			public string Implementation_Use { get { return this.Get<string>("Implementation_Use"); } }
			public string Logical_Volume_ID { get { return this.Get<string>("Logical_Volume_ID"); } }
			public string File_Set_ID { get { return this.Get<string>("File_Set_ID"); } }
			public DateTime Recording_date_time { get { return this.Get<DateTime>("Recording_date_time"); } }
			public bool IsRecording_date_timeNull() { return this.IsNull("Recording_date_time"); }
		}

		public class Logical_dir_structRow : CTypedRow
		{
			internal Logical_dir_structRow(DataRowBuilder rb) : base(rb) { }
			/// <summary>
			/// Returns the directory rows linked to this row through the relation that InitClass
			/// built from the "Logical_dir_struct" and "directory" entries.
			/// </summary>
			public directoryRow[] GetdirectoryRows() { return this.Children<directoryRow>("Logical_dir_struct_directory"); }
		}

		public partial class directoryRow
		{
			internal directoryRow(DataRowBuilder rb) : base(rb) { }
			/// <summary>
			/// This unboxes the raw column value directly, so it works only when the stored value
			/// is a boxed uint. A DBNull value throws InvalidCastException.
			/// </summary>
			public uint File_ID { get { return (uint)this["File_ID"]; } }
		}

		public class Metadata_mirrorRow : CTypedRow
		{
			internal Metadata_mirrorRow(DataRowBuilder rb) : base(rb) { }
			public uint mirror_before_File_ID { get { return this.Get<uint>("mirror_before_File_ID"); } }
		}

		public class Layer_breakRow : CTypedRow
		{
			internal Layer_breakRow(DataRowBuilder rb) : base(rb) { }
			public uint break_before_File_ID { get { return this.Get<uint>("break_before_File_ID"); } }
			public bool Isbreak_before_File_IDNull() { return this.IsNull("break_before_File_ID"); }
		}

		public class M2TSFileRow : CTypedRow
		{
			internal M2TSFileRow(DataRowBuilder rb) : base(rb) { }
			public uint File_ID { get { return this.Get<uint>("File_ID"); } }
			public uint stc_id { get { return this.Get<uint>("stc_id"); } }
			public uint Layer_break_PTS { get { return this.Get<uint>("Layer_break_PTS"); } }
			public uint Permission_scope { get { return this.Get<uint>("Permission_scope"); } }
			public bool IsPermission_scopeNull() { return this.IsNull("Permission_scope"); }
		}

		public class Layer_InfoRow : CTypedRow
		{
			internal Layer_InfoRow(DataRowBuilder rb) : base(rb) { }
			public uint Layer_max_size { get { return this.Get<uint>("Layer_max_size"); } }
		}

		public class FS_OutputFilenameRow : CTypedRow
		{
			internal FS_OutputFilenameRow(DataRowBuilder rb) : base(rb) { }
			/// <summary>
			/// The setters write through the DataRow indexer, so the value is checked against the
			/// column's type. UCD, UCD_0, UCD_1 and FS_Intermediatefile_dir have getters only.
			/// </summary>
			public string IMAGE { get { return this.Get<string>("IMAGE"); } set { this["IMAGE"] = value; } }
			public string IMAGE_0 { get { return this.Get<string>("IMAGE_0"); } set { this["IMAGE_0"] = value; } }
			public string IMAGE_1 { get { return this.Get<string>("IMAGE_1"); } set { this["IMAGE_1"] = value; } }
			public string MDC_IMAGE { get { return this.Get<string>("MDC_IMAGE"); } set { this["MDC_IMAGE"] = value; } }
			public string MDC_IMAGE_0 { get { return this.Get<string>("MDC_IMAGE_0"); } set { this["MDC_IMAGE_0"] = value; } }
			public string MDC_IMAGE_1 { get { return this.Get<string>("MDC_IMAGE_1"); } set { this["MDC_IMAGE_1"] = value; } }
			public string UCD { get { return this.Get<string>("UCD"); } }
			public string UCD_0 { get { return this.Get<string>("UCD_0"); } }
			public string UCD_1 { get { return this.Get<string>("UCD_1"); } }
			public string File_addr_map { get { return this.Get<string>("File_addr_map"); } set { this["File_addr_map"] = value; } }
			public string PIC_info_mux { get { return this.Get<string>("PIC_info_mux"); } set { this["PIC_info_mux"] = value; } }
			public string FS_Intermediatefile_dir { get { return this.Get<string>("FS_Intermediatefile_dir"); } }
			/// <summary>
			/// Each Is...Null pairs with the getter of the same column, so a caller can tell an
			/// unset file name from one that is present.
			/// </summary>
			public bool IsIMAGENull() { return this.IsNull("IMAGE"); }
			public bool IsIMAGE_0Null() { return this.IsNull("IMAGE_0"); }
			public bool IsIMAGE_1Null() { return this.IsNull("IMAGE_1"); }
			public bool IsMDC_IMAGENull() { return this.IsNull("MDC_IMAGE"); }
			public bool IsMDC_IMAGE_0Null() { return this.IsNull("MDC_IMAGE_0"); }
			public bool IsMDC_IMAGE_1Null() { return this.IsNull("MDC_IMAGE_1"); }
			public bool IsUCDNull() { return this.IsNull("UCD"); }
			public bool IsUCD_0Null() { return this.IsNull("UCD_0"); }
			public bool IsUCD_1Null() { return this.IsNull("UCD_1"); }
			/// <summary>
			/// Both child lookups start from the same FS_OutputFilename_Id but use different
			/// relation names. Each returns only its own table's rows.
			/// </summary>
			public SonyCMF_FilenameRow[] GetSonyCMF_FilenameRows() { return this.Children<SonyCMF_FilenameRow>("FS_OutputFilename_SonyCMF_Filename"); }
			public BDCMF_FilenameRow[] GetBDCMF_FilenameRows() { return this.Children<BDCMF_FilenameRow>("FS_OutputFilename_BDCMF_Filename"); }
		}

		public class SonyCMF_FilenameRow : CTypedRow
		{
			internal SonyCMF_FilenameRow(DataRowBuilder rb) : base(rb) { }
			public string CPTBL { get { return this.Get<string>("CPTBL"); } }
			public string CPTBL_0 { get { return this.Get<string>("CPTBL_0"); } }
			public string CPTBL_1 { get { return this.Get<string>("CPTBL_1"); } }
			public bool IsCPTBLNull() { return this.IsNull("CPTBL"); }
			public bool IsCPTBL_0Null() { return this.IsNull("CPTBL_0"); }
			public bool IsCPTBL_1Null() { return this.IsNull("CPTBL_1"); }
		}

		public class BDCMF_FilenameRow : CTypedRow
		{
			internal BDCMF_FilenameRow(DataRowBuilder rb) : base(rb) { }
			public string BDCMF { get { return this.Get<string>("BDCMF"); } }
			public string FAI { get { return this.Get<string>("FAI"); } }
		}

		public class PreviousRow : CTypedRow
		{
			internal PreviousRow(DataRowBuilder rb) : base(rb) { }
			public uint File_ID { get { return this.Get<uint>("File_ID"); } }
			/// <summary>
			/// Returns the Current_File_ID rows nested under this Previous row.
			/// </summary>
			public Current_File_IDRow[] GetCurrent_File_IDRows() { return this.Children<Current_File_IDRow>("Previous_Current_File_ID"); }
		}

		public class Current_File_IDRow : CTypedRow
		{
			internal Current_File_IDRow(DataRowBuilder rb) : base(rb) { }
			public uint Current_File_ID_text { get { return this.Get<uint>("Current_File_ID_text"); } }
		}

		/// <summary>
		/// These row types have constructors only and expose no columns.
		/// </summary>
		public class CP_InfoRow : CTypedRow { internal CP_InfoRow(DataRowBuilder rb) : base(rb) { } }
		public class SonyCMF_CP_InfoRow : CTypedRow { internal SonyCMF_CP_InfoRow(DataRowBuilder rb) : base(rb) { } }
		public class CPS_FileRow : CTypedRow { internal CPS_FileRow(DataRowBuilder rb) : base(rb) { } }
		public class ApplicationInfoRow : CTypedRow { internal ApplicationInfoRow(DataRowBuilder rb) : base(rb) { } }
		public class ForBDCMFCreatorRow : CTypedRow { internal ForBDCMFCreatorRow(DataRowBuilder rb) : base(rb) { } }
		public class BDCMF_CP_InfoRow : CTypedRow { internal BDCMF_CP_InfoRow(DataRowBuilder rb) : base(rb) { } }

		/// <summary>
		/// Each event class only pairs a typed row with its DataRowAction and hands both to the
		/// base class.
		/// </summary>
		public class VolumeRowChangeEvent : CRowChangeEvent<VolumeRow> { public VolumeRowChangeEvent(VolumeRow row, DataRowAction action) : base(row, action) { } }
		public class FSDescriptorRowChangeEvent : CRowChangeEvent<FSDescriptorRow> { public FSDescriptorRowChangeEvent(FSDescriptorRow row, DataRowAction action) : base(row, action) { } }
		public class directoryRowChangeEvent : CRowChangeEvent<directoryRow> { public directoryRowChangeEvent(directoryRow row, DataRowAction action) : base(row, action) { } }
		public class File_attributesRowChangeEvent : CRowChangeEvent<File_attributesRow> { public File_attributesRowChangeEvent(File_attributesRow row, DataRowAction action) : base(row, action) { } }
		public class File_entryRowChangeEvent : CRowChangeEvent<File_entryRow> { public File_entryRowChangeEvent(File_entryRow row, DataRowAction action) : base(row, action) { } }
		public class Logical_dir_structRowChangeEvent : CRowChangeEvent<Logical_dir_structRow> { public Logical_dir_structRowChangeEvent(Logical_dir_structRow row, DataRowAction action) : base(row, action) { } }
		public class Physical_dir_structRowChangeEvent : CRowChangeEvent<Physical_dir_structRow> { public Physical_dir_structRowChangeEvent(Physical_dir_structRow row, DataRowAction action) : base(row, action) { } }
		public class Sequence_File_IDRowChangeEvent : CRowChangeEvent<Sequence_File_IDRow> { public Sequence_File_IDRowChangeEvent(Sequence_File_IDRow row, DataRowAction action) : base(row, action) { } }
		public class Sequence_unitRowChangeEvent : CRowChangeEvent<Sequence_unitRow> { public Sequence_unitRowChangeEvent(Sequence_unitRow row, DataRowAction action) : base(row, action) { } }
		public class ApplicationInfoRowChangeEvent : CRowChangeEvent<ApplicationInfoRow> { public ApplicationInfoRowChangeEvent(ApplicationInfoRow row, DataRowAction action) : base(row, action) { } }
		public class ForBDCMFCreatorRowChangeEvent : CRowChangeEvent<ForBDCMFCreatorRow> { public ForBDCMFCreatorRowChangeEvent(ForBDCMFCreatorRow row, DataRowAction action) : base(row, action) { } }
	}
}
