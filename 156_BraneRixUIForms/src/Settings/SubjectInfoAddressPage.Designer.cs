namespace BraneRix.UI.Forms.Settings
{
    partial class SubjectInfoAddressPage
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( SubjectInfoAddressPage ) );
            this._addressDivider = new BraneRix.UI.Forms.Controls.SectionDivider();
            this._addressTextBox = new BorderedTextBox();
            this._cityDivider = new BraneRix.UI.Forms.Controls.SectionDivider();
            this._cityTextBox = new BorderedTextBox();
            this._stateDivider = new BraneRix.UI.Forms.Controls.SectionDivider();
            this._stateTextBox = new BorderedTextBox();
            this._postalCodeDivider = new BraneRix.UI.Forms.Controls.SectionDivider();
            this._postalCodeTextBox = new BorderedTextBox();
            this._phoneDivider = new BraneRix.UI.Forms.Controls.SectionDivider();
            this._phoneTextBox = new BorderedTextBox();
            this._emailDivider = new BraneRix.UI.Forms.Controls.SectionDivider();
            this._emailTextBox = new BorderedTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _addressDivider
            // 
            resources.ApplyResources( this._addressDivider, "_addressDivider" );
            this._addressDivider.BackColor = System.Drawing.Color.Transparent;
            this._addressDivider.Label = "Address";
            this._addressDivider.Name = "_addressDivider";
            this._addressDivider.TabStop = false;
            // 
            // _addressTextBox
            // 
            resources.ApplyResources( this._addressTextBox, "_addressTextBox" );
            this._addressTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._addressTextBox.Name = "_addressTextBox";
            this._addressTextBox.TextChanged += new System.EventHandler( this.textBox_TextChanged );
            // 
            // _cityDivider
            // 
            resources.ApplyResources( this._cityDivider, "_cityDivider" );
            this._cityDivider.BackColor = System.Drawing.Color.Transparent;
            this._cityDivider.Label = "City";
            this._cityDivider.Name = "_cityDivider";
            this._cityDivider.TabStop = false;
            // 
            // _cityTextBox
            // 
            resources.ApplyResources( this._cityTextBox, "_cityTextBox" );
            this._cityTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._cityTextBox.Name = "_cityTextBox";
            this._cityTextBox.TextChanged += new System.EventHandler( this.textBox_TextChanged );
            // 
            // _stateDivider
            // 
            resources.ApplyResources( this._stateDivider, "_stateDivider" );
            this._stateDivider.BackColor = System.Drawing.Color.Transparent;
            this._stateDivider.Label = "State";
            this._stateDivider.Name = "_stateDivider";
            this._stateDivider.TabStop = false;
            // 
            // _stateTextBox
            // 
            resources.ApplyResources( this._stateTextBox, "_stateTextBox" );
            this._stateTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._stateTextBox.Name = "_stateTextBox";
            this._stateTextBox.TextChanged += new System.EventHandler( this.textBox_TextChanged );
            // 
            // _postalCodeDivider
            // 
            resources.ApplyResources( this._postalCodeDivider, "_postalCodeDivider" );
            this._postalCodeDivider.BackColor = System.Drawing.Color.Transparent;
            this._postalCodeDivider.Label = "Postal Code";
            this._postalCodeDivider.Name = "_postalCodeDivider";
            this._postalCodeDivider.TabStop = false;
            // 
            // _postalCodeTextBox
            // 
            resources.ApplyResources( this._postalCodeTextBox, "_postalCodeTextBox" );
            this._postalCodeTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._postalCodeTextBox.Name = "_postalCodeTextBox";
            this._postalCodeTextBox.TextChanged += new System.EventHandler( this.textBox_TextChanged );
            // 
            // _phoneDivider
            // 
            resources.ApplyResources( this._phoneDivider, "_phoneDivider" );
            this._phoneDivider.BackColor = System.Drawing.Color.Transparent;
            this._phoneDivider.Label = "Phone";
            this._phoneDivider.Name = "_phoneDivider";
            this._phoneDivider.TabStop = false;
            // 
            // _phoneTextBox
            // 
            resources.ApplyResources( this._phoneTextBox, "_phoneTextBox" );
            this._phoneTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._phoneTextBox.Name = "_phoneTextBox";
            this._phoneTextBox.TextChanged += new System.EventHandler( this.textBox_TextChanged );
            // 
            // _emailDivider
            // 
            resources.ApplyResources( this._emailDivider, "_emailDivider" );
            this._emailDivider.BackColor = System.Drawing.Color.Transparent;
            this._emailDivider.Label = "Email";
            this._emailDivider.Name = "_emailDivider";
            this._emailDivider.TabStop = false;
            // 
            // _emailTextBox
            // 
            resources.ApplyResources( this._emailTextBox, "_emailTextBox" );
            this._emailTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._emailTextBox.Name = "_emailTextBox";
            this._emailTextBox.TextChanged += new System.EventHandler( this.textBox_TextChanged );
            // 
            // panel1
            // 
            resources.ApplyResources( this.panel1, "panel1" );
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add( this._addressDivider );
            this.panel1.Controls.Add( this._emailTextBox );
            this.panel1.Controls.Add( this._addressTextBox );
            this.panel1.Controls.Add( this._emailDivider );
            this.panel1.Controls.Add( this._cityDivider );
            this.panel1.Controls.Add( this._phoneTextBox );
            this.panel1.Controls.Add( this._cityTextBox );
            this.panel1.Controls.Add( this._phoneDivider );
            this.panel1.Controls.Add( this._stateDivider );
            this.panel1.Controls.Add( this._postalCodeTextBox );
            this.panel1.Controls.Add( this._stateTextBox );
            this.panel1.Controls.Add( this._postalCodeDivider );
            this.panel1.Name = "panel1";
            // 
            // SubjectInfoAddressPage
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add( this.panel1 );
            this.Name = "SubjectInfoAddressPage";
            this.panel1.ResumeLayout( false );
            this.panel1.PerformLayout();
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        private BraneRix.UI.Forms.Controls.SectionDivider _addressDivider;
        private BorderedTextBox _addressTextBox;
        private BraneRix.UI.Forms.Controls.SectionDivider _cityDivider;
        private BorderedTextBox _cityTextBox;
        private BraneRix.UI.Forms.Controls.SectionDivider _stateDivider;
        private BorderedTextBox _stateTextBox;
        private BraneRix.UI.Forms.Controls.SectionDivider _postalCodeDivider;
        private BorderedTextBox _postalCodeTextBox;
        private BraneRix.UI.Forms.Controls.SectionDivider _phoneDivider;
        private BorderedTextBox _phoneTextBox;
        private BraneRix.UI.Forms.Controls.SectionDivider _emailDivider;
        private BorderedTextBox _emailTextBox;
        private System.Windows.Forms.Panel panel1;
    }
}
