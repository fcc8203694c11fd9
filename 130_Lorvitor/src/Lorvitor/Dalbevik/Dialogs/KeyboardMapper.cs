/*
 * Lets the user view, filter and reassign keyboard shortcuts for the application's labeled event
 * types. Initialize builds one list item per event type, each tagged with a MapperEntry, and keeps
 * them in _entries so the search box can re-filter the visible list from the same item objects. A
 * key pressed in the shortcut box is captured in PreviewKeyDown, checked against the menu service,
 * other event types and the main menu, and held in _currentMapping; the assign button copies it
 * into the selected entry. Nothing is written back until the form closes with OK, when each
 * assigned entry is applied to its event type and saved to settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

using Lorvitor.Dalbevik.Resources;
using BraneRix.UI.Forms.Settings;

namespace Lorvitor.Dalbevik.Dialogs
{
	public class KeyboardMapper : Form
	{
		/// <summary>
		/// Every labeled event type's item, unfiltered; the list view shows a filtered subset of
		/// these same instances, so a shortcut written into an item's second column survives a
		/// change of search text.
		/// </summary>
		private readonly List<ListViewItem> _entries = new List<ListViewItem>();

		private WorkspaceWindow _workspaceWindow;
		/// <summary>
		/// The key combination captured from the shortcut box, or Keys.None when nothing can be
		/// assigned; the assign button and OnShortcutKeyTextChanged read this value, not the box's
		/// text.
		/// </summary>
		private Keys _currentMapping;

		private System.ComponentModel.IContainer components;
		private Button _okButton;
		private Button _cancelButton;
		private ColumnHeader _labelColumn;
		private ColumnHeader _keyboardShortcutColumn;
		private BraneRix.UI.Forms.ListViewX _keyboardCommandsListView;
		private TextBox _shortCutKeytextBox;
		private Label _shortCutKeyLabel;
		private Label _errorLabel;
		private BraneRix.UI.Forms.SearchBox _findtextBox;
		private Button _assignKeyButton;
		private LinkLabel _helpButton;
		private FlowLayoutPanel flowLayoutPanel1;

		public KeyboardMapper ()
		{
			// Dpi scaling is set before InitializeComponent; the designer code below sets
			// AutoScaleMode again to Font, and that later value is the one that remains.
			AutoScaleDimensions = new System.Drawing.SizeF (96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;

			InitializeComponent ();

			_findtextBox.TextChanged += OnFindTextChanged;
			_shortCutKeytextBox.CharacterCasing = CharacterCasing.Upper;
			// Swallowing every key press means the box's text changes only through
			// SetShortcutText, never by typing.
			_shortCutKeytextBox.KeyDown += _shortCutKeytextBox_KeyDown;

			// Stays disabled until PreviewKeyDown captures a key that is free to use.
			_assignKeyButton.Enabled = false;

			// Adjust spacing.
			_errorLabel.Left = 11;
			_shortCutKeyLabel.Anchor = AnchorStyles.None;

			// With the help link hidden, F1 is left as the way to open help.
			_helpButton.Visible = false;

			this.Text = Utilities.FixTranslationText(this.Text, string.Empty);
		}

		/// <summary>
		/// Must run before the dialog is used: it supplies the workspace that list building,
		/// conflict checks and the menu search all read, and skipping it leaves _workspaceWindow
		/// null.
		/// </summary>
		public void Initialize (WorkspaceWindow wwindow)
		{
			_workspaceWindow = wwindow;

			// Entries are built first because PopulateListBox only copies from _entries.
			IntializeListItems ();
			PopulateListBox ();
		}

		protected override void OnClosing (System.ComponentModel.CancelEventArgs e)
		{
			// Cancel, Escape or any close other than OK discards every pending assignment.
			if (DialogResult != DialogResult.OK)
			{
				return;
			}

			// Only entries whose assign button was used are written, both to the live property and
			// to persisted settings under the event type's name.
			foreach (MapperEntry entry in _entries.Select (item => (MapperEntry)item.Tag).Where (x => x.KeySet))
			{
				entry.TypeInfo.Properties.ShortcutKey = (long)entry.NewKey;
				SettingsPropertiesManager.Save ("EventType", entry.TypeInfo.Name, "ShortcutKey", (long)entry.NewKey, false);
			}
		}

		/// <summary>
		/// Searches each top-level main menu item and its submenus for a command already bound to
		/// key.
		/// </summary>
		public bool FindSystemShortcutKey (Keys key)
		{
			foreach (ToolStripMenuItem file in _workspaceWindow.MainMenu.Items)
			{
				if (FindSystemShortcutKey (key, file)) return true;
			}
			return false;
		}

		public bool FindSystemShortcutKey (Keys key, ToolStripMenuItem item)
		{
			if (item == null) return false;

			// True if this item's own shortcut matches or any nested menu item matches; OfType
			// skips separators and other entries that are not menu items.
			return item.ShortcutKeys == key || item.DropDownItems.OfType<ToolStripMenuItem>().Select (
			d => FindSystemShortcutKey (key, d)).Any (result => result);
		}

		private void IntializeListItems ()
		{
			_entries.Clear ();

			foreach (var type in _workspaceWindow.Workspace.Application.Events.Types)
			{
				// Types without a label are never listed, so they cannot be remapped here.
				if (string.IsNullOrEmpty (type.Properties.Label)) continue;

				Keys key = (Keys)type.Properties.ShortcutKey;
				// The second column starts from the stored key's enum name, or blank for
				// Keys.None.
				ListViewItem item = new ListViewItem (new string[] { type.Properties.Label, key != Keys.None ? key.ToString () : string.Empty });
				MapperEntry entry = new MapperEntry
				{
					TypeInfo = type
				};

				item.Tag = entry;

				_entries.Add (item);
			}
		}

		private void PopulateListBox ()
		{
			// BeginUpdate/EndUpdate hold repainting until the whole list is refilled; the view's
			// ascending sort then orders items by label.
			_keyboardCommandsListView.BeginUpdate ();
			_keyboardCommandsListView.Items.Clear ();
			// Filtering is a case-insensitive substring match on the label or on TypeInfo.Type's
			// text, e.g. "sav" matches a label "Save"; an empty search shows every entry.
			string searchTerm = _findtextBox.Text;

			foreach (var item in _entries)
			{
				MapperEntry entry = (MapperEntry)item.Tag;

				if (!string.IsNullOrEmpty (searchTerm))
				{
					if (entry.TypeInfo.Properties.Label.IndexOf (searchTerm, StringComparison.InvariantCultureIgnoreCase) != -1
						 || entry.TypeInfo.Type.ToString ().IndexOf (searchTerm, StringComparison.InvariantCultureIgnoreCase) != -1)
					{
						_keyboardCommandsListView.Items.Add (item);
					}
				}
				else
				{
					_keyboardCommandsListView.Items.Add (item);
				}
			}

			_keyboardCommandsListView.EndUpdate ();
		}

		private void OnFindTextChanged (object sender, EventArgs e)
		{
			PopulateListBox ();
		}

		private void OnSelectionIndexChanged (object sender, EventArgs e)
		{
			// The shortcut box takes keys only while an item is selected; MultiSelect is off, so
			// index 0 is the only selection.
			_shortCutKeytextBox.Enabled = _keyboardCommandsListView.SelectedItems.Count > 0;

			if (_keyboardCommandsListView.SelectedItems.Count > 0)
			{
				IEventType info = ((MapperEntry)_keyboardCommandsListView.SelectedItems[0].Tag).TypeInfo;
				// Shows the stored shortcut, not a pending NewKey from an earlier assignment.
				if (info != null) SetShortcutText ((Keys)info.Properties.ShortcutKey);
			}

			ClearErrorLabel ();
		}

		private void ClearErrorLabel ()
		{
			_errorLabel.Text = string.Empty;
		}

		private void SetShortcutText (Keys shortcutKey)
		{
			// Keys.None clears the box and the error text instead of formatting a key.
			if (shortcutKey == Keys.None)
			{
				ClearErrorLabel ();
				_shortCutKeytextBox.Text = string.Empty;
				return;
			}

			_shortCutKeytextBox.Text = AppUtilities.ParseKeyData (shortcutKey);
		}

		private bool TestIfMappingExists (IEventType mti, Keys keys)
		{
			// Use direct comparison instead of SequenceEqual to prevent issue of comparing 
			// when Keys = ControlKey (and no other modifiers) vs. ControlKey with Control
			// (the latter being invalid).
			//
			IMenuService menuService = ((IServiceProvider)_workspaceWindow.Workspace).GetService (typeof (IMenuService)) as IMenuService;
			// A key already used by the menu service counts as taken before any event type is
			// checked.
			if (menuService != null && menuService.IsShortcutUsed (keys)) return true;

			// Otherwise the key is taken if any event type other than mti has the same stored key,
			// or a main-menu item uses it; mti itself is excluded so re-pressing an item's own key
			// is not a conflict.
			return _workspaceWindow.Workspace.Application.Events.Classes.SelectMany (
				c => _workspaceWindow.Workspace.Application.Events.Types.Find (c)).Any (typeInfo => typeInfo != mti
				&& keys == (Keys)typeInfo.Properties.ShortcutKey) || FindSystemShortcutKey (keys);
		}

		private void OnShortcutKeyTextChanged (object sender, EventArgs e)
		{
			// Enabling follows _currentMapping, which PreviewKeyDown sets before it changes the
			// text; PreviewKeyDown then sets the button again itself, so its final state wins.
			if (_currentMapping != Keys.None)
			{
				_assignKeyButton.Enabled = true;
			}
			else
			{
				_assignKeyButton.Enabled = false;
			}
		}

		private void OnShortcutKeyUp (object sender, KeyEventArgs e)
		{
		}

		private void _shortCutKeytextBox_KeyDown (object sender, KeyEventArgs e)
		{
			// Marks the key handled and suppresses the character so the box never receives typed
			// text.
			e.Handled = true;
			e.SuppressKeyPress = true;
		}

		/// <summary>
		/// Captures the pressed combination and decides whether it can be assigned. For example,
		/// with an item selected, a valid key that TestIfMappingExists finds unused stays in
		/// _currentMapping, is shown, and enables assign; a key in use is still shown, but the
		/// error label appears, _currentMapping becomes Keys.None and assign is disabled.
		/// </summary>
		private void OnShortcutKeyPreviewKeyDown (object sender, PreviewKeyDownEventArgs e)
		{
			bool change = false;
			bool keyCodeValid = false;
			IEventType _eventType = null;

			// Set before the checks so TestIfMappingExists sees the full combination, modifiers
			// included.
			_currentMapping = e.KeyData;

			if (_keyboardCommandsListView.SelectedItems.Count > 0)
				_eventType = ((MapperEntry)_keyboardCommandsListView.SelectedItems[0].Tag).TypeInfo;

			if (SettingsUtilities.IsValidKeyCode (e.KeyCode))
			{
				keyCodeValid = true;

				if (!TestIfMappingExists (_eventType, _currentMapping))
				{
					_currentMapping = e.KeyData;
					change = true;
					ClearErrorLabel ();
				}
			}
			else if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
			{
				// _currentMapping still holds the pressed Delete or Backspace here, so this branch
				// always marks a change and clears the mapping, letting Keys.None be assigned to
				// remove a shortcut.
				if (_currentMapping != Keys.None)
				{
					_currentMapping = Keys.None;
					change = true;
				}
			}

			// && binds tighter than ||, so any valid key is displayed; otherwise the text is
			// updated only for a change on a selected item.
			if (keyCodeValid || _eventType != null && change && _keyboardCommandsListView.SelectedItems.Count > 0)
				SetShortcutText (_currentMapping);

			// A valid key with no change means TestIfMappingExists found it already in use.
			if (change == false && keyCodeValid)
			{
				_errorLabel.Text = Strings.KeyAlreadyInUse;
				_currentMapping = Keys.None;
				_assignKeyButton.Enabled = false;
			}
			else if (change)
			{
				_assignKeyButton.Enabled = true;
				ClearErrorLabel ();
			}
			else
			{
				// Keys that are neither valid nor Delete/Backspace leave nothing assignable.
				_currentMapping = Keys.None;
				_assignKeyButton.Enabled = false;
				ClearErrorLabel ();
			}

			// Not treating the key as an input key leaves navigation keys to their normal dialog
			// handling.
			e.IsInputKey = false;
		}

		private void _assignKeyButton_Click (object sender, EventArgs e)
		{
			if (_keyboardCommandsListView.SelectedItems.Count <= 0)
				return;

			MapperEntry selectedType = (MapperEntry)_keyboardCommandsListView.SelectedItems[0].Tag;

			if (selectedType == null)
				return;

			// Track this so we can update properties when the form is closed.
			//
			selectedType.NewKey = _currentMapping;
			// OnClosing filters on KeySet; NewKey alone cannot mark an assignment because
			// Keys.None is itself a value that can be assigned.
			selectedType.KeySet = true;

			// Add to list view.
			//
			foreach (ListViewItem item in _keyboardCommandsListView.Items.Cast<ListViewItem> ().Where (
				item => ((MapperEntry)item.Tag).TypeInfo == selectedType.TypeInfo))
			{
				// Only the visible item for this type is updated, and the loop stops at the first
				// match; the event type's stored key stays untouched until OnClosing.
				item.SubItems [1].Text = AppUtilities.ParseKeyData (selectedType.NewKey);
				return;
			}
		}

		private void KeyboardMapper_KeyUp (object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1)
			{
				ShowHelp ();
			}
		}

		private void ShowHelp ()
		{
			AppUtilities.ShowHelp (this);
		}

		private void _helpButton_LinkClicked (object sender, LinkLabelLinkClickedEventArgs e)
		{
			ShowHelp ();
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose ();
			}
			base.Dispose (disposing);
		}

		private void InitializeComponent ()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (KeyboardMapper));
			this._okButton = new Button ();
			this._cancelButton = new Button ();
			this._shortCutKeytextBox = new TextBox ();
			this._shortCutKeyLabel = new Label ();
			this._errorLabel = new Label ();
			this._assignKeyButton = new Button ();
			this._helpButton = new LinkLabel ();
			this._findtextBox = new BraneRix.UI.Forms.SearchBox ();
			this._keyboardCommandsListView = new BraneRix.UI.Forms.ListViewX ();
			this._labelColumn = new ColumnHeader ();
			this._keyboardShortcutColumn = new ColumnHeader ();
			this.flowLayoutPanel1 = new FlowLayoutPanel ();
			this.flowLayoutPanel1.SuspendLayout ();
			this.SuspendLayout ();
			//
			// _okButton
			//
			resources.ApplyResources (this._okButton, "_okButton");
			// Closing with OK is what makes OnClosing commit the pending assignments.
			this._okButton.DialogResult = DialogResult.OK;
			this._okButton.Name = "_okButton";
			this._okButton.UseVisualStyleBackColor = true;
			//
			// _cancelButton
			//
			resources.ApplyResources (this._cancelButton, "_cancelButton");
			this._cancelButton.DialogResult = DialogResult.Cancel;
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.UseVisualStyleBackColor = true;
			//
			// _shortCutKeytextBox
			//
			resources.ApplyResources (this._shortCutKeytextBox, "_shortCutKeytextBox");
			this._shortCutKeytextBox.Name = "_shortCutKeytextBox";
			this._shortCutKeytextBox.TextChanged += new EventHandler (this.OnShortcutKeyTextChanged);
			this._shortCutKeytextBox.KeyUp += new KeyEventHandler (this.OnShortcutKeyUp);
			this._shortCutKeytextBox.PreviewKeyDown += new PreviewKeyDownEventHandler (this.OnShortcutKeyPreviewKeyDown);
			//
			// _shortCutKeyLabel
			//
			resources.ApplyResources (this._shortCutKeyLabel, "_shortCutKeyLabel");
			this._shortCutKeyLabel.Name = "_shortCutKeyLabel";
			//
			// _errorLabel
			//
			resources.ApplyResources (this._errorLabel, "_errorLabel");
			this.flowLayoutPanel1.SetFlowBreak (this._errorLabel, true);
			this._errorLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this._errorLabel.Name = "_errorLabel";
			//
			// _assignKeyButton
			//
			resources.ApplyResources (this._assignKeyButton, "_assignKeyButton");
			this._assignKeyButton.Name = "_assignKeyButton";
			this._assignKeyButton.UseVisualStyleBackColor = true;
			this._assignKeyButton.Click += new EventHandler (this._assignKeyButton_Click);
			//
			// _helpButton
			//
			resources.ApplyResources (this._helpButton, "_helpButton");
			this._helpButton.Name = "_helpButton";
			this._helpButton.TabStop = true;
			this._helpButton.LinkClicked += new LinkLabelLinkClickedEventHandler (this._helpButton_LinkClicked);
			//
			// _findtextBox
			//
			this._findtextBox.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources (this._findtextBox, "_findtextBox");
			this._findtextBox.Name = "_findtextBox";
			this._findtextBox.SearchTerm = "";
			//
			// _keyboardCommandsListView
			//
			resources.ApplyResources (this._keyboardCommandsListView, "_keyboardCommandsListView");
			this._keyboardCommandsListView.AutoSizeLastColumn = true;
			this._keyboardCommandsListView.Columns.AddRange (new ColumnHeader[] {
				this._labelColumn,
				this._keyboardShortcutColumn});
			this._keyboardCommandsListView.FullRowSelect = true;
			this._keyboardCommandsListView.HideSelection = false;
			this._keyboardCommandsListView.MultiSelect = false;
			this._keyboardCommandsListView.Name = "_keyboardCommandsListView";
			this._keyboardCommandsListView.OwnerDraw = true;
			this._keyboardCommandsListView.Sorting = SortOrder.Ascending;
			this._keyboardCommandsListView.UseCompatibleStateImageBehavior = false;
			this._keyboardCommandsListView.View = View.Details;
			this._keyboardCommandsListView.SelectedIndexChanged += new EventHandler (this.OnSelectionIndexChanged);
			//
			// _labelColumn
			//
			resources.ApplyResources (this._labelColumn, "_labelColumn");
			//
			// _keyboardShortcutColumn
			//
			resources.ApplyResources (this._keyboardShortcutColumn, "_keyboardShortcutColumn");
			//
			// flowLayoutPanel1
			//
			resources.ApplyResources (this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Controls.Add (this._shortCutKeyLabel);
			this.flowLayoutPanel1.Controls.Add (this._shortCutKeytextBox);
			this.flowLayoutPanel1.Controls.Add (this._assignKeyButton);
			this.flowLayoutPanel1.Controls.Add (this._errorLabel);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			//
			// KeyboardMapper
			//
			resources.ApplyResources (this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.CancelButton = this._cancelButton;
			this.Controls.Add (this.flowLayoutPanel1);
			this.Controls.Add (this._helpButton);
			this.Controls.Add (this._findtextBox);
			this.Controls.Add (this._cancelButton);
			this.Controls.Add (this._okButton);
			this.Controls.Add (this._keyboardCommandsListView);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			// KeyPreview routes F1 to KeyboardMapper_KeyUp whichever control has focus.
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "KeyboardMapper";
			this.ShowInTaskbar = false;
			this.KeyUp += new KeyEventHandler (this.KeyboardMapper_KeyUp);
			this.flowLayoutPanel1.ResumeLayout (false);
			this.flowLayoutPanel1.PerformLayout ();
			this.ResumeLayout (false);
			this.PerformLayout ();
		}
	}

	/// <summary>
	/// Pending change for one event type, held in its list item's Tag until the form closes.
	/// </summary>
	internal class MapperEntry
	{
		public IEventType TypeInfo;
		public Keys NewKey;
		public bool KeySet;
	}
}
