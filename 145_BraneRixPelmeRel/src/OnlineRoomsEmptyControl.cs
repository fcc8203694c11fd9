/*
 * 109: Shows a static HTML notice in a browser control that fills the whole control. In the
 * constructor, a fixed style-and-markup template has its %CONTENT% marker replaced by a localized
 * settings string. The control also exposes a sheet name and a workspace slot that the hosting
 * application sets.
 */
using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.PelmeRel.Properties;

namespace BraneRix.PelmeRel
{
    /// <summary>
    /// 265: True while the empty-rooms placeholder is in the outer panel; PopulateRooms checks it
    /// to restore the normal controls when rooms appear.
    /// </summary>
    public class OnlineRoomsEmptyControl : UserControl
    {
        /// <summary>
        /// 268: The room handed to the start dialog; Guid.Empty means no room is chosen and makes
        /// the click handler do nothing.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// 283: Created here rather than in InitializeComponent, and added to the inner control
        /// only when exactly one room exists; double-clicking it runs the same handler as the start
        /// button.
        /// </summary>
        private TableLayoutPanel _onlineRoomsEmptyTpl;
        /// <summary>
        /// 287: Saves the designer text so SetOnlineRecordingInnerControls can restore it after
        /// blanking it for the empty state.
        /// </summary>
        private Label _addRoomsLabel;
        /// <summary>
        /// 288: No workspace is set yet at this point, so this assigns an empty string.
        /// </summary>
        private PictureBox _questionMarkPictureBox;
        /// <summary>
        /// 293: There is only one image, so every room item uses ImageIndex 0.
        /// </summary>
        private Label _emptyRoomsLabel;

        /// <summary>
        /// 299: Painting stays suspended for this control and every child until OnApplicationIdle
        /// resumes it, so the layout in progress is not drawn.
        /// </summary>
        public OnlineRoomsEmptyControl()
        {
            // 319: Assigning the same workspace again does nothing. On a change, handlers are
            // removed from the old workspace before being added to the new one, and rooms are
            // reloaded only when the new workspace is not null.
            InitializeComponent();
        }

        /// <summary>
        /// 357: Setting Location off the UI thread is not allowed, so from another thread the
        /// assignment goes through Invoke.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // 382: Rebuilds the room UI from scratch. The list is cleared and the button disabled
            // first, and rooms are sorted by name.
            if (disposing && (components != null))
            {
                // 401: A single room is preselected and shown as a tile instead of the list, so
                // the user does not need to select anything.
                components.Dispose();
            }
            // 427: Any exception while getting the rooms falls back to the empty placeholder.
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// 459: True exactly when the adapter has configuration data; a null workspace, application
        /// or adapter gives false.
        /// </summary>
        private void InitializeComponent()
        {
            _onlineRoomsEmptyTpl = new TableLayoutPanel();
            _emptyRoomsLabel = new Label();
            _addRoomsLabel = new Label();
            _questionMarkPictureBox = new PictureBox();
            _onlineRoomsEmptyTpl.SuspendLayout();
            ((ISupportInitialize)(_questionMarkPictureBox)).BeginInit();
            SuspendLayout();
            // 
            // _onlineRoomsEmptyTpl
            // 
            _onlineRoomsEmptyTpl.ColumnCount = 1;
            _onlineRoomsEmptyTpl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _onlineRoomsEmptyTpl.Controls.Add(_emptyRoomsLabel, 0, 1);
            _onlineRoomsEmptyTpl.Controls.Add(_addRoomsLabel, 0, 0);
            _onlineRoomsEmptyTpl.Location = new System.Drawing.Point(2, 293);
            _onlineRoomsEmptyTpl.Name = "_onlineRoomsEmptyTpl";
            _onlineRoomsEmptyTpl.RowCount = 2;
            _onlineRoomsEmptyTpl.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            _onlineRoomsEmptyTpl.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            _onlineRoomsEmptyTpl.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            _onlineRoomsEmptyTpl.Size = new System.Drawing.Size(456, 70);
            _onlineRoomsEmptyTpl.TabIndex = 31;
            // 
            // _emptyRoomsLabel
            // 
            _emptyRoomsLabel.Anchor = AnchorStyles.None;
            _emptyRoomsLabel.Font = new System.Drawing.Font("Tahoma", 13F);
            _emptyRoomsLabel.ForeColor = System.Drawing.SystemColors.ControlDark;
            _emptyRoomsLabel.ImeMode = ImeMode.NoControl;
            _emptyRoomsLabel.Location = new System.Drawing.Point(4, 40);
            _emptyRoomsLabel.Name = "_emptyRoomsLabel";
            _emptyRoomsLabel.Size = new System.Drawing.Size(448, 25);
            _emptyRoomsLabel.TabIndex = 28;
            _emptyRoomsLabel.Text = "Select the Devices tab and create an Online Room";
            _emptyRoomsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _addRoomsLabel
            // 
            _addRoomsLabel.Anchor = AnchorStyles.None;
            _addRoomsLabel.Font = new System.Drawing.Font("Tahoma", 15.75F);
            _addRoomsLabel.ForeColor = System.Drawing.SystemColors.ControlDark;
            _addRoomsLabel.ImeMode = ImeMode.NoControl;
            _addRoomsLabel.Location = new System.Drawing.Point(99, 5);
            _addRoomsLabel.Name = "_addRoomsLabel";
            _addRoomsLabel.Size = new System.Drawing.Size(257, 25);
            _addRoomsLabel.TabIndex = 27;
            _addRoomsLabel.Text = "No Online Room Found";
            _addRoomsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _questionMarkPictureBox
            // 
            _questionMarkPictureBox.BackColor = System.Drawing.Color.Transparent;
            _questionMarkPictureBox.Image = Properties.Resources.QuestionMarkIcon;
            _questionMarkPictureBox.ImeMode = ImeMode.NoControl;
            _questionMarkPictureBox.InitialImage = null;
            _questionMarkPictureBox.Location = new System.Drawing.Point(125, 42);
            _questionMarkPictureBox.Name = "_questionMarkPictureBox";
            _questionMarkPictureBox.Size = new System.Drawing.Size(209, 212);
            _questionMarkPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            _questionMarkPictureBox.TabIndex = 30;
            _questionMarkPictureBox.TabStop = false;
            // 
            // OnlineRoomsEmptyControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_onlineRoomsEmptyTpl);
            Controls.Add(_questionMarkPictureBox);
            Name = "OnlineRoomsEmptyControl";
            Size = new System.Drawing.Size(462, 367);
            _onlineRoomsEmptyTpl.ResumeLayout(false);
            ((ISupportInitialize)(_questionMarkPictureBox)).EndInit();
            ResumeLayout(false);
        }
    }
}
