/*
 * Shows the recording periods of a workspace as a list of radio-style rows, keeps the row of the
 * active period checked, makes a clicked row the active period, and opens a period sheet for
 * editing. Workspace events restart a one-second timer, and its tick rebuilds the list through
 * UpdatePeriodList, which calls InitializePeriodList and then UpdateSelectedPeriod. Filling the
 * list waits until the control has a visible parent. The shared _inUpdate flag marks check changes
 * made by the code itself, so OnPeriodItemChecked and UpdateSelectedPeriod do not take them as
 * user clicks. Workspace closing and Dispose detach the workspace handlers.
 */
using System; 
using System.Windows.Forms;
using System.Drawing;
using BraneRix.UI.Forms;
using System.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.SystemUtilities;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using System.Drawing.Drawing2D;


namespace BraneRix.SignalSheets
{
	[DesignTimeVisible (false)]
	public class RecordingPeriodSelectionControl : UserControl
	{
		/// <summary>
		/// Set by the workspace constructor, replaced in OnWorkspaceLoadingFinished and set to null
		/// on closing or disposal; EditPeriods and InitializePeriodList check it for null before
		/// use.
		/// </summary>
		private IWorkspace _workspace; 

		/// <summary>
		/// Builds the child controls only: no workspace is stored and no events are attached, so
		/// the list stays empty.
		/// </summary>
		public RecordingPeriodSelectionControl()
		{ 
			InitializeComponent ();
		}

		/// <summary>
		/// True while the code itself rebuilds the list or changes Checked states, so the
		/// ItemChecked events those changes raise are ignored.
		/// </summary>
		private bool _inUpdate;  

		public RecordingPeriodSelectionControl (IWorkspace workspace)
		{
			_workspace = workspace; 
            _workspace.Periods.AvailablePeriodsChanged += OnPeriodSourceChange;
            _workspace.Periods.ActivePeriodChanged +=  OnActivePeriodChanged;       

			InitializeComponent (); 

			// The designer adds a name column and a visual column; removing the second leaves one
			// 200-pixel column, in which OnDrawSubItem draws the radio button, the name and the
			// duration bar.
			if (_periodsListView.Columns.Count == 2) {
				_periodsListView.Columns.RemoveAt (1); 
			}

			_periodsListView.Columns [0].Width = 200;

			// If the workspace is already loaded, the edit controls are enabled at once; otherwise
			// they keep their resource state until OnWorkspaceLoadingFinished enables them.
			if (_workspace.IsLoaded) {
				_editPeriodsLink.Enabled = true;
				editPeriodsStripButton.Enabled = true; 

				// Inside the constructor the control has not yet been added to a container, so
				// Parent is normally null and the first fill waits for ParentChanged.
				if (Parent != null) {
					UpdatePeriodList ();
				} else {
					ParentChanged += RecordingPeriodSelectionControlParentChanged;
				}
			} else {
				_workspace.LoadingFinished += OnWorkspaceLoadingFinished;
			} 

			_workspace.Closing += OnWorkspaceClosing;
		}

// this requires the parent to have been set. Unfortunately the parent is only set in our own container otherwise
// it is null. So we don't just initialize the control early
		private void RecordingPeriodSelectionControlParentChanged (object sender, EventArgs e)
		{
			// A one-shot handler: it detaches itself so that later re-parenting does not trigger
			// another fill.
			ParentChanged -= RecordingPeriodSelectionControlParentChanged;

			if (Parent.Visible) {
				UpdatePeriodList (); 
			} else {
				Parent.VisibleChanged += ParentVisibleChanged; 
			}
		}

		/// <summary>
		/// Detaches on its first call; if the parent is still hidden, InitializePeriodList attaches
		/// this handler again, so it works as a re-armed one-shot.
		/// </summary>
		private void ParentVisibleChanged(object sender, EventArgs e)
        {
            if (Parent != null)
            {
                Parent.VisibleChanged -= ParentVisibleChanged;
                UpdatePeriodList();
            }
        } 

		private void OnWorkspaceClosing (object sender, WorkspaceArgs e)
		{
			// The null check makes a repeated Closing harmless. The rows are cleared because their
			// Tags refer to periods of the closed workspace.
			if (_workspace != null) {
				_workspace.Periods.AvailablePeriodsChanged -= OnPeriodSourceChange;
				_workspace.Periods.ActivePeriodChanged -= OnActivePeriodChanged;   
				_workspace.Closing -= OnWorkspaceClosing; 
				_periodsListView.Items.Clear (); 
				_workspace = null; 
			}
		}

		private void OnWorkspaceLoadingFinished (object sender, RecordingArgs e)
		{
			// The sender becomes the stored workspace, so later calls use the instance that
			// finished loading.
			_workspace = (IWorkspace)sender; 
			_workspace.LoadingFinished -= OnWorkspaceLoadingFinished; 
			_editPeriodsLink.Enabled = true;
			editPeriodsStripButton.Enabled = true; 
				
			UpdatePeriodList (); 
		}

		private void OnActivePeriodChanged (object sender, EventArgs e)
		{
			UpdateSelectedPeriod (); 
		}

		private void OnPeriodSourceChange (object sender, EventArgs e)
		{
			// The event can arrive on another thread, so it is re-posted to the UI thread before
			// the timer is touched.
			if (InvokeRequired) {
				BeginInvoke (new EventHandler (OnPeriodSourceChange), new object[] { sender, e }); 
				return; 
			}

            // Restarting the one-second timer collapses a burst of changes into one rebuild, 1000
            // ms after the last change.
            _uiUpdateTimer.Stop();
            _uiUpdateTimer.Start();
        }

        
		private void UpdatePeriodList ()
		{ 
			if (InvokeRequired) {
				BeginInvoke (new Action(UpdatePeriodList));
				return; 
			}

            // Stopping the timer here makes each tick fire once, and a direct call cancels a
            // rebuild that is still pending.
            _uiUpdateTimer.Stop();

            InitializePeriodList (); 
			UpdateSelectedPeriod (); 
		}
         

		private void InitializePeriodList ()
		{
			// The list is filled only while the parent is visible. With a hidden parent, the fill
			// is retried on the parent's VisibleChanged; with no parent, nothing happens until the
			// next call.
			if (Parent != null && Parent.Visible) {
				_inUpdate = true;
				_periodsListView.BeginUpdate (); 
				_periodsListView.Items.Clear (); 

				// With no workspace, no recording or zero periods, the list is left empty and the
				// date labels keep their old text.
				if (_workspace?.Recording != null && _workspace.Periods.Periods.Length > 0) {
					UpdateTimeInfoLabels (); 

					foreach (RecordingPeriod newItem in _workspace.Periods.Periods) {
						ListViewItem item = new ListViewItem (); 
						item.Text = newItem.Name; 

						string start = newItem.From.DateTimeToText (true); 
						string stop = newItem.To.DateTimeToText (true); 
						string length = (newItem.To - newItem.From).TimespanToFormatText(false); 
						// Tooltip format, for example "start - stop (length)", with the length
						// taken as To minus From.
						string text = start + " - " + stop + " (" + length + ")"; 
						item.ToolTipText = text; 
						// A placeholder sub-item for the removed visual column.
						item.SubItems.Add (""); 
						// The period is kept in Tag; UpdateSelectedPeriod, OnPeriodItemChecked and
						// OnDrawSubItem cast it back.
						item.Tag = newItem;
						_periodsListView.Items.Add (item); 
					}
				}

				_periodsListView.EndUpdate (); 
				_inUpdate = false;
				return; 
			}

			if (Parent != null) {
				Parent.VisibleChanged += ParentVisibleChanged;
			}
		} 

		private void UpdateTimeInfoLabels ()
		{
            if (_workspace?.Recording != null)
            {
                _recDateLabel.Text = string.Format(Strings.Recorded, _workspace.Recording.StartTime.DateTimeToText(true), _workspace.Recording.StopTime.DateTimeToText(true));
                _activeDateLabel.Text = string.Format(Strings.Active, _workspace.Periods.Active.From.DateTimeToText(true), _workspace.Periods.Active.To.DateTimeToText(true));
            }
		}

		/// <summary>
		/// Checks only the first row whose period the workspace reports as active, and unchecks
		/// every later row, so at most one row is checked.
		/// </summary>
		private void UpdateSelectedPeriod ()
		{
			if (InvokeRequired) {
				BeginInvoke (new Action(UpdateSelectedPeriod)); 
				return; 
			}

			if (!_inUpdate) {
				_inUpdate = true;

				bool found = false; 
				foreach (ListViewItem item in _periodsListView.Items) {
					if (item != null && item.Tag != null) {

						if (found) {
							item.Checked = false;
							continue;
						}

						RecordingPeriod recPeriod = (RecordingPeriod)item.Tag; 
						// Changing Checked raises ItemChecked, which OnPeriodItemChecked ignores
						// because _inUpdate is set.
						if (_workspace.Periods.IsActive(recPeriod)) {
							item.Checked = true; 
							found = true;
						} else {
							item.Checked = false;
						}
					}
				}
						
				UpdateTimeInfoLabels (); 
				_inUpdate = false; 
			}
		}

		private void linkLabel2_LinkClicked (object sender, LinkLabelLinkClickedEventArgs e)
		{
			EditPeriods (); 
		}

		/// <summary>
		/// Does nothing once the workspace is closed; otherwise it adds the sheet the plugins find
		/// under the period-sheet key and passes true with it.
		/// </summary>
		private void EditPeriods ()
		{
			if (_workspace == null) {
				return;
			}

			// Lets use the perioder sheet
			_workspace.AddNewSheet (_workspace.Application.SheetPlugins.FindSheet("BraneRix.PeriodSheet"), true);
					
		}

		protected override void OnVisibleChanged (EventArgs e)
		{


			// The ItemChecked handler is attached or detached later, on the next idle, according
			// to Visible at that time.
			Application.Idle += SetListenerWhenIdle;

			base.OnVisibleChanged (e);
		}

		private void SetListenerWhenIdle(object sender, EventArgs e)
		{
            
            // Detaching first makes each visibility change act once.
            Application.Idle -= SetListenerWhenIdle;

			if (Visible) { 
				_periodsListView.ItemChecked += OnPeriodItemChecked;
			} else {
				_periodsListView.ItemChecked -= OnPeriodItemChecked;
			}
		}

		private void OnPeriodItemChecked (object sender, ItemCheckedEventArgs e)
		{ 
			// Only changes made while the left or right mouse button is down count as user picks,
			// so changes made with no button held, such as from the keyboard, are ignored.
			if (MouseButtons == MouseButtons.Left || MouseButtons == MouseButtons.Right) {

				if (!_inUpdate) {
					// Unchecking the checked row is undone. The re-check raises ItemChecked again
					// and runs the path below for the same row.
					if (!e.Item.Checked) {
						e.Item.Checked = true;
						return; 
					}

					// Other rows are unchecked under _inUpdate so their events are ignored. The
					// flag is cleared before SetActivePeriod, so the UpdateSelectedPeriod raised
					// by ActivePeriodChanged can run, and finally clears it if that call throws.
					try {
						_inUpdate = true;
						foreach (ListViewItem item in _periodsListView.Items) {
							if (item != e.Item && item != null) {
								item.Checked = false;
							}
						}
						_inUpdate = false;

						_workspace.Periods.SetActivePeriod ((RecordingPeriod)e.Item.Tag);

					} finally {
						_inUpdate = false;
					}
				}
			}
		}

		/// <summary>
		/// On layout.
		/// </summary>
		/// <remarks>
		/// The LinkLabel label has not the righ with when first instanciating so use the OnLayout event to set position
		/// of the LinkLabel.
		/// </remarks>
		protected override void OnLayout (LayoutEventArgs e)
		{
			base.OnLayout (e);
			// Keeps the link 5 px from the bottom-right corner; for example, with Width 300 and a
			// link 80 wide, X is 215.
			_editPeriodsLink.Location = new Point (Width - _editPeriodsLink.Width - 5, Height - _editPeriodsLink.Height - 5);
		}

		/// <summary>
		/// Draws each row: a radio button 4 px in, the name 18 px in, then a 50x6 track 8 px after
		/// the text, in which a bar marks where the period lies within the recording.
		/// </summary>
		private void OnDrawSubItem (object sender, DrawListViewSubItemEventArgs e)
		{

			e.DrawBackground ();

			Point p = e.Bounds.Location; 
			p.X += 4;
			System.Windows.Forms.VisualStyles.RadioButtonState radiobuttonState = System.Windows.Forms.VisualStyles.RadioButtonState.UncheckedNormal; 
			if (e.Item.Checked) {
				radiobuttonState = System.Windows.Forms.VisualStyles.RadioButtonState.CheckedNormal; 
			}

			RadioButtonRenderer.DrawRadioButton (e.Graphics, p, radiobuttonState); 

			Rectangle textRect = e.Bounds;
			textRect.X += 18;
			textRect.Width = (int)e.Graphics.MeasureString (e.Item.Text, _periodsListView.Font).Width;  
			e.Graphics.DrawString (e.Item.Text, _periodsListView.Font, Brushes.Black, textRect.Location); 

			RecordingPeriod rp = (RecordingPeriod)e.Item.Tag; 

			RectangleF total = (RectangleF)e.Bounds;
			total.X = textRect.Right + 8;
			total.Y += 4;  
			total.Height = 6;
			total.Width = 50; 

			RectangleF bar = total;
			TimeSpan rr = _workspace.Recording.StopTime 
				- _workspace.Recording.StartTime;
			// Example: a 100 s recording with a period from 20 s to 30 s gives a bar 5 px wide
			// that starts 10 px into the track.
			bar.Width = (float)Math.Round (total.Width * (rp.Duration.TotalSeconds / rr.TotalSeconds));
			bar.X = (float)Math.Round (total.X + (total.Width) * ((rp.From 
				- _workspace.Recording.StartTime).TotalSeconds / rr.TotalSeconds)); 

			// Periods shorter than about 1% of the recording round to 0 px; they are widened to 1
			// px so they stay visible.
			if (bar.Width == 0) {
				bar.Width = 1;
			} 

			using (LinearGradientBrush brush = new LinearGradientBrush (bar, Color.YellowGreen, Color.LightGray, 90f)) {
				e.Graphics.FillRectangle (brush, bar);
			}

			// A white, bell-shaped fade over the top 40% of the track gives the bar a highlight.
			using (LinearGradientBrush brush = new LinearGradientBrush (
				total, Color.FromArgb (140, Color.White), 
				Color.FromArgb (0, Color.White), 90f)) {
				brush.SetSigmaBellShape (0.4F, 0.2F); 
				RectangleF brushRect = total; 
				brushRect.Height = brushRect.Height * 0.4f; 
				e.Graphics.FillRectangle (brush, brushRect); 
			}

			e.Graphics.DrawRectangle (Pens.CornflowerBlue, total.X, total.Y, total.Width, total.Height);
		} 

		private void editPeriodsStripButton_Click (object sender, EventArgs e)
		{
			EditPeriods (); 
		}

		private void _uiUpdateTimer_Tick(object sender, EventArgs e)
		{
            UpdatePeriodList(); 
        }

		private IContainer components;
		private InfoPanel infoPanel2;
		private ListView _periodsListView;
		private Label label1;
		private ColumnHeader _nameColumn;
		private LinkLabel _editPeriodsLink;
		private ColumnHeader _visualPeriodColumn;
		private Label _recDateLabel;
		private ToolStrip toolStrip1;
		private ToolStripButton editPeriodsStripButton;
		private Label _activeDateLabel;
		/// <summary>
		/// Debounce timer owned by components; its 1000 ms interval is set in InitializeComponent.
		/// </summary>
		private Timer _uiUpdateTimer;

		protected override void Dispose (bool disposing)
		{
			// LoadingFinished is detached as well, for a workspace that never finished loading.
			if (disposing && _workspace != null) {
				_workspace.Periods.AvailablePeriodsChanged -= OnPeriodSourceChange;
				_workspace.Periods.ActivePeriodChanged -= OnActivePeriodChanged;
				_workspace.Closing -= OnWorkspaceClosing;
				_workspace.LoadingFinished -= OnWorkspaceLoadingFinished;
				_workspace = null;
			}
			if (disposing && components != null) {
				components.Dispose ();
			}
			base.Dispose (disposing);
		}

		private void InitializeComponent ()
		{
			components = new Container ();
			ComponentResourceManager resources = new ComponentResourceManager (typeof (RecordingPeriodSelectionControl));
			_periodsListView = new ListView ();
			_nameColumn = new ColumnHeader ();
			_visualPeriodColumn = new ColumnHeader ();
			label1 = new Label ();
			_editPeriodsLink = new LinkLabel ();
			_recDateLabel = new Label ();
			toolStrip1 = new ToolStrip ();
			editPeriodsStripButton = new ToolStripButton ();
			_activeDateLabel = new Label ();
			_uiUpdateTimer = new Timer (components);
			infoPanel2 = new InfoPanel ();
			toolStrip1.SuspendLayout ();
			SuspendLayout ();
			// 
			// _periodsListView
			// 
			resources.ApplyResources (_periodsListView, "_periodsListView");
			_periodsListView.BackColor = Color.FromArgb (253, 253, 253);
			// CheckBoxes gives each row a Checked state, and owner drawing shows that state as a
			// radio button.
			_periodsListView.CheckBoxes = true;
			_periodsListView.Columns.AddRange (new ColumnHeader[] { _nameColumn, _visualPeriodColumn });
			_periodsListView.HeaderStyle = ColumnHeaderStyle.None;
			_periodsListView.Name = "_periodsListView";
			_periodsListView.OwnerDraw = true;
			_periodsListView.ShowItemToolTips = true;
			_periodsListView.UseCompatibleStateImageBehavior = false;
			_periodsListView.View = View.Details;
			_periodsListView.DrawSubItem += OnDrawSubItem;
			// 
			// _nameColumn
			// 
			resources.ApplyResources (_nameColumn, "_nameColumn");
			// 
			// _visualPeriodColumn
			// 
			resources.ApplyResources (_visualPeriodColumn, "_visualPeriodColumn");
			// 
			// label1
			// 
			label1.BackColor = Color.White;
			resources.ApplyResources (label1, "label1");
			label1.Name = "label1";
			// 
			// _editPeriodsLink
			// 
			resources.ApplyResources (_editPeriodsLink, "_editPeriodsLink");
			_editPeriodsLink.BackColor = Color.White;
			_editPeriodsLink.LinkBehavior = LinkBehavior.HoverUnderline;
			_editPeriodsLink.Name = "_editPeriodsLink";
			_editPeriodsLink.TabStop = true;
			_editPeriodsLink.UseCompatibleTextRendering = true;
			_editPeriodsLink.LinkClicked += linkLabel2_LinkClicked;
			// 
			// _recDateLabel
			// 
			resources.ApplyResources (_recDateLabel, "_recDateLabel");
			_recDateLabel.BackColor = Color.White;
			_recDateLabel.Name = "_recDateLabel";
			// 
			// toolStrip1
			// 
			toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip1.Items.AddRange (new ToolStripItem[] { editPeriodsStripButton });
			resources.ApplyResources (toolStrip1, "toolStrip1");
			toolStrip1.Name = "toolStrip1";
			// 
			// editPeriodsStripButton
			// 
			resources.ApplyResources (editPeriodsStripButton, "editPeriodsStripButton");
			editPeriodsStripButton.Image = Images.Edit_16;
			editPeriodsStripButton.Name = "editPeriodsStripButton";
			editPeriodsStripButton.Click += editPeriodsStripButton_Click;
			// 
			// _activeDateLabel
			// 
			resources.ApplyResources (_activeDateLabel, "_activeDateLabel");
			_activeDateLabel.BackColor = Color.White;
			_activeDateLabel.Name = "_activeDateLabel";
			// 
			// _uiUpdateTimer
			// 
			_uiUpdateTimer.Interval = 1000;
			_uiUpdateTimer.Tick += _uiUpdateTimer_Tick;
			// 
			// infoPanel2
			// 
			resources.ApplyResources (infoPanel2, "infoPanel2");
			infoPanel2.BackColor = Color.Transparent;
			infoPanel2.Name = "infoPanel2";
			// 
			// RecordingPeriodSelectionControl
			// 
			resources.ApplyResources (this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.WhiteSmoke;
			Controls.Add (_activeDateLabel);
			Controls.Add (toolStrip1);
			Controls.Add (_recDateLabel);
			Controls.Add (_editPeriodsLink);
			Controls.Add (label1);
			Controls.Add (_periodsListView);
			Controls.Add (infoPanel2);
			Name = "RecordingPeriodSelectionControl";
			toolStrip1.ResumeLayout (false);
			toolStrip1.PerformLayout ();
			ResumeLayout (false);
			PerformLayout ();
		}
	}
}
