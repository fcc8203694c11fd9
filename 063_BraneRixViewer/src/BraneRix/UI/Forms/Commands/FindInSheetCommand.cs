/*
 * Connects a search box, next and previous toolbar buttons and three menu items to the search
 * controller of the active sheet, and shows a drop-down suggestion list while the box has focus.
 * Typing sends the box's text to the controller as input. Enter, the buttons, the menu items and
 * picks from the list move between matches, and after each move every navigation control's enabled
 * state is recomputed from the sheet's search model. When the active document changes, the box's
 * text is stored on the sheet being left and is later restored from the sheet in UpdateUI. The
 * text-box handlers are detached during that restore so it does not count as typing. Moving
 * between matches in a signal sheet also adds the selected marker's signal to the sheet when it is
 * not already there.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.Viewer.Controls;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.UI.Forms.Commands
{
	public class FindInSheetCommand : Command
	{
		private SearchBox _findTextBox;
		private ToolStripButton _nextButton;
		private ToolStripButton _previousButton;

		private ToolStripMenuItem _findInSheetMenuItem;
		private ToolStripMenuItem _findNextMenuItem;
		private ToolStripMenuItem _findPreviousMenuItem;

        /// <summary>
        /// The drop-down list is null whenever it is not shown. It is created in _findTextBox_Enter
        /// and disposed and nulled in CloseDropDown, so every use checks it for null first.
        /// </summary>
        private FindInSheetListView    _findInSheetListView;

        //--------------------------------------------------------------------------------
        public FindInSheetCommand( ToolStripMenuItem findMenuItem, ToolStripMenuItem findNextMenuItem, ToolStripMenuItem findPreviousMenuItem,
             SearchBox item, ToolStripButton nextButton, ToolStripButton previousButton )
		{
			_findInSheetMenuItem = findMenuItem;
			_findNextMenuItem = findNextMenuItem;
			_findPreviousMenuItem = findPreviousMenuItem;

			// Close removes these handlers with freshly built delegates, which works because
			// delegate removal matches on target and method, not on instance.
			this._findInSheetMenuItem.Click  += new EventHandler(OnFindInSheetMenuClick);
			this._findPreviousMenuItem.Click += new EventHandler(OnFindPreviousMenuClick);
			this._findNextMenuItem.Click     += new EventHandler(OnFindNextMenuClick);

			_findTextBox = item;
			// Enter is handled by the box instead of a form's default button, so
			// findTextBox_KeyPress receives it as '\r'.
			_findTextBox.BaseTextBox.AcceptsReturn = true;

			_nextButton = nextButton;
			_previousButton = previousButton;

            // This must run after the button fields are assigned, because WireTextBox subscribes
            // to their Click events.
            WireTextBox();
        }
		//--------------------------------------------------------------------------------
		public override void Close()
		{
			// This mirrors the constructor: the text-box and button handlers come off first, then
			// the menu handlers.
			UnWireTextBox();

			this._findInSheetMenuItem.Click -= new EventHandler(OnFindInSheetMenuClick);
			this._findPreviousMenuItem.Click -= new EventHandler(OnFindPreviousMenuClick);
			this._findNextMenuItem.Click -= new EventHandler(OnFindNextMenuClick);
		}
        //--------------------------------------------------------------------------------
		private void OnFindPreviousMenuClick(object sender, EventArgs e)
		{
			FindPrevious();
		}
        //--------------------------------------------------------------------------------
		private void OnFindNextMenuClick( object sender, EventArgs e )
		{
			FindNext();
		}
        //--------------------------------------------------------------------------------
		private void OnFindInSheetMenuClick(object sender, EventArgs e)
		{
			// Focusing the inner box raises GotFocus, which opens the drop-down list through
			// _findTextBox_Enter.
			this._findTextBox.Select();
			this._findTextBox.BaseTextBox.Focus();
		}
        //--------------------------------------------------------------------------------
		private void WireTextBox()
		{
			// These handlers are attached and removed as one set, and UnWireTextBox is the exact
			// mirror. Callers wrap programmatic text changes in UnWire/Wire so those changes do
			// not reach SetInputText.
			this._findTextBox.BaseTextBox.KeyDown += new KeyEventHandler(_findTextBox_KeyDown);
			this._findTextBox.BaseTextBox.KeyPress += new KeyPressEventHandler(findTextBox_KeyPress);
			this._findTextBox.BaseTextBox.GotFocus += new EventHandler(_findTextBox_Enter);
            this._findTextBox.BaseTextBox.LostFocus += new EventHandler(_findTextBox_Leave);
            this._findTextBox.BaseTextBox.TextChanged += new EventHandler(_findTextBox_TextChanged);

			this._previousButton.Click += new EventHandler(_previousButton_Click);
			this._nextButton.Click += new EventHandler(_nextButton_Click);
		}
        //--------------------------------------------------------------------------------
		private void findTextBox_KeyPress( object sender, KeyPressEventArgs e )
		{
			// Enter picks its action from the button states. If Next is enabled, it continues
			// forward. If only Previous is enabled (past the last match), it wraps to the first
			// match. If neither is enabled, it starts a new search with the current text.
			if (e.KeyChar == '\r')
			{
				if (_nextButton.Enabled)
					FindNext();
				else if (_previousButton.Enabled)
					FindFirst();
				else
					Find(_findTextBox.Text);

				// Marking the key handled stops the box from processing the carriage return any
				// further.
				e.Handled = true;
			}
		}
        //--------------------------------------------------------------------------------
		private void UnWireTextBox()
		{
			this._findTextBox.BaseTextBox.KeyDown -= new KeyEventHandler(_findTextBox_KeyDown);
			this._findTextBox.BaseTextBox.KeyPress -= new KeyPressEventHandler(findTextBox_KeyPress);
			this._findTextBox.BaseTextBox.GotFocus -= new EventHandler(_findTextBox_Enter);
            this._findTextBox.BaseTextBox.LostFocus -= new EventHandler(_findTextBox_Leave);
            this._findTextBox.BaseTextBox.TextChanged -= new EventHandler(_findTextBox_TextChanged);

			this._previousButton.Click -= new EventHandler(_previousButton_Click);
			this._nextButton.Click -= new EventHandler(_nextButton_Click);
		}

        private void _findTextBox_Leave(object sender, EventArgs e)
        {
            // Passing false lets the list stay open while its Inside property reports true.
            CloseDropDown(false);
        }

        /// <summary>
        /// Does nothing when no list is open. A forced close or a close while not Inside disposes
        /// the list, clears the field and returns focus to the active sheet's control.
        /// </summary>
        public void CloseDropDown(bool forceCloseDown)
        {
             if (_findInSheetListView != null)
             {
                 if (forceCloseDown || !_findInSheetListView.Inside)
                 {
                     this._findInSheetListView.Dispose();
                     this._findInSheetListView = null;
                     this.Manager.Workspace.ActiveSheet.Control.Focus();
                 }
             }
        }

		public SearchBox TextBox	{	get { return _findTextBox; }	}

        //--------------------------------------------------------------------------------
        private void _findTextBox_Enter(object sender, EventArgs e)
        {
            // The list is built only when none exists, so refocusing the box while it is open only
            // recolours and reselects the text.
            if (_findInSheetListView == null)
            {
                IAppService s = (IAppService)Manager.Workspace.GetService(typeof(IAppService));
                Form f = s.MainForm;
                Size sz = new Size(290, 320);

                _findInSheetListView = new FindInSheetListView(this);
                // The list is kept hidden until it has been placed, sized, parented and filled, so
                // it appears once in its final state.
                _findInSheetListView.Visible = false;
                // This maps the bottom-right corner of the box's parent into main-form client
                // coordinates. The next line keeps only that Y, adds 2 px, and pins X so the
                // 290-px-wide list ends 50 px from the form's right edge. For example, a form
                // width of 1200 gives X = 1200 - 50 - 290 = 860.
                _findInSheetListView.Location = f.PointToClient(_findTextBox.Parent.PointToScreen(new Point(_findTextBox.Parent.Width, _findTextBox.Parent.Height)));
                _findInSheetListView.Location = new Point(f.Width - 50 - sz.Width, _findInSheetListView.Location.Y + 2);
                _findInSheetListView.Size = sz;
                _findInSheetListView.Parent = f;
                _findInSheetListView.BringToFront();

                _findInSheetListView.SelectedItemChanged += new EventHandler(OnFindListViewSelectionChanged);
				// The list's buttons copy the menu items' enabled states, which the last
				// navigate-button update already set from the model.
				_findInSheetListView.FindPreviousButtonEnabled = _findPreviousMenuItem.Enabled;
				_findInSheetListView.FindNextButtonEnabled = _findNextMenuItem.Enabled;
				_findInSheetListView.ClearSearchButtonEnabled = _findPreviousMenuItem.Enabled | _findNextMenuItem.Enabled;

                // Fills the new list from the search model, filtered by the current box text.
                UpdateAutoCompleteSource();

                _findInSheetListView.Visible = true;
            }

            // Selecting all the text makes the next keystroke replace the previous term.
            _findTextBox.ForeColor = Color.Blue;
            _findTextBox.BaseTextBox.SelectAll();
        }
        //--------------------------------------------------------------------------------
        void OnFindListViewSelectionChanged(object sender, EventArgs e)
        {
            // The handlers are detached while the box shows the picked item, so TextChanged does
            // not send that text to SetInputText. A marker type is shown by its Label, and
            // anything else by ToString.
            object o = _findInSheetListView.SelectedObject;
            if (o != null)
            {
                UnWireTextBox();
                if (o is IMarkerTypeInfo)
                {
                    IMarkerTypeInfo mti = (IMarkerTypeInfo)o;
                    _findTextBox.BaseTextBox.Text = mti.Properties.Label;
                }
                else
                {
                    _findTextBox.BaseTextBox.Text = o.ToString();
                }
                _findTextBox.BaseTextBox.Focus();
                WireTextBox();

                // Searches by the picked object itself, refreshes the suggestions and then steps
                // to the next match.
                Find(o);
                UpdateAutoCompleteSource();
                FindNext();
            }
        }
        //--------------------------------------------------------------------------------
        void _findTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Down arrow moves from the box into the open list by selecting its first item.
            if (e.KeyCode == Keys.Down && _findInSheetListView != null)
            {
                _findInSheetListView.SelectFirstItem();
            }
        }
        //--------------------------------------------------------------------------------
        private ISearchable SearchSheet
		{
			get
			{
				// This reads the active sheet on every access and is null when that sheet does not
				// implement ISearchable. SetInputText, ResetNavigateButtons, UpdateUI and
				// OnSearchInvalidated test for null before using it.
				return this.Manager.Workspace.ActiveSheet as ISearchable;
			}
		}
        //--------------------------------------------------------------------------------
        public void FindFirst()
        {
            ISearchable searchable = this.SearchSheet;
			searchable.SearchController.First();

			UpdateNavigateButtons(searchable.SearchModel);
        }
        //--------------------------------------------------------------------------------
        public void FindNext()
		{
			ISearchable searchable = this.SearchSheet;
			searchable.SearchController.Next();

			UpdateNavigateButtons(searchable.SearchModel);

            // After moving, this makes sure the signal of the newly selected marker is shown in a
            // signal sheet.
            AddSignalIfNotPresent();
        }
        //--------------------------------------------------------------------------------
        private void Find(object searchItem)
		{
			ISearchable searchable = this.SearchSheet;

            // A marker-type entry is replaced by its Type, so the controller receives the type
            // rather than the list entry.
            if (searchItem is IMarkerTypeInfo)
			{
                searchItem = ((IMarkerTypeInfo)searchItem).Type;
			}

			this.SearchSheet.SearchController.Find(searchItem);
			UpdateNavigateButtons(searchable.SearchModel);
		}
        //--------------------------------------------------------------------------------
        private void SetInputText( string term )
		{
			// This runs on every text change. It sets the controller's input, refreshes the
			// suggestion list and resets the navigation buttons, and does nothing when there is no
			// sheet or controller.
			ISearchable searchable = this.SearchSheet;
			if (searchable != null && searchable.SearchController != null)
			{
				searchable.SearchController.Input = term;
				UpdateAutoCompleteSource();
				ResetNavigateButtons();
			}
		}
        //--------------------------------------------------------------------------------
        public void FindPrevious()
		{
			ISearchable searchable = this.SearchSheet;
			searchable.SearchController.Previous();
			// Previous and Last call Activated on the active sheet after moving, while Next and
			// First do not.
			this.Manager.Workspace.ActiveSheet.Activated();

			UpdateNavigateButtons(searchable.SearchModel);

            AddSignalIfNotPresent();
        }
        //--------------------------------------------------------------------------------
        public void FindLast()
        {
            ISearchable searchable = this.SearchSheet;
            searchable.SearchController.Last();
            this.Manager.Workspace.ActiveSheet.Activated();

            UpdateNavigateButtons(searchable.SearchModel);

            AddSignalIfNotPresent();
        }
        //--------------------------------------------------------------------------------
        public void Clear()
		{
			// Emptying the inner box raises TextChanged, which passes the empty string to
			// SetInputText.
			this._findTextBox.BaseTextBox.Text = string.Empty;
			this._findTextBox.Focus();
		}
        //--------------------------------------------------------------------------------
        private void _previousButton_Click( object sender, EventArgs e )
		{
			FindPrevious();
		}
        //--------------------------------------------------------------------------------
        private void _nextButton_Click( object sender, EventArgs e )
		{
			FindNext();
		}
        //--------------------------------------------------------------------------------
        private void _findTextBox_TextChanged(object sender, EventArgs e)
        {
            SetInputText( _findTextBox.Text );
        }
        //--------------------------------------------------------------------------------
        private void UpdateAutoCompleteSource()
		{
			if (_findInSheetListView != null)
			{
				ISearchable searchable = this.SearchSheet;
                // The list receives both the model and the current text, so its items follow what
                // has been typed.
                _findInSheetListView.AddSearchItems( searchable.SearchModel, _findTextBox.Text);
			}
		}
        //--------------------------------------------------------------------------------
        private void ResetNavigateButtons()
		{
			// Tolerates a missing sheet or model by disabling everything. Unlike
			// UpdateNavigateButtons, it leaves the box's SearchActive flag unchanged.
			bool nextEnabled = this.SearchSheet != null && this.SearchSheet.SearchModel != null && this.SearchSheet.SearchModel.NextEnabled;
			bool previousEnabled = this.SearchSheet != null && this.SearchSheet.SearchModel != null && this.SearchSheet.SearchModel.PreviousEnabled;
			this._nextButton.Enabled = nextEnabled;
			this._previousButton.Enabled = previousEnabled;
			this._findNextMenuItem.Enabled = nextEnabled;
			this._findPreviousMenuItem.Enabled = previousEnabled;

			if (_findInSheetListView != null)
			{
				_findInSheetListView.FindNextButtonEnabled = nextEnabled;
				_findInSheetListView.FindPreviousButtonEnabled = previousEnabled;
				_findInSheetListView.ClearSearchButtonEnabled = nextEnabled | previousEnabled;
			}
		}
        //--------------------------------------------------------------------------------
        private void UpdateNavigateButtons(ISearchBoxModel model)
		{
			if (model != null)
			{
				// The box counts as actively searching while movement in either direction is
				// possible.
				this._findTextBox.SearchActive = model.PreviousEnabled || model.NextEnabled;

				this._nextButton.Enabled = model.NextEnabled;
				this._previousButton.Enabled = model.PreviousEnabled;
				this._findNextMenuItem.Enabled = model.NextEnabled;
				this._findPreviousMenuItem.Enabled = model.PreviousEnabled;

				if (_findInSheetListView != null)
				{
					_findInSheetListView.FindNextButtonEnabled = model.NextEnabled;
					_findInSheetListView.FindPreviousButtonEnabled = model.PreviousEnabled;
					_findInSheetListView.ClearSearchButtonEnabled = model.NextEnabled || model.PreviousEnabled;
				}
			}
			else
			{
				// With no model, only the SearchActive flag is cleared, and every button and menu
				// item keeps its current state.
				_findTextBox.SearchActive = false;
			}
		}
        //--------------------------------------------------------------------------------
        protected override void UpdateUI(IWorkspace workspace)
		{
			// Nothing is refreshed while the workspace is closing.
			if (workspace.IsClosing == false)
			{
				ISearchable searchable = this.SearchSheet;

				bool hasSearchController = searchable != null && searchable.SearchController != null;

				if (hasSearchController)
				{
					this.Enabled = true;
					// The handlers are detached so that restoring the sheet's saved text does not
					// send it back to the controller as new input.
					UnWireTextBox();
					this._findTextBox.BaseTextBox.Text = searchable.SearchText;
					WireTextBox();
				}
				else
				{
					this._findTextBox.BaseTextBox.Text = string.Empty;
					this.Enabled = false;
				}

				// Reset covers the case with no sheet or model, and Update then also sets
				// SearchActive from the model when a searchable sheet exists.
				ResetNavigateButtons();

				if (searchable != null)
				{
					UpdateNavigateButtons(searchable.SearchModel);
				}
			}
		}
        //--------------------------------------------------------------------------------
        protected override void Execute(IWorkspace workspace)
		{
			// Running the command steps to the next match.
			this.FindNext();
		}
        //--------------------------------------------------------------------------------
        public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
		{
			ISearchable oldSearchable = oldDocument as ISearchable;
			ISearchable newSearchable = newDocument as ISearchable;

			if (oldSearchable != null)
			{
				// Unhook oldies
				if (oldSearchable.SearchModel != null)
				{
					oldSearchable.SearchModel.Invalidated -= new EventHandler(OnSearchInvalidated);
				}
				// The box's text is stored on the sheet being left, so UpdateUI can restore it
				// when that sheet is active again.
				oldSearchable.SearchText = _findTextBox.BaseTextBox.Text;
			}

			if (newSearchable != null && newSearchable.SearchModel != null)
			{
				// Hook Up
				newSearchable.SearchModel.Invalidated += new EventHandler(OnSearchInvalidated);
			}
			else
			{
				// A new sheet without a search model gets an empty box and no active-search
				// marking.
				this._findTextBox.Text = string.Empty;
				this._findTextBox.SearchActive = false;
			}

			// The base handler runs last, after the search model events have been rewired.
			base.ActiveDocumentChanged(newDocument, oldDocument);
		}
        //--------------------------------------------------------------------------------
        private void OnSearchInvalidated(object sender, EventArgs e)
		{
			// When the model reports a change, the navigation controls are refreshed from it.
			if (this.SearchSheet != null)
			{
				UpdateNavigateButtons(this.SearchSheet.SearchModel);
			}
		}
        //--------------------------------------------------------------------------------
        public override bool Visible
		{
			// Always reports visible, and assignments are ignored.
			get { return true; }
			set {}
		}
        //--------------------------------------------------------------------------------
        public override bool Enabled
		{
			get { return _findTextBox.Enabled; }
			set
			{
				// Every assignment forces the box, the Find menu item and both buttons visible.
				// Only the box and the Find menu item take the new enabled value; the next and
				// previous controls get theirs from the navigate-button updates.
				_findTextBox.Visible = _findInSheetMenuItem.Visible = _nextButton.Visible = _previousButton.Visible = true;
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
        //--------------------------------------------------------------------------------
        public override bool Checked
		{
			// Never shows as checked, and assignments are ignored.
			get { return false; }
			set {}
		}
        //--------------------------------------------------------------------------------
        public override string Text
		{
			get { return _findTextBox.BaseTextBox.Text; }
			set { _findTextBox.BaseTextBox.Text = value; }
		}
        //--------------------------------------------------------------------------------
        private void AddSignalIfNotPresent()
        {
            // Does nothing unless the active sheet is a signal sheet with a selected marker. The
            // marker key's Location indexes the recording's signals, and a signal that is found is
            // added only if the sheet does not already contain it.
            ISignalSheet signalSheet = this.Manager.Workspace.ActiveSheet as ISignalSheet;
            if (signalSheet != null)
            {
                Marker selectedMarker = signalSheet.SelectedMarker;
                if (selectedMarker != null)
                {
                    SignalType signalType = selectedMarker.Key.Location;

                    ISignal signal = Manager.Workspace.Recording.Signals[signalType];

                    if (signal != null)
                    {
                        if (!signalSheet.Contains(signal))
                        {
                            signalSheet.Add(signal);
                        }
                    }
                }
            }
        }
	}
}
