/*
 * Shows one cloud status message as a rounded panel: a status icon, the message text and a close
 * icon in a single row. Construction builds the child controls and records the height, then
 * Initialize applies colors and images for the message type. It then places the children from the
 * measured text width and resizes the control's width to fit. The protected constructor skips
 * Initialize, so a derived control must set up what SetStyle reads and then call Initialize
 * itself. Clicking the close icon raises Dismissed, and two controls with the same type and text
 * compare as equal.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Lorvitor.CommonImages;
using Lorvitor.CommonStyles;
using Lorvitor.ComponentModel.Cloud;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// Derived controls can override SetStyle and reach the child controls directly because they
    /// are protected internal.
    /// </summary>
    public class CloudInformationControl : RoundedControlPanel
    {
        #region Local Static Fields ...

        /// <summary>
        /// Pixel gap used before the status icon, between icon and text, between text and close
        /// icon, and after the close icon.
        /// </summary>
        private static readonly int ImagePadding = 12;

        #endregion Local Static Fields ...

        #region Local Fields ...

        /// <summary>
        /// The cloud information event args.
        /// </summary>
        public readonly ICloudInformationEventArgs InformationEventArgs;

        /// <summary>
        /// The height of this control set on creation.
        /// Will be used to center controls.
        /// </summary>
        private readonly int _controlHeight;

        #endregion Local Fields ...

        #region UI Fields ...

        private IContainer components;

        protected internal TransparentLabel _connectionString;
        protected internal TransparentPictureBox _statusPictureBox;
        protected internal TransparentPictureBox _closePictureBox;

        #endregion UI Fields ...

        #region Events ...

        /// <summary>
        /// Fired when the user clicks the X button.
        /// </summary>
        public event EventHandler Dismissed;

        #endregion Events ...

        #region Constructors ...

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="eventArgs">The cloud information event args to construct from.</param>
        public CloudInformationControl(ICloudInformationEventArgs eventArgs)
        {
            InitializeComponent();
            // Captured straight after InitializeComponent, so every later vertical centering uses
            // this height even if Height changes afterwards.
            _controlHeight = Height;

            // Must be assigned before Initialize, because SetStyle reads its Type and Text.
            InformationEventArgs = eventArgs;
            Initialize();
        }

        /// <summary>
        /// For derived controls (UserInformationControl, ConnectionInformationControl) that hold
        /// their own values and call Initialize() themselves.
        /// </summary>
        protected CloudInformationControl()
        {
            InitializeComponent();
            _controlHeight = Height;
        }

        #endregion Constructors ...

        #region Event Handlers ...

        private void _closePictureBox_Click(object sender, EventArgs e)
        {
            // Raised with empty args; subscribers tell which message was dismissed from the
            // sender.
            Dismissed?.Invoke(this, EventArgs.Empty);
        }

        #endregion Event Handlers ...

        #region Public Methods ...

        /// <summary>
        /// The order matters: SetStyle puts the text into the label, and SetLocationAndSize then
        /// measures that text to place the close icon and set Width.
        /// </summary>
        public void Initialize()
        {
            SetStyle();
            SetLocationAndSize();
        }

        /// <summary>
        /// Sets the colors and images based on the CloudInformationType.
        /// </summary>
        protected virtual void SetStyle()
        {
            // A Type outside these four cases leaves the images and colors as they were, but the
            // text below is still applied.
            switch (InformationEventArgs.Type)
            {
                case CloudInformationType.Error:
                    _closePictureBox.Image = Images.Black_X;
                    _connectionString.ForeColor = Colors.Cloud.BlackFont;
                    _statusPictureBox.Image = Images.Black_Warning;
                    BackColor = Colors.Cloud.Yellow;
                    break;

                case CloudInformationType.Success:
                    _closePictureBox.Image = Images.White_X;
                    _connectionString.ForeColor = Colors.Cloud.WhiteFont;
                    _statusPictureBox.Image = Images.White_Check;
                    BackColor = Colors.Cloud.Green;
                    break;

                case CloudInformationType.Information:
                    _closePictureBox.Image = Images.White_X;
                    _connectionString.ForeColor = Colors.Cloud.WhiteFont;
                    _statusPictureBox.Image = Images.White_Info;
                    BackColor = Colors.Cloud.Blue;
                    break;

                case CloudInformationType.Warning:
                    _closePictureBox.Image = Images.White_X;
                    _connectionString.ForeColor = Colors.Cloud.WhiteFont;
                    _statusPictureBox.Image = Images.White_Error;
                    BackColor = Colors.Cloud.Red;
                    break;
            }

            _connectionString.Text = InformationEventArgs.Text;
        }

        /// <summary>
        /// Worked example with the 24-pixel status icon, 14-pixel close icon and text measuring 200
        /// pixels: text starts at 12*2+24 = 48, close icon at 48+200+12 = 260, and Width becomes
        /// 260+14+12 = 286.
        /// </summary>
        private void SetLocationAndSize()
        {
            // First set locations for each element
            var textSize = TextRenderer.MeasureText(_connectionString.Text, _connectionString.Font);

            var imageLocation = new Point(ImagePadding, CenterControlHeight(_statusPictureBox.Height));
            _statusPictureBox.Location = imageLocation;

            var connectionStringLocation = new Point(ImagePadding * 2 + _statusPictureBox.Width, CenterControlHeight(textSize.Height));
            _connectionString.Location = connectionStringLocation;

            var closeButtonLocation = new Point(connectionStringLocation.X + textSize.Width + ImagePadding, CenterControlHeight(_closePictureBox.Height));
            _closePictureBox.Location = closeButtonLocation;

            // Here need full padding to account for Label on end
            Width = closeButtonLocation.X + _closePictureBox.Width + ImagePadding;
        }

        private int CenterControlHeight(int controlHeight)
        {
            // Each half is truncated separately, so the result can differ by a pixel from (height
            // - child)/2: a 48-pixel control and 17-pixel text give 24 - 8 = 16 rather than 15. A
            // child taller than the control gets a negative top.
            return _controlHeight / 2 - controlHeight / 2;
        }

        #endregion ... Public Methods

        #region Object Overrides ...

        /// <summary>
        /// Determines if the information type and text of the given CloudInformationControl match those of this.
        /// </summary>
        /// <param name="obj">The CloudInformationControl to compare to.</param>
        public override bool Equals(object obj)
        {
            // Equality ignores position and instance identity and looks only at the message type
            // and text.
            var incomingControl = obj as CloudInformationControl;
            if (incomingControl == null)
                return false;

            return InformationEventArgs.Type == incomingControl.InformationEventArgs.Type
                && InformationEventArgs.Text.Equals(incomingControl.InformationEventArgs.Text, StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Override to fix CA1067
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes the same two values Equals compares, using the InvariantCulture comparer so
            // that texts Equals accepts as equal hash alike; a null text contributes 0, and
            // multiplying by 397 spreads the type before the XOR.
            return unchecked(InformationEventArgs.Type.GetHashCode() * 397 ^ (InformationEventArgs.Text == null ? 0 : StringComparer.InvariantCulture.GetHashCode(InformationEventArgs.Text)));
        }

        #endregion Object Overrides ...

        #region Component Designer generated code ...

        protected override void Dispose(bool disposing)
        {
            // Only the components container is released here; child controls in Controls are
            // disposed by base.Dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The locations set here are overwritten by SetLocationAndSize; what carries over are the
        /// icon sizes, the label font used for measuring, and the close icon's click wiring.
        /// </summary>
        private void InitializeComponent()
        {
            _statusPictureBox = new TransparentPictureBox();
            _connectionString = new TransparentLabel();
            _closePictureBox = new TransparentPictureBox();
            ((ISupportInitialize)(_statusPictureBox)).BeginInit();
            ((ISupportInitialize)(_closePictureBox)).BeginInit();
            SuspendLayout();
            // 
            // _statusPictureBox
            // 
            _statusPictureBox.BackColor = Color.Transparent;
            _statusPictureBox.Location = new Point(12, 12);
            _statusPictureBox.Name = "_statusPictureBox";
            _statusPictureBox.Size = new Size(24, 24);
            _statusPictureBox.TabIndex = 3;
            _statusPictureBox.TabStop = false;
            // 
            // _connectionString
            // 
            _connectionString.AutoSize = true;
            _connectionString.BackColor = Color.Transparent;
            _connectionString.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _connectionString.Location = new Point(45, 19);
            _connectionString.Name = "_connectionString";
            _connectionString.Size = new Size(0, 17);
            _connectionString.TabIndex = 5;
            // 
            // _closePictureBox
            // 
            _closePictureBox.BackColor = Color.Transparent;
            _closePictureBox.Location = new Point(333, 18);
            _closePictureBox.Name = "_closePictureBox";
            _closePictureBox.Size = new Size(14, 14);
            _closePictureBox.TabIndex = 4;
            _closePictureBox.TabStop = false;
            _closePictureBox.Click += new EventHandler(_closePictureBox_Click);
            // 
            // CloudInformationControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_connectionString);
            Controls.Add(_statusPictureBox);
            Controls.Add(_closePictureBox);
            Name = "CloudInformationControl";
            ((ISupportInitialize)(_statusPictureBox)).EndInit();
            ((ISupportInitialize)(_closePictureBox)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Component Designer generated code ...
    }
}
