/*
 * Defines, inside a DataSet subclass, one EventArgs type per row type and a matching handler
 * delegate for each. Each args class takes a row and a DataRowAction in its constructor, keeps
 * them in private fields that nothing else writes, and exposes them through get-only Row and
 * Action properties, so an instance does not change after construction. The delegates use the
 * usual (object sender, args) shape, so a handler receives both the sender and the changed row
 * with its action. Members carry DebuggerNonUserCode, so the debugger steps over them by default.
 */
namespace FSComp {
    using System;
    using System.Data;
    using System.Xml.Schema;

    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class NewDataSet : DataSet {
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class Interleaved_unitRowChangeEvent : EventArgs {
            /// <summary>
            /// Set only by the constructor, so Row always returns the object the event was built
            /// with.
            /// </summary>
            private Interleaved_unitRow eventRow;

            private DataRowAction eventAction;

            /// <summary>
            /// Stores both arguments without checks: a null row stays null and any DataRowAction
            /// value is accepted.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Interleaved_unitRowChangeEvent(Interleaved_unitRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Interleaved_unitRow Row {
                get {
                    return this.eventRow;
                }
            }

            /// <summary>
            /// Tells the handler what happened to the row, as a DataRowAction value such as Add,
            /// Change, Delete, Commit or Rollback.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class Interleaved_File_IDRowChangeEvent : EventArgs {
            /// <summary>
            /// Typed as Interleaved_File_IDRow, so a handler uses the row's own members without
            /// casting from DataRow.
            /// </summary>
            private Interleaved_File_IDRow eventRow;

            private DataRowAction eventAction;

            /// <summary>
            /// Both properties have only getters, so once built the pairing of row and action
            /// cannot be altered from outside.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Interleaved_File_IDRowChangeEvent(Interleaved_File_IDRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Interleaved_File_IDRow Row {
                get {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class Seamless_connection_unitRowChangeEvent : EventArgs {
            /// <summary>
            /// Holds the row for a seamless-connection change; like the other args classes it is
            /// assigned once, here in the constructor.
            /// </summary>
            private Seamless_connection_unitRow eventRow;

            private DataRowAction eventAction;

            /// <summary>
            /// No validation happens here; passing null for row gives an event whose Row is null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Seamless_connection_unitRowChangeEvent(Seamless_connection_unitRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Seamless_connection_unitRow Row {
                get {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class PreviousRowChangeEvent : EventArgs {
            /// <summary>
            /// Typed to PreviousRow; the pattern is the same as the classes above, one row
            /// reference plus one action.
            /// </summary>
            private PreviousRow eventRow;

            private DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PreviousRowChangeEvent(PreviousRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PreviousRow Row {
                // Returns the stored reference directly; nothing is looked up in the DataSet when
                // this is read.
                get {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class Current_File_IDRowChangeEvent : EventArgs {
            /// <summary>
            /// Row reference for Current_File_IDRow changes, fixed when the event object is
            /// created.
            /// </summary>
            private Current_File_IDRow eventRow;

            private DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Current_File_IDRowChangeEvent(Current_File_IDRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Current_File_IDRow Row {
                get {
                    return this.eventRow;
                }
            }

            /// <summary>
            /// An enum cannot be null, so Action always has a value, the one passed to the
            /// constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class Layer_breakRowChangeEvent : EventArgs {
            /// <summary>
            /// Holds the Layer_breakRow the event is about; only the constructor writes it.
            /// </summary>
            private Layer_breakRow eventRow;

            private DataRowAction eventAction;

            /// <summary>
            /// Assigns the row before the action; the order does not matter since neither
            /// assignment reads the other field.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Layer_breakRowChangeEvent(Layer_breakRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Layer_breakRow Row {
                get {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class M2TSFileRowChangeEvent : EventArgs {
            /// <summary>
            /// Typed to M2TSFileRow, so subscribers of M2TSFileRowChangeEventHandler get that type
            /// from Row directly.
            /// </summary>
            private M2TSFileRow eventRow;

            private DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M2TSFileRowChangeEvent(M2TSFileRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public M2TSFileRow Row {
                get {
                    return this.eventRow;
                }
            }

            /// <summary>
            /// The handler can switch on this value, for example treating Delete differently from
            /// Add.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class Layer_InfoRowChangeEvent : EventArgs {
            /// <summary>
            /// Row for Layer_InfoRow changes, fixed for the lifetime of the args object.
            /// </summary>
            private Layer_InfoRow eventRow;

            private DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Layer_InfoRowChangeEvent(Layer_InfoRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Layer_InfoRow Row {
                get {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class Metadata_mirrorRowChangeEvent : EventArgs {
            /// <summary>
            /// Holds the Metadata_mirrorRow passed in; no copy of the row's data is made here, only
            /// the reference is kept.
            /// </summary>
            private Metadata_mirrorRow eventRow;

            private DataRowAction eventAction;

            /// <summary>
            /// Both values come straight from the caller, and the class adds no state of its own
            /// beyond them.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Metadata_mirrorRowChangeEvent(Metadata_mirrorRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Metadata_mirrorRow Row {
                get {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class FS_OutputFilenameRowChangeEvent : EventArgs {
            /// <summary>
            /// Row reference for FS_OutputFilenameRow changes, written once in the constructor.
            /// </summary>
            private FS_OutputFilenameRow eventRow;

            private DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FS_OutputFilenameRowChangeEvent(FS_OutputFilenameRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FS_OutputFilenameRow Row {
                get {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SonyCMF_FilenameRowChangeEvent : EventArgs {
            /// <summary>
            /// Holds the filename row given to the constructor below; it is read back unchanged
            /// through Row.
            /// </summary>
            private SonyCMF_FilenameRow eventRow;

            private DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SonyCMF_FilenameRowChangeEvent(SonyCMF_FilenameRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SonyCMF_FilenameRow Row {
                get {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class BDCMF_FilenameRowChangeEvent : EventArgs {
            /// <summary>
            /// Row for BDCMF_FilenameRow changes; same single-assignment rule as the other args
            /// classes.
            /// </summary>
            private BDCMF_FilenameRow eventRow;

            private DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public BDCMF_FilenameRowChangeEvent(BDCMF_FilenameRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public BDCMF_FilenameRow Row {
                get {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class CP_InfoRowChangeEvent : EventArgs {
            /// <summary>
            /// Holds the CP_InfoRow the event is about, set only by the constructor.
            /// </summary>
            private CP_InfoRow eventRow;

            private DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CP_InfoRowChangeEvent(CP_InfoRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CP_InfoRow Row {
                get {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SonyCMF_CP_InfoRowChangeEvent : EventArgs {
            /// <summary>
            /// Row reference typed to its own CP info row class, distinct from CP_InfoRow and
            /// BDCMF_CP_InfoRow, so handlers for one cannot receive the others.
            /// </summary>
            private SonyCMF_CP_InfoRow eventRow;

            private DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SonyCMF_CP_InfoRowChangeEvent(SonyCMF_CP_InfoRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SonyCMF_CP_InfoRow Row {
                get {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class CPS_FileRowChangeEvent : EventArgs {
            /// <summary>
            /// Holds the CPS_FileRow passed in; Row hands back this same reference.
            /// </summary>
            private CPS_FileRow eventRow;

            private DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CPS_FileRowChangeEvent(CPS_FileRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CPS_FileRow Row {
                get {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class BDCMF_CP_InfoRowChangeEvent : EventArgs {
            /// <summary>
            /// Last args class: typed to BDCMF_CP_InfoRow and otherwise identical in shape to the
            /// others.
            /// </summary>
            private BDCMF_CP_InfoRow eventRow;

            private DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public BDCMF_CP_InfoRowChangeEvent(BDCMF_CP_InfoRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public BDCMF_CP_InfoRow Row {
                get {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action {
                // Returns the action given at construction; there is no setter, so handlers cannot
                // change it for later subscribers.
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        /// Handler shape for volume row changes: any void method taking (object,
        /// VolumeRowChangeEvent) can be attached.
        /// </summary>
        public delegate void VolumeRowChangeEventHandler(object sender, VolumeRowChangeEvent e);
        
        public delegate void FSDescriptorRowChangeEventHandler(object sender, FSDescriptorRowChangeEvent e);
        
        public delegate void directoryRowChangeEventHandler(object sender, directoryRowChangeEvent e);
        
        public delegate void File_attributesRowChangeEventHandler(object sender, File_attributesRowChangeEvent e);
        
        /// <summary>
        /// Each delegate is tied to one args type, so a File_entry handler cannot be attached where
        /// a directory handler is expected.
        /// </summary>
        public delegate void File_entryRowChangeEventHandler(object sender, File_entryRowChangeEvent e);
        
        public delegate void Logical_dir_structRowChangeEventHandler(object sender, Logical_dir_structRowChangeEvent e);
        
        public delegate void Physical_dir_structRowChangeEventHandler(object sender, Physical_dir_structRowChangeEvent e);
        
        public delegate void Sequence_File_IDRowChangeEventHandler(object sender, Sequence_File_IDRowChangeEvent e);
        
        /// <summary>
        /// Receives the Interleaved_unitRowChangeEvent defined above, with its Row and Action.
        /// </summary>
        public delegate void Interleaved_unitRowChangeEventHandler(object sender, Interleaved_unitRowChangeEvent e);
        
        public delegate void Interleaved_File_IDRowChangeEventHandler(object sender, Interleaved_File_IDRowChangeEvent e);
        
        public delegate void Seamless_connection_unitRowChangeEventHandler(object sender, Seamless_connection_unitRowChangeEvent e);
        
        public delegate void Sequence_unitRowChangeEventHandler(object sender, Sequence_unitRowChangeEvent e);
        
        public delegate void PreviousRowChangeEventHandler(object sender, PreviousRowChangeEvent e);
        
        public delegate void Current_File_IDRowChangeEventHandler(object sender, Current_File_IDRowChangeEvent e);
        
        public delegate void Layer_breakRowChangeEventHandler(object sender, Layer_breakRowChangeEvent e);
        
        /// <summary>
        /// A subscriber gets the sender as plain object and must cast it if it needs the table or
        /// DataSet.
        /// </summary>
        public delegate void M2TSFileRowChangeEventHandler(object sender, M2TSFileRowChangeEvent e);
        
        public delegate void Layer_InfoRowChangeEventHandler(object sender, Layer_InfoRowChangeEvent e);
        
        public delegate void Metadata_mirrorRowChangeEventHandler(object sender, Metadata_mirrorRowChangeEvent e);
        
        public delegate void FS_OutputFilenameRowChangeEventHandler(object sender, FS_OutputFilenameRowChangeEvent e);
        
        public delegate void SonyCMF_FilenameRowChangeEventHandler(object sender, SonyCMF_FilenameRowChangeEvent e);
        
        public delegate void BDCMF_FilenameRowChangeEventHandler(object sender, BDCMF_FilenameRowChangeEvent e);
        
        /// <summary>
        /// Pairs with CP_InfoRowChangeEvent above; the row arrives already typed as CP_InfoRow.
        /// </summary>
        public delegate void CP_InfoRowChangeEventHandler(object sender, CP_InfoRowChangeEvent e);
        
        public delegate void SonyCMF_CP_InfoRowChangeEventHandler(object sender, SonyCMF_CP_InfoRowChangeEvent e);
        
        public delegate void CPS_FileRowChangeEventHandler(object sender, CPS_FileRowChangeEvent e);
        
        public delegate void ApplicationInfoRowChangeEventHandler(object sender, ApplicationInfoRowChangeEvent e);
        
        public delegate void ForBDCMFCreatorRowChangeEventHandler(object sender, ForBDCMFCreatorRowChangeEvent e);
        
        /// <summary>
        /// Last delegate, pairing with BDCMF_CP_InfoRowChangeEvent; like every delegate here it
        /// returns void, so handlers cannot pass a result back to the caller.
        /// </summary>
        public delegate void BDCMF_CP_InfoRowChangeEventHandler(object sender, BDCMF_CP_InfoRowChangeEvent e);
    }
}
