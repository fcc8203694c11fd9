using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.CommonStrings;

namespace BraneRix.UI.Forms.Settings
{
    public partial class LorvitorUpgrade : System.Windows.Forms.Form
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(LorvitorUpgrade));
            this._identifierLabel = new System.Windows.Forms.Label();
            this._identifier = new System.Windows.Forms.TextBox();
            this._keyCode = new System.Windows.Forms.TextBox();
            this._keyCodeLabel = new System.Windows.Forms.Label();
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this._headerLabel = new System.Windows.Forms.LinkLabel();
            this._copyButton = new System.Windows.Forms.Button();
            this._keyCodeError = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._keyCodeError)).BeginInit();
            this.SuspendLayout();
            // 
            // _identifierLabel
            // 
            resources.ApplyResources(this._identifierLabel, "_identifierLabel");
            this._identifierLabel.Name = "_identifierLabel";
            // 
            // _identifier
            // 
            resources.ApplyResources(this._identifier, "_identifier");
            this._identifier.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this._identifier.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this._identifier.Name = "_identifier";
            this._identifier.ReadOnly = true;
            // 
            // _keyCode
            // 
            resources.ApplyResources(this._keyCode, "_keyCode");
            this._keyCode.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this._keyCode.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this._keyCode.Name = "_keyCode";
            this._keyCode.TextChanged += new System.EventHandler(this.OnKeyCodeTextChanged);
            this._keyCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyCodeKeyPressed);
            // 
            // _keyCodeLabel
            // 
            resources.ApplyResources(this._keyCodeLabel, "_keyCodeLabel");
            this._keyCodeLabel.Name = "_keyCodeLabel";
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.CausesValidation = false;
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this.OnOkClick);
            // 
            // _headerLabel
            // 
            this._headerLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this._headerLabel, "_headerLabel");
            this._headerLabel.Name = "_headerLabel";
            // 
            // _copyButton
            // 
            resources.ApplyResources(this._copyButton, "_copyButton");
            this._copyButton.Name = "_copyButton";
            this._copyButton.UseVisualStyleBackColor = true;
            this._copyButton.Click += new System.EventHandler(this.OnClickCopy);
            // 
            // _keyCodeError
            // 
            this._keyCodeError.ContainerControl = this;
            // 
            // LorvitorUpgrade
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this._copyButton);
            this.Controls.Add(this._headerLabel);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._keyCode);
            this.Controls.Add(this._keyCodeLabel);
            this.Controls.Add(this._identifier);
            this.Controls.Add(this._identifierLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LorvitorUpgrade";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.OnFormLoad);
            ((System.ComponentModel.ISupportInitialize)(this._keyCodeError)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
