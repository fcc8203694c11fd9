using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    // 056's notes sheet, created through its plugin on SheetsTests' recording (written by 111's writer): on the 640-pixel
    // Xvfb screen its fixed parameter pane (about 700 px wide) leaves the note's editor at its 25 px minimum
    // (notes-sheet.png); the splitter dragged as a user drags it shows the note (notes-sheet-note.png in the temp folder).
    [Collection("PluginLoader")]
    public class NotesSheetPictureTests
    {
        static System.Collections.Generic.IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        [Fact]
        public void The_notes_sheet_shows_the_note_beside_its_parameter_pane()
        {
            var workspace = SheetsTests.OpenRecording();
            workspace.Recording.Info.InterpretationNotes = "Slept well. Snored in the first hour.";
            var sheet = workspace.AddNewSheet(new BraneRix.NotesEditorSheet.NotesSheetPlugin(), true);
            SheetsTests.Show(sheet, "notes-sheet-note.png", c =>
            {
                var split = All(c).OfType<SplitContainer>().Single();
                split.SplitterDistance = 420;
                var box = All(c).OfType<RichTextBox>().Single();
                Assert.Equal("Slept well. Snored in the first hour.", box.Text);
                Assert.True(box.Visible && split.Panel1.Width >= 400);
            });
        }
    }
}
