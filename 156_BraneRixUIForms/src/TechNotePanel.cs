/*
 * A rich text editor for a recording's interpretation notes, built as a panel that pairs a
 * formatting toolbar and a page-sized text box with a side list of parameter fields. The box's
 * TextChanged handler pushes edits into the workspace recording when live updating is on, and
 * raises ContentsChanged; the recording's InfoChanged handler reloads the box. Each side unhooks
 * the other's handler around its own write, so an update does not echo back. SetApplication must
 * run before the snippet menu or snippet saving is used, because both read the application's
 * phrase stores directly. Parameters dropped onto the box or activated in the side list are
 * inserted as fields that carry the base64 of their definition. The nested OffscreenPanel lays the
 * text box out at page width, centered when there is room.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.Extensions;
using System.IO;
using System.Diagnostics;
using BraneRix.UI.Forms.Properties;

namespace BraneRix.UI.Forms
{
    /// <summary>
    /// Represents a control that allows viewing and editing the rich text interpretation notes of a recording,
    /// with support for text snippets and parameter fields.
    /// </summary>
    public class TechNotePanel : Panel
    {
        /// <summary>
        /// Gets or sets whether the panel should center the rich text box horizontally
        /// </summary>
        public bool Center
        {
            get
            {
                // The cast holds because the constructor places the text box inside an
                // OffscreenPanel. The setting lives on that panel, which reads it during its own
                // layout pass.
                OffscreenPanel panel = (OffscreenPanel)_txtBox.Parent;
                return panel.Center;
            }
            set
            {
                OffscreenPanel panel = (OffscreenPanel)_txtBox.Parent;
                panel.Center = value;
            }
        }

        /// <summary>
        /// Occurs when the rtf in the panel changes.
        /// </summary>
        public event EventHandler ContentsChanged;

        /// <summary>
        /// Source of the recording whose notes are shown. It is null until SetWorkspace is called,
        /// and OnTxtBoxTextChanged skips syncing while it is null or not loaded.
        /// </summary>
        private IWorkspace _workspace;
        /// <summary>
        /// Supplies the global and local phrase stores and the parameter list. It is null until
        /// SetApplication is called.
        /// </summary>
        private IApplication _application;
        private RichTextBoxEx _txtBox;
        private ToolStrip _txtToolstrip;
        private ToolStripButton _boldButton;
        private ToolStripButton _italicButton;
        private ToolStripButton _underlineButton;
        private ToolStripButton _colorButton;
        private ToolStripButton _leftAlignmentButton;
        private ToolStripButton _rightAlignmentButton;
        private ToolStripButton _centerAlignmentButton;
        private ToolStripButton _listButton;
        private ToolStripLabel _updateReportLink;
        private ToolStripComboBox _fontComboBox;
        private ToolStripComboBox _fontSizeComboBox;
        private ToolStripButton _toggleFieldPane;
        /// <summary>
        /// Raised by UpdateToolbarStatus while it copies the selection's font into the combo boxes.
        /// The combo change handlers then ignore those programmatic changes instead of reapplying
        /// the font to the selection.
        /// </summary>
        private bool _inUpdate = false;
        private SplitContainer _splitContainer;
        private ToolStripButton _addPhraseButton;
        private ToolStripButton _previewNotes;
        /// <summary>
        /// When true, the padding shrinks to one pixel and the toolbar gets the button that
        /// collapses and reopens the parameter pane.
        /// </summary>
        private bool _condensed;
        /// <summary>
        /// When false, edits stay only in the text box and are not written to the recording;
        /// callers read them back through Notes or RTF.
        /// </summary>
        private bool _liveUpdate;
        /// <summary>
        /// Page size in pixels, computed once in the constructor and handed to the OffscreenPanel
        /// as the width to lay the box out at.
        /// </summary>
        private Size _preferedSize;
        private PhraseDropdownButton _phraseDropDownButton;
        private Controls.ParametersControl _parametersListView;

        /// <summary>
        /// Creates a new instance of the TechNotePanel
        /// </summary>
        /// <param name="condensed">Specifies whether the panel should hide various controls for condensed usage</param>
        public TechNotePanel(bool condensed, bool liveUdpate)
        {
            _liveUpdate = liveUdpate;
            _condensed = condensed;
            // Panel1 of the split container holds the text box and toolbar, and Panel2 holds the
            // parameter list.
            _splitContainer = new SplitContainer();
            _splitContainer.Dock = DockStyle.Fill;
            _splitContainer.Width = 900;
            OffscreenPanel scrollPanel = new OffscreenPanel();
            scrollPanel.Dock = DockStyle.Fill;
            scrollPanel.BackColor = Color.WhiteSmoke;
            // The handler paints a one-pixel gray frame around the text box on this panel's own
            // surface.
            scrollPanel.Paint += new PaintEventHandler(BorderPaint);
            if (condensed)
            {
                scrollPanel.Padding = new Padding(1);
            }
            else
            {
                scrollPanel.Padding = new Padding(10);
            }

            _txtBox = new RichTextBoxEx();
            _txtBox.AllowDrop = true;
            _txtBox.HideSelection = false;
            _txtBox.BorderStyle = BorderStyle.None;
            _txtBox.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            _txtBox.Location = new Point(10, 10);
            // Explicitly set pixels because the document is designed
            // for printing at a size.			
            using (Graphics g = this.CreateGraphics())
            {
                // 8.27 by 11.69 inches is the A4 page size. Both sides are scaled by the
                // horizontal DPI and truncated, so at 96 DPI the box is 793 by 1122 pixels.
                _txtBox.Size = Size.Truncate(new SizeF(g.DpiX * 8.27f, g.DpiX * 11.69f));
            }
                          
            _preferedSize = _txtBox.Size;
            scrollPanel.PreferedSize = _preferedSize;
            _txtBox.AcceptsTab = true;
            _txtBox.ShowSelectionMargin = true;

            _splitContainer.SplitterDistance = 200;

            _txtBox.Font = new Font("Tahoma", 10);
            _txtBox.EnableAutoDragDrop = true;
            _txtBox.ScrollBars = RichTextBoxScrollBars.ForcedVertical;

            scrollPanel.Parent = _splitContainer.Panel1;
            scrollPanel.Controls.Add(_txtBox);

            _txtToolstrip = new ToolStrip();
            _txtToolstrip.GripStyle = ToolStripGripStyle.Hidden;

            _boldButton = new ToolStripButton(Properties.Resources.edit_bold);
            _italicButton = new ToolStripButton(Properties.Resources.edit_italic);
            _underlineButton = new ToolStripButton(Properties.Resources.edit_underline);
            _colorButton = new ToolStripButton(Properties.Resources.edit_color);
            _leftAlignmentButton = new ToolStripButton(Properties.Resources.edit_alignment);
            _rightAlignmentButton = new ToolStripButton(Properties.Resources.edit_alignment_right);
            _centerAlignmentButton = new ToolStripButton(Properties.Resources.edit_alignment_center);

            // This button is only added to the toolbar in condensed mode, further down. Its text
            // switches between ">>" and "<<" plus the parameter-fields label as the pane collapses
            // and reopens.
            _toggleFieldPane = new ToolStripButton(">>");
            _toggleFieldPane.Click += new EventHandler(OnToggleFieldPane);
            _toggleFieldPane.Alignment = ToolStripItemAlignment.Right;
            
            _listButton = new ToolStripButton(Properties.Resources.edit_list);
            _fontComboBox = new ToolStripComboBox();
            _fontSizeComboBox = new ToolStripComboBox();
            // Preset sizes. Typed values are also accepted and applied on Enter, and
            // UpdateToolbarStatus inserts a selection's size at the top when the combo does not
            // take it as text.
            _fontSizeComboBox.Items.AddRange(new object[] { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36 });
            _fontSizeComboBox.DropDownStyle = ComboBoxStyle.DropDown; _fontSizeComboBox.Width = 50; _fontSizeComboBox.AutoSize = false;
                        
            // Lists every installed font family by name; the chosen name is passed to
            // SetSelectionFont.
            foreach (FontFamily fontChoice in FontFamily.Families)
            {
                _fontComboBox.Items.Add(fontChoice.Name);
            }

            _fontComboBox.DropDownStyle = ComboBoxStyle.DropDown;

            // SelectedIndexChanged covers picks from the list. Typed values reach the same
            // handlers through the Enter key handlers wired next.
            _fontSizeComboBox.SelectedIndexChanged += new EventHandler(OnFontSizeComboSelectionChanged);
            _fontComboBox.SelectedIndexChanged += new EventHandler(OnFontSelectionComboChanged);

            _fontSizeComboBox.KeyDown += new KeyEventHandler(_fontSizeComboBox_KeyDown);
            _fontComboBox.KeyDown += new KeyEventHandler(_fontComboBox_KeyDown);

            _txtToolstrip.Items.Add(_boldButton);
            _txtToolstrip.Items.Add(_italicButton);
            _txtToolstrip.Items.Add(_underlineButton);
            _txtToolstrip.Items.Add(_colorButton);
            _txtToolstrip.Items.Add(new ToolStripSeparator());

            _txtToolstrip.Items.Add(_leftAlignmentButton);
            _txtToolstrip.Items.Add(_centerAlignmentButton);
            _txtToolstrip.Items.Add(_rightAlignmentButton);
            _txtToolstrip.Items.Add(new ToolStripSeparator());

            _txtToolstrip.Items.Add(_listButton);
            _txtToolstrip.Items.Add(new ToolStripSeparator());

            _txtToolstrip.Items.Add(_fontComboBox);
            _txtToolstrip.Items.Add(_fontSizeComboBox);


            if (_condensed)
            {
                _txtToolstrip.Items.Add(_toggleFieldPane);
            }

            _addPhraseButton = new ToolStripButton();
            _txtToolstrip.Items.Add(_addPhraseButton);
            _addPhraseButton.Click += new EventHandler(OnAddSelectedPhrase);
            _addPhraseButton.Text = Strings.AddTextSnippet;
            _txtToolstrip.Items.Add(new ToolStripSeparator());

            // The snippet menu is rebuilt from the phrase stores each time it opens; see
            // OnPhrasesDropdownOpening.
            _phraseDropDownButton = new PhraseDropdownButton(Strings.Snippets);
            _phraseDropDownButton.DropDown.KeyDown += new KeyEventHandler(OnPhraseDropDownKeyDown);
            _phraseDropDownButton.Text = Strings.Snippets;
            _phraseDropDownButton.ShowDropDownArrow = true;
            _phraseDropDownButton.DropDownOpening += new EventHandler(OnPhrasesDropdownOpening);
            _updateReportLink = new ToolStripLabel(Strings.UpdateReport);
            _updateReportLink.IsLink = true;
            _updateReportLink.Alignment = ToolStripItemAlignment.Right;
            _updateReportLink.Click += new EventHandler(OnUpdateCurrentReport);
            _txtToolstrip.Items.Add(_phraseDropDownButton);

            _boldButton.Click += new EventHandler(OnBoldButtonClick);
            _italicButton.Click += new EventHandler(OnItalicClick);
            _underlineButton.Click += new EventHandler(OnUnderlineClick);
            _colorButton.Click += new EventHandler(OnColorButtonClick);
            _leftAlignmentButton.Click += new EventHandler(OnLeftAlignmentClick);
            _rightAlignmentButton.Click += new EventHandler(OnRightAlignmentClick);
            _centerAlignmentButton.Click += new EventHandler(OnCenterAlignmentClick);
            _listButton.Click += new EventHandler(OnListClick);

            // Every caret or selection move refreshes the toggle buttons and font combos to match
            // the text under the caret.
            _txtBox.SelectionChanged += new EventHandler(OnTextBoxSelectionChanged);
            _splitContainer.Panel1.Controls.Add(_txtToolstrip);

            _txtToolstrip.Items.Add(new ToolStripSeparator());

            _previewNotes = new ToolStripButton();
            _txtToolstrip.Items.Add(_previewNotes);
            _previewNotes.Click += new EventHandler(OnPreviewNotes);
            _previewNotes.Text = Strings.Preview;

            // Keeps the parameter pane's width fixed when the whole control is resized, so only
            // the editor side grows or shrinks.
            _splitContainer.FixedPanel = FixedPanel.Panel2;

            _splitContainer.Parent = this;

            // TextChanged is hooked before any workspace exists, so typing still raises
            // ContentsChanged. Syncing to the recording waits until a loaded workspace is present.
            WireTxtBox();           

            // Runs once so the toolbar reflects the empty box's default font before the user moves
            // the caret.
            UpdateToolbarStatus();

            _parametersListView = new Controls.ParametersControl();
            _parametersListView.Dock = DockStyle.Fill;
            _parametersListView.Parent = _splitContainer.Panel2;
            _parametersListView.ParameterActivated += new EventHandler(OnParametersSelected);

            // Drops from a parameter list view insert fields at the caret; see OnTextBoxDragDrop.
            _txtBox.DragDrop += new DragEventHandler(OnTextBoxDragDrop);
            _txtBox.DragEnter += new DragEventHandler(OnTextBoxDragEnter);
        }

        /// <summary>
        /// Shows the notes with field values filled in. The fields are replaced through the
        /// workspace, and the result is loaded into a throwaway RichTextBox only so it can be
        /// written out as an RTF file for WordPad to open. Any exception is swallowed, so a failure
        /// simply shows nothing.
        /// </summary>
        private void OnPreviewNotes(object sender, EventArgs e)
        {
            try
            {
                string fixedRtf = Utility.ReplaceFieldsWithValues(_txtBox.Rtf, _workspace);
                RichTextBox rtb = new RichTextBox();
                rtb.Rtf = fixedRtf;
                // GetTempFileName creates an empty file with a unique name, and SaveFile then
                // writes the RTF into it.
                string tempFile = Path.GetTempFileName();
                rtb.SaveFile(tempFile);
                rtb.Dispose();
                // The path is quoted so a temp path containing spaces reaches WordPad as one
                // argument.
                tempFile = "\"" + tempFile + "\"";
                Process process = Process.Start("wordpad.exe", tempFile);
            }
            catch { }
        }

        /// <summary>
        /// Saves the selected text as a new local snippet. The selection is first narrowed past
        /// leading and trailing whitespace, so selecting "  note text " stores "note text", and the
        /// stored RTF is that of the narrowed selection.
        /// </summary>
        private void OnAddSelectedPhrase(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(_txtBox.SelectedText))
            {
                // Each pass moves the start right by one and shortens the length by one, so the
                // end stays in place. An all-whitespace selection shrinks to zero length, and then
                // nothing is saved.
                while (_txtBox.SelectedText.Length > 0 && char.IsWhiteSpace(_txtBox.SelectedText[0]))
                {
                    _txtBox.Select(_txtBox.SelectionStart + 1, _txtBox.SelectionLength - 1);
                }
                // Trims from the end by shortening the length one character per pass.
                while (_txtBox.SelectedText.Length > 0 && char.IsWhiteSpace(_txtBox.SelectedText[_txtBox.SelectedText.Length - 1]))
                {
                    _txtBox.SelectionLength -= 1;
                }

                // Global phrases come first when a global store exists, followed by local ones,
                // the same order as the snippet menu.
                List<Phrase> items = new List<Phrase>();

                if (_application.GlobalData != null)
                {
                    items.AddRange(_application.GlobalData.All<Phrase>().ConvertTo<Phrase>());
                }

                items.AddRange(_application.LocalData.All<Phrase>().ConvertTo<Phrase>());

                // Duplicates are judged by exact RTF, so the same words with different formatting
                // are saved as a separate snippet.
                if (_txtBox.SelectedText.Length > 0 && items.Any(x=>x.RtfText == _txtBox.SelectedRtf) == false)
                {
                    Phrase phrase = new Phrase(_txtBox.SelectedText, _txtBox.SelectedRtf);
                    _application.LocalData.Write(phrase);
                }
            }
            // Collapses the selection whether or not anything was saved; the SelectionChanged
            // refresh then disables the add button.
            _txtBox.SelectionLength = 0;
        }

        private void BorderPaint(object sender, PaintEventArgs e)
        {
            // Fills a rectangle one pixel larger than the box on every side. The box covers the
            // middle, leaving a one-pixel light gray border.
            e.Graphics.FillRectangle(Brushes.LightGray, _txtBox.Left - 1, _txtBox.Top - 1, _txtBox.Width + 2, _txtBox.Height + 2);
        }
    
        /// <summary>
        /// Enter applies a typed font name, since SelectedIndexChanged only fires for picks from
        /// the list.
        /// </summary>
        private void _fontComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                OnFontSelectionComboChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Enter applies a typed size. The handler parses it and ignores anything that is not a
        /// whole number.
        /// </summary>
        private void _fontSizeComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                OnFontSizeComboSelectionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sets the IWorkspace that the TechNotePanel uses to decode parameter fields in the text that may be in the recording notes.
        /// </summary>
        /// <param name="workspace">The new IWorkspace to use.</param>
        public void SetWorkspace(IWorkspace workspace)
        {
            // Handlers on the old workspace are removed before switching, so a replaced workspace
            // no longer drives this panel. Removing with a new delegate works because delegates
            // compare equal by target and method. Any exception during the switch is swallowed.
            try
            {
                if (_workspace != null)
                {
                    if (_workspace.Recording != null)
                        _workspace.Recording.Info.InfoChanged -= new EventHandler(OnRecordingInfoChanged);
                    _workspace.ActiveSheetChanged -= new EventHandler<SheetChangedArgs>(OnWorkspaceActiveSheetChanged);
                    // Also covers a workspace that was replaced before it finished loading.
                    _workspace.LoadingFinished -= new EventHandler<RecordingArgs>(OnWorkspaceLoadingFinished);
                }

                _workspace = workspace;

                // Handlers are attached to any workspace. A workspace that is still loading has no
                // recording yet; its notes are hooked and loaded when LoadingFinished is raised.
                if (_workspace != null)
                {
                    _workspace.ActiveSheetChanged += new EventHandler<SheetChangedArgs>(OnWorkspaceActiveSheetChanged);

                    if (!_workspace.IsLoaded)
                    {
                        _workspace.LoadingFinished += new EventHandler<RecordingArgs>(OnWorkspaceLoadingFinished);
                    }
                    else
                    {
                        // A workspace that is already loaded has its recording hooked and its
                        // notes shown at once.
                        _workspace.Recording.Info.InfoChanged += new EventHandler(OnRecordingInfoChanged);
                        UpdateNotes();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Sets the IApplication that the TechNotePanel current checks for remote TextSnippets and default locations.
        /// </summary>
        /// <param name="application"></param>
        public void SetApplication(IApplication application)
        {
            _application = application;
            if (_application == null)
            {
                // With no application, the parameter list is cleared and the snippet menu is left
                // as it was.
                _parametersListView.SetParameters(null);
                return;
            }

            _parametersListView.SetParameters(_application.Parameters);
            
            // Fills the snippet menu right away, so its items and their shortcut keys exist before
            // the menu is first opened.
            OnPhrasesDropdownOpening(this, EventArgs.Empty);
        }
        
        private void OnRecordingInfoChanged(object sender, EventArgs e)
        {
            // InfoChanged may be raised off the UI thread. BeginInvoke queues the reload on the
            // control's thread without blocking the caller.
            if (this.InvokeRequired)
                this.BeginInvoke(new Action(UpdateTextBoxWithNewData));
            else
                UpdateTextBoxWithNewData();
        }

        /// <summary>
        /// Gets the current rtf text in the TechNotePanel
        /// </summary>
        public string Notes { get { return _txtBox.Rtf; } }

        /// <summary>
        /// Updates the RecordingInfo notes with the new text value passed in.
        /// </summary>
        /// <param name="value">The new interpretation notes.</param>
        public void UpdateRecordingNotes(string value)
        {
            // Writes only when live updating is on, and requires a workspace whose Recording is
            // set.
            if (_liveUpdate)
            {
                _workspace.Recording.Info.InterpretationNotes = value;
            }
        }

        /// <summary>
        /// Reloads the box from the recording after an outside change. TextChanged is unhooked for
        /// the duration, so loading neither writes the same notes back nor raises ContentsChanged.
        /// </summary>
        private void UpdateTextBoxWithNewData()
        {
            UnwireTxtBox();

            string newNotes = _workspace.Recording.Info.InterpretationNotes;
            // Notes that begin with the RTF header are loaded as RTF; any other text is shown as
            // plain text.
            if (newNotes.StartsWith(@"{\rtf1"))
            {
                // The box is emptied first, then given the new RTF.
                _txtBox.Rtf = String.Empty;
                _txtBox.Rtf = newNotes;
            }
            else
            {
                _txtBox.Text = newNotes;
            }

            WireTxtBox();
        }

        /// <summary>
        /// Delete pressed on the open snippet menu removes the highlighted snippet from both the
        /// menu and the local phrase store. The instruction item has no Tag and is skipped, and a
        /// Tag that is not a Phrase returns early.
        /// </summary>
        private void OnPhraseDropDownKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (PhraseToolStripItem.CurrentItem != null && PhraseToolStripItem.CurrentItem.Tag != null)
                {
                    Phrase phrase = PhraseToolStripItem.CurrentItem.Tag as Phrase;
                    if (phrase == null)
                        return;
                    _phraseDropDownButton.DropDownItems.Remove(PhraseToolStripItem.CurrentItem);
                    PhraseToolStripItem.CurrentItem = null;

                    _application.LocalData.Delete(phrase);
                }
            }
        }

        /// <summary>
        /// Rebuilds the snippet menu from scratch on every opening. It adds one item per phrase,
        /// global phrases first, then puts an instruction line on top, then makes all items equally
        /// wide and sizes the drop-down to fit them.
        /// </summary>
        private void OnPhrasesDropdownOpening(object sender, EventArgs e)
        {
            _phraseDropDownButton.DropDownItems.Clear();
            List<Phrase> items = new List<Phrase>();

            if (_application.GlobalData != null)
            {
                items.AddRange(_application.GlobalData.All<Phrase>().ConvertTo<Phrase>());
            }
            items.AddRange(_application.LocalData.All<Phrase>().ConvertTo<Phrase>());
            int index = 0;
            foreach (Phrase x in items)
            {
                PhraseToolStripItem newPhrase = new PhraseToolStripItem(x.Text);
                newPhrase.Tag = x;
                newPhrase.AutoSize = false;

                // The first ten snippets get Alt plus a digit key, built by OR-ing Keys flags.
                // ShiftKey (16) | Space (32) is 48, which is D0; adding LButton (1), RButton (2),
                // MButton (4) or Back (8) gives 49 to 57, which are D1 to D9. So index 0 is Alt+1,
                // index 8 is Alt+9 and index 9 is Alt+0, and the eleventh snippet onward has no
                // shortcut.
                if (index == 0)
                {
                    newPhrase.ShortcutKeys = Keys.LButton | Keys.ShiftKey | Keys.Space | Keys.Alt;
                }

                if (index == 1)
                {
                    newPhrase.ShortcutKeys = Keys.RButton | Keys.ShiftKey | Keys.Space | Keys.Alt;
                }

                if (index == 2)
                {
                    newPhrase.ShortcutKeys = Keys.LButton | Keys.RButton | Keys.ShiftKey | Keys.Space | Keys.Alt;
                }

                if (index == 3)
                {
                    newPhrase.ShortcutKeys = Keys.MButton | Keys.ShiftKey | Keys.Space | Keys.Alt;
                }

                if (index == 4)
                {
                    newPhrase.ShortcutKeys = Keys.LButton | Keys.MButton | Keys.ShiftKey | Keys.Space | Keys.Alt;
                }

                if (index == 5)
                {
                    newPhrase.ShortcutKeys = Keys.RButton | Keys.MButton | Keys.ShiftKey | Keys.Space | Keys.Alt;
                }

                if (index == 6)
                {
                    newPhrase.ShortcutKeys = Keys.LButton | Keys.RButton | Keys.MButton | Keys.ShiftKey | Keys.Space | Keys.Alt;
                }

                if (index == 7)
                {
                    newPhrase.ShortcutKeys = Keys.Back | Keys.ShiftKey | Keys.Space | Keys.Alt;
                }

                if (index == 8)
                {
                    newPhrase.ShortcutKeys = Keys.LButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.Alt;
                }
                
                if (index == 9)
                {
                    newPhrase.ShortcutKeys = Keys.ShiftKey | Keys.Space | Keys.Alt;
                }
                
                newPhrase.Click += new EventHandler(OnInsertPhraseFromMenu);

                // AutoSize is off, so the item is measured against the panel's graphics here. The
                // width it ends up with is used below to size the menu.
                Graphics g = CreateGraphics();
                newPhrase.Measure(g);
                g.Dispose();
                
                _phraseDropDownButton.DropDownItems.Add(newPhrase);

                index++;
            }

            int width = 0;
            
            List<ToolStripItem> items2 = new List<ToolStripItem>();
            
            // Inserted at index 0 so the instructions head the menu above the snippets.
            PhraseToolStripItem phraseText = new PhraseToolStripItem(Strings.TextSnippetsInstructions);
            phraseText.AutoSize = false;

            Graphics g2 = CreateGraphics();
            phraseText.Measure(g2);
            g2.Dispose();

            _phraseDropDownButton.DropDownItems.Insert(0, phraseText);
            
            // The first pass finds the widest item, and items2 keeps every item in order.
            foreach (ToolStripItem item in _phraseDropDownButton.DropDownItems)
            {
                width = Math.Max(width, item.Width);
                items2.Add(item);
            }

			int height = 0;
			
			// The second pass stretches every item to that width and sums the heights. For
			// example, widths 180, 240 and 210 with heights of 22 each give a drop-down 240 pixels
			// wide and 66 + 5 = 71 pixels tall.
			foreach (ToolStripItem item in _phraseDropDownButton.DropDownItems)
			{
				height += item.Height;
				item.Width = width;
			}
			
			// The items are removed and added back in the same order after their widths change.
			_phraseDropDownButton.DropDownItems.Clear();
			_phraseDropDownButton.DropDownItems.AddRange(items2.ToArray());
			
			// AutoSize is turned off so the computed width and height stay in effect.
			_phraseDropDownButton.DropDown.AutoSize = false;
			_phraseDropDownButton.DropDown.Width = width;
			_phraseDropDownButton.DropDown.Height = height + 5;
        }

        private void OnInsertPhraseFromMenu(object sender, EventArgs e)
        {
            PhraseToolStripItem phrase = (PhraseToolStripItem)sender;
            Phrase ph = (Phrase)phrase.Tag;

            // Inserts the snippet's stored RTF at the caret, replacing any selection, so its
            // formatting comes along with the text.
            _txtBox.SelectedRtf = ph.RtfText;         
        }
        
        private void OnToggleFieldPane(object sender, EventArgs e)
        {
            // While the pane is collapsed, the button reads "<<" plus the parameter-fields label
            // so the user can find it again.
            _splitContainer.Panel2Collapsed = !_splitContainer.Panel2Collapsed;
            if (_splitContainer.Panel2Collapsed)
            {
                _toggleFieldPane.Text = "<<" + Strings.ParameterFields;
            }
            else
            {
                _toggleFieldPane.Text = ">>";
            }
        }

        /// <summary>
        /// Hides the right pane containing the Parameter fields.
        /// </summary>
        public void CollapseFieldPane()
        {
            // Uses the same text as the toggle, so the button and the pane state stay in step.
            _splitContainer.Panel2Collapsed = true;
            _toggleFieldPane.Text = "<<" + Strings.ParameterFields;
        }
        
        private void OnTextBoxDragEnter(object sender, DragEventArgs e)
        {
            // Offers a copy effect for any data dragged over the box; only parameter items are
            // acted on in the drop.
            e.Effect = DragDropEffects.Copy;
        }

        private void OnTextBoxDragDrop(object sender, DragEventArgs e)
        {
            Type t = typeof(ListViewX.DragItemData);

            // Only a drag of DragItemData is handled. Each dragged item's Tag must be an
            // IParameter, and each becomes a field that shows its label and carries its base64
            // definition.
            if (e.Data.GetDataPresent(t))
            {
                ListViewX.DragItemData itemData = (ListViewX.DragItemData)e.Data.GetData(t);
                foreach (ListViewItem lvi in itemData.DragItems)
                {
                    IParameter param = (IParameter)lvi.Tag;
                    _txtBox.InsertField(param.Label, EncodeTo64(((IParameter)param).Definition));
                    _txtBox.Focus();
                }
            }
        }

        /// <summary>
        /// Takes a string and returns its ASCII bytes encoded as base64.
        /// </summary>
        /// <param name="toEncode">The string to encode.</param>
        /// <returns>The base64 encoded string.</returns>
        public string EncodeTo64(string toEncode)
        {
            // ASCII encoding turns each non-ASCII character into '?'. For example, "ab" gives
            // bytes 97 and 98 and returns "YWI=".
            byte[] toEncodeAsBytes
                  = System.Text.ASCIIEncoding.ASCII.GetBytes(toEncode);
            string returnValue
                  = Convert.ToBase64String(toEncodeAsBytes);
            return returnValue;
        }

        private void OnWorkspaceActiveSheetChanged(object sender, SheetChangedArgs e)
        {
            // The update-report link is shown only while the new active sheet is a report sheet.
            if (e.NewSheet is IReportSheet)
            {
                _updateReportLink.Visible = true;
            }
            else
            {
                _updateReportLink.Visible = false;
            }
        }

        private void OnUpdateCurrentReport(object sender, EventArgs e)
        {
            if (_workspace != null)
            {
                // The cast relies on the link being visible only while a report sheet is active.
                IReportSheet report = (IReportSheet)_workspace.ActiveSheet;
                report.Regenerate();
            }
        }

        private void OnFontSizeComboSelectionChanged(object sender, System.EventArgs e)
        {
            int size = 0;
            // Skipped while UpdateToolbarStatus is setting the text. "12" applies size 12, while
            // "10.5" or an empty text fails to parse and is ignored.
            if (!_inUpdate && (int.TryParse(_fontSizeComboBox.Text, out size)))
            {
                _txtBox.SetSelectionSize(size);
                _txtBox.Focus();
            }
        }

        private void OnFontSelectionComboChanged(object sender, System.EventArgs e)
        {
            // Skipped while UpdateToolbarStatus is setting the text, so refreshing the combo does
            // not reapply the font.
            if (!_inUpdate)
            {
                _txtBox.SetSelectionFont(_fontComboBox.Text);
                _txtBox.Focus();
            }
        }

        private void OnTextBoxSelectionChanged(object sender, EventArgs e)
        {
            UpdateToolbarStatus();
        }

        private void UpdateToolbarStatus()
        {
            // The flag stays raised for the whole method, so setting the combo texts does not loop
            // back into changing the selection.
            _inUpdate = true;
            if (_txtBox.SelectedText.Length == 0)
            {
                _addPhraseButton.Enabled = false;
            }
            else
            {
                _addPhraseButton.Enabled = true;
            }
            // RichTextBox returns a null SelectionFont when the selection spans more than one
            // font, and in that case both combos are blanked.
            if (_txtBox.SelectionFont != null)
            {
                _boldButton.Checked = _txtBox.SelectionFont.Bold;
                _italicButton.Checked = _txtBox.SelectionFont.Italic;
                _underlineButton.Checked = _txtBox.SelectionFont.Underline;
                _fontComboBox.Text = _txtBox.SelectionFont.Name;

                // Size is a float formatted in the current culture, so 10.5 shows as "10.5" where
                // the decimal separator is a dot.
                string selectedFontSize = _txtBox.SelectionFont.Size.ToString();
                _fontSizeComboBox.Text = selectedFontSize;
                // If the combo did not take the text, the size is inserted at the top of the list
                // and set again.
                if (_fontSizeComboBox.Text != selectedFontSize)
                {
                    _fontSizeComboBox.Items.Insert(0, selectedFontSize);
                    _fontSizeComboBox.Text = selectedFontSize;
                }
            }
            else
            {
                _fontComboBox.Text = String.Empty;
                _fontSizeComboBox.Text = String.Empty;
            }

            // Only the button matching the selection's single alignment ends up checked.
            _centerAlignmentButton.Checked = (_txtBox.SelectionAlignment == HorizontalAlignment.Center);
            _leftAlignmentButton.Checked = (_txtBox.SelectionAlignment == HorizontalAlignment.Left);
            _rightAlignmentButton.Checked = (_txtBox.SelectionAlignment == HorizontalAlignment.Right);

            _listButton.Checked = _txtBox.SelectionBullet;
            _listButton.Checked = _txtBox.SelectionBullet;

            if (_workspace != null && _workspace.ActiveSheet is IReportSheet)
            {
                _updateReportLink.Visible = true;
            }
            else
            {
                _updateReportLink.Visible = false;
            }

            _inUpdate = false;
        }

        private void OnListClick(object sender, EventArgs e)
        {
            try
            {
                // Turning bullets on also sets a 10-pixel indent for the bulleted text. Any
                // exception is swallowed.
                if (_txtBox.SelectionBullet)
                {
                    _txtBox.SelectionBullet = false;
                }
                else
                {
                    _txtBox.BulletIndent = 10;
                    _txtBox.SelectionBullet = true;
                }
            }
            catch
            {
            }
        }

        private void OnCenterAlignmentClick(object sender, EventArgs e)
        {
            _txtBox.SelectionAlignment = HorizontalAlignment.Center;
        }

        private void OnRightAlignmentClick(object sender, EventArgs e)
        {
            _txtBox.SelectionAlignment = HorizontalAlignment.Right;
        }

        private void OnLeftAlignmentClick(object sender, EventArgs e)
        {
            _txtBox.SelectionAlignment = HorizontalAlignment.Left;
        }

        private void OnColorButtonClick(object sender, EventArgs e)
        {
            using (ColorDialog dlg = new ColorDialog())
            {
                try
                {
                    // The dialog opens at the box's ForeColor, not the selection's color, and the
                    // chosen color applies only to the selection.
                    dlg.Color = _txtBox.ForeColor;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        _txtBox.SelectionColor = dlg.Color;
                    }
                }
                catch
                {
                }
            }
        }

        private void OnUnderlineClick(object sender, EventArgs e)
        {
            try
            {
                if (_txtBox.SelectionFont != null)
                {
                    _underlineButton.Checked = !_underlineButton.Checked;
                    Font currentFont = _txtBox.SelectionFont;
                    // XOR flips only the underline bit: Bold|Underline becomes Bold, and Bold
                    // becomes Bold|Underline. The new font keeps the family and size.
                    FontStyle newFontStyle = _txtBox.SelectionFont.Style ^ FontStyle.Underline;
                    _txtBox.SelectionFont = new Font(currentFont.FontFamily, currentFont.Size, newFontStyle);
                }
            }
            catch
            {
            }
        }

        private void OnItalicClick(object sender, EventArgs e)
        {
            try
            {
                if (_txtBox.SelectionFont != null)
                {
                    _italicButton.Checked = !_italicButton.Checked;
                    Font currentFont = _txtBox.SelectionFont;
                    // XOR flips only the italic bit, so the other styles on the selection are
                    // kept.
                    FontStyle newFontStyle = _txtBox.SelectionFont.Style ^ FontStyle.Italic;
                    _txtBox.SelectionFont = new Font(currentFont.FontFamily, currentFont.Size, newFontStyle);
                }
            }
            catch
            {
            }
        }

        private void OnBoldButtonClick(object sender, EventArgs e)
        {
            try
            {
                if (_txtBox.SelectionFont != null)
                {
                    _boldButton.Checked = !_boldButton.Checked;
                    // The button's toggled state, not the font, decides whether bold is set or
                    // cleared on the selection.
                    _txtBox.SetSelectionBold(_boldButton.Checked);
             }
            }
            catch
            {
            }
        }

        private void OnFontButtonClick(object sender, EventArgs e)
        {
            using (FontDialog dlg = new FontDialog())
            {
                try
                {
                    // Starts from the selection's font when the selection uses a single font. Only
                    // OK applies the choice to the selection.
                    dlg.Font = (_txtBox.SelectionFont != null) ? _txtBox.SelectionFont : null;
                    dlg.ShowApply = true;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        _txtBox.SelectionFont = dlg.Font;
                    }
                }
                catch
                {
                }
            }
        }

        private void OnWorkspaceLoadingFinished(object sender, RecordingArgs e)
        {
            // A one-shot handler: it unsubscribes itself, then hooks InfoChanged on the now-loaded
            // recording and loads its notes.
            _workspace.LoadingFinished -= new EventHandler<RecordingArgs>(OnWorkspaceLoadingFinished);
            _workspace.Recording.Info.InfoChanged += new EventHandler(OnRecordingInfoChanged);
            UpdateNotes();
        }

        private void UpdateNotes()
        {
            // Loads the notes with TextChanged unhooked, so they are not written back to the
            // recording. Requires a workspace whose Recording is set.
            UnwireTxtBox();

            string newNotes = _workspace.Recording.Info.InterpretationNotes;

            if (_workspace != null)
            {
                // Unlike UpdateTextBoxWithNewData, RTF notes are assigned here without first
                // clearing the box.
                if (newNotes.StartsWith(@"{\rtf1"))
                {
                    _txtBox.Rtf = newNotes;
                }
                else
                {
                    _txtBox.Text = newNotes;
                }
            }

            WireTxtBox();

        }

        /// <summary>
        /// Gets or sets the rtf text in the TechNotePanel.
        /// </summary>
        public string RTF
        {
            get
            {
                return _txtBox.Rtf;
            }
            set
            {
                _txtBox.Rtf = value;
            }
        }

        private void WireTxtBox()
        {
            // Calls must alternate with UnwireTxtBox, since each wiring adds another subscription
            // and a double subscription would run the handler twice per change.
            _txtBox.TextChanged += new EventHandler(OnTxtBoxTextChanged);
        }

        private void UnwireTxtBox()
        {
            _txtBox.TextChanged -= new EventHandler(OnTxtBoxTextChanged);
        }

        private void OnTxtBoxTextChanged(object sender, EventArgs e)
        {
            // Edits are pushed to the recording only while the workspace is loaded. InfoChanged is
            // unhooked around the write, so if the write raises it, the panel does not reload the
            // text it just wrote.
            if (_workspace != null && _workspace.IsLoaded)
            {
                _workspace.Recording.Info.InfoChanged -= new EventHandler(OnRecordingInfoChanged);
                UpdateRecordingNotes(_txtBox.Rtf);
                _workspace.Recording.Info.InfoChanged += new EventHandler(OnRecordingInfoChanged);
            }

            // Raised for every change, whether or not a workspace is set.
            if (ContentsChanged != null)
                ContentsChanged(this, EventArgs.Empty);
        }

        private void OnParametersSelected(object sender, EventArgs e)
        {
            IParameter[] selected = _parametersListView.SelectedParameters;
            foreach (IParameter item in selected)
            {
                // Null entries in the selection are skipped. Each remaining parameter becomes a
                // field like a dropped one.
                if (item != null)
                {
                    _txtBox.InsertField(item.Label, EncodeTo64(((IParameter)item).Definition));
                    _txtBox.Focus();
                }
            }
        }

        /// <summary>
        /// OffscreenPanel hosts the rich text box and lays it out at its preferred width, centered when possible.
        /// </summary>
        public class OffscreenPanel : Panel
        {
            /// <summary>
            /// Gets or sets the size of the OffscreenPanel.
            /// </summary>
            public Size PreferedSize;
            /// <summary>
            /// Centering is on by default; when off, UpdateLayout uses the left-margin layout.
            /// </summary>
            private bool _center = true;

            /// <summary>
            /// Gets or sets whether the OffscreenPanel should center the textbox horizontally.
            /// </summary>
            public bool Center { get { return _center; } set { _center = value; } }

            /// <summary>
            /// Creates a new OffscreenPanel.
            /// </summary>
            public OffscreenPanel()
            {
                // Double buffering and redraw on resize keep the gray frame drawn by BorderPaint
                // in step with the box as the panel resizes.
                DoubleBuffered = true;
                SetStyle(ControlStyles.ResizeRedraw, true);
            }

            /// <summary>
            /// Update the layout of the panel
            /// </summary>
            /// <param name="levent"></param>
            protected override void OnLayout(LayoutEventArgs levent)
            {
                // The box is positioned before the base layout runs.
                UpdateLayout();
                base.OnLayout(levent);
            }

            /// <summary>
            /// Places the first child at the preferred width, centered, with height 20 less than
            /// the panel's. For example, a 1000-pixel panel and a 793-pixel box give X = 103.
            /// </summary>
            private void UpdateLayout()
            {
                if (Controls.Count > 0)
                {
                    // The first control is expected to be the RichTextBoxEx added by
                    // TechNotePanel.
                    RichTextBoxEx child = (this.Controls[0]) as RichTextBoxEx;
                    Rectangle layout = child.Bounds;
                    layout.Width = this.PreferedSize.Width;
                    // The center is computed from the child's current width.
                    layout.X = (this.Width - child.Width) / 2;
                    layout.Height = this.Height - 20;

                    // if there is no room to center, or centering is off, fill the panel from the left margin
                    if ((layout.X < 20) || (!_center))
                    {
                        // For example, in a 600-pixel panel (600 - 793) / 2 is -96, so X becomes
                        // 20 and the width 570, leaving a 10-pixel margin on the right.
                        layout.X = 20;
                        layout.Width = this.Width - 30;
                    }

                    // Bounds are assigned only when they differ, because setting Bounds starts
                    // another layout pass.
                    if (child.Bounds != layout)
                    {
                        child.Bounds = layout;
                    }
                }
            }
        }
    }
}
