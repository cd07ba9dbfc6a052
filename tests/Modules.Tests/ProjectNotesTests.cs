/*
 * Exercises ProjectNotesList adding, deleting and clearing notes, and a BinaryFormatter round
 * trip.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using ScriptPortal.Vegas.ProjectNotes;
using Xunit;

namespace Modules.Tests
{
    public class ProjectNotesTests
    {
        [Fact]
        public void NotesAreAddedDeletedByFirstMatchClearedAndSurviveSerialization()
        {
            var notes = new ProjectNotesList();
            notes.AddNote(1, "t1", "first", "00:00:01;00", 3, "label");
            notes.AddNote(2, "t2", "second", "00:00:02;00");
            notes.AddNote(1, "t3", "same id", "00:00:03;00");
            notes.AddNote(4, "t4", "fourth", "00:00:04;00");

            // DeleteNote(1) removes only the first note with ID 1, leaving the later note with the
            // same ID. An unknown ID removes nothing.
            notes.DeleteNote(1);
            notes.DeleteNote(99);
            Assert.Equal(new[] { "second", "same id", "fourth" }, notes.NoteList.Select(n => n.Note));

            // Index 1 is now the remaining note with ID 1; its resolved status and the hide flag
            // must survive serialization.
            notes.NoteList[1].Status = ProjectNoteStatus.Resolved;
            notes.HideResolvedNotes = true;
            var formatter = new BinaryFormatter();
            var stream = new MemoryStream();
            formatter.Serialize(stream, notes);
            stream.Position = 0;
            var read = (ProjectNotesList)formatter.Deserialize(stream);
            Assert.True(read.HideResolvedNotes);
            Assert.Equal(new[] { 2, 1, 4 }, read.NoteList.Select(n => n.ID));
            Assert.Equal(ProjectNoteStatus.Resolved, read.NoteList[1].Status);
            Assert.Equal("00:00:03;00", read.NoteList[1].TimecodeMarker);

            // Clearing the deserialized copy leaves the original's three notes in place.
            read.Clear();
            Assert.Empty(read.NoteList);
            Assert.Equal(3, notes.NoteList.Count);
        }
    }
}
