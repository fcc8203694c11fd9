/*
 * A sheet that hosts the recording properties editor inside a workspace. CreateUI builds the
 * editor, and the sheet forwards its Activated and Deactivated calls to it so the notes editor can
 * react. Each constructor falls back to a localized default name.
 */
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.TXReportingSheets
{
    public class TXNotesEditorSheet : SavableSheet
    {
        /// <summary>
        /// Only string.Empty is replaced by the default name. When workspace is null, the tab color
        /// and _activateNotes keep their defaults, so notes are not activated.
        /// </summary>
        public TXNotesEditorSheet(IWorkspace workspace, string name, bool showNotes)
            : base(workspace, name == string.Empty ? Strings.RecordingProperties : name)
        {
            if (workspace != null)
            {
                SheetTabColor = Color.Beige;
                _activateNotes = showNotes;
            }
        }

		/// <summary>
		/// This overload replaces both null and empty names. A supplied report description then
		/// overrides Name after the base constructor has run.
		/// </summary>
		public TXNotesEditorSheet(IWorkspace workspace, string name, IReportDescription reportDescription, bool showNotes)
			: base(workspace, string.IsNullOrEmpty(name) ? Strings.RecordingProperties : name)
		{
			// loading existing description, so change name
			if (reportDescription != null)
			{
				this.Name = reportDescription.Name;
			}
			SheetTabColor = Color.FromArgb(241, 248, 247);
			_activateNotes = showNotes;
		}

		public override Image TabImage
        {
            get
            {
                return Images.User_3_32;
            }
        }

        public override Control CreateUI()
        {
            // Each call builds a new control, and activation is forwarded only to the latest one.
            _notesEditorControl = new RecordingPropertiesControl(this, _activateNotes);
            return _notesEditorControl;
        }

        public override void Activated()
        {
            // Before CreateUI has run there is no control, so only the base handler is called.
            if( _notesEditorControl != null )
            {
                _notesEditorControl.SheetActivated();
            }
            base.Activated();
        }

        public override void Deactivated()
        {
            if( _notesEditorControl != null )
            {
                _notesEditorControl.SheetDeactivated();
            }
            base.Deactivated();
        }

        public override ISheetPlugin Plugin
        {
            get
            {
                return new TXNotesEditorSheetPlugin();
            }
        }

        public override bool IsLoaded
        {
            get
            {
                return true;
            }
        }

        private RecordingPropertiesControl _notesEditorControl;

        public override int GroupCategory
        {
            // Matches the GroupCategory of TXNotesEditorSheetPlugin.
            get { return 100; }
        }

        // flag to state that the notes part of the notes editor should be activated when displayed, used when opening notes during review
        private readonly bool _activateNotes;
    }
}
