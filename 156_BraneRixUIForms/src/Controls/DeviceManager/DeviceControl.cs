/*
 * Draws a rounded-corner tile showing one device's name, picture and description lines, with a
 * border when selected. Setting Device rebuilds the whole tile: the name label, a decoded copy of
 * the image bytes, and one label per description in a bottom-up flow panel. Clicks on the name,
 * picture, panel or any description label are rerouted as a click on the tile itself, so a host
 * only needs the tile's Click event. ControlSelected repaints at once, and ControlEnabled switches
 * the base class fill.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls.DeviceManager
{
    public class DeviceControl : RoundedCornerControl
    {
        private readonly Color _borderColor = Color.DeepSkyBlue;
        private readonly int _borderWidth = 3;
        private DeviceInformation _device;
        private bool _controlEnabled;
        private bool _isSelected;

        private IContainer components;
        private Label lblName;
        private FlowLayoutPanel flpDescriptions;
        protected PictureBox pbImage;

        public bool IsEditable { get; protected set; }
        public bool IsDeletable { get; protected set; }

        #region Constructors

        /// <summary>
        /// Does not call InitializeComponent, so on instances built this way the child controls
        /// stay null.
        /// </summary>
        public DeviceControl()
        {
        }

        public DeviceControl(DeviceInformation device)
        {
            InitializeComponent();
            Device = device;
            IsEditable = true;
            IsDeletable = true;
            InitUi(device);
        }

        #endregion

        #region Public Properties

        public virtual bool ControlSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                Refresh();
            }
        }

        public DeviceInformation Device
        {
            get { return _device; }
            set
            {
                _device = value;
                InitUi(_device);
            }
        }

        public bool ControlEnabled
        {
            get { return _controlEnabled; }
            set
            {
                // An enabled tile clears the base class fill; a disabled one turns it on.
                FillRectangle = !value;
                _controlEnabled = value;
            }
        }

        #endregion

        private void InitUi(DeviceInformation device)
        {
            lblName.Text = device.Name;
            var bytes = device.Image;
            Image img;
            // Image.FromStream needs its stream kept open for the image's lifetime, so the picture
            // is copied into a new Bitmap before the stream and decoded image are disposed.
            using (var ms = new MemoryStream(bytes))
            using (var streamImage = Image.FromStream(ms))
            {
                img = new Bitmap(streamImage);
            }
            pbImage.Image = img;
            // Clearing first keeps repeated Device assignments from stacking description labels.
            flpDescriptions.Controls.Clear();
            if (device.Descriptions != null)
            {
                foreach (DeviceDescription desc in device.Descriptions)
                {
                    var lbl = new Label();
                    // Hooked so that clicking a description counts as clicking the tile.
                    lbl.Click += OnAnyClick;
                    lbl.AutoSize = true;
                    // Each label may grow no wider than the panel and no taller than 15 pixels, so
                    // a long description stays within one line's height.
                    lbl.MaximumSize = new Size(flpDescriptions.Width, 15);
                    lbl.Text = desc.ToString();
                    lbl.TextAlign = ContentAlignment.MiddleLeft;
                    flpDescriptions.Controls.Add(lbl);
                }
            }
        }

        #region Event Handlers

        private void OnAnyClick(object sender, EventArgs e)
        {
            OnClick(EventArgs.Empty);
        }

        private void DeviceControl_Paint(object sender, PaintEventArgs e)
        {
            // Only draws when selected; the Refresh in the ControlSelected setter is what brings
            // this handler back after a change.
            if (ControlSelected)
            {
                var control = (Control)sender;
                // All four edges use the same color and a solid 3-pixel width.
                ControlPaint.DrawBorder(e.Graphics, control.ClientRectangle,
                                        _borderColor, _borderWidth, ButtonBorderStyle.Solid,
                                        _borderColor, _borderWidth, ButtonBorderStyle.Solid,
                                        _borderColor, _borderWidth, ButtonBorderStyle.Solid,
                                        _borderColor, _borderWidth, ButtonBorderStyle.Solid);
            }
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.flpDescriptions = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.BackColor = System.Drawing.Color.Transparent;
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.Location = new System.Drawing.Point(0, 1);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(155, 23);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "name";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblName.Click += new System.EventHandler(this.OnAnyClick);
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.Location = new System.Drawing.Point(20, 24);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(113, 67);
            this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbImage.TabIndex = 1;
            this.pbImage.TabStop = false;
            this.pbImage.Click += new System.EventHandler(this.OnAnyClick);
            // 
            // flpDescriptions
            // 
            this.flpDescriptions.BackColor = System.Drawing.Color.Transparent;
            this.flpDescriptions.FlowDirection = System.Windows.Forms.FlowDirection.BottomUp;
            this.flpDescriptions.Location = new System.Drawing.Point(10, 91);
            this.flpDescriptions.Name = "flpDescriptions";
            this.flpDescriptions.Size = new System.Drawing.Size(145, 43);
            this.flpDescriptions.TabIndex = 2;
            this.flpDescriptions.Click += new System.EventHandler(this.OnAnyClick);
            // 
            // DeviceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.flpDescriptions);
            this.Controls.Add(this.pbImage);
            this.Controls.Add(this.lblName);
            this.Name = "DeviceControl";
            this.Size = new System.Drawing.Size(155, 140);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DeviceControl_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
