namespace BraneRix.ReportingSheets
{
    partial class ReportViewerControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
               System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportViewerControl));
               this.SuspendLayout();
               // 
               // $this
               // 
              resources.ApplyResources(this, "$this");
               this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
               this.BackColor = System.Drawing.Color.Gray;
               this.Cursor = System.Windows.Forms.Cursors.Default;
               this.DoubleBuffered = true;
               this.Name = "ReportViewerControl";
               this.ReportViewer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
               this.ReportViewer.CurrentPage = 0;
               this.ReportViewer.MultiplePageCols = 2;
               this.ReportViewer.MultiplePageRows = 3;
               this.ReportViewer.RepositionPage = true;
               this.ReportViewer.RulerVisible = false;
               this.ReportViewer.ViewType = DataDynamics.ActiveReports.Viewer.ViewType.Document;
               this.TableOfContents.Enabled = false;
               this.TableOfContents.Text = "Table Of Contents";
               this.TableOfContents.Width = 200;
               this.Toolbar.Font =
                    ((System.Drawing.Font)(new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)))));
               this.ResumeLayout(false);
            
              
          }

        #endregion
    }
}
