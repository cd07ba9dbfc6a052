using System;

namespace ScriptPortal.Vegas.ProjectNotes {
    /// <summary>
    /// Review state of a note; a new note is Open, and HideResolvedNotes hides the Resolved ones.
    /// </summary>
    [Serializable]
    public enum ProjectNoteStatus {
        Open,
        Resolved
    }
}
