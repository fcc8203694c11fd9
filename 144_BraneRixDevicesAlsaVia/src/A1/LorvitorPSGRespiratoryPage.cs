/*
 * Lets the user choose which respiratory channels a recording template carries: pressure (none,
 * AC, DC or both), the audio channel, and the paired fast abdomen and thorax channels.
 * UpdateTemplate reads the template held by the DeviceUIContext and sets the combo box and check
 * boxes from the channel names present. The change handlers write back by removing those names and
 * re-adding channel definitions fetched from LorvitorPSGDeviceUtilities. Hovering certain controls
 * shows a description in one shared label, and three pointer labels clip themselves to thin line
 * shapes over the picture.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Lorvitor.CommonStrings;
using Lorvitor.DataManagementFW;
using System.Data;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using Lorvitor.CommonStyles;
using Lorvitor.Properties;
using BraneRix.UI.Forms;
using Lorvitor.DataManagement;

using Lorvitor.DataManagement.Utilites.LogHelper;
using BraneRix.UI.Core;
using BraneRix.DataEngine.DeviceSupport;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.AlsaVia.A1
{
    public class LorvitorPSGRespiratoryPage: WizardPage
    {
        #region Private Members

        /// <summary>
        /// Its RecordingTemplate is read by UpdateTemplate and edited in place by every change
        /// handler.
        /// </summary>
        readonly DeviceUIContext _context;
        /// <summary>
        /// Stroke width in pixels of the pointer shapes: each outline runs along one edge and back
        /// along a parallel edge _pw pixels away.
        /// </summary>
        private const int _pw = 2;

        private IContainer components;
        private ContextMenuStrip _sensorMenu;
        private PictureBox pictureBox1;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private Label label2;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label3;
        private Label label4;
        private ComboBox _pressureChannelType;
        private CheckBox _enableTrueAudioCheckBox;
        private TableLayoutPanel tableLayoutPanel3;
        private Label label5;
        private Label label6;
        private Label _abdomenLabel;
        private Label _thoraxLabel;
        private Label _audioVolumeLabel;
        private Label _actigraphyLabel;
        private Label _positionLabel;
        private Label _bluetoothLabel;
        private Label _descriptionLabel;
        private Label _lightLabel;
        private CheckBox _fastRipCheckBox;
        private Label _cannulaPointerLabel;
        private Label _sensorsPointerLabel;
        private Label _microphonePointer;

        #endregion

        #region Constructor

        /// <summary>
        /// Designer controls are created before the context is stored; Title and Description come
        /// from the shared string resources.
        /// </summary>
        public LorvitorPSGRespiratoryPage( DeviceUIContext context )
        {
            InitializeComponent();
            _context = context;
            Title = Strings.Respiratory;
            Description = Strings.LorvitorA1_SelectRespiratory;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Always returns the respiratory caption, whatever Text was set to.
        /// </summary>
        public override string Text
        {
            get
            {
                return Strings.Respiratory;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Re-reads the template whenever the page becomes active, so the controls match the
        /// template's current channels.
        /// </summary>
        public override void OnSetActive()
        {
            UpdateTemplate();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Derives control state only from which channel names exist; with no template it leaves
        /// every control untouched. Changing a control's value raises its change handler, which
        /// removes and re-adds the same channel names.
        /// </summary>
        void UpdateTemplate()
        {
            if ( _context.RecordingTemplate == null )
            {
                return;
            }

            _enableTrueAudioCheckBox.Checked = _context.RecordingTemplate.Channels.FindByName( "Audio" ) != null;

            // Both pressure channels map to index 3 and are tested first, so the later branches
            // each see only one of them: AC alone gives 1, DC alone 2, neither 0. These are the
            // indexes _pressureChannelType_SelectedIndexChanged writes back.
            if ( _context.RecordingTemplate.Channels.FindByName( "PressureAC" ) != null &&
                 _context.RecordingTemplate.Channels.FindByName( "PressureDC" ) != null )
            {
                _pressureChannelType.SelectedIndex = 3;
            }
            else if ( _context.RecordingTemplate.Channels.FindByName( "PressureAC" ) != null )
            {
                _pressureChannelType.SelectedIndex = 1;
            }
            else if ( _context.RecordingTemplate.Channels.FindByName( "PressureDC" ) != null )
            {
                _pressureChannelType.SelectedIndex = 2;
            }
            else
            {
                _pressureChannelType.SelectedIndex = 0;
            }

            // Fast RIP counts as on only when both fast channels exist; one of the pair alone
            // leaves the box unchecked.
            if ( _context.RecordingTemplate.Channels.FindByName( "AbdomenACFast" ) != null &&
                 _context.RecordingTemplate.Channels.FindByName( "ThoraxACFast" ) != null )
            {
                _fastRipCheckBox.Checked = true;
            }
            else
            {
                _fastRipCheckBox.Checked = false;
            }
        }

        #endregion

        #region Events

        #region Designer

        /// <summary>
        /// Wired to Load; does the same refresh as OnSetActive.
        /// </summary>
        private void LorvitorT1HeadBoxPage_Load( object sender, EventArgs e )
        {
            UpdateTemplate();
        }

        /// <summary>
        /// Shared by the hover-enabled labels and the fast RIP check box; the sender picks the
        /// text.
        /// </summary>
        void OnMouseEnter( object sender, EventArgs e )
        {
            _descriptionLabel.Text = GetDescriptionText( sender );
            _descriptionLabel.Visible = true;
        }

        /// <summary>
        /// Compares the sender by reference against each hover control in turn.
        /// </summary>
        string GetDescriptionText( object sender )
        {
            if ( sender == _abdomenLabel )
            {
                return Strings.LorvitorA1_AbdomenLabel;
            }
            if ( sender == _thoraxLabel )
            {
                return Strings.LorvitorA1_ThoraxLabel;
            }
            if ( sender == _audioVolumeLabel )
            {
                return Strings.LorvitorA1_AudioVolume;
            }
            if ( sender == _actigraphyLabel )
            {
                return Strings.LorvitorA1_Actigraphy;
            }
            if ( sender == _positionLabel )
            {
                return Strings.LorvitorA1_Position;
            }
            if ( sender == _bluetoothLabel )
            {
                return Strings.LorvitorA1_Bluetooth;
            }
            if ( sender == _lightLabel )
            {
                return Strings.LorvitorA1_Light;
            }
            if ( sender == _fastRipCheckBox )
            {
                return Strings.FastRipDescription;
            }

            // Any other sender gets an empty description, though OnMouseEnter still makes the
            // label visible.
            return string.Empty;
        }

        /// <summary>
        /// Clears and hides the description so it shows only while the pointer is over a control.
        /// </summary>
        void OnMouseLeave( object sender, EventArgs e )
        {
            _descriptionLabel.Text = string.Empty;
            _descriptionLabel.Visible = false;
        }

        #endregion

        /// <summary>
        /// Removes both pressure channels first so each selection yields only its own set: 0 adds
        /// none, 1 adds AC, 2 adds DC, 3 adds both. Expects RecordingTemplate to be set, as there
        /// is no null check here.
        /// </summary>
        private void _pressureChannelType_SelectedIndexChanged( object sender, EventArgs e )
        {
            _context.RecordingTemplate.Channels.RemoveByName( "PressureAC" );
            _context.RecordingTemplate.Channels.RemoveByName( "PressureDC" );

            if ( _pressureChannelType.SelectedIndex == 1 )
            {
                _context.RecordingTemplate.Channels.Add(LorvitorPSGDeviceUtilities.FindChannelByName("PressureAC"));
            }
            else if ( _pressureChannelType.SelectedIndex == 2 )
            {
                _context.RecordingTemplate.Channels.Add(LorvitorPSGDeviceUtilities.FindChannelByName("PressureDC"));
            }
            else if ( _pressureChannelType.SelectedIndex == 3 )
            {
                _context.RecordingTemplate.Channels.Add(LorvitorPSGDeviceUtilities.FindChannelByName("PressureAC"));
                _context.RecordingTemplate.Channels.Add(LorvitorPSGDeviceUtilities.FindChannelByName("PressureDC"));
            }
        }

        /// <summary>
        /// Same remove-then-add pattern as the pressure handler, applied to the single Audio
        /// channel.
        /// </summary>
        private void _enableTrueAudioCheckBox_CheckedChanged( object sender, EventArgs e )
        {
            _context.RecordingTemplate.Channels.RemoveByName( "Audio" );

            if ( _enableTrueAudioCheckBox.Checked )
            {
                _context.RecordingTemplate.Channels.Add(LorvitorPSGDeviceUtilities.FindChannelByName("Audio"));
            }
        }

        /// <summary>
        /// Treats the thorax and abdomen fast channels as one pair: both removed, then both added
        /// when checked, matching the both-or-nothing test in UpdateTemplate.
        /// </summary>
        private void OnFastRipCheckedChanged( object sender, EventArgs e )
        {
            _context.RecordingTemplate.Channels.RemoveByName( "ThoraxACFast" );
            _context.RecordingTemplate.Channels.RemoveByName( "AbdomenACFast" );

            if ( _fastRipCheckBox.Checked )
            {
                _context.RecordingTemplate.Channels.Add(LorvitorPSGDeviceUtilities.FindChannelByName("ThoraxACFast"));
                _context.RecordingTemplate.Channels.Add(LorvitorPSGDeviceUtilities.FindChannelByName("AbdomenACFast"));
            }
        }

        /// <summary>
        /// Reshapes the label rather than drawing on it, by setting its Region to a path; only
        /// pixels inside the path stay visible, filled with the 60% black back colour.
        /// </summary>
        private void _cannulaPointerLabel_Paint( object sender, PaintEventArgs e )
        {
            GraphicsPath path = new GraphicsPath();

            // With a 100-pixel-wide label, middle = (100 - 2) / 2 = 49, so the vertical band spans
            // x 49 to 51.
            int middle = ( _cannulaPointerLabel.Width - _pw ) / 2;
            int right = _cannulaPointerLabel.Width;

            // The tip is placed relative to the picture box and combo box positions, so moving
            // either control moves it.
            int left = pictureBox1.Left - _pressureChannelType.Left + 15;
            int bl = 4;
            int cl = 2;
            int top = pictureBox1.Top - _pressureChannelType.Bottom + 36;

            // A small closed curve around (left, top) forms the round dot at the pointer's tip.
            path.AddCurve( new Point[]
            {
            	new Point( left, top - 2 ),
                new Point( left + 3, top - 5 ),
                new Point( left + 7, top - 1 ),
                new Point( left + 3, top + 3 ),
                new Point( left, top ),
            });

            // Outlines three joined bands: a horizontal one between y = top - 2 and top, a
            // vertical one from middle to middle + 2, and a top one between y = cl and cl + 2
            // running from bl to the right edge.
            path.AddLines( new Point[]
            {
            	new Point( left, top ),
                new Point( middle, top ),
                new Point( middle, cl + 2 ),
                new Point( bl, cl + 2 ),
                new Point( bl, cl ),
                new Point( right, cl ),
                new Point( right, cl + 2 ),
                new Point( middle + 2, cl + 2 ),
                new Point( middle + 2, top - 2 ),
                new Point( left, top - 2 ),
            });

            _cannulaPointerLabel.BackColor = Colors.Black.SixtyPercent;
            _cannulaPointerLabel.Region = new Region( path );
        }

        /// <summary>
        /// Same clipping technique: a dot near the left edge joined by a horizontal band to a
        /// vertical band along the right edge from cr to the bottom.
        /// </summary>
        private void _sensorsPointer_Paint( object sender, PaintEventArgs e )
        {
            GraphicsPath path = new GraphicsPath();

            int left = 1;
            // The dot's height follows the label's offset from the picture box plus half the
            // picture height, so it tracks the picture as layout changes.
            int top = _sensorsPointerLabel.Top - pictureBox1.Top + pictureBox1.Height / 2 + 44;
            int right = _sensorsPointerLabel.Width - 1;
            int cr = 1;
            int bottom = _sensorsPointerLabel.Height - 1;

            path.AddCurve( new Point[]
            {
            	new Point( left + 6, top ),
                new Point( left + 3, top + 3 ),
                new Point( left, top - 1 ),
                new Point( left + 3, top - 5 ),
                new Point( left + 6, top - 2 ),
            });

            // The vertical band runs from right - _pw to right, e.g. x 98 to 100 for a
            // 101-pixel-wide label.
            path.AddLines( new Point[]
            {

            	new Point( right - _pw, top - _pw ),
                new Point( right - _pw, cr ),
                new Point( right , cr ),
                new Point( right , bottom),
                new Point( right - _pw, bottom ),
                new Point( right - _pw, top ),
            });

            _sensorsPointerLabel.BackColor = Colors.Black.SixtyPercent;
            _sensorsPointerLabel.Region = new Region( path );
        }

        /// <summary>
        /// Same technique again: a dot at the bottom centre joined by a vertical band to a
        /// horizontal band across the top.
        /// </summary>
        private void _microphonePointer_Paint( object sender, PaintEventArgs e )
        {
            // Both are 1; in the points below top supplies x and left supplies y.
            int left = 1;
            int top = 1;
            // For a 50-pixel-wide label middle = 24, and the vertical band runs from x 23 to 25.
            int middle = ( _microphonePointer.Width - _pw ) / 2;

            int bottom = _microphonePointer.Height - 1;
            int right = _microphonePointer.Width - _pw;

            GraphicsPath path = new GraphicsPath();

            path.AddCurve( new Point[]
            {
            new Point(middle - 1, bottom - 7),
            new Point(middle - 4, bottom - 3),
            new Point(middle, bottom), 
            new Point(middle + 4, bottom - 3),
            new Point(middle + 1, bottom - 7)
            });
            // The top band lies between y = 1 and 1 + _pw and spans x 1 to right.
            path.AddLines( new Point[]
            {
            	new Point( middle + 1, left + _pw ),
                new Point( right, left + _pw ),
                new Point( right , left ),
                new Point( top, left ),
                new Point( top, left + _pw ),
                new Point( middle - 1, left + _pw ),
            });

            _microphonePointer.BackColor = Colors.Black.SixtyPercent;
            _microphonePointer.Region = new Region( path );
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer container, which owns the context menu, before base disposal.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer-generated layout; resource keys supply text, positions and sizes, and the four
        /// pressure items follow the index order used above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( LorvitorPSGRespiratoryPage ) );
            this._sensorMenu = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._pressureChannelType = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this._enableTrueAudioCheckBox = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this._abdomenLabel = new System.Windows.Forms.Label();
            this._thoraxLabel = new System.Windows.Forms.Label();
            this._audioVolumeLabel = new System.Windows.Forms.Label();
            this._actigraphyLabel = new System.Windows.Forms.Label();
            this._positionLabel = new System.Windows.Forms.Label();
            this._bluetoothLabel = new System.Windows.Forms.Label();
            this._lightLabel = new System.Windows.Forms.Label();
            this._descriptionLabel = new System.Windows.Forms.Label();
            this._fastRipCheckBox = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._cannulaPointerLabel = new System.Windows.Forms.Label();
            this._sensorsPointerLabel = new System.Windows.Forms.Label();
            this._microphonePointer = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).BeginInit();
            this.SuspendLayout();
            // 
            // _sensorMenu
            // 
            this._sensorMenu.Name = "_sensorMenu";
            this._sensorMenu.ShowImageMargin = false;
            resources.ApplyResources( this._sensorMenu, "_sensorMenu" );
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources( this.tableLayoutPanel1, "tableLayoutPanel1" );
            this.tableLayoutPanel1.Controls.Add( this.label1, 0, 0 );
            this.tableLayoutPanel1.Controls.Add( this.label2, 0, 1 );
            this.tableLayoutPanel1.Controls.Add( this._pressureChannelType, 0, 2 );
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources( this.label1, "label1" );
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources( this.label2, "label2" );
            this.label2.Name = "label2";
            // 
            // _pressureChannelType
            // 
            resources.ApplyResources( this._pressureChannelType, "_pressureChannelType" );
            this._pressureChannelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._pressureChannelType.FormattingEnabled = true;
            this._pressureChannelType.Items.AddRange( new object[] {
                resources.GetString( "_pressureChannelType.Items" ),
                resources.GetString( "_pressureChannelType.Items1" ),
                resources.GetString( "_pressureChannelType.Items2" ),
                resources.GetString( "_pressureChannelType.Items3" )} );
            this._pressureChannelType.Name = "_pressureChannelType";
            this._pressureChannelType.SelectedIndexChanged += new System.EventHandler( this._pressureChannelType_SelectedIndexChanged );
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources( this.tableLayoutPanel2, "tableLayoutPanel2" );
            this.tableLayoutPanel2.Controls.Add( this.label3, 0, 0 );
            this.tableLayoutPanel2.Controls.Add( this.label4, 0, 1 );
            this.tableLayoutPanel2.Controls.Add( this._enableTrueAudioCheckBox, 0, 2 );
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label3
            // 
            resources.ApplyResources( this.label3, "label3" );
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources( this.label4, "label4" );
            this.label4.Name = "label4";
            // 
            // _enableTrueAudioCheckBox
            // 
            resources.ApplyResources( this._enableTrueAudioCheckBox, "_enableTrueAudioCheckBox" );
            this._enableTrueAudioCheckBox.Name = "_enableTrueAudioCheckBox";
            this._enableTrueAudioCheckBox.UseVisualStyleBackColor = true;
            this._enableTrueAudioCheckBox.CheckedChanged += new System.EventHandler( this._enableTrueAudioCheckBox_CheckedChanged );
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources( this.tableLayoutPanel3, "tableLayoutPanel3" );
            this.tableLayoutPanel3.Controls.Add( this.label5, 0, 0 );
            this.tableLayoutPanel3.Controls.Add( this.label6, 0, 1 );
            this.tableLayoutPanel3.Controls.Add( this._abdomenLabel, 0, 2 );
            this.tableLayoutPanel3.Controls.Add( this._thoraxLabel, 0, 3 );
            this.tableLayoutPanel3.Controls.Add( this._audioVolumeLabel, 0, 4 );
            this.tableLayoutPanel3.Controls.Add( this._actigraphyLabel, 0, 5 );
            this.tableLayoutPanel3.Controls.Add( this._positionLabel, 0, 6 );
            this.tableLayoutPanel3.Controls.Add( this._bluetoothLabel, 0, 8 );
            this.tableLayoutPanel3.Controls.Add( this._lightLabel, 0, 7 );
            this.tableLayoutPanel3.Controls.Add( this._descriptionLabel, 0, 10 );
            this.tableLayoutPanel3.Controls.Add( this._fastRipCheckBox, 0, 9 );
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // label5
            // 
            resources.ApplyResources( this.label5, "label5" );
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources( this.label6, "label6" );
            this.label6.Name = "label6";
            // 
            // _abdomenLabel
            // 
            resources.ApplyResources( this._abdomenLabel, "_abdomenLabel" );
            this._abdomenLabel.Name = "_abdomenLabel";
            this._abdomenLabel.MouseEnter += new System.EventHandler( this.OnMouseEnter );
            this._abdomenLabel.MouseLeave += new System.EventHandler( this.OnMouseLeave );
            // 
            // _thoraxLabel
            // 
            resources.ApplyResources( this._thoraxLabel, "_thoraxLabel" );
            this._thoraxLabel.Name = "_thoraxLabel";
            this._thoraxLabel.MouseEnter += new System.EventHandler( this.OnMouseEnter );
            this._thoraxLabel.MouseLeave += new System.EventHandler( this.OnMouseLeave );
            // 
            // _audioVolumeLabel
            // 
            resources.ApplyResources( this._audioVolumeLabel, "_audioVolumeLabel" );
            this._audioVolumeLabel.Name = "_audioVolumeLabel";
            this._audioVolumeLabel.MouseEnter += new System.EventHandler( this.OnMouseEnter );
            this._audioVolumeLabel.MouseLeave += new System.EventHandler( this.OnMouseLeave );
            // 
            // _actigraphyLabel
            // 
            resources.ApplyResources( this._actigraphyLabel, "_actigraphyLabel" );
            this._actigraphyLabel.Name = "_actigraphyLabel";
            this._actigraphyLabel.MouseEnter += new System.EventHandler( this.OnMouseEnter );
            this._actigraphyLabel.MouseLeave += new System.EventHandler( this.OnMouseLeave );
            // 
            // _positionLabel
            // 
            resources.ApplyResources( this._positionLabel, "_positionLabel" );
            this._positionLabel.Name = "_positionLabel";
            this._positionLabel.MouseEnter += new System.EventHandler( this.OnMouseEnter );
            this._positionLabel.MouseLeave += new System.EventHandler( this.OnMouseLeave );
            // 
            // _bluetoothLabel
            // 
            resources.ApplyResources( this._bluetoothLabel, "_bluetoothLabel" );
            this._bluetoothLabel.Name = "_bluetoothLabel";
            this._bluetoothLabel.MouseEnter += new System.EventHandler( this.OnMouseEnter );
            this._bluetoothLabel.MouseLeave += new System.EventHandler( this.OnMouseLeave );
            // 
            // _lightLabel
            // 
            resources.ApplyResources( this._lightLabel, "_lightLabel" );
            this._lightLabel.Name = "_lightLabel";
            this._lightLabel.MouseEnter += new System.EventHandler( this.OnMouseEnter );
            this._lightLabel.MouseLeave += new System.EventHandler( this.OnMouseLeave );
            // 
            // _descriptionLabel
            // 
            resources.ApplyResources( this._descriptionLabel, "_descriptionLabel" );
            this._descriptionLabel.Name = "_descriptionLabel";
            // 
            // _fastRipCheckBox
            // 
            resources.ApplyResources( this._fastRipCheckBox, "_fastRipCheckBox" );
            this._fastRipCheckBox.Name = "_fastRipCheckBox";
            this._fastRipCheckBox.CheckedChanged += new System.EventHandler( this.OnFastRipCheckedChanged );
            this._fastRipCheckBox.MouseEnter += new System.EventHandler( this.OnMouseEnter );
            this._fastRipCheckBox.MouseLeave += new System.EventHandler( this.OnMouseLeave );
            // 
            // pictureBox1
            // 
            resources.ApplyResources( this.pictureBox1, "pictureBox1" );
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _cannulaPointerLabel
            // 
            resources.ApplyResources( this._cannulaPointerLabel, "_cannulaPointerLabel" );
            this._cannulaPointerLabel.Name = "_cannulaPointerLabel";
            this._cannulaPointerLabel.Paint += new System.Windows.Forms.PaintEventHandler( this._cannulaPointerLabel_Paint );
            // 
            // _sensorsPointerLabel
            // 
            resources.ApplyResources( this._sensorsPointerLabel, "_sensorsPointerLabel" );
            this._sensorsPointerLabel.Name = "_sensorsPointerLabel";
            this._sensorsPointerLabel.Paint += new System.Windows.Forms.PaintEventHandler( this._sensorsPointer_Paint );
            // 
            // _microphonePointer
            // 
            resources.ApplyResources( this._microphonePointer, "_microphonePointer" );
            this._microphonePointer.Name = "_microphonePointer";
            this._microphonePointer.Paint += new System.Windows.Forms.PaintEventHandler( this._microphonePointer_Paint );
            // 
            // LorvitorPSGRespiratoryPage
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add( this._microphonePointer );
            this.Controls.Add( this._sensorsPointerLabel );
            this.Controls.Add( this._cannulaPointerLabel );
            this.Controls.Add( this.tableLayoutPanel3 );
            this.Controls.Add( this.tableLayoutPanel2 );
            this.Controls.Add( this.tableLayoutPanel1 );
            this.Controls.Add( this.pictureBox1 );
            this.DoubleBuffered = true;
            this.Name = "LorvitorPSGRespiratoryPage";
            this.Load += new System.EventHandler( this.LorvitorT1HeadBoxPage_Load );
            this.tableLayoutPanel1.ResumeLayout( false );
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout( false );
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout( false );
            this.tableLayoutPanel3.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).EndInit();
            this.ResumeLayout( false );
        }

        #endregion
    }
}
