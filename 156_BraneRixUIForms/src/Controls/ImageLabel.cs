/*
 * User control that pairs a picture box on the left with a label on the right and exposes the
 * image, the label and its caption. OnSizeChanged lays out both children from the control's
 * height. The Font override passes font changes on to the label only after construction has
 * finished.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace BraneRix.UI.Forms.Controls
{
    public class ImageLabel : UserControl
    {
        /// <summary>
        /// Stays false while InitializeComponent runs, so font changes made then leave the label's
        /// designer font unchanged.
        /// </summary>
        private readonly bool _initialized = false;

        public Image Image
        {
            get
            {
                return ImageBox.Image;
            }
            set
            {
                ImageBox.Image = value;
            }
        }

        public Label Label
        {
            get
            {
                return LabelBox;
            }
        }

        [Bindable(true), Browsable(true),
        Category("Appearance"),
        Description("The font of the text in the control"),
        EditorBrowsable(EditorBrowsableState.Always),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;

                // After construction, setting Font on the control also sets the label's font.
                if (_initialized && LabelBox != null)
                {
                    LabelBox.Font = value;
                }
            }
        }

        public string Caption
        {
            get
            {
                return LabelBox.Text;
            }
            set
            {
                LabelBox.Text = value;
            }
        }

        public ImageLabel()
        {
            InitializeComponent();
            _initialized = true;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The image is 4 px shorter than the control and never wider than it is tall; the
            // label starts one control height from the left. A 102 by 20 control gives a 16 by 16
            // image and a label at x 20, 82 px wide.
            ImageBox.Height = Height - 4;
            ImageBox.Width = Math.Min(Width, Height - 4);
            LabelBox.Left = Height;
            LabelBox.Height = Height;
            LabelBox.Width = Width - Height;

            // Base is called after the layout, so SizeChanged handlers see the children already
            // placed.
            base.OnSizeChanged(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.ImageBox = new System.Windows.Forms.PictureBox();
            this.LabelBox = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ImageBox)).BeginInit();
            this.SuspendLayout();
            // 
            // ImageBox
            // 
            this.ImageBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ImageBox.InitialImage = Lorvitor.CommonImages.Images.Spinner;
            this.ImageBox.Location = new System.Drawing.Point(3, 3);
            this.ImageBox.Name = "ImageBox";
            this.ImageBox.Size = new System.Drawing.Size(16, 14);
            this.ImageBox.TabIndex = 1;
            this.ImageBox.TabStop = false;
            // 
            // LabelBox
            // 
            this.LabelBox.AutoSize = true;
            this.LabelBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelBox.Location = new System.Drawing.Point(25, 0);
            this.LabelBox.Name = "LabelBox";
            this.LabelBox.Size = new System.Drawing.Size(48, 20);
            this.LabelBox.TabIndex = 0;
            this.LabelBox.Text = "Label";
            // 
            // ImageLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ImageBox);
            this.Controls.Add(this.LabelBox);
            this.Name = "ImageLabel";
            this.Size = new System.Drawing.Size(102, 20);
            ((System.ComponentModel.ISupportInitialize)(this.ImageBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox ImageBox;
        private System.Windows.Forms.Label LabelBox;
    }
}
