using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Lorvitor.CommonStyles;
using BraneRix.UI.Forms;

namespace BraneRix.PelmeRel
{
    //! @class InfoPanel
    //!
    //! @brief A panel whose primary purpose is to display a title.
    //!
    //!  @sa ReportMap
    public class InfoPanel : UserControl
    {
        public InfoPanel()
        {
            _title = "Panel";
            InitializeComponent();

            _labelFont = Fonts.Tahoma.Bold.Px14;
            _infoPanelTitle.AutoEllipsis = false;

            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Selectable, false);
            DoubleBuffered = true;
            BackColor = Color.Transparent;
        }

        public int TitleWidth
        {
            get
            {
                using (var graphics = CreateGraphics())
                {
                    var size = graphics.MeasureString(Title, _labelFont);

                    // The result is never below MaxTitleWidth and is rounded up, e.g. measured
                    // 120.3 with a maximum of 0 gives 121, with 150 gives 150.
                    return (int) Math.Ceiling(Math.Max(MaxTitleWidth, size.Width));
                }
            }
        }

        private void UpdateHeading()
        {
            _infoPanelTitle.Font = _labelFont;
            _infoPanelTitle.Text = _title;

            // The full title goes into a tooltip only when the label is actually cut off.
            // Otherwise every tooltip is cleared.
            if (_infoPanelTitle.AutoEllipsis && _infoPanelTitle.IsShowingEllipsis())
            {
                _titleToolTip.SetToolTip(_infoPanelTitle, _title);
            }
            else
            {
                _titleToolTip.RemoveAll();
            }
        }

        //! @brief Determines the maximum width of the title.
        //! 
        //! By default, the InfoPanel will grow to accomodate its title. 
        //! This controls the maximum width of the control, and causes the title
        //! to be truncated if necessary.
        //! @return The maximum width of the title.
        public int MaxTitleWidth
        {
            get
            {
                return _maxTitleWidth;
            }

            set
            {
                if (_maxTitleWidth != value)
                {
                    _maxTitleWidth = value;
                    // A value of zero or below turns truncation off, and a MaximumSize width of 0
                    // lets the label grow without limit. The height limit is kept.
                    _infoPanelTitle.AutoEllipsis = value > 0;

                    _infoPanelTitle.MaximumSize = new Size(value, _infoPanelTitle.MaximumSize.Height);
                }
            }
        }

        [Localizable(true)]
        public string Title
        {
            get
            {
                return _title;
            }

            set
            {
                // Assigning the same title skips both the heading update and the repaint.
                if (_title != value)
                {
                    _title = value;
                    UpdateHeading();
                    Invalidate();
                }
            }
        }

        //! @sa DrawBackground
        public virtual void DrawTo(Graphics canvas)
        {
            DrawBackground(canvas, true);
        }

        //! @brief Draws the background of the panel.
        //!
        //! @sa DrawTo
        private void DrawBackground(Graphics g, bool isPrinting)
        {
            // Off the UI thread the call is run on the UI thread with Invoke and returns only
            // after drawing is done, while the caller's Graphics is still valid.
            if (InvokeRequired)
            {
                Invoke(new Action<Graphics, bool>(DrawBackground), g, isPrinting);
                return;
            }

            // These settings, and the ResetClip below, are left on the caller's canvas afterwards.
            g.TextRenderingHint = TextRenderingHint.SystemDefault;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            using (var p = new GraphicsPath())
            {
                p.AddRectangle(ClientRectangle);
                p.CloseFigure();

                if (!isPrinting)
                {
                    using (var brush = new SolidBrush(_contentColor))
                    {
                        g.FillPath(brush, p);
                    }
                }

                g.ResetClip();
            }
        }

        //! @brief Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // This also disposes the tooltip, which was created inside components.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._infoPanelTitle = new System.Windows.Forms.Label();
            this._titleToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            //
            // _infoPanelTitle
            //
            this._infoPanelTitle.AutoSize = true;
            this._infoPanelTitle.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this._infoPanelTitle.Location = new System.Drawing.Point(3, 0);
            this._infoPanelTitle.MaximumSize = new System.Drawing.Size(0, 30);
            this._infoPanelTitle.Name = "_infoPanelTitle";
            this._infoPanelTitle.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this._infoPanelTitle.Size = new System.Drawing.Size(44, 23);
            this._infoPanelTitle.TabIndex = 0;
            this._infoPanelTitle.Text = "Label";
            //
            // InfoPanel
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._infoPanelTitle);
            this.Name = "InfoPanel";
            this.Size = new System.Drawing.Size(208, 214);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private string _title; //!< @brief The title of the panel.

        private int _maxTitleWidth;

        private readonly Font _labelFont;

        private Color _contentColor = Color.White; //!< @brief The color of the panel content.

        private System.ComponentModel.IContainer components;

        protected Label _infoPanelTitle; //!< @brief The Label class displaying the title.

        private ToolTip _titleToolTip;

    }
}
