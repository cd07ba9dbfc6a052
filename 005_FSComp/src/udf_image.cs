/*
 * Builds and maintains the schema of a typed DataSet: 28 tables, tied together by 12 parent–child
 * links that each exist twice, once as a cascading foreign-key constraint and once as a nested
 * relation. InitClass creates the dataset-level settings, every table, the constraints and the
 * relations, in that order, because each constraint and relation takes column objects from tables
 * that must already be in the set. InitVars does no building. It looks each table and relation up
 * again by name in the base collections and stores it in the matching typed field, and it can also
 * ask every table to rebind its columns. SchemaChanged ties the two together by calling the
 * parameterless InitVars overload whenever something is removed from a collection, so the typed
 * fields do not keep pointing at objects that have left the set. The ShouldSerialize methods all
 * return false.
 */
namespace FSComp {
    
    using System;
    
    
    public partial class udf_image : global::System.Data.DataSet {
        /// <summary>
        /// Rebinds every typed table field and then every relation field from the base collections,
        /// using names that must match the ones InitClass used. The initTable flag chooses between
        /// two depths. When it is false, only the dataset's own fields are reassigned. When it is
        /// true, each table found is also told to rebind its column fields, which matters after the
        /// table objects themselves have been replaced.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars(bool initTable) {
            // The string indexer returns null when no table has the name "volume", so the field
            // becomes null; a null cast to a class type stays null. A table that has that name but
            // is not a volumeDataTable makes the cast throw InvalidCastException instead.
            this.tablevolume = ((volumeDataTable)(base.Tables["volume"]));
            // The null check lets a table that is absent from the set, for example after its
            // removal, be skipped rather than dereferenced. With initTable false the column fields
            // inside each table are left exactly as they were.
            if ((initTable == true)) {
                if ((this.tablevolume != null)) {
                    this.tablevolume.InitVars();
                }
            }
            this.tablelayer_break_point = ((layer_break_pointDataTable)(base.Tables["layer_break_point"]));
            if ((initTable == true)) {
                if ((this.tablelayer_break_point != null)) {
                    this.tablelayer_break_point.InitVars();
                }
            }
            this.tablepartition = ((partitionDataTable)(base.Tables["partition"]));
            if ((initTable == true)) {
                if ((this.tablepartition != null)) {
                    this.tablepartition.InitVars();
                }
            }
            this.tableidentifier = ((identifierDataTable)(base.Tables["identifier"]));
            if ((initTable == true)) {
                if ((this.tableidentifier != null)) {
                    this.tableidentifier.InitVars();
                }
            }
            // Each lookup in this method stands alone, so the order of the blocks does not matter
            // here; parent tables such as logical_dir_struct need no binding before their
            // children.
            this.tablelogical_dir_struct = ((logical_dir_structDataTable)(base.Tables["logical_dir_struct"]));
            if ((initTable == true)) {
                if ((this.tablelogical_dir_struct != null)) {
                    this.tablelogical_dir_struct.InitVars();
                }
            }
            this.tabledirectory = ((directoryDataTable)(base.Tables["directory"]));
            if ((initTable == true)) {
                if ((this.tabledirectory != null)) {
                    this.tabledirectory.InitVars();
                }
            }
            this.tablefile_entry = ((file_entryDataTable)(base.Tables["file_entry"]));
            if ((initTable == true)) {
                if ((this.tablefile_entry != null)) {
                    this.tablefile_entry.InitVars();
                }
            }
            this.tableFile_attributes = ((File_attributesDataTable)(base.Tables["File_attributes"]));
            if ((initTable == true)) {
                if ((this.tableFile_attributes != null)) {
                    this.tableFile_attributes.InitVars();
                }
            }
            this.tablephysical_dir_struct = ((physical_dir_structDataTable)(base.Tables["physical_dir_struct"]));
            if ((initTable == true)) {
                if ((this.tablephysical_dir_struct != null)) {
                    this.tablephysical_dir_struct.InitVars();
                }
            }
            this.tablefile = ((fileDataTable)(base.Tables["file"]));
            if ((initTable == true)) {
                if ((this.tablefile != null)) {
                    this.tablefile.InitVars();
                }
            }
            this.tablefile_extent = ((file_extentDataTable)(base.Tables["file_extent"]));
            if ((initTable == true)) {
                if ((this.tablefile_extent != null)) {
                    this.tablefile_extent.InitVars();
                }
            }
            // Table names are spelled with the same case as in InitClass; File_attributes and
            // Common_data keep their capitals, so a rename in one method must be copied to the
            // other.
            this.tableunallocated_space_bitmap = ((unallocated_space_bitmapDataTable)(base.Tables["unallocated_space_bitmap"]));
            if ((initTable == true)) {
                if ((this.tableunallocated_space_bitmap != null)) {
                    this.tableunallocated_space_bitmap.InitVars();
                }
            }
            this.tablemetadata = ((metadataDataTable)(base.Tables["metadata"]));
            if ((initTable == true)) {
                if ((this.tablemetadata != null)) {
                    this.tablemetadata.InitVars();
                }
            }
            this.tablemetadata_extent = ((metadata_extentDataTable)(base.Tables["metadata_extent"]));
            if ((initTable == true)) {
                if ((this.tablemetadata_extent != null)) {
                    this.tablemetadata_extent.InitVars();
                }
            }
            this.tablemetadata_mirror = ((metadata_mirrorDataTable)(base.Tables["metadata_mirror"]));
            if ((initTable == true)) {
                if ((this.tablemetadata_mirror != null)) {
                    this.tablemetadata_mirror.InitVars();
                }
            }
            this.tablemetadata_mirror_extent = ((metadata_mirror_extentDataTable)(base.Tables["metadata_mirror_extent"]));
            if ((initTable == true)) {
                if ((this.tablemetadata_mirror_extent != null)) {
                    this.tablemetadata_mirror_extent.InitVars();
                }
            }
            this.tablenamed_streams = ((named_streamsDataTable)(base.Tables["named_streams"]));
            if ((initTable == true)) {
                if ((this.tablenamed_streams != null)) {
                    this.tablenamed_streams.InitVars();
                }
            }
            this.tablenamed_stream = ((named_streamDataTable)(base.Tables["named_stream"]));
            if ((initTable == true)) {
                if ((this.tablenamed_stream != null)) {
                    this.tablenamed_stream.InitVars();
                }
            }
            this.tablecompressed_file = ((compressed_fileDataTable)(base.Tables["compressed_file"]));
            if ((initTable == true)) {
                if ((this.tablecompressed_file != null)) {
                    this.tablecompressed_file.InitVars();
                }
            }
            // output and alloc_log follow the same pattern as the rest; the null check applies to
            // them as to every table.
            this.tableoutput = ((outputDataTable)(base.Tables["output"]));
            if ((initTable == true)) {
                if ((this.tableoutput != null)) {
                    this.tableoutput.InitVars();
                }
            }
            this.tablealloc_log = ((alloc_logDataTable)(base.Tables["alloc_log"]));
            if ((initTable == true)) {
                if ((this.tablealloc_log != null)) {
                    this.tablealloc_log.InitVars();
                }
            }
            this.tableCommon_data = ((Common_dataDataTable)(base.Tables["Common_data"]));
            if ((initTable == true)) {
                if ((this.tableCommon_data != null)) {
                    this.tableCommon_data.InitVars();
                }
            }
            this.tableUID_mapping_data = ((UID_mapping_dataDataTable)(base.Tables["UID_mapping_data"]));
            if ((initTable == true)) {
                if ((this.tableUID_mapping_data != null)) {
                    this.tableUID_mapping_data.InitVars();
                }
            }
            this.tableUID_mapping_data_extent = ((UID_mapping_data_extentDataTable)(base.Tables["UID_mapping_data_extent"]));
            if ((initTable == true)) {
                if ((this.tableUID_mapping_data_extent != null)) {
                    this.tableUID_mapping_data_extent.InitVars();
                }
            }
            this.tableSSIF_info = ((SSIF_infoDataTable)(base.Tables["SSIF_info"]));
            if ((initTable == true)) {
                if ((this.tableSSIF_info != null)) {
                    this.tableSSIF_info.InitVars();
                }
            }
            this.tableSSIF_file = ((SSIF_fileDataTable)(base.Tables["SSIF_file"]));
            if ((initTable == true)) {
                if ((this.tableSSIF_file != null)) {
                    this.tableSSIF_file.InitVars();
                }
            }
            this.tableBase_file = ((Base_fileDataTable)(base.Tables["Base_file"]));
            if ((initTable == true)) {
                if ((this.tableBase_file != null)) {
                    this.tableBase_file.InitVars();
                }
            }
            this.tableDependent_file = ((Dependent_fileDataTable)(base.Tables["Dependent_file"]));
            if ((initTable == true)) {
                if ((this.tableDependent_file != null)) {
                    this.tableDependent_file.InitVars();
                }
            }
            // Relations are rebound after all tables and whether or not initTable is set. As with
            // tables, a name that is not in the relation collection leaves its field null rather
            // than throwing.
            this.relationlogical_dir_struct_directory = this.Relations["logical_dir_struct_directory"];
            this.relationdirectory_file_entry = this.Relations["directory_file_entry"];
            this.relationfile_entry_File_attributes = this.Relations["file_entry_File_attributes"];
            this.relationphysical_dir_struct_file = this.Relations["physical_dir_struct_file"];
            this.relationfile_file_extent = this.Relations["file_file_extent"];
            this.relationmetadata_metadata_extent = this.Relations["metadata_metadata_extent"];
            this.relationmetadata_mirror_metadata_mirror_extent = this.Relations["metadata_mirror_metadata_mirror_extent"];
            this.relationnamed_streams_named_stream = this.Relations["named_streams_named_stream"];
            // Each relation name here must match the name given in InitClass character for
            // character; a mismatch leaves the field null without any error at this point.
            this.relationUID_mapping_data_UID_mapping_data_extent = this.Relations["UID_mapping_data_UID_mapping_data_extent"];
            this.relationSSIF_info_SSIF_file = this.Relations["SSIF_info_SSIF_file"];
            this.relationSSIF_file_Base_file = this.Relations["SSIF_file_Base_file"];
            this.relationSSIF_file_Dependent_file = this.Relations["SSIF_file_Dependent_file"];
        }

        /// <summary>
        /// Sets the dataset properties, creates and adds all 28 tables, attaches one foreign key
        /// per link to the child table, and then registers the matching relations. The steps must
        /// stay in this order: constraints and relations reference column objects, and those
        /// columns have to belong to tables that are already in this set.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitClass() {
            // DataSetName and Namespace become the root element name and the XML namespace when
            // the DataSet reads or writes XML. An empty Prefix writes that namespace without a
            // prefix.
            this.DataSetName = "udf_image";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/XMLSchema.xsd";
            // With EnforceConstraints true, every foreign key added below is checked as rows
            // change. A child row whose id matches no parent row throws, while a child whose id
            // column is DBNull passes the check.
            this.EnforceConstraints = true;
            // IncludeSchema makes ISerializable serialization carry the full table, column and
            // constraint schema along with the data.
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            // Tables are added in the same order as they are listed in InitVars. Each table must
            // be in base.Tables before any constraint or relation below uses its columns.
            this.tablevolume = new volumeDataTable();
            base.Tables.Add(this.tablevolume);
            this.tablelayer_break_point = new layer_break_pointDataTable();
            base.Tables.Add(this.tablelayer_break_point);
            this.tablepartition = new partitionDataTable();
            base.Tables.Add(this.tablepartition);
            this.tableidentifier = new identifierDataTable();
            base.Tables.Add(this.tableidentifier);
            this.tablelogical_dir_struct = new logical_dir_structDataTable();
            base.Tables.Add(this.tablelogical_dir_struct);
            this.tabledirectory = new directoryDataTable();
            base.Tables.Add(this.tabledirectory);
            this.tablefile_entry = new file_entryDataTable();
            base.Tables.Add(this.tablefile_entry);
            this.tableFile_attributes = new File_attributesDataTable();
            base.Tables.Add(this.tableFile_attributes);
            this.tablephysical_dir_struct = new physical_dir_structDataTable();
            base.Tables.Add(this.tablephysical_dir_struct);
            this.tablefile = new fileDataTable();
            base.Tables.Add(this.tablefile);
            this.tablefile_extent = new file_extentDataTable();
            base.Tables.Add(this.tablefile_extent);
            this.tableunallocated_space_bitmap = new unallocated_space_bitmapDataTable();
            base.Tables.Add(this.tableunallocated_space_bitmap);
            this.tablemetadata = new metadataDataTable();
            base.Tables.Add(this.tablemetadata);
            this.tablemetadata_extent = new metadata_extentDataTable();
            base.Tables.Add(this.tablemetadata_extent);
            this.tablemetadata_mirror = new metadata_mirrorDataTable();
            base.Tables.Add(this.tablemetadata_mirror);
            this.tablemetadata_mirror_extent = new metadata_mirror_extentDataTable();
            base.Tables.Add(this.tablemetadata_mirror_extent);
            this.tablenamed_streams = new named_streamsDataTable();
            base.Tables.Add(this.tablenamed_streams);
            this.tablenamed_stream = new named_streamDataTable();
            base.Tables.Add(this.tablenamed_stream);
            this.tablecompressed_file = new compressed_fileDataTable();
            base.Tables.Add(this.tablecompressed_file);
            this.tableoutput = new outputDataTable();
            base.Tables.Add(this.tableoutput);
            this.tablealloc_log = new alloc_logDataTable();
            base.Tables.Add(this.tablealloc_log);
            this.tableCommon_data = new Common_dataDataTable();
            base.Tables.Add(this.tableCommon_data);
            this.tableUID_mapping_data = new UID_mapping_dataDataTable();
            base.Tables.Add(this.tableUID_mapping_data);
            this.tableUID_mapping_data_extent = new UID_mapping_data_extentDataTable();
            base.Tables.Add(this.tableUID_mapping_data_extent);
            this.tableSSIF_info = new SSIF_infoDataTable();
            base.Tables.Add(this.tableSSIF_info);
            this.tableSSIF_file = new SSIF_fileDataTable();
            base.Tables.Add(this.tableSSIF_file);
            this.tableBase_file = new Base_fileDataTable();
            base.Tables.Add(this.tableBase_file);
            this.tableDependent_file = new Dependent_fileDataTable();
            base.Tables.Add(this.tableDependent_file);
            // One local is reused for all twelve constraints; each is fully configured right after
            // it is created.
            global::System.Data.ForeignKeyConstraint fkc;
            // The first column array is the parent key and the second the matching child column.
            // This link starts the chain logical_dir_struct, then directory, then file_entry, then
            // File_attributes.
            fkc = new global::System.Data.ForeignKeyConstraint("logical_dir_struct_directory", new global::System.Data.DataColumn[] {
                        this.tablelogical_dir_struct.logical_dir_struct_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tabledirectory.logical_dir_struct_IdColumn});
            // The constraint goes into the child table's collection. Adding a foreign key also
            // places a unique constraint on the parent column if none exists there, so each parent
            // id must be unique within its table.
            this.tabledirectory.Constraints.Add(fkc);
            // AcceptRejectRule.None means AcceptChanges or RejectChanges on a parent row is not
            // pushed down to its children; each row keeps its own change state.
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            // Deleting a logical_dir_struct row whose id is 5 deletes every directory row holding
            // 5. Each of those deletions then cascades through directory_file_entry to file_entry
            // and from there to File_attributes. Changing the parent id from 5 to 6 rewrites the
            // children's column to 6 in the same way.
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // This is the middle link: directory rows parent file_entry rows through directory_Id,
            // so a cascade from logical_dir_struct passes through here.
            fkc = new global::System.Data.ForeignKeyConstraint("directory_file_entry", new global::System.Data.DataColumn[] {
                        this.tabledirectory.directory_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tablefile_entry.directory_IdColumn});
            this.tablefile_entry.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // This is the last link of the logical chain; File_attributes rows hang off file_entry
            // through file_entry_Id.
            fkc = new global::System.Data.ForeignKeyConstraint("file_entry_File_attributes", new global::System.Data.DataColumn[] {
                        this.tablefile_entry.file_entry_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableFile_attributes.file_entry_IdColumn});
            this.tableFile_attributes.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // A second, separate chain: physical_dir_struct, then file, then file_extent. No
            // constraint joins it to the logical chain, so deletions in one never reach the other.
            fkc = new global::System.Data.ForeignKeyConstraint("physical_dir_struct_file", new global::System.Data.DataColumn[] {
                        this.tablephysical_dir_struct.physical_dir_struct_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tablefile.physical_dir_struct_IdColumn});
            this.tablefile.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Within file, the key column for this link is file_Id_0, and file_extent holds the
            // same column name. Cascades from physical_dir_struct continue through here to
            // file_extent.
            fkc = new global::System.Data.ForeignKeyConstraint("file_file_extent", new global::System.Data.DataColumn[] {
                        this.tablefile.file_Id_0Column}, new global::System.Data.DataColumn[] {
                        this.tablefile_extent.file_Id_0Column});
            this.tablefile_extent.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // metadata and metadata_mirror each form their own one-level pair with their extent
            // tables; no constraint links the two pairs.
            fkc = new global::System.Data.ForeignKeyConstraint("metadata_metadata_extent", new global::System.Data.DataColumn[] {
                        this.tablemetadata.metadata_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tablemetadata_extent.metadata_IdColumn});
            this.tablemetadata_extent.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("metadata_mirror_metadata_mirror_extent", new global::System.Data.DataColumn[] {
                        this.tablemetadata_mirror.metadata_mirror_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tablemetadata_mirror_extent.metadata_mirror_IdColumn});
            this.tablemetadata_mirror_extent.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // named_streams parents named_stream rows; deleting a named_streams row cascades only
            // to its named_stream rows.
            fkc = new global::System.Data.ForeignKeyConstraint("named_streams_named_stream", new global::System.Data.DataColumn[] {
                        this.tablenamed_streams.named_streams_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tablenamed_stream.named_streams_IdColumn});
            this.tablenamed_stream.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // UID_mapping_data and its extent table form another independent one-level pair.
            fkc = new global::System.Data.ForeignKeyConstraint("UID_mapping_data_UID_mapping_data_extent", new global::System.Data.DataColumn[] {
                        this.tableUID_mapping_data.UID_mapping_data_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableUID_mapping_data_extent.UID_mapping_data_IdColumn});
            this.tableUID_mapping_data_extent.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // This begins a three-level chain: SSIF_info, then SSIF_file, then both Base_file and
            // Dependent_file. Deleting an SSIF_info row removes its SSIF_file rows and, through
            // them, the matching rows in both grandchild tables.
            fkc = new global::System.Data.ForeignKeyConstraint("SSIF_info_SSIF_file", new global::System.Data.DataColumn[] {
                        this.tableSSIF_info.SSIF_info_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSSIF_file.SSIF_info_IdColumn});
            this.tableSSIF_file.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // SSIF_file_Id is the parent column of two constraints, this one and
            // SSIF_file_Dependent_file. One id value in SSIF_file can therefore own rows in
            // Base_file and in Dependent_file at the same time.
            fkc = new global::System.Data.ForeignKeyConstraint("SSIF_file_Base_file", new global::System.Data.DataColumn[] {
                        this.tableSSIF_file.SSIF_file_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBase_file.SSIF_file_IdColumn});
            this.tableBase_file.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("SSIF_file_Dependent_file", new global::System.Data.DataColumn[] {
                        this.tableSSIF_file.SSIF_file_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableDependent_file.SSIF_file_IdColumn});
            this.tableDependent_file.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Each relation repeats the column pair of the constraint with the same name. The
            // final false keeps Relations.Add from creating constraints of its own, so the
            // constraint set stays exactly as built above.
            this.relationlogical_dir_struct_directory = new global::System.Data.DataRelation("logical_dir_struct_directory", new global::System.Data.DataColumn[] {
                        this.tablelogical_dir_struct.logical_dir_struct_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tabledirectory.logical_dir_struct_IdColumn}, false);
            // With Nested set, XML writing places directory elements inside their
            // logical_dir_struct element rather than as siblings, and XML reading expects that
            // same nesting.
            this.relationlogical_dir_struct_directory.Nested = true;
            this.Relations.Add(this.relationlogical_dir_struct_directory);
            // The nesting continues downward here: file_entry elements sit inside directory
            // elements, and File_attributes inside file_entry through the next relation.
            this.relationdirectory_file_entry = new global::System.Data.DataRelation("directory_file_entry", new global::System.Data.DataColumn[] {
                        this.tabledirectory.directory_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tablefile_entry.directory_IdColumn}, false);
            this.relationdirectory_file_entry.Nested = true;
            this.Relations.Add(this.relationdirectory_file_entry);
            this.relationfile_entry_File_attributes = new global::System.Data.DataRelation("file_entry_File_attributes", new global::System.Data.DataColumn[] {
                        this.tablefile_entry.file_entry_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableFile_attributes.file_entry_IdColumn}, false);
            this.relationfile_entry_File_attributes.Nested = true;
            this.Relations.Add(this.relationfile_entry_File_attributes);
            this.relationphysical_dir_struct_file = new global::System.Data.DataRelation("physical_dir_struct_file", new global::System.Data.DataColumn[] {
                        this.tablephysical_dir_struct.physical_dir_struct_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tablefile.physical_dir_struct_IdColumn}, false);
            this.relationphysical_dir_struct_file.Nested = true;
            this.Relations.Add(this.relationphysical_dir_struct_file);
            // file_extent elements nest inside their file element, which itself nests inside
            // physical_dir_struct through the relation before it.
            this.relationfile_file_extent = new global::System.Data.DataRelation("file_file_extent", new global::System.Data.DataColumn[] {
                        this.tablefile.file_Id_0Column}, new global::System.Data.DataColumn[] {
                        this.tablefile_extent.file_Id_0Column}, false);
            this.relationfile_file_extent.Nested = true;
            this.Relations.Add(this.relationfile_file_extent);
            this.relationmetadata_metadata_extent = new global::System.Data.DataRelation("metadata_metadata_extent", new global::System.Data.DataColumn[] {
                        this.tablemetadata.metadata_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tablemetadata_extent.metadata_IdColumn}, false);
            this.relationmetadata_metadata_extent.Nested = true;
            this.Relations.Add(this.relationmetadata_metadata_extent);
            this.relationmetadata_mirror_metadata_mirror_extent = new global::System.Data.DataRelation("metadata_mirror_metadata_mirror_extent", new global::System.Data.DataColumn[] {
                        this.tablemetadata_mirror.metadata_mirror_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tablemetadata_mirror_extent.metadata_mirror_IdColumn}, false);
            this.relationmetadata_mirror_metadata_mirror_extent.Nested = true;
            this.Relations.Add(this.relationmetadata_mirror_metadata_mirror_extent);
            this.relationnamed_streams_named_stream = new global::System.Data.DataRelation("named_streams_named_stream", new global::System.Data.DataColumn[] {
                        this.tablenamed_streams.named_streams_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tablenamed_stream.named_streams_IdColumn}, false);
            this.relationnamed_streams_named_stream.Nested = true;
            this.Relations.Add(this.relationnamed_streams_named_stream);
            this.relationUID_mapping_data_UID_mapping_data_extent = new global::System.Data.DataRelation("UID_mapping_data_UID_mapping_data_extent", new global::System.Data.DataColumn[] {
                        this.tableUID_mapping_data.UID_mapping_data_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableUID_mapping_data_extent.UID_mapping_data_IdColumn}, false);
            this.relationUID_mapping_data_UID_mapping_data_extent.Nested = true;
            this.Relations.Add(this.relationUID_mapping_data_UID_mapping_data_extent);
            // The SSIF relations mirror the SSIF constraints: SSIF_file nests inside SSIF_info,
            // and both Base_file and Dependent_file nest inside SSIF_file.
            this.relationSSIF_info_SSIF_file = new global::System.Data.DataRelation("SSIF_info_SSIF_file", new global::System.Data.DataColumn[] {
                        this.tableSSIF_info.SSIF_info_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSSIF_file.SSIF_info_IdColumn}, false);
            this.relationSSIF_info_SSIF_file.Nested = true;
            this.Relations.Add(this.relationSSIF_info_SSIF_file);
            this.relationSSIF_file_Base_file = new global::System.Data.DataRelation("SSIF_file_Base_file", new global::System.Data.DataColumn[] {
                        this.tableSSIF_file.SSIF_file_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBase_file.SSIF_file_IdColumn}, false);
            this.relationSSIF_file_Base_file.Nested = true;
            this.Relations.Add(this.relationSSIF_file_Base_file);
            // This is the last relation added, completing the 12 that InitVars looks up by name;
            // any new link must be added both here and there.
            this.relationSSIF_file_Dependent_file = new global::System.Data.DataRelation("SSIF_file_Dependent_file", new global::System.Data.DataColumn[] {
                        this.tableSSIF_file.SSIF_file_IdColumn}, new global::System.Data.DataColumn[] {
                        this.tableDependent_file.SSIF_file_IdColumn}, false);
            this.relationSSIF_file_Dependent_file.Nested = true;
            this.Relations.Add(this.relationSSIF_file_Dependent_file);
        }
        
        /// <summary>
        /// By the component-model ShouldSerialize naming rule, returning false tells designer
        /// serialization not to persist the member named volume. The table's rows are unaffected,
        /// because the DataSet's own XML and binary paths do not consult this method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializevolume() {
            return false;
        }
        
        /// <summary>
        /// Same rule as for volume: designer serialization skips layer_break_point.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializelayer_break_point() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializepartition() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeidentifier() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializelogical_dir_struct() {
            return false;
        }
        
        /// <summary>
        /// directory is skipped by designer serialization the same way, even though it is a nested
        /// child in XML.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializedirectory() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializefile_entry() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeFile_attributes() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializephysical_dir_struct() {
            return false;
        }
        
        /// <summary>
        /// file behaves like every other table here; designer serialization skips it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializefile() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializefile_extent() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeunallocated_space_bitmap() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializemetadata() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializemetadata_extent() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializemetadata_mirror() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializemetadata_mirror_extent() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializenamed_streams() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializenamed_stream() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializecompressed_file() {
            return false;
        }
        
        /// <summary>
        /// output also returns false, so it is skipped like the rest.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeoutput() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializealloc_log() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeCommon_data() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUID_mapping_data() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUID_mapping_data_extent() {
            return false;
        }
        
        /// <summary>
        /// The SSIF tables follow the same rule: each of these methods returns false, whether the
        /// table is a parent or a child.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeSSIF_info() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeSSIF_file() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeBase_file() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeDependent_file() {
            // Dependent_file is the last of the 28 tables covered, and it returns false like all
            // the others.
            return false;
        }
        
        /// <summary>
        /// Handles collection-change events by calling the parameterless InitVars overload. Only a
        /// Remove triggers rebinding, so a field that pointed at a removed table or relation is
        /// looked up again and becomes null if that name is gone.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void SchemaChanged(object sender, global::System.ComponentModel.CollectionChangeEventArgs e) {
            // Add and Refresh actions fall through without rebinding; the typed fields keep
            // whatever objects they already held.
            if ((e.Action == global::System.ComponentModel.CollectionChangeAction.Remove)) {
                this.InitVars();
            }
        }
    }
}
#pragma warning restore 1591
