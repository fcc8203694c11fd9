namespace BraneRix.Devices.AlsaVia.C1
{
  partial class LorvitorC1SetPasswordDialog
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LorvitorC1SetPasswordDialog));
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this._cancelButton = new System.Windows.Forms.Button();
      this._setPasswordButton = new System.Windows.Forms.Button();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this._clearPasswordLabel = new System.Windows.Forms.Label();
      this._confirmPasswordTextbox = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this._newPasswordTextbox = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this._currentPasswordLabel = new System.Windows.Forms.Label();
      this._confirmPassworErrorProviderPlaceHolder = new System.Windows.Forms.Label();
      this._clearPasswordCheckbox = new System.Windows.Forms.CheckBox();
      this._currentPassworErrorProviderPlaceHolder = new System.Windows.Forms.Label();
      this._currentPasswordTextbox = new System.Windows.Forms.TextBox();
      this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
      this.label1 = new System.Windows.Forms.Label();
      this.panel1.SuspendLayout();
      this.flowLayoutPanel1.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.flowLayoutPanel1);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
      // 
      // flowLayoutPanel1
      // 
      this.flowLayoutPanel1.Controls.Add(this._cancelButton);
      this.flowLayoutPanel1.Controls.Add(this._setPasswordButton);
      resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      // 
      // _cancelButton
      // 
      this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this._cancelButton, "_cancelButton");
      this._cancelButton.Name = "_cancelButton";
      this._cancelButton.UseVisualStyleBackColor = true;
      // 
      // _setPasswordButton
      // 
      resources.ApplyResources(this._setPasswordButton, "_setPasswordButton");
      this._setPasswordButton.Name = "_setPasswordButton";
      this._setPasswordButton.UseVisualStyleBackColor = true;
      this._setPasswordButton.Click += new System.EventHandler(this._setPasswordButton_Click);
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Controls.Add(this._clearPasswordLabel, 0, 3);
      this.tableLayoutPanel1.Controls.Add(this._confirmPasswordTextbox, 1, 2);
      this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this._newPasswordTextbox, 1, 1);
      this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this._currentPasswordLabel, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this._confirmPassworErrorProviderPlaceHolder, 2, 2);
      this.tableLayoutPanel1.Controls.Add(this._clearPasswordCheckbox, 1, 3);
      this.tableLayoutPanel1.Controls.Add(this._currentPassworErrorProviderPlaceHolder, 2, 0);
      this.tableLayoutPanel1.Controls.Add(this._currentPasswordTextbox, 1, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // _clearPasswordLabel
      // 
      resources.ApplyResources(this._clearPasswordLabel, "_clearPasswordLabel");
      this._clearPasswordLabel.Name = "_clearPasswordLabel";
      // 
      // _confirmPasswordTextbox
      // 
      resources.ApplyResources(this._confirmPasswordTextbox, "_confirmPasswordTextbox");
      this._confirmPasswordTextbox.Name = "_confirmPasswordTextbox";
      this._confirmPasswordTextbox.TextChanged += new System.EventHandler(this._confirmPasswordTextbox_TextChanged);
      this._confirmPasswordTextbox.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatePasswords);
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // _newPasswordTextbox
      // 
      resources.ApplyResources(this._newPasswordTextbox, "_newPasswordTextbox");
      this._newPasswordTextbox.Name = "_newPasswordTextbox";
      this._newPasswordTextbox.TextChanged += new System.EventHandler(this._confirmPasswordTextbox_TextChanged);
      this._newPasswordTextbox.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatePasswords);
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // _currentPasswordLabel
      // 
      resources.ApplyResources(this._currentPasswordLabel, "_currentPasswordLabel");
      this._currentPasswordLabel.Name = "_currentPasswordLabel";
      // 
      // _confirmPassworErrorProviderPlaceHolder
      // 
      resources.ApplyResources(this._confirmPassworErrorProviderPlaceHolder, "_confirmPassworErrorProviderPlaceHolder");
      this._confirmPassworErrorProviderPlaceHolder.Name = "_confirmPassworErrorProviderPlaceHolder";
      // 
      // _clearPasswordCheckbox
      // 
      resources.ApplyResources(this._clearPasswordCheckbox, "_clearPasswordCheckbox");
      this._clearPasswordCheckbox.Name = "_clearPasswordCheckbox";
      this._clearPasswordCheckbox.UseVisualStyleBackColor = true;
      this._clearPasswordCheckbox.CheckedChanged += new System.EventHandler(this._clearPasswordCheckbox_CheckedChanged);
      // 
      // _currentPassworErrorProviderPlaceHolder
      // 
      resources.ApplyResources(this._currentPassworErrorProviderPlaceHolder, "_currentPassworErrorProviderPlaceHolder");
      this._currentPassworErrorProviderPlaceHolder.Name = "_currentPassworErrorProviderPlaceHolder";
      // 
      // _currentPasswordTextbox
      // 
      resources.ApplyResources(this._currentPasswordTextbox, "_currentPasswordTextbox");
      this._currentPasswordTextbox.Name = "_currentPasswordTextbox";
      // 
      // errorProvider1
      // 
      this.errorProvider1.ContainerControl = this;
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // LorvitorC1SetPasswordDialog
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.label1);
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name = "LorvitorC1SetPasswordDialog";
      this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
      this.Controls.SetChildIndex(this.panel1, 0);
      this.Controls.SetChildIndex(this.label1, 0);
      this.panel1.ResumeLayout(false);
      this.flowLayoutPanel1.ResumeLayout(false);
      this.flowLayoutPanel1.PerformLayout();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    private System.Windows.Forms.Button _cancelButton;
    private System.Windows.Forms.Button _setPasswordButton;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label _currentPasswordLabel;
    private System.Windows.Forms.ErrorProvider errorProvider1;
    private System.Windows.Forms.TextBox _confirmPasswordTextbox;
    private System.Windows.Forms.TextBox _newPasswordTextbox;
    private System.Windows.Forms.TextBox _currentPasswordTextbox;
    private System.Windows.Forms.Label _confirmPassworErrorProviderPlaceHolder;
    private System.Windows.Forms.Label _currentPassworErrorProviderPlaceHolder;
    private System.Windows.Forms.Label _clearPasswordLabel;
    private System.Windows.Forms.CheckBox _clearPasswordCheckbox;
    private System.Windows.Forms.Label label1;
  }
}
