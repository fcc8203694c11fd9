/*
 * Hosts a signal-sheet drawing control together with a trace info panel on the left, vertical and
 * horizontal scroll bars, and three small panels: a corner focus indicator, a top-right time-sync
 * toggle and an apply-layout button beside the horizontal scroll bar. The constructor creates
 * every child and hands the scroll bars to the drawing control, but only the drawing control
 * becomes a child there; EndProgress adds the rest and subscribes to the drawing control's focus,
 * scroll and canvas events. SetSignalSheet stores the sheet that the handlers and ArrangeControls
 * read, and it or ConnectToUI binds that sheet to the drawing control. Layout goes through a
 * nested LayoutEngine that calls ArrangeControls, which places each child from the container size
 * and from which bars and panels are visible.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Utilities;
using Lorvitor.CommonImages;
using Lorvitor.ComponentModel.UI;
using Lorvitor.Drawing;
using BraneRix.SignalSheets.Drawing;
using BraneRix.UI.Core.Actions;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace BraneRix.SignalSheets.Controls
{
   public class SignalLayoutContainer : Control
   {
      /// <summary>
      /// The drawing control, exposed as ContentControl; it is made a child in the constructor,
      /// before the other panels.
      /// </summary>
      private SignalSheetControl _recordingControl;
      private HScrollBar _hScrollBar;
      private VScrollBar _vScrollBar;
      private Panel _focusPanel;
      private Panel _rightTopPanel;
      private Panel _applyLayoutPanel;
      private TraceInfoPanel _traceInfoPanel;
      /// <summary>
      /// Set by SetSignalSheet; the template menu, the time-sync panel and ArrangeControls (when
      /// the vertical bar is visible) read it directly, so it must be set before they run.
      /// </summary>
      private ISignalSheet _sheet;

      public SignalLayoutContainer()
      {
         _recordingControl = new SignalSheetControl();
         _recordingControl.Parent = this;

         // The control paints no background of its own, resizing does not invalidate it as a
         // whole, and it cannot take focus itself, which leaves focus to the drawing control.
         SetStyle(ControlStyles.Opaque, true);
         SetStyle(ControlStyles.UserPaint, true);
         SetStyle(ControlStyles.AllPaintingInWmPaint, true);
         SetStyle(ControlStyles.ResizeRedraw, false);
         SetStyle(ControlStyles.Selectable, false);
         InitializeControl();
      }

      private void InitializeControl()
      {
         // The starting location at x 2000 is replaced once ArrangeControls assigns real bounds.
         _hScrollBar = new HScrollBar();
         _vScrollBar = new VScrollBar();

         _hScrollBar.Anchor = AnchorStyles.None;
         _hScrollBar.Location = new System.Drawing.Point(2000, 383);
         _hScrollBar.Size = new System.Drawing.Size(380, 17);
         _hScrollBar.TabIndex = 5;
         _hScrollBar.Visible = false;

         _vScrollBar.Anchor = AnchorStyles.None;
         _vScrollBar.Location = new System.Drawing.Point(2000, 41);
         _vScrollBar.Size = new System.Drawing.Size(17, 342);
         _vScrollBar.TabIndex = 6;

         // Both bars get the range 0 to 2^30 − 1.
         this._hScrollBar.Minimum = 0;
         this._hScrollBar.Maximum = 1073741823;

         this._vScrollBar.Minimum = 0;
         this._vScrollBar.Maximum = 1073741823;

         this._vScrollBar.Visible = true;
         _vScrollBar.Visible = true;
         _hScrollBar.Visible = true;
         _hScrollBar.Enabled = true;

         // ArrangeControls later reads horizontal-bar visibility and bounds through
         // _recordingControl.HScrollbar.
         this._recordingControl.SetScrollbars(_hScrollBar, _vScrollBar);

         // The Tag doubles as a hover flag: null means not hovered, true means hovered, and the
         // paint handler picks the image from it. The panel starts hidden, so ArrangeControls
         // gives it zero width.
         _applyLayoutPanel = new Panel();
         _applyLayoutPanel.Paint += OnApplyLayoutPanelPaint;
         _applyLayoutPanel.MouseEnter += OnApplyLayoutPanelMouseEnter;
         _applyLayoutPanel.MouseLeave += OnApplyLayoutPanelMouseLeave;
         _applyLayoutPanel.Visible = false;
         _applyLayoutPanel.MouseDown += OnApplayoutButtonMouseDown;

         _rightTopPanel = new Panel();
         _rightTopPanel.Paint += OnRightTopPanelPaint;
         _rightTopPanel.Click += OnTimeSynchPanelClick;

         _focusPanel = new Panel();
         _focusPanel.Click += OnFocusPanelClick;
         _focusPanel.Paint += OnFocusPanelPaint;

         // ArrangeControls keeps this 105-pixel width and only stretches the height to the
         // container.
         _traceInfoPanel = new TraceInfoPanel();
         _traceInfoPanel.Anchor = AnchorStyles.None;
         _traceInfoPanel.BackColor = Color.FromArgb(238, 243, 249);
         _traceInfoPanel.Font = new Font("Verdana", 6.75f, FontStyle.Regular,
            GraphicsUnit.Point, ((byte) (0)));
         _traceInfoPanel.Location = new Point(2000, 41);
         _traceInfoPanel.Size = new Size(105, 359);
         this.Margin = new Padding(0);
         this.Padding = new Padding(0);
      }

      private void OnApplyLayoutPanelMouseLeave(object sender, EventArgs e)
      {
         _applyLayoutPanel.Tag = null;
         _applyLayoutPanel.Refresh();
      }

      /// <summary>
      /// Refresh repaints at once so the hover image swaps while the pointer is still over the
      /// panel.
      /// </summary>
      private void OnApplyLayoutPanelMouseEnter(object sender, EventArgs e)
      {
         _applyLayoutPanel.Tag = true;
         _applyLayoutPanel.Refresh();
      }

      /// <summary>
      /// Builds a fresh menu on each press from the application's sheet templates, skipping
      /// overview sheets.
      /// </summary>
      private void OnApplayoutButtonMouseDown(object sender, MouseEventArgs e)
      {
         ContextMenuStrip contextMenu = new ContextMenuStrip();

         IWorkspace workspace = _sheet.Workspace;
         IApplication application = workspace.Application;

         // This pass only decides whether any non-overview template exists; if none does, the menu
         // is shown empty.
         bool showSysTemplates = false;

         foreach (ISheetTemplate template in application.Templates.SheetTemplates)
         {
            if (!template.IsOverviewSheet)
               showSysTemplates = true;
         }

         int insertPt = 0;

         if (showSysTemplates)
         {
            // The menu is empty here, so insertPt is 0 and each system template is inserted at the
            // top while user templates are appended. Enumerating S1, U1, S2 (S system, U user)
            // yields S2, S1, U1.
            insertPt = contextMenu.Items.Count;
            foreach (ISheetTemplate template in application.Templates.SheetTemplates)
            {
               if (!template.IsOverviewSheet)
               {
                  ToolStripMenuItem item = new ToolStripMenuItem(template.Name);

                  // Templates are still listed while the workspace is not loaded, only disabled.
                  if (!workspace.IsLoaded)
                     item.Enabled = false;

                  // The ID stored here is cast back to Guid in m_ItemClicked.
                  item.Tag = template.ID;


                  if (template.IsSystem)
                  {
                     contextMenu.Items.Insert(insertPt, item);
                  }
                  else
                  {
                     contextMenu.Items.Add(item);
                  }
               }
            }
         }

         contextMenu.ItemClicked += m_ItemClicked;
         contextMenu.Show(_applyLayoutPanel, new Point(0, _applyLayoutPanel.Height));
      }

      /// <summary>
      /// A snapshot of the sheet is added before anything changes, and recording stays suspended
      /// while the layout is applied and the sheet renamed, then resumes.
      /// </summary>
      private void m_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
      {
         _sheet.Workspace.ActionManager.Add(new BraneRix.UI.Core.Actions.SheetSnapshotAction("Apply Layout", _sheet));

         _sheet.Workspace.ActionManager.SuspendRecording();

         System.Guid id = (System.Guid) e.ClickedItem.Tag;

         ISheetTemplate template = _sheet.Workspace.Application.Templates.FindTemplate(id);
         template.ApplyOnlyLayout(_sheet);
         // Only non-system templates rename the sheet; system templates change the layout alone.
         if (!template.IsSystem)
            _sheet.Name = template.Name;

         _sheet.Workspace.ActionManager.ResumeRecording();

         _sheet.Control.Parent.Refresh();
      }

      /// <summary>
      /// Fills the background, draws the normal or hover image in a 15 by 9 box at (5, 4) according
      /// to the Tag, then draws the right and top border lines.
      /// </summary>
      private void OnApplyLayoutPanelPaint(object sender, PaintEventArgs e)
      {
         using (Brush b = new SolidBrush(Color.FromArgb(238, 240, 244)))
         {
            e.Graphics.FillRectangle(b, _applyLayoutPanel.ClientRectangle);
         }

         Rectangle bounds = _applyLayoutPanel.ClientRectangle;

         Rectangle imageBounds = new Rectangle(5, 4, 15, 9);


         if (_applyLayoutPanel.Tag == null)
            e.Graphics.DrawImage(Images.ApplyLayout, imageBounds);
         else
            e.Graphics.DrawImage(Images.ApplyLayout_Hover, imageBounds);

         using (Pen p = new Pen(Color.FromArgb(198, 215, 229)))
         {
            e.Graphics.DrawLine(p, bounds.Right - 1, bounds.Top + 1, bounds.Right - 1, bounds.Bottom);
            e.Graphics.DrawLine(p, bounds.X, bounds.Top + 1, bounds.Right - 1, bounds.Top + 1);
         }
      }

      /// <summary>
      /// Draws a 21-pixel header band with a bell gradient, a highlight and border lines, then a
      /// linked or broken time icon that depends on the sheet's time-sync state.
      /// </summary>
      private void OnRightTopPanelPaint(object sender, PaintEventArgs e)
      {
         e.Graphics.Clear(Color.White);

         Rectangle bounds = _rightTopPanel.ClientRectangle;
         Rectangle headerBounds = bounds;
         headerBounds.Height = 21;

         LinearGradientFill fill = new LinearGradientFill(Color.White, Color.LightGray,
            90f, false);
         fill.GradientType = GradientType.TwoColorBell;
         fill.Angle = 90f;
         fill.FocusScale = 0.7f;

         using (Brush b = fill.ToBrush(headerBounds, 1.0f))
         {
            e.Graphics.FillRectangle(b, headerBounds);
         }

         // The highlight covers the top half of a band one pixel shorter than the header: 21
         // becomes 20, and the overlay is 10 pixels tall, fading from translucent white to
         // transparent.
         RectangleF headerGBounds = headerBounds;
         headerGBounds.Height -= 1;

         using (LinearGradientBrush lgb = new LinearGradientBrush(headerGBounds,
            Color.FromArgb(90, Color.White), Color.Transparent, 90f))
         {
            lgb.SetSigmaBellShape(0.4f, 0.2f);

            RectangleF newR = headerGBounds;
            newR.Height *= 0.5f;
            e.Graphics.FillRectangle(lgb, newR);
         }

         using (Pen p = new Pen(Color.FromArgb(232, 232, 232)))
         {
            e.Graphics.DrawLine(p, 0, headerBounds.Bottom - 2, headerBounds.Right - 2, headerBounds.Bottom - 2);
         }

         e.Graphics.DrawLine(Pens.DarkGray, 0, headerGBounds.Bottom, headerGBounds.Right, headerGBounds.Bottom);
         e.Graphics.DrawLine(Pens.WhiteSmoke, 0, 0, headerGBounds.Right, 0);
         e.Graphics.DrawLine(Pens.WhiteSmoke, headerGBounds.Right, 0, headerGBounds.Right, headerGBounds.Bottom);

         using (Pen p = new Pen(Color.FromArgb(200, 215, 226)))
         {
            e.Graphics.DrawLine(p, 0, 0, 0, bounds.Height);
         }

         e.Graphics.DrawLine(Pens.DarkGray, 0, bounds.Height - 1, bounds.Width, bounds.Height - 1);

         if (_sheet.IsTimeSynched)
            e.Graphics.DrawImage(Images.TimeLink, new Point(4, 2));
         else
            e.Graphics.DrawImage(Images.TimeLinkBroken, new Point(4, 2));
      }

      /// <summary>
      /// The base control is disposed first, then the drawing control is unwired from its document.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         base.Dispose(disposing);
         _recordingControl.UnwireDocument();
      }

      /// <summary>
      /// The canvas is replaced only when the sheet can create one. The document is bound and the
      /// active-signal handler subscribed only if the workspace is already loaded; otherwise
      /// ConnectToUI does both later.
      /// </summary>
      internal void SetSignalSheet(ISignalSheet sheet)
      {
         _sheet = sheet;

         if (_sheet is ICanvasCreator)
            _recordingControl.Canvas = (Canvas) ((ICanvasCreator) _sheet).CreateCanvas();

         _traceInfoPanel.RecordingSurface = _recordingControl.SignalCanvas;

         if (sheet.Workspace.IsLoaded)
         {
            _recordingControl.SetDocument(sheet);
            _sheet.ActiveSignalChanged += OnTraceWithFocusChanged;
         }
      }

      /// <summary>
      /// Binds the document whether or not the workspace is loaded, then brings both scroll bars up
      /// to date with it.
      /// </summary>
      internal void ConnectToUI()
      {
         _recordingControl.SetDocument(_sheet);

         _recordingControl.UpdateHScrollbar();
         _recordingControl.UpdateVScrollbar();

         _sheet.ActiveSignalChanged += OnTraceWithFocusChanged;
      }

      public Panel FocusControl
      {
         get { return _focusPanel; }
      }

      public SignalSheetContainer SheetContainer
      {
         // The cast throws if the parent is some other control type and yields null when there is
         // no parent.
         get { return (SignalSheetContainer) (object) Parent; }
      }

      private void OnFocusPanelClick(object sender, EventArgs e)
      {
         _focusPanel.Refresh();
         _recordingControl.Focus();
      }

      /// <summary>
      /// Draws a 6 by 6 square at (4, 4), Gainsboro while the drawing control has focus and gray
      /// otherwise, outlined in light gray.
      /// </summary>
      private void OnFocusPanelPaint(object sender, PaintEventArgs e)
      {
         e.Graphics.FillRectangle(Brushes.WhiteSmoke, _focusPanel.ClientRectangle);

         Rectangle bounds = _focusPanel.ClientRectangle;
         bounds.Location = new Point(4, 4);
         bounds.Height = 6;
         bounds.Width = 6;

         if (_recordingControl.Focused)
         {
            e.Graphics.FillRectangle(Brushes.Gainsboro, bounds);
         }
         else
         {
            e.Graphics.FillRectangle(Brushes.Gray, bounds);
         }

         e.Graphics.DrawRectangle(Pens.LightGray, bounds);
      }

      internal void EndProgress()
      {
         // Layout stays suspended while the children are added, so the single ResumeLayout(true)
         // runs ArrangeControls once with every child present.
         SuspendLayout();

         this.Controls.Add(_traceInfoPanel);
         this.Controls.Add(_hScrollBar);
         this.Controls.Add(_vScrollBar);
         this.Controls.Add(_focusPanel);
         this.Controls.Add(_rightTopPanel);
         this.Controls.Add(_applyLayoutPanel);

         _recordingControl.GotFocus += OnRecordingControlGotFocsued;
         _recordingControl.LostFocus += OnRecordingControlLostFocus;
         _recordingControl.ScrollOffsetChanged += OnScrollOffsetChanged;
         _recordingControl.SignalCanvas.CanvasBoundsChanged += OnCanvasSizeChanged;
         this._recordingControl.SignalCanvas.SetFocus += OnCanvasWantsFocus;

         ResumeLayout(true);
      }


      protected override void OnLayout(LayoutEventArgs e)
      {
         // A detached container skips layout, so ArrangeControls never runs without a parent.
         if (Parent == null)
            return;

         base.OnLayout(e);
      }


      /// <summary>
      /// Skips hidden or zero-sized containers. The vertical bar starts 4 pixels above the canvas
      /// view start: with ViewStartPosY 40, height 400 and a 17-pixel horizontal bar, it gets Y 36
      /// and height 400 − 17 − 40 + 4 = 347.
      /// </summary>
      private void ArrangeControls()
      {
         if (!Visible || Size == Size.Empty)
            return;

         int vScrollBarWdith = _vScrollBar.Visible ? _vScrollBar.Width : 0;
         int hScrollBarHeight = _hScrollBar.Visible ? _hScrollBar.Height : 0;

         Rectangle newTraceInfoBounds = Rectangle.Empty;
         Rectangle newVScrollBarBounds = Rectangle.Empty;
         Rectangle newHScrollBarBounds = Rectangle.Empty;
         // Stays 0 here, so the trace panel sits at the left edge and the drawing control starts
         // at its right side.
         int newRecordingControlBoundsX = 0;

         // Layout the TraceInfo panel on the left
         if (_traceInfoPanel.Visible)
         {
            newTraceInfoBounds.X = newRecordingControlBoundsX;
            newTraceInfoBounds.Y = 0;

            newTraceInfoBounds.Width = _traceInfoPanel.Width;
            newTraceInfoBounds.Height = this.Height;
            _traceInfoPanel.Bounds = newTraceInfoBounds;
         }

         if (_vScrollBar.Visible)
         {
            newVScrollBarBounds.X = this.Width - _vScrollBar.Width;
            newVScrollBarBounds.Y = _sheet.SignalCanvas.ViewStartPosY - 4;
            newVScrollBarBounds.Height = this.Height - hScrollBarHeight - _sheet.SignalCanvas.ViewStartPosY + 4;
            newVScrollBarBounds.Width = _vScrollBar.Width;

            if (_vScrollBar.Bounds != newVScrollBarBounds)
               _vScrollBar.Bounds = newVScrollBarBounds;
         }

         // The apply-layout panel takes 26 pixels to the left of the horizontal bar when visible.
         // With width 800, trace panel 105 and vertical bar 17, the bar gets X 131 and width 800 −
         // 105 − 17 − 26 = 652.
         int panelWidth = 26;

         if (!_applyLayoutPanel.Visible)
            panelWidth = 0;

         if (_recordingControl.HScrollbar.Visible)
         {
            newHScrollBarBounds.Y = this.Height - _hScrollBar.Height;
            newHScrollBarBounds.X = _traceInfoPanel.Right + panelWidth;
            newHScrollBarBounds.Width = Width - _traceInfoPanel.Width - vScrollBarWdith - newRecordingControlBoundsX - panelWidth;
            newHScrollBarBounds.Height = _hScrollBar.Height;

            // Bounds are assigned only when they differ, and the apply-layout panel is moved only
            // together with the bar.
            if (_recordingControl.HScrollbar.Bounds != newHScrollBarBounds)
            {
               _hScrollBar.Bounds = newHScrollBarBounds;
               _applyLayoutPanel.Bounds = new Rectangle(_hScrollBar.Left - panelWidth, _hScrollBar.Top,
                  panelWidth, _hScrollBar.Height);
            }
         }

         // The focus panel fills the bottom-right corner, and the time-sync panel fills the strip
         // above the vertical bar's top.
         _focusPanel.Bounds = new Rectangle(this.Width - _vScrollBar.Width, this.Height - _recordingControl.HScrollbar.Height,
            _vScrollBar.Width, _hScrollBar.Width);

         _rightTopPanel.Bounds = new Rectangle(this.Width - _vScrollBar.Width, 0,
            _vScrollBar.Width, _vScrollBar.Top);

         // The drawing control fills the space between the trace panel and the vertical bar, above
         // the horizontal bar.
         Rectangle bounds = new Rectangle(_traceInfoPanel.Right,
            0, this.Width - _traceInfoPanel.Width - vScrollBarWdith - newRecordingControlBoundsX,
            this.Height - hScrollBarHeight);

         _recordingControl.Bounds = bounds;
      }

      private void OnRecordingControlGotFocsued(object sender, EventArgs e)
      {
         _focusPanel.Refresh();
      }

      private void OnRecordingControlLostFocus(object sender, EventArgs e)
      {
         _focusPanel.Refresh();
      }

      private void OnScrollOffsetChanged(object sender, ScrollOffsetArgs args)
      {
         // Only vertical scrolling repaints the trace panel; horizontal offsets leave it alone.
         if (args.YDiff != 0)
            _traceInfoPanel.Invalidate();
      }

      internal void ActivePeriodChanged()
      {
         // Calls from other threads are marshalled to the UI thread with a blocking Invoke, and
         // the refresh then runs there.
         if (InvokeRequired)
         {
            Action action = ActivePeriodChanged;
            Invoke(action);
            return;
         }

         _traceInfoPanel.Refresh();
      }

      private void OnCanvasSizeChanged(object sender, EventArgs e)
      {
         // Does nothing when raised off the UI thread; only UI-thread calls update the vertical
         // bar and repaint the trace panel.
         if (!InvokeRequired)
         {
            _recordingControl.UpdateVScrollbar();
            _traceInfoPanel.Invalidate();
         }
      }

      private void OnTraceWithFocusChanged(object sender, SignalSelectionArgs args)
      {
         _traceInfoPanel.Invalidate();
      }

      internal void BeginScrolling()
      {
         _recordingControl.BeginUserScrolling();
      }

      internal void EndScrolling()
      {
         // Focus moves to the drawing control before user scrolling ends.
         _recordingControl.Focus();
         _recordingControl.EndUserScrolling();
      }

      /// <summary>
      /// Routes every layout pass to ArrangeControls; returning true tells WinForms that the parent
      /// should lay out again.
      /// </summary>
      public sealed class CustomControlayout : LayoutEngine
      {
         public override bool Layout(object sender, LayoutEventArgs layoutEventArgs)
         {
            ((SignalLayoutContainer) sender).ArrangeControls();
            return true;
         }
      }

      public override LayoutEngine LayoutEngine
      {
         // A new engine instance is returned on each access.
         get { return new CustomControlayout(); }
      }

      private void OnCanvasWantsFocus(object sender, EventArgs e)
      {
         _focusPanel.Refresh();
         _recordingControl.Focus();
      }

      private void OnTimeSynchPanelClick(object sender, EventArgs e)
      {
         // Flips the sheet's time-sync flag and repaints so the icon matches the new state.
         this._sheet.IsTimeSynched = !this._sheet.IsTimeSynched;
         this._rightTopPanel.Refresh();
      }

      public SignalSheetControl ContentControl
      {
         get { return _recordingControl; }
      }
   }
}
