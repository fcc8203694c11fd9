/*
 * Windows Forms panel that keeps a time slider, a stopwatch-style clock and a label in step with
 * an ITimeAxis. Assigning TimeAxis subscribes to the axis's marker, time, min/max and initialized
 * events. The handlers set the clock to Low + TimeMarker and tell the slider to refresh, most of
 * them after marshalling to the UI thread with InvokeIfRequired. Slider events are raised again as
 * the panel's own events, and while the pointer hovers the clock shows the hover time. A small
 * glyph at the top left collapses the panel to a 14-pixel strip, and a context menu applies a
 * chosen window span to the axis.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using VisualStyles = System.Windows.Forms.VisualStyles;

namespace BraneRix.UI.Forms
{
 /// <summary>
/// Summary description for TimeInfoPanel.
/// </summary>
  [DesignTimeVisible(false)]
  public class TimeInfoPanel : BaseUserControl
  {
    //PRIVATE MEMBERS
    #region - Private Members -
    private Lorvitor.ApplicationModel.ITimeAxis _timeAxis;
    /// <summary>
    /// Height to restore on expand; each collapse overwrites it with the height at that moment, so
    /// the initial 40 is used only if Collapsed is set false before ever being set true.
    /// </summary>
    private int _savedHeight = 40;
    private bool _isCollapsed = false;
    #endregion

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private TimeSlider _timeSlider;
    private StopWatchControl _currentTimeControl;
    private System.Windows.Forms.Label _timeInfoLabel;
    private System.Windows.Forms.ToolTip _toolTip;

    /// <summary>
    /// The first three events forward the slider's TimeChangeBegan, TimeChangeEnded and
    /// TimeChangeDraggedMax with this panel as sender; CollapsedChanged fires only when Collapsed
    /// actually changes.
    /// </summary>
    public event EventHandler OnSliderValueChangedBegan;
    public event EventHandler OnSliderValueChangedEnded;
    public event EventHandler OnSliderValueDraggedMax;
    public event EventHandler CollapsedChanged;

    public TimeInfoPanel()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // When hovering ends the clock falls back from the hover time to the axis marker time.
      _timeSlider.HoveringStopped += OnHoveringStopped;

      // ResizeRedraw makes the full-width border lines repaint on every resize, and double
      // buffering keeps that redraw from flickering.
      SetStyle(ControlStyles.ResizeRedraw, true);
      SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
      SetStyle(ControlStyles.Selectable, false);

      Disposed += OnDisposed;
    }

    private void OnDisposed(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Paint the background of the time info panel
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPaint(PaintEventArgs e)
    {
      // Draw background
      using (var borderPen = new Pen(Color.FromArgb(207, 222, 233)))
      {
        // Top
        e.Graphics.DrawLine(borderPen, 0, 0, Right, 0);

        // Bottom border
        borderPen.Color = Color.FromArgb(207, 192, 203);
        // Height - 1 is the last visible pixel row, so the bottom border sits inside the client
        // area.
        e.Graphics.DrawLine(borderPen, 0, Height - 1, Right, Height - 1);
      }

      e.Graphics.DrawLine(Pens.LightGray, Right - 2, Top + 1, Right - 2, Top + 1);

      // The glyph shows the opened (minus) look while expanded and the closed (plus) look while
      // collapsed, in the same rectangle that OnMouseUp hit-tests.
      var bounds = CollapseBounds;
      if (!_isCollapsed)
      {
        if (VisualStyles.VisualStyleRenderer.IsSupported)
        {
          var renderer = new VisualStyles.VisualStyleRenderer(VisualStyles.VisualStyleElement.TreeView.Glyph.Opened);
          renderer.DrawBackground(e.Graphics, bounds);
        }
        else
        {
          // Without visual styles the 10x10 box shrinks to 6x6 at (4,4), giving a horizontal bar
          // at y = 7 from x = 5 to 9, plus a vertical bar at x = 7 when collapsed.
          bounds.Inflate(-2, -2);
          e.Graphics.DrawRectangle(Pens.Gray, bounds);
          e.Graphics.DrawLine(Pens.Gray, bounds.X + 1, bounds.Y + bounds.Height / 2, bounds.Right - 1, bounds.Y + bounds.Height / 2);
        }
      }
      else
      {
        if (VisualStyles.VisualStyleRenderer.IsSupported)
        {
          var renderer = new VisualStyles.VisualStyleRenderer(VisualStyles.VisualStyleElement.TreeView.Glyph.Closed);
          renderer.DrawBackground(e.Graphics, bounds);
        }
        else
        {
          bounds.Inflate(-2, -2);
          e.Graphics.DrawRectangle(Pens.Gray, bounds);
          e.Graphics.DrawLine(Pens.Gray, bounds.X + 1, bounds.Y + bounds.Height / 2, bounds.Right - 1, bounds.Y + bounds.Height / 2);
          e.Graphics.DrawLine(Pens.Gray, bounds.X + bounds.Width / 2, bounds.Y + 1, bounds.X + bounds.Width / 2, bounds.Bottom - 1);
        }
      }
    }

    /// <summary>
    /// Releasing any mouse button inside the glyph toggles the collapsed state; clicks elsewhere do
    /// nothing here.
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      var pt = new Point(e.X, e.Y);
      if (CollapseBounds.Contains(pt))
      {
        Collapsed = !Collapsed;
      }
    }

    /// <summary>
    /// Fixed 10x10 box at (2,2), shared by painting and hit-testing so the two always agree.
    /// </summary>
    private static Rectangle CollapseBounds
    {
      get { return new Rectangle(2, 2, 10, 10); }
    }

    public bool Collapsed
    {
      get { return _isCollapsed; }
      set
      {
        // Setting the same value is a no-op, so hiding, resizing and the event happen only on a
        // real change.
        if (_isCollapsed != value)
        {
          _isCollapsed = value;

          if (_isCollapsed == true)
          {
            foreach (Control c in Controls)
              c.Visible = false;
            // Height is saved before shrinking so expanding restores whatever size the host had
            // set.
            _savedHeight = Height;
            Height = 14;
          }
          else
          {
            foreach (Control c in Controls)
              c.Visible = true;
            Height = _savedHeight;
          }

          CollapsedChanged?.Invoke(this, EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Gets or sets the time axis
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ITimeAxis TimeAxis
    {
      get { return _timeAxis; }
      set
      {
        // Comparing references avoids unsubscribing and resubscribing the same axis, which would
        // also reset the clock to Low.
        if (ReferenceEquals(_timeAxis, value) == false)
        {
          // Handlers are removed from the old axis so it no longer drives this panel.
          if (_timeAxis != null)
          {
            _timeAxis.TimeMarkerChanged -= OnTimeMarkerChanged;
            _timeAxis.AxisTimeChanged -= OnTimeAxisChanged;
            _timeAxis.DelayedAxisMinMaxChanged -= OnDelayedAxisMinMaxChanged;
            _timeAxis.AxisInitialized -= _timeAxis_AxisInitialized;
          }

          _timeAxis = value;

          if (_timeAxis != null)
          {
            _timeAxis.TimeMarkerChanged += OnTimeMarkerChanged;
            _timeAxis.AxisTimeChanged += OnTimeAxisChanged;
            _timeAxis.DelayedAxisMinMaxChanged += OnDelayedAxisMinMaxChanged;
            _timeAxis.AxisInitialized += _timeAxis_AxisInitialized;

            // Init display
            _currentTimeControl.Time = _timeAxis.Low;

            // The slider receives the same axis, so both views read one source of time.
            _timeSlider.TimeAxis = _timeAxis;
          }
        }
      }
    }

    /// <summary>
    /// Pass-through to the slider; the panel keeps no copy.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IScorings Scorings
    {
      get { return _timeSlider.Scorings; }
      set { _timeSlider.Scorings = value; }
    }

    /// <summary>
    /// Min/max is refreshed first so the slider knows the range before the clock and the slider
    /// position are updated.
    /// </summary>
    private void _timeAxis_AxisInitialized(object sender, EventArgs e)
    {
      _timeSlider.AxisMinMaxChanged();
      UpdateInfoTime();
      _timeSlider.TimeChanged();
    }

    private void OnDelayedAxisMinMaxChanged(object sender, EventArgs e)
    {
      this.InvokeIfRequired(() => { _timeSlider.AxisMinMaxChanged(); });
    }

    private void OnTimeMarkerChanged(object sender, EventArgs e)
    {
      this.InvokeIfRequired(() =>
      {
        UpdateInfoTime();
        _timeSlider.TimeChanged();
      });
    }

    private void OnTimeAxisChanged(object sender, AxisTimeArgs e)
    {
      this.InvokeIfRequired(() =>
      {
        // Height 14 is the collapsed height, so updates are skipped while collapsed; only the
        // height is tested, not _isCollapsed.
        if (Height != 14)
        {
          UpdateInfoTime();
          _timeSlider.TimeChanged();
        }
      });
    }

    public TimeSlider TimeSlider
    {
      get { return _timeSlider; }
    }

    private void OnTimeChangeBegan(object sender, EventArgs e)
    {
      if (OnSliderValueChangedBegan != null)
        OnSliderValueChangedBegan(this, EventArgs.Empty);
    }

    private void OnTimeChangeEnded(object sender, EventArgs e)
    {
      if (OnSliderValueChangedEnded != null)
        OnSliderValueChangedEnded(this, EventArgs.Empty);
    }

    private void OnHoverValueChanged(object sender, EventArgs e)
    {
      // While hovering, the clock shows the time under the pointer instead of the marker time.
      _currentTimeControl.Time = _timeSlider.CurrentHoverTime;
    }

    private void OnTimeChangeDraggedMax(object sender, EventArgs e)
    {
      if (OnSliderValueDraggedMax != null)
        OnSliderValueDraggedMax(this, EventArgs.Empty);
    }

    private void OnHoveringStopped(object sender, EventArgs e)
    {
      // Hovering can stop before any axis is assigned, and UpdateInfoTime needs one.
      if (_timeAxis != null)
        UpdateInfoTime();
    }

    private void UpdateInfoTime()
    {
      // TimeMarker is an offset from the axis start: Low 10:00:00 plus a 90-second marker gives
      // 10:01:30. It requires a non-null _timeAxis.
      _currentTimeControl.Time = _timeAxis.Low + _timeAxis.TimeMarker;
    }

    public DateTime RecordingStartTime
    {
      // Write-only; date and time are formatted with the current culture.
      set { _timeInfoLabel.Text = value.ToShortDateString() + " " + value.ToLongTimeString(); }
    }

    public void SetSessions(ISessions iSessions)
    {
      _timeSlider.Sessions = iSessions;
    }

    public void SetMediaChannel(IMediaChannel channel)
    {
      // Clearing first means a null channel leaves the slider with no media parts.
      _timeSlider.ClearMediaParts();
      if (channel != null)
      {
        // A channel with 500 or more parts shows no parts at all.
        if (channel.Parts.Count < 500)
        {
          foreach (IMediaPart part in channel.Parts)
            _timeSlider.AddMediaPart(part.StartTime, part.StopTime);
        }
      }
      _timeSlider.Invalidate();
    }

    private void OnTimeContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Items are rebuilt on every opening, so the designer-created items are replaced. The item
      // whose text matches the current window span is checked; separators are not
      // ToolStripMenuItem and are skipped.
      _timeContextMenu.Items.Clear();
      AppUtilities.PopulateTimeMenu(_timeContextMenu, _timeAxis.WindowSpan);
      var recentSpan = _timeAxis.WindowSpan;
      string timeText = TimeSpanUtils.TimeSpanToText(recentSpan);
      foreach (ToolStripItem item in _timeContextMenu.Items)
      {
        var mi = item as ToolStripMenuItem;
        if (mi != null)
        {
          if (item.Text == timeText)
            mi.Checked = true;
          else
            mi.Checked = false;
        }
      }
    }

    private void OnTimeContextMenuItemSelected(object sender, ToolStripItemClickedEventArgs e)
    {
      // Any exception from parsing the clicked text or from the axis setters is swallowed, so a
      // failed click leaves the menu usable.
      try
      {
         // The center is read before the span changes so that it can be put back afterwards.
         DateTime center = _timeAxis.Center;
         TimeSpan span = TimeSpanUtils.TextToTimeSpan(e.ClickedItem.Text);
        // Order is important here (Center must be last).
        _timeAxis.WindowSpan = span;
        _timeAxis.Center = center;
      }
      catch 
      {
      }
    }

    private void OnClockEnter(object sender, EventArgs e)
    {
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The tooltip and context menu were created with components, so disposing it disposes them
      // too.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
     }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeInfoPanel));
      this._toolTip = new System.Windows.Forms.ToolTip(this.components);
      this._currentTimeControl = new StopWatchControl();
      this._timeContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.sToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
      this.sToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.sToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
      this.sToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
      this.sToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
      this.mToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.mToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
      this.mToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
      this.mToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
      this.mToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
      this.hToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.hToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
      this.hToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
      this.hToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
      this._timeInfoLabel = new System.Windows.Forms.Label();
      this._timeSlider = new BraneRix.UI.Forms.TimeSlider();
      this._timeContextMenu.SuspendLayout();
      this.SuspendLayout();
      // 
      // _toolTip
      // 
      this._toolTip.IsBalloon = true;
      this._toolTip.ShowAlways = true;
      // 
      // _currentTimeControl
      // 
      resources.ApplyResources(this._currentTimeControl, "_currentTimeControl");
      this._currentTimeControl.BackColor = System.Drawing.Color.Transparent;
      this._currentTimeControl.FontHeight = 10;
      this._currentTimeControl.Name = "_currentTimeControl";
      this._currentTimeControl.Time = new System.DateTime(2006, 7, 10, 17, 1, 0, 187);
      this._toolTip.SetToolTip(this._currentTimeControl, resources.GetString("_currentTimeControl.ToolTip"));
      this._currentTimeControl.MouseEnter += new System.EventHandler(this.OnClockEnter);
      // 
      // _timeContextMenu
      // 
      this._timeContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sToolStripMenuItem2,
            this.sToolStripMenuItem,
            this.sToolStripMenuItem1,
            this.sToolStripMenuItem3,
            this.sToolStripMenuItem4,
            this.mToolStripMenuItem,
            this.mToolStripMenuItem1,
            this.mToolStripMenuItem2,
            this.mToolStripMenuItem3,
            this.mToolStripMenuItem4,
            this.hToolStripMenuItem,
            this.hToolStripMenuItem1,
            this.hToolStripMenuItem2,
            this.hToolStripMenuItem3,
            this.toolStripMenuItem1});
      this._timeContextMenu.Name = "_contextMenuStrip";
      this._timeContextMenu.ShowCheckMargin = true;
      this._timeContextMenu.ShowImageMargin = false;
      resources.ApplyResources(this._timeContextMenu, "_timeContextMenu");
      this._timeContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnTimeContextMenuOpening);
      this._timeContextMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnTimeContextMenuItemSelected);
      // 
      // sToolStripMenuItem2
      // 
      this.sToolStripMenuItem2.Name = "sToolStripMenuItem2";
      resources.ApplyResources(this.sToolStripMenuItem2, "sToolStripMenuItem2");
      // 
      // sToolStripMenuItem
      // 
      this.sToolStripMenuItem.Name = "sToolStripMenuItem";
      resources.ApplyResources(this.sToolStripMenuItem, "sToolStripMenuItem");
      // 
      // sToolStripMenuItem1
      // 
      this.sToolStripMenuItem1.Name = "sToolStripMenuItem1";
      resources.ApplyResources(this.sToolStripMenuItem1, "sToolStripMenuItem1");
      // 
      // sToolStripMenuItem3
      // 
      this.sToolStripMenuItem3.Name = "sToolStripMenuItem3";
      resources.ApplyResources(this.sToolStripMenuItem3, "sToolStripMenuItem3");
      // 
      // sToolStripMenuItem4
      // 
      this.sToolStripMenuItem4.Name = "sToolStripMenuItem4";
      resources.ApplyResources(this.sToolStripMenuItem4, "sToolStripMenuItem4");
      // 
      // mToolStripMenuItem
      // 
      this.mToolStripMenuItem.Name = "mToolStripMenuItem";
      resources.ApplyResources(this.mToolStripMenuItem, "mToolStripMenuItem");
      // 
      // mToolStripMenuItem1
      // 
      this.mToolStripMenuItem1.Name = "mToolStripMenuItem1";
      resources.ApplyResources(this.mToolStripMenuItem1, "mToolStripMenuItem1");
      // 
      // mToolStripMenuItem2
      // 
      this.mToolStripMenuItem2.Name = "mToolStripMenuItem2";
      resources.ApplyResources(this.mToolStripMenuItem2, "mToolStripMenuItem2");
      // 
      // mToolStripMenuItem3
      // 
      this.mToolStripMenuItem3.Name = "mToolStripMenuItem3";
      resources.ApplyResources(this.mToolStripMenuItem3, "mToolStripMenuItem3");
      // 
      // mToolStripMenuItem4
      // 
      this.mToolStripMenuItem4.Name = "mToolStripMenuItem4";
      resources.ApplyResources(this.mToolStripMenuItem4, "mToolStripMenuItem4");
      // 
      // hToolStripMenuItem
      // 
      this.hToolStripMenuItem.Name = "hToolStripMenuItem";
      resources.ApplyResources(this.hToolStripMenuItem, "hToolStripMenuItem");
      // 
      // hToolStripMenuItem1
      // 
      this.hToolStripMenuItem1.Name = "hToolStripMenuItem1";
      resources.ApplyResources(this.hToolStripMenuItem1, "hToolStripMenuItem1");
      // 
      // hToolStripMenuItem2
      // 
      this.hToolStripMenuItem2.Name = "hToolStripMenuItem2";
      resources.ApplyResources(this.hToolStripMenuItem2, "hToolStripMenuItem2");
      // 
      // hToolStripMenuItem3
      // 
      this.hToolStripMenuItem3.Name = "hToolStripMenuItem3";
      resources.ApplyResources(this.hToolStripMenuItem3, "hToolStripMenuItem3");
      // 
      // toolStripMenuItem1
      // 
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
      // 
      // _timeInfoLabel
      // 
      resources.ApplyResources(this._timeInfoLabel, "_timeInfoLabel");
      this._timeInfoLabel.ForeColor = System.Drawing.Color.Gray;
      this._timeInfoLabel.Name = "_timeInfoLabel";
      // 
      // _timeSlider
      // 
      resources.ApplyResources(this._timeSlider, "_timeSlider");
      this._timeSlider.ContextMenuStrip = this._timeContextMenu;
      this._timeSlider.Name = "_timeSlider";
      this._timeSlider.Sessions = null;
      this._timeSlider.TimeChangeBegan += new System.EventHandler(this.OnTimeChangeBegan);
      this._timeSlider.TimeChangeEnded += new System.EventHandler(this.OnTimeChangeEnded);
      this._timeSlider.TimeChangeDraggedMax += new System.EventHandler(this.OnTimeChangeDraggedMax);
      this._timeSlider.HoverValueChanged += new System.EventHandler(this.OnHoverValueChanged);
      // 
      // TimeInfoPanel
      // 
      this.ContextMenuStrip = this._timeContextMenu;
      this.Controls.Add(this._currentTimeControl);
      this.Controls.Add(this._timeSlider);
      this.Controls.Add(this._timeInfoLabel);
      this.Name = "TimeInfoPanel";
      resources.ApplyResources(this, "$this");
      this._timeContextMenu.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    private ContextMenuStrip _timeContextMenu;
    private ToolStripMenuItem sToolStripMenuItem;
    private ToolStripMenuItem sToolStripMenuItem1;
    private ToolStripMenuItem mToolStripMenuItem;
    private ToolStripMenuItem mToolStripMenuItem1;
    private ToolStripMenuItem mToolStripMenuItem2;
    private ToolStripMenuItem mToolStripMenuItem3;
    private ToolStripMenuItem mToolStripMenuItem4;
    private ToolStripMenuItem hToolStripMenuItem;
    private ToolStripMenuItem hToolStripMenuItem1;
    private ToolStripMenuItem sToolStripMenuItem2;
    private ToolStripMenuItem sToolStripMenuItem3;
    private ToolStripMenuItem hToolStripMenuItem2;
    private ToolStripMenuItem hToolStripMenuItem3;
    private ToolStripMenuItem sToolStripMenuItem4;
    private ToolStripSeparator toolStripMenuItem1;
  }
}
