/*
 * Edits the workspace subject's notes in a rich text box: InitializeSettings loads them, typing
 * marks the page dirty, and OnApply saves the box's RTF back and clears the flag.
 */
namespace BraneRix.UI.Forms.Settings
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;

    using Lorvitor.ApplicationModel;
    using Lorvitor.CommonImages;
    using Lorvitor.CommonStrings;

    public partial class NotesInformationEditor : SettingsPage
    {
        private IWorkspace _workspace;

        public NotesInformationEditor(IWorkspace workspace)
        {
            _workspace = workspace;
            this.InitializeComponent();
            // The native border is removed because OnPaint draws its own.
            _notesTextBox.BorderStyle = BorderStyle.None;
            _nameLabel.Text = Strings.Notes;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var rect = _notesTextBox.Bounds;
            // Grows the rectangle one pixel per side so it sits just outside the box, e.g. 516x394
            // at (12,32) becomes 518x396 at (11,31).
            rect.Inflate(1,1);
            using ( var p = new Pen(VisualStyleInformation.TextControlBorder) )
            {
                e.Graphics.DrawRectangle(p, rect);
            }
            base.OnPaint(e);
        }

        public override System.Threading.Tasks.Task OnApply()
        {
            base.OnApply();
            // Always stores RTF, so notes loaded as plain text are saved as RTF.
            _workspace.SubjectInfo.Notes = _notesTextBox.Rtf;
            this.IsDirty = false;
            return System.Threading.Tasks.Task.CompletedTask;
        }

        public override string Heading => Strings.Notes;
        public override Image Image => Images.Notes;

        protected override System.Threading.Tasks.Task InitializeSettings()
        {
            var text = _workspace.SubjectInfo.Notes;
            if ( text != null )
            {
                if ( text.StartsWith(@"{\rtf1") ) _notesTextBox.Rtf = text;
                else _notesTextBox.Text = text;
            }
            // Loading raises TextChanged, which sets IsDirty, so it is reset after loading.
            this.IsDirty = false;
            return System.Threading.Tasks.Task.CompletedTask;
        }

        private void _notesTextBox_TextChanged(object sender, EventArgs e)
        {
            this.IsDirty = true;
        }
    }
}
