namespace BraneRix.TordeRex
{
    partial class SubjectInfoSubreport
    {
        #region ActiveReport Designer generated code

        private DataDynamics.ActiveReports.Detail detail;
        private System.ComponentModel.Container components = null;
        private DataDynamics.ActiveReports.Label lbl001;
        private DataDynamics.ActiveReports.TextBox tbxSubjectId;
        private DataDynamics.ActiveReports.Label Label1;
        private DataDynamics.ActiveReports.TextBox tbxGender;
        private DataDynamics.ActiveReports.Label Label2;
        private DataDynamics.ActiveReports.TextBox tbxSpecies;
        private DataDynamics.ActiveReports.Picture picture1;
        private DataDynamics.ActiveReports.Label Label3;
        private DataDynamics.ActiveReports.TextBox tbxAnimalGroup;
        #endregion

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region ActiveReport Designer generated code

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( SubjectInfoSubreport ) );
            this.detail = new DataDynamics.ActiveReports.Detail();
            this.lbl001 = new DataDynamics.ActiveReports.Label();
            this.tbxSubjectId = new DataDynamics.ActiveReports.TextBox();
            this.Label1 = new DataDynamics.ActiveReports.Label();
            this.tbxGender = new DataDynamics.ActiveReports.TextBox();
            this.Label2 = new DataDynamics.ActiveReports.Label();
            this.tbxSpecies = new DataDynamics.ActiveReports.TextBox();
            this.picture1 = new DataDynamics.ActiveReports.Picture();
            this.Label3 = new DataDynamics.ActiveReports.Label();
            this.tbxAnimalGroup = new DataDynamics.ActiveReports.TextBox();
            ( (System.ComponentModel.ISupportInitialize)( this.lbl001 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.tbxSubjectId ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.Label1 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.tbxGender ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.Label2 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.tbxSpecies ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.picture1 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.Label3 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.tbxAnimalGroup ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this ) ).BeginInit();
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange( new DataDynamics.ActiveReports.ARControl[] {
            this.lbl001,
            this.tbxSubjectId,
            this.Label1,
            this.tbxGender,
            this.Label2,
            this.tbxSpecies,
            this.picture1,
            this.Label3,
            this.tbxAnimalGroup} );
            this.detail.Height = 1.15625F;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler( this.OnFormat );
            // 
            // lbl001
            // 
            this.lbl001.Border.BottomColor = System.Drawing.Color.Black;
            this.lbl001.Border.LeftColor = System.Drawing.Color.Black;
            this.lbl001.Border.RightColor = System.Drawing.Color.Black;
            this.lbl001.Border.TopColor = System.Drawing.Color.Black;
            this.lbl001.Height = 0.1875F;
            this.lbl001.HyperLink = null;
            this.lbl001.Left = 0.1875F;
            this.lbl001.Name = "lbl001";
            this.lbl001.Style = "font-size: 8.25pt; font-weight: bold; text-align: right; ddo-char-set: 1";
            this.lbl001.Text = "Subject Id:";
            this.lbl001.Top = 0.125F;
            this.lbl001.Width = 1.0625F;
            // 
            // tbxSubjectId
            // 
            this.tbxSubjectId.Border.BottomColor = System.Drawing.Color.Black;
            this.tbxSubjectId.Border.LeftColor = System.Drawing.Color.Black;
            this.tbxSubjectId.Border.RightColor = System.Drawing.Color.Black;
            this.tbxSubjectId.Border.TopColor = System.Drawing.Color.Black;
            this.tbxSubjectId.Height = 0.1875F;
            this.tbxSubjectId.Left = 1.4375F;
            this.tbxSubjectId.Name = "tbxSubjectId";
            this.tbxSubjectId.Style = "";
            this.tbxSubjectId.Text = null;
            this.tbxSubjectId.Top = 0.125F;
            this.tbxSubjectId.Width = 3.0625F;
            // 
            // Label1
            // 
            this.Label1.Border.BottomColor = System.Drawing.Color.Black;
            this.Label1.Border.LeftColor = System.Drawing.Color.Black;
            this.Label1.Border.RightColor = System.Drawing.Color.Black;
            this.Label1.Border.TopColor = System.Drawing.Color.Black;
            this.Label1.Height = 0.19F;
            this.Label1.HyperLink = null;
            this.Label1.Left = 0.1875F;
            this.Label1.Name = "Label1";
            this.Label1.Style = "font-size: 8.25pt; font-weight: bold; text-align: right; ddo-char-set: 1";
            this.Label1.Text = "Gender:";
            this.Label1.Top = 0.375F;
            this.Label1.Width = 1.0625F;
            // 
            // tbxGender
            // 
            this.tbxGender.Border.BottomColor = System.Drawing.Color.Black;
            this.tbxGender.Border.LeftColor = System.Drawing.Color.Black;
            this.tbxGender.Border.RightColor = System.Drawing.Color.Black;
            this.tbxGender.Border.TopColor = System.Drawing.Color.Black;
            this.tbxGender.Height = 0.1875F;
            this.tbxGender.Left = 1.4375F;
            this.tbxGender.Name = "tbxGender";
            this.tbxGender.Style = "";
            this.tbxGender.Text = null;
            this.tbxGender.Top = 0.375F;
            this.tbxGender.Width = 3.0625F;
            // 
            // Label2
            // 
            this.Label2.Border.BottomColor = System.Drawing.Color.Black;
            this.Label2.Border.LeftColor = System.Drawing.Color.Black;
            this.Label2.Border.RightColor = System.Drawing.Color.Black;
            this.Label2.Border.TopColor = System.Drawing.Color.Black;
            this.Label2.Height = 0.19F;
            this.Label2.HyperLink = null;
            this.Label2.Left = 0.1875F;
            this.Label2.Name = "Label2";
            this.Label2.Style = "font-size: 8.25pt; font-weight: bold; text-align: right; ddo-char-set: 1";
            this.Label2.Text = "Species:";
            this.Label2.Top = 0.625F;
            this.Label2.Width = 1.0625F;
            // 
            // tbxSpecies
            // 
            this.tbxSpecies.Border.BottomColor = System.Drawing.Color.Black;
            this.tbxSpecies.Border.LeftColor = System.Drawing.Color.Black;
            this.tbxSpecies.Border.RightColor = System.Drawing.Color.Black;
            this.tbxSpecies.Border.TopColor = System.Drawing.Color.Black;
            this.tbxSpecies.Height = 0.1875F;
            this.tbxSpecies.Left = 1.4375F;
            this.tbxSpecies.Name = "tbxSpecies";
            this.tbxSpecies.Style = "";
            this.tbxSpecies.Text = null;
            this.tbxSpecies.Top = 0.625F;
            this.tbxSpecies.Width = 3.0625F;
            // 
            // picture1
            // 
            this.picture1.Border.BottomColor = System.Drawing.Color.Black;
            this.picture1.Border.LeftColor = System.Drawing.Color.Black;
            this.picture1.Border.RightColor = System.Drawing.Color.Black;
            this.picture1.Border.TopColor = System.Drawing.Color.Black;
            this.picture1.Height = 0.9375F;
            this.picture1.Image = null;
            this.picture1.ImageData = null;
            this.picture1.Left = 4.875F;
            this.picture1.LineWeight = 0F;
            this.picture1.Name = "picture1";
            this.picture1.SizeMode = DataDynamics.ActiveReports.SizeModes.Zoom;
            this.picture1.Top = 0F;
            this.picture1.Width = 1.125F;
            // 
            // Label3
            // 
            this.Label3.Border.BottomColor = System.Drawing.Color.Black;
            this.Label3.Border.LeftColor = System.Drawing.Color.Black;
            this.Label3.Border.RightColor = System.Drawing.Color.Black;
            this.Label3.Border.TopColor = System.Drawing.Color.Black;
            this.Label3.Height = 0.19F;
            this.Label3.HyperLink = null;
            this.Label3.Left = 0.1875F;
            this.Label3.Name = "Label3";
            this.Label3.Style = "font-size: 8.25pt; font-weight: bold; text-align: right; ddo-char-set: 1";
            this.Label3.Text = "Animal/Group:";
            this.Label3.Top = 0.8775F;
            this.Label3.Width = 1.0625F;
            // 
            // tbxAnimalGroup
            // 
            this.tbxAnimalGroup.Border.BottomColor = System.Drawing.Color.Black;
            this.tbxAnimalGroup.Border.LeftColor = System.Drawing.Color.Black;
            this.tbxAnimalGroup.Border.RightColor = System.Drawing.Color.Black;
            this.tbxAnimalGroup.Border.TopColor = System.Drawing.Color.Black;
            this.tbxAnimalGroup.Height = 0.1875F;
            this.tbxAnimalGroup.Left = 1.4375F;
            this.tbxAnimalGroup.Name = "tbxAnimalGroup";
            this.tbxAnimalGroup.Style = "";
            this.tbxAnimalGroup.Text = null;
            this.tbxAnimalGroup.Top = 0.875F;
            this.tbxAnimalGroup.Width = 3.0625F;
            // 
            // SubjectInfoSubreport
            // 
            this.MasterReport = false;
            this.PageSettings.PaperHeight = 11.69F;
            this.PageSettings.PaperWidth = 8.27F;
            this.Sections.Add( this.detail );
            this.StyleSheet.Add( new DDCssLib.StyleSheetRule( "font-size: 8.25pt; color: Black", "Normal" ) );
            this.StyleSheet.Add( new DDCssLib.StyleSheetRule( "font-size: 16pt; font-weight: bold", "Heading1", "Normal" ) );
            this.StyleSheet.Add( new DDCssLib.StyleSheetRule( "font-style: italic", "Heading2", "Normal" ) );
            this.StyleSheet.Add( new DDCssLib.StyleSheetRule( "font-weight: bold", "Heading3", "Normal" ) );
            ( (System.ComponentModel.ISupportInitialize)( this.lbl001 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.tbxSubjectId ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.Label1 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.tbxGender ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.Label2 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.tbxSpecies ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.picture1 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.Label3 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.tbxAnimalGroup ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this ) ).EndInit();
        }

        #endregion
    }
}
