/*
 * Holds the data model for project notes. A ProjectNotesList owns a list of ProjectNoteItem
 * objects, and each item carries an id, note text, timestamp and timecode strings, an override
 * label and color with their flags, a status, a user and its own reply list. AddNote builds items
 * from its arguments and DeleteNote removes them by id. The list also keeps two display flags. All
 * three classes are marked Serializable, so their fields can be stored and restored as a whole.
 */
using System;
using System.Collections.Generic;

namespace ScriptPortal.Vegas.ProjectNotes {
    [Serializable]
    public class ProjectNoteUser {
        string m_nameStr;
        int m_colorId;

        /// <summary>
        /// Starts the name as an empty string rather than null, and the color id at zero.
        /// </summary>
        public ProjectNoteUser() {
            m_nameStr = "";
            m_colorId = 0;
        }

        public string Name {
            get { return m_nameStr; }
            set { m_nameStr = value; }
        }

        public int Color {
            get { return m_colorId; }
            set { m_colorId = value; }
        }
    }

    [Serializable]
    public class ProjectNoteItem {
        /// <summary>
        /// Holds the same Guid value as ProjectNotesList.ProjectNotesListGUID.
        /// </summary>
        Guid ProjectNotesList = new Guid("4967EDFE-AF93-4362-8A16-DE5481DA998E");

        int m_id;
        string m_note;
        string m_timestamp;
        string m_timecode;
        bool m_useOverrideLabel;
        string m_overrideLabel;
        ProjectNoteUser m_user;
        bool m_useOverrideColor;
        int m_overrideColorId;
        ProjectNoteStatus m_status;
        ProjectNotesList m_replies;

        /// <summary>
        /// Stores colorID and label as the override values but leaves the UseOverrideColor and
        /// UserOverrideLabel flags at their default of false.
        /// </summary>
        public ProjectNoteItem(int id, string timestamp, string note, string timecode, int colorID, string label) {
            m_id = id;
            OverrideColorId = colorID;
            OverrideLabel = label;
            m_note = note;
            m_timestamp = timestamp;
            m_timecode = timecode;
        }

        public int ID {
            get { return m_id; }
            set { m_id = value; }
        }

        public string Note {
            get { return m_note; }
            set { m_note = value; }
        }

        public string Timestamp {
            get { return m_timestamp; }
            set { m_timestamp = value; }
        }

        public string TimecodeMarker {
            get { return m_timecode; }
            set { m_timecode = value; }
        }

        public bool UserOverrideLabel {
            get { return m_useOverrideLabel; }
            set { m_useOverrideLabel = value; }
        }

        public string OverrideLabel {
            get { return m_overrideLabel; }
            set { m_overrideLabel = value; }
        }

        public ProjectNoteUser User {
            get { return m_user; }
        }

        public bool UseOverrideColor {
            get { return m_useOverrideColor; }
            set { m_useOverrideColor = value; }
        }

        public int OverrideColorId {
            get { return m_overrideColorId; }
            set { m_overrideColorId = value; }
        }

        public ProjectNoteStatus Status {
            get { return m_status; }
            set { m_status = value; }
        }

        public ProjectNotesList Replies {
            get { return m_replies; }
        }
    }

    [Serializable]
    public class ProjectNotesList {
        /// <summary>
        /// Shared identifier for the notes list type.
        /// </summary>
        public static Guid ProjectNotesListGUID = new Guid("4967EDFE-AF93-4362-8A16-DE5481DA998E");

        List<ProjectNoteItem> m_noteList;
        bool m_hideResolvedNotes;
        bool m_reviewMode;

        public ProjectNotesList() {
            m_noteList = new List<ProjectNoteItem>();
        }

        /// <summary>
        /// Ids are not checked for uniqueness. For example, calling AddNote(3, ...) twice gives two
        /// items with ID 3, and DeleteNote(3) then removes only the first of them.
        /// </summary>
        public void AddNote(int id, string timestamp, string note, string timecode, int colorID = 0, string label = "") {
            m_noteList.Add(new ProjectNoteItem(id, timestamp, note, timecode, colorID, label));
        }

        /// <summary>
        /// An id with no match leaves the list unchanged.
        /// </summary>
        public void DeleteNote(int id) {
            foreach (ProjectNoteItem item in m_noteList) {
                if (item.ID == id) {
                    m_noteList.Remove(item);
                    // Returning right after Remove is required, because continuing a foreach over
                    // a List after it has changed throws InvalidOperationException.
                    return;
                }
            }
        }

        public void Clear() { m_noteList.Clear(); }

        /// <summary>
        /// Returns the live list rather than a copy, so edits made by callers change this object;
        /// the setter swaps in a different list.
        /// </summary>
        public List<ProjectNoteItem> NoteList {
            get { return m_noteList; }
            set { m_noteList = value; }
        }

        public bool HideResolvedNotes {
            get { return m_hideResolvedNotes; }
            set { m_hideResolvedNotes = value; }
        }

        public bool ReviewMode {
            get { return m_reviewMode; }
            set { m_reviewMode = value; }
        }
    }
}
