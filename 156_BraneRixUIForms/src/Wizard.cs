/*
 * Hosts a multi-step wizard in which pages placed in an inner panel are tracked in the order they
 * were added, and one page at a time is shown as active. ItemPanel, the header, reads the parent
 * Wizard's page list on every paint and draws a row of numbered badges with titles and done marks.
 * Adding or removing a page control raises panel events that keep the page list and the page event
 * subscriptions in step. Navigation calls record a direction, then ActivatePage runs the old
 * page's exit hooks and the new page's entry hooks and raises ActivePageChanged.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using System.Drawing.Drawing2D;
using BraneRix.UI.Core;
using Constants = BraneRix.UI.Core.UIConstants;

namespace BraneRix.UI.Forms
{
	internal class ItemPanel : Panel
	{
        private int _itemWidth = 40;
        private bool _displayNumberItems = true;
        public ItemPanel()
		{
			this.DoubleBuffered = true;
            this.ResizeRedraw = true;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (this.DesignMode)
				return;

			// The cast requires the panel's parent to be a Wizard. Design mode returns before this
			// line is reached.
			var wizard = (Wizard) Parent;
			var bounds = ClientRectangle;

			var sepPen = new Pen(Color.SteelBlue);
			sepPen.DashStyle = DashStyle.Dot;
			// The dotted separator is drawn 3 px above the bottom edge even when the badges are
			// hidden.
			e.Graphics.DrawLine(sepPen, new Point(0, this.Height - 3), new Point(this.Right, this.Height - 3));
			sepPen.Dispose();

		    if (!_displayNumberItems)
		    {
                return; // done here!
		    }

			// Badges are laid out leftwards from the right edge. Each is 40 px wide, starts at
			// y=6, and leaves 30 px below for its title.
			bounds.X = bounds.Right;
			bounds.Width = _itemWidth;
            bounds.Height = Height - 30;
			bounds.Y = 6;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			var number = wizard.WizardPages.Length;
			int lastWidth = -1;
			// Pages are drawn from last to first, so number counts down and the first page gets 1
			// at the far left.
			for (var index = wizard.WizardPages.Length - 1; index >= 0; index--)
			{
				var page = wizard.WizardPages[index];
				Font font;
				if (page.Active)
				{
					font = new Font("Tahoma", 7.00F, FontStyle.Bold);
				}
				else
				{
					font = new Font("Tahoma", 7.00F, FontStyle.Regular);
				}
				var titleSize = e.Graphics.MeasureString(page.Title, font);
				titleSize.Width = Math.Max(titleSize.Width, _itemWidth);
				if (lastWidth == -1)
				{
					lastWidth = 24;
				}
				// Each step moves left by half the previous title width (24 for the rightmost),
				// plus a 12 px gap, plus half this title width, and no title counts as narrower
				// than 40 px. Example: for titles 30 and 100 px wide, the first is clamped to 40
				// and sits at Right−56; the next moves 20+12+50 = 82 further left.
				bounds.X -= (int)(lastWidth + 12 + titleSize.Width / 2F);
                var rr = new RoundedRectangle(bounds, 0.1);
                var rrp = rr.ToGraphicsPath();
				// The active badge is white with a translucent gloss over its top 40% and an olive
				// outline. The other badges use the header colour with a khaki outline.
				if (wizard.ActivePage == page)
				{
					e.Graphics.FillPath(Brushes.White, rrp);
                    var outlineBounds = Rectangle.Truncate(rrp.GetBounds());
					using (LinearGradientBrush grBrush = new LinearGradientBrush(outlineBounds, Color.FromArgb(100, Color.White), Color.Transparent, 90))
					{
                        grBrush.SetSigmaBellShape(0.4F, 0.2F);
						RectangleF tempRect = new RectangleF(outlineBounds.X + 1, outlineBounds.Y + 1, outlineBounds.Width - 1, outlineBounds.Height - 1);
                        tempRect.Height *= 0.40F;
						e.Graphics.FillRectangle(grBrush, tempRect);
					}
					e.Graphics.DrawPath(Pens.Olive, rrp);
				}
				else
				{
					e.Graphics.FillPath(new SolidBrush(Constants.DialogHeaderColor), rrp);
					e.Graphics.DrawPath(Pens.Khaki, rrp);
				}
				rrp.Dispose();

				// Completed pages show a checkmark at the badge's top-right corner, sticking up
				// above it.
				if (page.Done)
				{
					var p = bounds.Location;
					p.X= bounds.Right - 7;
                    p.Y = bounds.Top - 4;
					e.Graphics.DrawImage(Images.Checkmark, p);
				}

				var aboveFormat = new StringFormat(StringFormat.GenericTypographic);
				aboveFormat.Alignment = StringAlignment.Center;
				aboveFormat.LineAlignment = StringAlignment.Center;
				var font2 = new Font("Tahoma", 20f, FontStyle.Bold);
				e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
				if (wizard.ActivePage == page)
				{
					e.Graphics.DrawString(number.ToString(), font2, new SolidBrush(Color.FromArgb(150, 150, 150)), bounds, aboveFormat);
				}
				else
				{
					e.Graphics.DrawString(number.ToString(), font2, Brushes.White, bounds, aboveFormat);
				}
				e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
				font2.Dispose();
                var ctlPosition = PointF.Empty;
                ctlPosition.Y = bounds.Bottom + 4;
                var ctlSize = TextRenderer.MeasureText(page.Title, font);
				// The title is centred under its badge using its measured width, so a wide title
				// spills past the badge on both sides; this is why the spacing uses half title
				// widths.
				ctlPosition.X = bounds.X + (bounds.Width/2F) - (ctlSize.Width/2F);
                TextRenderer.DrawText(e.Graphics, page.Title, font, Point.Truncate(ctlPosition), Color.White, Constants.DialogHeaderColor);
				font.Dispose();
				number--;
                lastWidth = (int)titleSize.Width / 2;
			}
		}
	    /// <summary>
	    /// Setting this repaints at once; when it is false, only the separator is painted.
	    /// </summary>
	    public bool DisplayNumberItems
	    {
	        get { return _displayNumberItems; }
	        set
	        {
	            _displayNumberItems = value;
	            Refresh();
	        }
	    }

	    private void InitializeComponent()
	    {
	        this.SuspendLayout();
	        // 
	        // ItemPanel
	        // 
	        this.ResumeLayout(false);
	    }
	}
	[ToolboxItem(true)]
	public class Wizard : UserControl
	{
		#region Delegates

		public event EventHandler ActivePageChanged;
		public event EventHandler StatusChanged;

		#endregion

	    /// <summary>
	    /// Next, Back, GoTo and BackTo set this direction before activating a page. A completed
	    /// ActivatePage resets it to None after ActivePageChanged fires, so that event's handlers
	    /// can read it. If the old page vetoes the change, the direction stays as it was set.
	    /// </summary>
	    public enum ProgressionStateEnum
	    {
	        None,
	        Next,
	        Previous
	    }
	    private ItemPanel _itemSelectorPanel;
        private System.Windows.Forms.Panel _pagesPanel;

        /// <summary>
        /// Pages in the order they were added, kept in step by the ControlAdded and ControlRemoved
        /// handlers. This order drives numbering, Next/Back and the first page shown.
        /// </summary>
        private readonly List<WizardPage> _pages = new List<WizardPage>();
        private WizardPage _activeWizardPage;
	    private Label _wisardStepTitle;
	    private ProgressionStateEnum _progressionState = ProgressionStateEnum.None;
        private readonly System.ComponentModel.Container _components = null;

		public Wizard()
		{
			InitializeComponent();
            _itemSelectorPanel.BackColor = Constants.DialogHeaderColor;
			// These handlers are hooked after InitializeComponent, which adds no pages, so every
			// page added later goes through WizardControlAdded.
			this._pagesPanel.ControlAdded += new ControlEventHandler(WizardControlAdded);
            this._pagesPanel.ControlRemoved += new ControlEventHandler(WizaredControlRemoved);
            _wisardStepTitle.Visible = true;
		}

		public void AddWizardPage(WizardPage page)
		{
			_pagesPanel.Controls.Add(page);
			// Index 0 brings the page to the front of the z-order; its place in the page list
			// stays the order in which it was added.
			_pagesPanel.Controls.SetChildIndex(page, 0);
		}

		public void RemoveWizarPage(WizardPage page)
		{
			_pagesPanel.Controls.Remove(page);
		}

		public void RemoveWizardPages()
		{
			_pagesPanel.Controls.Clear();
		}

		public void Apply()
		{
			#region Apply...

		    {
                if (_activeWizardPage != null)
                {
                    _activeWizardPage.OnKillActive();
                    _activeWizardPage.Active = false;
                }
                foreach (WizardPage ctl in _pages)
				{
					ctl.OnApply();
				}
			}
			
			#endregion
		}

		public void Cancel()
		{
			// This walks the panel's controls in z-order, not the page list, so the order of
			// OnCancel can differ from the order of OnApply.
			foreach (WizardPage ctl in _pagesPanel.Controls)
			{
				ctl.OnCancel();
			}
		}

        public ProgressionStateEnum ProgressionState
        {
            get { return _progressionState; }
        }

	    private void page_StatusChanged(object sender, EventArgs e)
		{
			#region page_StatusChanged...
			
			_itemSelectorPanel.Refresh();
			if (StatusChanged != null)
			{
				StatusChanged(this, EventArgs.Empty);
			}
			#endregion
		}

		protected override void OnLoad(EventArgs e)
		{
			// Only the first added page is activated, and only if the panel holds any pages.
			if (_pagesPanel.Controls.Count > 0)
			{
				ActivateFirstPage();
			}
			base.OnLoad(e);
		}

		private void ActivateFirstPage()
		{
			ActivatePage(_pages[0]);
		}

        public string StepDescription
        {
            get
            {
                return _wisardStepTitle.Text;
            }
            set { _wisardStepTitle.Text = value; }
        }

        public void Clear()
        {
            // Disposing a child removes it from the panel and raises ControlRemoved, which unhooks
            // the page and shrinks the count, so the loop ends.
            while (_pagesPanel.Controls.Count > 0)
            {
				_pagesPanel.Controls[0].Dispose();
            }
        }

		private void WizaredControlRemoved(object sender, ControlEventArgs e)
		{
			#region WizaredControlRemoved...
			
			// Every control in the pages panel must be a WizardPage, or this cast throws. Removing
			// the active page leaves no page active.
			WizardPage wp = (WizardPage)e.Control;
			_pages.Remove(wp);
			if (_activeWizardPage == wp)
			{
				_activeWizardPage = null;
			}
			wp.TitleChanged -= new EventHandler(page_TitleChanged);
			wp.DescriptionChanged -= new EventHandler(page_DescriptionChanged);
			wp.ShowDescription -= new EventHandler(page_ShowDescription);
			wp.HideDescription -= new EventHandler(page_HideDescription);
			wp.StatusChanged -= new EventHandler(page_StatusChanged);
			_itemSelectorPanel.Refresh();
			
			#endregion
		}

		private void WizardControlAdded(object sender, ControlEventArgs e)
		{
			#region WizardControlAdded...
			
			WizardPage wp = (WizardPage)e.Control;
			_pages.Add(wp);
			wp.Dock = DockStyle.Fill;
			// New pages start hidden and fill the panel; only ActivatePage makes one visible.
			wp.Visible = false;
			wp.StatusChanged += new EventHandler(page_StatusChanged);

			wp.TitleChanged += new EventHandler(page_TitleChanged);
			wp.DescriptionChanged += new EventHandler(page_DescriptionChanged);
			wp.ShowDescription += new EventHandler(page_ShowDescription);
			wp.HideDescription += new EventHandler(page_HideDescription);
			_itemSelectorPanel.Refresh();
			#endregion
		}

		private void page_TitleChanged(object sender, EventArgs e)
		{
			#region page_TitleChanged
			WizardPage page = (WizardPage)sender;
		    // A title change puts Title in the step label, whereas ActivatePage puts Description
		    // there.
		    _wisardStepTitle.Text = page.Title;
			_itemSelectorPanel.Refresh();
			#endregion
		}

		private void page_ShowDescription(object sender, EventArgs args)
		{
		}

		private void page_HideDescription(object sender, EventArgs args)
		{
		}

		private void page_DescriptionChanged(object sender, EventArgs e)
		{
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WizardPage[] WizardPages
		{
			get
			{
				// ToArray returns a fresh copy on each call.
				return _pages.ToArray();
			}
		}
	    protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(_components != null)
				{
					_components.Dispose();
				}
			}

			base.Dispose( disposing );
		}
		

		private void InitializeComponent()
		{
            var resources = new ComponentResourceManager(typeof(Wizard));
            this._pagesPanel = new Panel();
            this._itemSelectorPanel = new ItemPanel();
            this._wisardStepTitle = new System.Windows.Forms.Label();
            this._itemSelectorPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pagesPanel
            // 
            this._pagesPanel.BackColor = Color.White;
            resources.ApplyResources(this._pagesPanel, "_pagesPanel");
            this._pagesPanel.Name = "_pagesPanel";
            // 
            // _itemSelectorPanel
            // 
            this._itemSelectorPanel.BackColor = Color.White;
            this._itemSelectorPanel.Controls.Add(this._wisardStepTitle);
            this._itemSelectorPanel.DisplayNumberItems = true;
            resources.ApplyResources(this._itemSelectorPanel, "_itemSelectorPanel");
            this._itemSelectorPanel.Name = "_itemSelectorPanel";
            // 
            // _wisardStepTitle
            // 
            resources.ApplyResources(this._wisardStepTitle, "_wisardStepTitle");
            this._wisardStepTitle.BackColor = System.Drawing.Color.Transparent;
            this._wisardStepTitle.ForeColor = System.Drawing.Color.White;
            this._wisardStepTitle.Name = "_wisardStepTitle";
            // 
            // Wizard
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this._pagesPanel);
            this.Controls.Add(this._itemSelectorPanel);
            this.Name = "Wizard";
            this._itemSelectorPanel.ResumeLayout(false);
            this._itemSelectorPanel.PerformLayout();
            this.ResumeLayout(false);

		}

		[Category("Wizard")]
		internal int PageIndex
		{
			get
			{
				return _pages.IndexOf(_activeWizardPage);
			}
		}

		public bool IsAtBeginning
		{
			get
			{
				return this.PageIndex == 0;
			}
		}

		public bool IsAtEnd
		{
			get
			{
				// PageIndex is −1 when no page is active, so with no pages this reports true.
				return this.PageIndex == (this.WizardPages.Length - 1);
			}
		}

		public bool IsValid
		{
			get
			{
				var status = true;
				foreach (WizardPage page in _pagesPanel.Controls)
				{
					// Using &= checks every page without stopping at the first invalid one; an
					// empty wizard counts as valid.
					status &= page.IsValid;
				}
				return status;
			}
		}

		public WizardPage ActivePage
		{
			get { return _activeWizardPage; }
            set
            {
                ActivatePage(value);
            }
		}

		public void ActivatePage(WizardPage page)
		{
			// Activating the current page again does nothing. A differing page must be non-null,
			// because WizardDialog is set on it before the veto check.
			if (page != _activeWizardPage)
			{
				page.WizardDialog = this;
				var oldPage = _activeWizardPage;
				// When OnPageBecomingInactive returns false, the change is vetoed: the old page
				// stays active and no event fires.
				if ((oldPage != null) && (!oldPage.OnPageBecomingInactive()))
				{
					return; // nothing to do here
				}
				_activeWizardPage = page;
				if (oldPage != null)
				{
					oldPage.Visible = false;
					oldPage.OnKillActive();
					oldPage.Active = false;
				}

				if (_activeWizardPage != null)
				{
					_wisardStepTitle.Text = _activeWizardPage.Description;
					_activeWizardPage.Visible = true;
				}

				if (_activeWizardPage != null)
				{
					_activeWizardPage.OnSetActive();
					_activeWizardPage.Active = true;
					_activeWizardPage.Focus();
				}
				_itemSelectorPanel.Refresh();
				if (ActivePageChanged != null)
				{
					// The event is raised with null event args.
					ActivePageChanged(this, null);
				}
			    _progressionState = ProgressionStateEnum.None;

			}
		}

		internal ItemPanel ItemPanel
		{
			get { return _itemSelectorPanel; }
		}

		public void Back()
		{
			// With no active page IndexOf gives −1, so Back does nothing while Next activates the
			// first page.
			var index = _pages.IndexOf(_activeWizardPage);
			index--;
			if ((index >= 0) && (index < _pages.Count))
			{
                var nextPage = _pages[index];
                _progressionState = ProgressionStateEnum.Previous;
                ActivatePage(nextPage);
			}
		}

		public void Next()
		{
			var index = _pages.IndexOf(_activeWizardPage);
			index++;
			if ((index >= 0) && (index < _pages.Count))
			{
                var nextPage = _pages[index];
                _progressionState = ProgressionStateEnum.Next;
                ActivatePage(nextPage);
            }
		}

        public void GoTo(WizardPage page)
        {
            // These methods record only the direction and do not check where the page sits in the
            // list.
            _progressionState = ProgressionStateEnum.Next;
            ActivatePage(page);
        }
        public void BackTo(WizardPage page)
        {
            _progressionState = ProgressionStateEnum.Previous;
            ActivatePage(page);
        }

        public bool ShowNumberedItems
        {
            get { return _itemSelectorPanel.DisplayNumberItems; }
            set { _itemSelectorPanel.DisplayNumberItems = value; }
        }
    }
}
