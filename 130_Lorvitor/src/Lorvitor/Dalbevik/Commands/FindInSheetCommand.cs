/*
 * Drives find-in-sheet from a search box, next and previous buttons and three menu items, sending
 * each search step to the SearchController of the active sheet when that sheet is ISearchable.
 * Typed text becomes the controller's input. Enter, the buttons or the menus then move through the
 * matches, and after each move every navigation control copies its enabled state from the sheet's
 * SearchModel. While the box has focus, a FindInSheetListView drop-down on the main form lists
 * entries from that model, and picking one searches for that object. Each sheet's search text is
 * stored on it when another sheet becomes active and is put back in UpdateUI.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.Dalbevik.Controls;

using BraneRix.UI.Core;
using BraneRix.UI.Forms;

namespace Lorvitor.Dalbevik.Commands
{
    public class FindInSheetCommand : Command
    {
        private SearchBox       _findTextBox;
        private ToolStripButton _nextButton;
        private ToolStripButton _previousButton;
        private ToolStripMenuItem _findInSheetMenuItem;
        private ToolStripMenuItem _findNextMenuItem;
        private ToolStripMenuItem _findPreviousMenuItem;
        /// <summary>
        /// Drop-down shown under the search box. It is null except between the box gaining focus
        /// and CloseDropDown disposing it, so code outside its own event handler checks for null
        /// first.
        /// </summary>
        private FindInSheetListView _findInSheetListView;

        public FindInSheetCommand(ToolStripMenuItem findMenuItem, ToolStripMenuItem findNextMenuItem,
            ToolStripMenuItem findPreviousMenuItem, SearchBox item, ToolStripButton nextButton, ToolStripButton previousButton)
        {
            _findInSheetMenuItem = findMenuItem;
            _findNextMenuItem = findNextMenuItem;
            _findPreviousMenuItem = findPreviousMenuItem;

            _findInSheetMenuItem.Click += OnFindInSheetMenuClick;
            _findPreviousMenuItem.Click += OnFindPreviousMenuClick;
            _findNextMenuItem.Click += OnFindNextMenuClick;

            _findTextBox = item;
            _findTextBox.BaseTextBox.AcceptsReturn = true;
            _nextButton = nextButton;
            _previousButton = previousButton;

            WireTextBox();
        }

        public override void Close()
        {
            UnWireTextBox();

            _findInSheetMenuItem.Click -= OnFindInSheetMenuClick;
            _findPreviousMenuItem.Click -= OnFindPreviousMenuClick;
            _findNextMenuItem.Click -= OnFindNextMenuClick;
        }

        private void OnFindPreviousMenuClick(object sender, EventArgs e)
        {
            FindPrevious();
        }

        private void OnFindNextMenuClick(object sender, EventArgs e)
        {
            FindNext();
        }

        private void OnFindInSheetMenuClick(object sender, EventArgs e)
        {
            // Selecting and focusing the inner text box raises GotFocus, which runs
            // _findTextBox_Enter and opens the drop-down.
            _findTextBox.Select();
            _findTextBox.BaseTextBox.Focus();
        }

        /// <summary>
        /// Attaches the text box and button handlers. UnWireTextBox removes exactly this set, and
        /// callers wrap programmatic writes to the text in the pair so that TextChanged does not
        /// push that text into the search controller.
        /// </summary>
        private void WireTextBox()
        {
            _findTextBox.BaseTextBox.KeyDown += _findTextBox_KeyDown;
            _findTextBox.BaseTextBox.KeyPress += findTextBox_KeyPress;
            _findTextBox.BaseTextBox.GotFocus += _findTextBox_Enter;
            _findTextBox.BaseTextBox.LostFocus += _findTextBox_Leave;
            _findTextBox.BaseTextBox.TextChanged += _findTextBox_TextChanged;

            _previousButton.Click += _previousButton_Click;
            _nextButton.Click += _nextButton_Click;
        }

        private void findTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Enter picks the step from the current button state. With Next enabled it
                // advances. With only Previous enabled it wraps to the first match through
                // FindFirst. With neither it starts a new search for the typed text.
                if (_nextButton.Enabled)
                {
                    FindNext();
                }
                else if (_previousButton.Enabled)
                {
                    FindFirst();
                }
                else
                {
                    Find(_findTextBox.Text);
                }

                // Marks the Enter character handled so the text box does not process it further.
                e.Handled = true;
            }
        }

        private void UnWireTextBox()
        {
            _findTextBox.BaseTextBox.KeyDown -= _findTextBox_KeyDown;
            _findTextBox.BaseTextBox.KeyPress -= findTextBox_KeyPress;
            _findTextBox.BaseTextBox.GotFocus -= _findTextBox_Enter;
            _findTextBox.BaseTextBox.LostFocus -= _findTextBox_Leave;
            _findTextBox.BaseTextBox.TextChanged -= _findTextBox_TextChanged;

            _previousButton.Click -= _previousButton_Click;
            _nextButton.Click -= _nextButton_Click;
        }

        private void _findTextBox_Leave(object sender, EventArgs e)
        {
            // Closes without forcing, so the drop-down stays open while the list view's Inside is
            // true.
            CloseDropDown(false);
        }

        /// <summary>
        /// Disposes the drop-down and returns focus to the active sheet's control. When
        /// forceCloseDown is false, the list is kept while its Inside flag is true. Does nothing if
        /// no drop-down is open.
        /// </summary>
        public void CloseDropDown(bool forceCloseDown)
        {
            if (_findInSheetListView != null)
            {
                if (forceCloseDown || !_findInSheetListView.Inside)
                {
                    _findInSheetListView.Dispose();
                    _findInSheetListView = null;

                    // Focus moves back only when both the active sheet and its control exist;
                    // otherwise the list is just disposed.
                    if (Manager.Workspace.ActiveSheet != null && Manager.Workspace.ActiveSheet.Control != null)
                    {
                        Manager.Workspace.ActiveSheet.Control.Focus();
                    }
                }
            }
        }

        public SearchBox TextBox => _findTextBox;

        private void _findTextBox_Enter(object sender, EventArgs e)
        {
            // The drop-down is built only on the first focus after it was closed; later focus
            // events reuse it.
            if (_findInSheetListView == null)
            {
                var mainForm = ((IAppService)Manager.Workspace.GetService(typeof (IAppService))).MainForm;
                var listViewSize = new System.Drawing.Size(290, 320);

                _findInSheetListView = new FindInSheetListView(this);
                // Kept hidden while its position, size, parent, initial button states and items
                // are set, and shown only at the end.
                _findInSheetListView.Visible = false;
                // The parent's bottom-right corner, mapped from screen into main-form coordinates,
                // supplies only the vertical position. The next line replaces X so the list ends
                // 50 pixels short of the main form's width. For example, a main form 1200 wide
                // gives X = 1200 - 50 - 290 = 860, and Y is that corner's Y plus 2.
                _findInSheetListView.Location = mainForm.PointToClient(_findTextBox.Parent.PointToScreen(new System.Drawing.Point(_findTextBox.Parent.Width, _findTextBox.Parent.Height)));
                _findInSheetListView.Location = new System.Drawing.Point(mainForm.Width - 50 - listViewSize.Width, _findInSheetListView.Location.Y + 2);
                _findInSheetListView.Size = listViewSize;
                _findInSheetListView.Parent = mainForm;
                _findInSheetListView.BringToFront();
                _findInSheetListView.SelectedItemChanged += OnFindListViewSelectionChanged;

                // Force this guy to get an initial value and not go by the "OnChange" event the first time
                _findInSheetListView.FindPreviousButtonEnabled = _findPreviousMenuItem.Enabled;
                _findInSheetListView.FindNextButtonEnabled = _findNextMenuItem.Enabled;
                _findInSheetListView.ClearSearchButtonEnabled = (_findPreviousMenuItem.Enabled || _findNextMenuItem.Enabled);


                UpdateAutoCompleteSource();

                _findInSheetListView.Visible = true;
            }

            // Runs on every focus, even when the drop-down already exists. It colours the text
            // blue and selects all of it, so typing replaces the old term.
            _findTextBox.ForeColor = System.Drawing.Color.Blue;
            _findTextBox.BaseTextBox.SelectAll();
        }

        private void OnFindListViewSelectionChanged(object sender, EventArgs e)
        {
            // Raised by the drop-down; a null selection is ignored.
            var selectedObject = _findInSheetListView.SelectedObject;
            if (selectedObject != null)
            {
                // Handlers are detached while the text is rewritten. Otherwise TextChanged would
                // call SetInputText, which overwrites the controller input and resets the buttons
                // before Find runs.
                UnWireTextBox();

                // Event types show their Label in the box, while Find searches by their Type;
                // other objects show their ToString().
                if (selectedObject is IEventType)
                {
                    var et = (IEventType)selectedObject;
                    _findTextBox.BaseTextBox.Text = et.Properties.Label;
                }
                else
                {
                    _findTextBox.BaseTextBox.Text = selectedObject.ToString();
                }

                _findTextBox.BaseTextBox.Focus();
                WireTextBox();
                // Searches for the object, refreshes the drop-down items for the new text, then
                // steps with FindNext, which also adds the hit's signal to a signal sheet if it is
                // missing.
                Find(selectedObject);
                UpdateAutoCompleteSource();
                FindNext();
            }
        }

        private void _findTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down && _findInSheetListView != null)
            {
                // The Down arrow moves from the box into the drop-down's first item.
                _findInSheetListView.SelectFirstItem();
            }
        }

        /// <summary>
        /// Null whenever the active sheet is not ISearchable. FindFirst, FindNext, FindPrevious,
        /// FindLast and Find use it without a null check, so they need an ISearchable active sheet
        /// that has a SearchController.
        /// </summary>
        private ISearchable SearchSheet => Manager.Workspace.ActiveSheet as ISearchable;

        public void FindFirst()
        {
            var sheet = SearchSheet;
            sheet.SearchController.First();

            UpdateNavigateButtons(sheet.SearchModel);
        }

        public void FindNext()
        {
            var sheet = SearchSheet;
            sheet.SearchController.Next();

            UpdateNavigateButtons(sheet.SearchModel);

            // After moving, makes sure the signal of the selected marker is shown on the sheet.
            AddSignalIfNotPresent();
        }

        private void Find(object searchItem)
        {
            var sheet = SearchSheet;

            if (searchItem is IEventType)
            {
                // Event types are searched by their Type rather than by the wrapper object.
                searchItem = ((IEventType)searchItem).Type;
            }

            SearchSheet.SearchController.Find(searchItem);

            UpdateNavigateButtons(sheet.SearchModel);
        }

        private void SetInputText(string term)
        {
            var sheet = SearchSheet;
            // Skipped when no searchable sheet or controller exists, so typing then changes only
            // the box.
            if (sheet != null && sheet.SearchController != null)
            {
                sheet.SearchController.Input = term;
                UpdateAutoCompleteSource();
                // The buttons are set from the model's current flags without touching
                // SearchActive.
                ResetNavigateButtons();
            }
        }

        public void FindPrevious()
        {
            var sheet = SearchSheet;
            sheet.SearchController.Previous();
            // Unlike FindNext, the previous and last steps also call Activated on the active
            // sheet. FindFirst does neither this nor AddSignalIfNotPresent.
            Manager.Workspace.ActiveSheet.Activated();

            UpdateNavigateButtons(sheet.SearchModel);

            AddSignalIfNotPresent();
        }

        public void FindLast()
        {
            var sheet = SearchSheet;
            sheet.SearchController.Last();
            Manager.Workspace.ActiveSheet.Activated();

            UpdateNavigateButtons(sheet.SearchModel);

            AddSignalIfNotPresent();
        }

        public void Clear()
        {
            // Emptying the text fires TextChanged, which sets the controller input to an empty
            // string while the handlers are attached.
            _findTextBox.BaseTextBox.Text = string.Empty;
            _findTextBox.Focus();
        }

        private void _previousButton_Click(object sender, EventArgs e)
        {
            FindPrevious();
        }

        private void _nextButton_Click(object sender, EventArgs e)
        {
            FindNext();
        }

        private void _findTextBox_TextChanged(object sender, EventArgs e)
        {
            SetInputText(_findTextBox.Text);
        }

        private void UpdateAutoCompleteSource()
        {
            if (_findInSheetListView != null)
            {
                var sheet = SearchSheet;
                if (sheet != null)
                {
                    // Runs only while the drop-down exists and the sheet is searchable, and passes
                    // the model and the current text to AddSearchItems.
                    _findInSheetListView.AddSearchItems(sheet.SearchModel, _findTextBox.Text);
                }
            }
        }

        private void ResetNavigateButtons()
        {
            // isPrevious holds the model's NextEnabled and drives the next controls, while isNext
            // holds PreviousEnabled and drives the previous controls. Both are false when there is
            // no searchable sheet or model.
            bool isPrevious = SearchSheet != null && SearchSheet.SearchModel != null && (SearchSheet.SearchModel.NextEnabled);
            bool isNext = SearchSheet != null && SearchSheet.SearchModel != null && (SearchSheet.SearchModel.PreviousEnabled);

            _nextButton.Enabled = isPrevious;
            _previousButton.Enabled = isNext;
            _findNextMenuItem.Enabled = isPrevious;
            _findPreviousMenuItem.Enabled = isNext;

            if (_findInSheetListView != null)
            {
                _findInSheetListView.FindNextButtonEnabled = isPrevious;
                _findInSheetListView.FindPreviousButtonEnabled = isNext;
                _findInSheetListView.ClearSearchButtonEnabled = (isPrevious || isNext);
            }
        }

        private void UpdateNavigateButtons(ISearchBoxModel model)
        {
            // With a model, SearchActive is true while either step is possible, and every button
            // and menu item copies the matching flag. Without a model, only SearchActive is
            // cleared and the buttons keep their state.
            if (model != null)
            {
                _findTextBox.SearchActive = model.PreviousEnabled || model.NextEnabled;
                _nextButton.Enabled = model.NextEnabled;
                _previousButton.Enabled = model.PreviousEnabled;
                _findNextMenuItem.Enabled = model.NextEnabled;
                _findPreviousMenuItem.Enabled = model.PreviousEnabled;

                if (_findInSheetListView != null)
                {
                    _findInSheetListView.FindNextButtonEnabled = model.NextEnabled;
                    _findInSheetListView.FindPreviousButtonEnabled = model.PreviousEnabled;
                    _findInSheetListView.ClearSearchButtonEnabled = (model.NextEnabled || model.PreviousEnabled);
                }
            }
            else
            {
                _findTextBox.SearchActive = false;
            }
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            // Nothing is refreshed while the workspace is closing.
            if (!workspace.IsClosing)
            {
                var sheet = SearchSheet;
                // With no searchable sheet, the whole command is hidden and disabled.
                if (sheet == null)
                {
                    Visible = false;
                    Enabled = false;
                    return;
                }

                Visible = true;
                if (sheet != null && sheet.SearchController != null)
                {
                    Enabled = true;
                    // Handlers are detached so that restoring the sheet's stored SearchText does
                    // not run SetInputText and reset the controller input.
                    UnWireTextBox();
                    _findTextBox.BaseTextBox.Text = sheet.SearchText;
                    WireTextBox();
                }
                else
                {
                    _findTextBox.BaseTextBox.Text = string.Empty;
                    Enabled = false;
                }

                // ResetNavigateButtons and then UpdateNavigateButtons both read the same model.
                // The second call also sets SearchActive, and with a null model it leaves the
                // reset states in place.
                ResetNavigateButtons();

                if (sheet != null)
                {
                    UpdateNavigateButtons(sheet.SearchModel);
                }
            }
        }

        protected override Task Execute(IWorkspace workspace)
        {
            // Invoking the command itself steps to the next match.
            FindNext();
            return Task.CompletedTask;
        }

        public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
        {
            var previousSearchSheet = oldDocument as ISearchable;
            var searchSheet = newDocument as ISearchable;

            if (previousSearchSheet != null)
            {
                if (previousSearchSheet.SearchModel != null)
                {
                    // Detaches from the old sheet's model so its Invalidated no longer updates
                    // these controls.
                    previousSearchSheet.SearchModel.Invalidated -= OnSearchInvalidated;
                }

                // Stores the box's text on the sheet being left; UpdateUI writes it back when that
                // sheet is active again.
                previousSearchSheet.SearchText = _findTextBox.BaseTextBox.Text;
            }

            if (searchSheet != null && searchSheet.SearchModel != null)
            {
                searchSheet.SearchModel.Invalidated += OnSearchInvalidated;
            }
            else
            {
                // A new sheet without a search model leaves the box empty and inactive.
                _findTextBox.Text = string.Empty;
                _findTextBox.SearchActive = false;
            }

            base.ActiveDocumentChanged(newDocument, oldDocument);
        }

        private void OnSearchInvalidated(object sender, EventArgs e)
        {
            if (SearchSheet != null)
            {
                // Any change reported by the active model refreshes the navigation controls.
                UpdateNavigateButtons(SearchSheet.SearchModel);
            }
        }

        public override bool Visible
        {
            get { return _findTextBox.Visible; }
            set
            {
                // Hides by collapsing the search box width to 0 and shows it at 140, toggling the
                // next and previous buttons along with it.
                if (!value)
                {
                    _findTextBox.Width = 0;
                }
                else
                {
                    _findTextBox.Width = 140;
                }

                _nextButton.Visible = value;
                _previousButton.Visible = value;
            }
        }

        public override bool Enabled
        {
            get { return _findTextBox.Enabled; }
            set
            {
                // The find menu item stays visible even when disabled. Every control, including
                // the drop-down's buttons when it is open, takes the same enabled value.
                _findInSheetMenuItem.Visible = true;
                _findInSheetMenuItem.Enabled = value;
                _findNextMenuItem.Enabled = value;
                _findPreviousMenuItem.Enabled = value;
                _findTextBox.Enabled = value;
                _findInSheetMenuItem.Enabled = value;

                if (_findInSheetListView != null)
                {
                    _findInSheetListView.FindNextButtonEnabled = value;
                    _findInSheetListView.FindPreviousButtonEnabled = value;
                    _findInSheetListView.ClearSearchButtonEnabled = value;
                }
            }
        }

        public override bool Checked
        {
            // Never reports checked; assignments are ignored.
            get { return false; }
            set {}
        }

        public override string Text
        {
            get { return _findTextBox.BaseTextBox.Text; }
            // Writing Text raises TextChanged on the inner box, which feeds SetInputText while the
            // handlers are attached.
            set { _findTextBox.BaseTextBox.Text = value; }
        }

        /// <summary>
        /// Acts only when the active sheet is a signal sheet with a selected marker. The marker
        /// key's Location looks up a signal in the recording, and that signal is added to the sheet
        /// if it is found and not already there.
        /// </summary>
        private void AddSignalIfNotPresent()
        {
            var sheet = Manager.Workspace.ActiveSheet as ISignalSheet;
            if (sheet != null)
            {
                var marker = sheet.SelectedMarker;
                if (marker != null)
                {
                    var signalType = marker.Key.Location;
                    var signal = Manager.Workspace.Recording.Signals[signalType];
                    if (signal != null && !sheet.Contains(signal))
                    {
                        sheet.Add(signal);
                    }
                }
            }
        }
    }
}
