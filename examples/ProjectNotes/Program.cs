// Uses the project-notes model as the editor does: adds notes, deletes one, sets the flags, and
// stores the list in the project (binary serialization) and reads it back.
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using ScriptPortal.Vegas.ProjectNotes;

namespace ProjectNotesExample
{
    /// <summary>
    /// Builds a list of three notes, passes 2 to DeleteNote, marks the first remaining note
    /// resolved and sets both flags. It then writes the list to memory with BinaryFormatter, reads
    /// it back and prints the copy. The output shows which fields survive the round trip.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            ProjectNotesList notes = new ProjectNotesList();
            notes.AddNote(1, "2026-12-13 10:00", "Fix the colour of the intro", "00:00:01;00", 2, "Colour");
            notes.AddNote(2, "2026-12-13 10:05", "Music too loud", "00:00:12;10");
            notes.AddNote(3, "2026-12-13 10:07", "Check the title spelling", "00:00:20;00");
            notes.DeleteNote(2);
            notes.NoteList[0].Status = ProjectNoteStatus.Resolved;
            notes.HideResolvedNotes = true;
            notes.ReviewMode = true;

            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, notes);
            Console.WriteLine("Serialized {0} bytes", stream.Length);
            // Serialize leaves the stream positioned at its end, so without this rewind
            // Deserialize would start past the data.
            stream.Position = 0;
            ProjectNotesList read = (ProjectNotesList)formatter.Deserialize(stream);

            Console.WriteLine("HideResolvedNotes={0} ReviewMode={1}", read.HideResolvedNotes, read.ReviewMode);
            foreach (ProjectNoteItem item in read.NoteList)
                Console.WriteLine("#{0} {1} at {2} [{3}] colour {4} label \"{5}\": {6}", item.ID, item.Timestamp,
                    item.TimecodeMarker, item.Status, item.OverrideColorId, item.OverrideLabel, item.Note);
        }
    }
}
