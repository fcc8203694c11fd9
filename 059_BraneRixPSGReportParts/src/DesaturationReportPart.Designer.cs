namespace BraneRix.PSGReportParts
{
    partial class DesaturationReportPart
    {
        private System.ComponentModel.IContainer components;
        private DataDynamics.ActiveReports.Detail detail;
        private DataDynamics.ActiveReports.Field field1;
        private DataDynamics.ActiveReports.Field field2;
        private DataDynamics.ActiveReports.ChartControl chartControl1;
        private DataDynamics.ActiveReports.ChartControl chartControl2;
        private DataDynamics.ActiveReports.Label label10;
        private DataDynamics.ActiveReports.Label label11;
        private DataDynamics.ActiveReports.Label label12;
        private DataDynamics.ActiveReports.Label label13;
        private DataDynamics.ActiveReports.Label label14;
        private DataDynamics.ActiveReports.Label label15;
        private DataDynamics.ActiveReports.Label label16;
        private DataDynamics.ActiveReports.Label label17;
        private DataDynamics.ActiveReports.Label label18;
        private DataDynamics.ActiveReports.Label label2;
        private DataDynamics.ActiveReports.Label label3;
        private DataDynamics.ActiveReports.Label label4;
        private DataDynamics.ActiveReports.Label label5;
        private DataDynamics.ActiveReports.Label label6;
        private DataDynamics.ActiveReports.Label label7;
        private DataDynamics.ActiveReports.Label label8;
        private DataDynamics.ActiveReports.Label label9;
        private DataDynamics.ActiveReports.Label label1;
        private DataDynamics.ActiveReports.Label LabelX;
        private DataDynamics.ActiveReports.TextBox desatCountAll;
        private DataDynamics.ActiveReports.TextBox desatCountBelow70All;
        private DataDynamics.ActiveReports.TextBox desatCountBelow70Supine;
        private DataDynamics.ActiveReports.TextBox desatCountBelow75All;
        private DataDynamics.ActiveReports.TextBox desatCountBelow75Supine;
        private DataDynamics.ActiveReports.TextBox desatCountBelow80All;
        private DataDynamics.ActiveReports.TextBox desatCountBelow80Supine;
        private DataDynamics.ActiveReports.TextBox desatCountBelow85All;
        private DataDynamics.ActiveReports.TextBox desatCountBelow85Supine;
        private DataDynamics.ActiveReports.TextBox desatCountBelow90All;
        private DataDynamics.ActiveReports.TextBox desatCountBelow90Supine;
        private DataDynamics.ActiveReports.TextBox desatCountSupine;
        private DataDynamics.ActiveReports.TextBox desatIndexAll;
        private DataDynamics.ActiveReports.TextBox desatIndexSupine;
        private DataDynamics.ActiveReports.TextBox desatLargestDropAll;
        private DataDynamics.ActiveReports.TextBox desatLargestDropSupine;
        private DataDynamics.ActiveReports.TextBox desatLongestAll;
        private DataDynamics.ActiveReports.TextBox desatLongestSupine;
        private DataDynamics.ActiveReports.TextBox spO2AverageAll;
        private DataDynamics.ActiveReports.TextBox spO2AverageSupine;
        private DataDynamics.ActiveReports.TextBox spO2Below70MinutesAll;
        private DataDynamics.ActiveReports.TextBox spO2Below70MinutesSupine;
        private DataDynamics.ActiveReports.TextBox spO2Below75MinutesAll;
        private DataDynamics.ActiveReports.TextBox spO2Below75MinutesSupine;
        private DataDynamics.ActiveReports.TextBox spO2Below80MinutesAll;
        private DataDynamics.ActiveReports.TextBox spO2Below80MinutesSupine;
        private DataDynamics.ActiveReports.TextBox spO2Below85MinutesAll;
        private DataDynamics.ActiveReports.TextBox spO2Below85MinutesSupine;
        private DataDynamics.ActiveReports.TextBox spO2Below90MinutesAll;
        private DataDynamics.ActiveReports.TextBox spO2Below90MinutesSupine;
        private DataDynamics.ActiveReports.TextBox spO2Below95MinutesAll;
        private DataDynamics.ActiveReports.TextBox spO2Below95MinutesSupine;
        private DataDynamics.ActiveReports.TextBox spO2MinimumAll;
        private DataDynamics.ActiveReports.TextBox spO2MinimumSupine;
        private DataDynamics.ActiveReports.Label _averageDesatLabel;
        private DataDynamics.ActiveReports.TextBox _averageDesatAll;
        private DataDynamics.ActiveReports.TextBox _averageDesatSupine;

        #region Report Designer generated code


        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DesaturationReportPart));
            this.LabelX = new DataDynamics.ActiveReports.Label();
            this.spO2Below85MinutesAll = new DataDynamics.ActiveReports.TextBox();
            this.label4 = new DataDynamics.ActiveReports.Label();
            this.spO2MinimumAll = new DataDynamics.ActiveReports.TextBox();
            this.label2 = new DataDynamics.ActiveReports.Label();
            this.spO2AverageAll = new DataDynamics.ActiveReports.TextBox();
            this.label7 = new DataDynamics.ActiveReports.Label();
            this.label9 = new DataDynamics.ActiveReports.Label();
            this.spO2AverageSupine = new DataDynamics.ActiveReports.TextBox();
            this.spO2Below85MinutesSupine = new DataDynamics.ActiveReports.TextBox();
            this.spO2MinimumSupine = new DataDynamics.ActiveReports.TextBox();
            this.label1 = new DataDynamics.ActiveReports.Label();
            this.spO2Below90MinutesAll = new DataDynamics.ActiveReports.TextBox();
            this.spO2Below90MinutesSupine = new DataDynamics.ActiveReports.TextBox();
            this.label5 = new DataDynamics.ActiveReports.Label();
            this.spO2Below95MinutesAll = new DataDynamics.ActiveReports.TextBox();
            this.spO2Below95MinutesSupine = new DataDynamics.ActiveReports.TextBox();
            this.label6 = new DataDynamics.ActiveReports.Label();
            this.spO2Below80MinutesAll = new DataDynamics.ActiveReports.TextBox();
            this.spO2Below80MinutesSupine = new DataDynamics.ActiveReports.TextBox();
            this.label3 = new DataDynamics.ActiveReports.Label();
            this.desatCountAll = new DataDynamics.ActiveReports.TextBox();
            this.desatCountSupine = new DataDynamics.ActiveReports.TextBox();
            this.label8 = new DataDynamics.ActiveReports.Label();
            this.desatIndexAll = new DataDynamics.ActiveReports.TextBox();
            this.desatIndexSupine = new DataDynamics.ActiveReports.TextBox();
            this.label10 = new DataDynamics.ActiveReports.Label();
            this.desatCountBelow90All = new DataDynamics.ActiveReports.TextBox();
            this.desatCountBelow90Supine = new DataDynamics.ActiveReports.TextBox();
            this.label16 = new DataDynamics.ActiveReports.Label();
            this.spO2Below75MinutesAll = new DataDynamics.ActiveReports.TextBox();
            this.spO2Below75MinutesSupine = new DataDynamics.ActiveReports.TextBox();
            this.label17 = new DataDynamics.ActiveReports.Label();
            this.spO2Below70MinutesAll = new DataDynamics.ActiveReports.TextBox();
            this.spO2Below70MinutesSupine = new DataDynamics.ActiveReports.TextBox();
            this.label11 = new DataDynamics.ActiveReports.Label();
            this.desatLargestDropAll = new DataDynamics.ActiveReports.TextBox();
            this.desatLargestDropSupine = new DataDynamics.ActiveReports.TextBox();
            this.label12 = new DataDynamics.ActiveReports.Label();
            this.desatCountBelow85All = new DataDynamics.ActiveReports.TextBox();
            this.desatCountBelow85Supine = new DataDynamics.ActiveReports.TextBox();
            this.label13 = new DataDynamics.ActiveReports.Label();
            this.desatCountBelow80All = new DataDynamics.ActiveReports.TextBox();
            this.desatCountBelow80Supine = new DataDynamics.ActiveReports.TextBox();
            this.label14 = new DataDynamics.ActiveReports.Label();
            this.desatCountBelow75All = new DataDynamics.ActiveReports.TextBox();
            this.desatCountBelow75Supine = new DataDynamics.ActiveReports.TextBox();
            this.label15 = new DataDynamics.ActiveReports.Label();
            this.desatCountBelow70All = new DataDynamics.ActiveReports.TextBox();
            this.desatCountBelow70Supine = new DataDynamics.ActiveReports.TextBox();
            this.label18 = new DataDynamics.ActiveReports.Label();
            this.desatLongestAll = new DataDynamics.ActiveReports.TextBox();
            this.desatLongestSupine = new DataDynamics.ActiveReports.TextBox();
            this.detail = new DataDynamics.ActiveReports.Detail();
            this.chartControl2 = new DataDynamics.ActiveReports.ChartControl();
            this.chartControl1 = new DataDynamics.ActiveReports.ChartControl();
            this.field1 = new DataDynamics.ActiveReports.Field();
            this.field2 = new DataDynamics.ActiveReports.Field();
            this._averageDesatLabel = new DataDynamics.ActiveReports.Label();
            this._averageDesatAll = new DataDynamics.ActiveReports.TextBox();
            this._averageDesatSupine = new DataDynamics.ActiveReports.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.LabelX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below85MinutesAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2MinimumAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2AverageAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2AverageSupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below85MinutesSupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2MinimumSupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below90MinutesAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below90MinutesSupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below95MinutesAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below95MinutesSupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below80MinutesAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below80MinutesSupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountSupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatIndexAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatIndexSupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountBelow90All)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountBelow90Supine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below75MinutesAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below75MinutesSupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below70MinutesAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below70MinutesSupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatLargestDropAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatLargestDropSupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountBelow85All)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountBelow85Supine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountBelow80All)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountBelow80Supine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountBelow75All)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountBelow75Supine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountBelow70All)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountBelow70Supine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatLongestAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatLongestSupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._averageDesatLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._averageDesatAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._averageDesatSupine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // LabelX
            // 
            this.LabelX.Border.BottomColor = System.Drawing.Color.Black;
            this.LabelX.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.LabelX.Border.LeftColor = System.Drawing.Color.Black;
            this.LabelX.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.LabelX.Border.RightColor = System.Drawing.Color.Black;
            this.LabelX.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.LabelX.Border.TopColor = System.Drawing.Color.Black;
            this.LabelX.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.LabelX.Height = 0.1875F;
            this.LabelX.HyperLink = null;
            this.LabelX.Left = 0.0625F;
            this.LabelX.Name = "LabelX";
            resources.ApplyResources(this.LabelX, "LabelX");
            this.LabelX.Top = 1.0625F;
            this.LabelX.Width = 1.9375F;
            // 
            // spO2Below85MinutesAll
            // 
            this.spO2Below85MinutesAll.Border.BottomColor = System.Drawing.Color.Black;
            this.spO2Below85MinutesAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below85MinutesAll.Border.LeftColor = System.Drawing.Color.Black;
            this.spO2Below85MinutesAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below85MinutesAll.Border.RightColor = System.Drawing.Color.Black;
            this.spO2Below85MinutesAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below85MinutesAll.Border.TopColor = System.Drawing.Color.Black;
            this.spO2Below85MinutesAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below85MinutesAll.CanGrow = false;
            this.spO2Below85MinutesAll.Height = 0.1875F;
            this.spO2Below85MinutesAll.Left = 2F;
            this.spO2Below85MinutesAll.Name = "spO2Below85MinutesAll";
            resources.ApplyResources(this.spO2Below85MinutesAll, "spO2Below85MinutesAll");
            this.spO2Below85MinutesAll.Text = null;
            this.spO2Below85MinutesAll.Top = 1.0625F;
            this.spO2Below85MinutesAll.Width = 0.6875F;
            // 
            // label4
            // 
            this.label4.Border.BottomColor = System.Drawing.Color.Black;
            this.label4.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label4.Border.LeftColor = System.Drawing.Color.Black;
            this.label4.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label4.Border.RightColor = System.Drawing.Color.Black;
            this.label4.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label4.Border.TopColor = System.Drawing.Color.Black;
            this.label4.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label4.Height = 0.1875F;
            this.label4.HyperLink = null;
            this.label4.Left = 0.0625F;
            this.label4.Name = "label4";
            resources.ApplyResources(this.label4, "label4");
            this.label4.Top = 0.5F;
            this.label4.Width = 1.9375F;
            // 
            // spO2MinimumAll
            // 
            this.spO2MinimumAll.Border.BottomColor = System.Drawing.Color.Black;
            this.spO2MinimumAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2MinimumAll.Border.LeftColor = System.Drawing.Color.Black;
            this.spO2MinimumAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2MinimumAll.Border.RightColor = System.Drawing.Color.Black;
            this.spO2MinimumAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2MinimumAll.Border.TopColor = System.Drawing.Color.Black;
            this.spO2MinimumAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2MinimumAll.CanGrow = false;
            this.spO2MinimumAll.Height = 0.1875F;
            this.spO2MinimumAll.Left = 2F;
            this.spO2MinimumAll.Name = "spO2MinimumAll";
            resources.ApplyResources(this.spO2MinimumAll, "spO2MinimumAll");
            this.spO2MinimumAll.Text = null;
            this.spO2MinimumAll.Top = 0.5F;
            this.spO2MinimumAll.Width = 0.6875F;
            // 
            // label2
            // 
            this.label2.Border.BottomColor = System.Drawing.Color.Black;
            this.label2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label2.Border.LeftColor = System.Drawing.Color.Black;
            this.label2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label2.Border.RightColor = System.Drawing.Color.Black;
            this.label2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label2.Border.TopColor = System.Drawing.Color.Black;
            this.label2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label2.Height = 0.1875F;
            this.label2.HyperLink = null;
            this.label2.Left = 0.0625F;
            this.label2.Name = "label2";
            resources.ApplyResources(this.label2, "label2");
            this.label2.Top = 0.3125F;
            this.label2.Width = 1.9375F;
            // 
            // spO2AverageAll
            // 
            this.spO2AverageAll.Border.BottomColor = System.Drawing.Color.Black;
            this.spO2AverageAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2AverageAll.Border.LeftColor = System.Drawing.Color.Black;
            this.spO2AverageAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2AverageAll.Border.RightColor = System.Drawing.Color.Black;
            this.spO2AverageAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2AverageAll.Border.TopColor = System.Drawing.Color.Black;
            this.spO2AverageAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2AverageAll.CanGrow = false;
            this.spO2AverageAll.Height = 0.1875F;
            this.spO2AverageAll.Left = 2F;
            this.spO2AverageAll.Name = "spO2AverageAll";
            resources.ApplyResources(this.spO2AverageAll, "spO2AverageAll");
            this.spO2AverageAll.Text = null;
            this.spO2AverageAll.Top = 0.3125F;
            this.spO2AverageAll.Width = 0.6875F;
            // 
            // label7
            // 
            this.label7.Border.BottomColor = System.Drawing.Color.Black;
            this.label7.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label7.Border.LeftColor = System.Drawing.Color.Black;
            this.label7.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label7.Border.RightColor = System.Drawing.Color.Black;
            this.label7.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label7.Border.TopColor = System.Drawing.Color.Black;
            this.label7.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label7.Height = 0.3125F;
            this.label7.HyperLink = null;
            this.label7.Left = 2F;
            this.label7.Name = "label7";
            resources.ApplyResources(this.label7, "label7");
            this.label7.Top = 0F;
            this.label7.Width = 0.6875F;
            // 
            // label9
            // 
            this.label9.Border.BottomColor = System.Drawing.Color.Black;
            this.label9.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label9.Border.LeftColor = System.Drawing.Color.Black;
            this.label9.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label9.Border.RightColor = System.Drawing.Color.Black;
            this.label9.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label9.Border.TopColor = System.Drawing.Color.Black;
            this.label9.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label9.Height = 0.3125F;
            this.label9.HyperLink = null;
            this.label9.Left = 2.75F;
            this.label9.Name = "label9";
            resources.ApplyResources(this.label9, "label9");
            this.label9.Top = 0F;
            this.label9.Width = 0.6875F;
            // 
            // spO2AverageSupine
            // 
            this.spO2AverageSupine.Border.BottomColor = System.Drawing.Color.Black;
            this.spO2AverageSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2AverageSupine.Border.LeftColor = System.Drawing.Color.Black;
            this.spO2AverageSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2AverageSupine.Border.RightColor = System.Drawing.Color.Black;
            this.spO2AverageSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2AverageSupine.Border.TopColor = System.Drawing.Color.Black;
            this.spO2AverageSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2AverageSupine.CanGrow = false;
            this.spO2AverageSupine.Height = 0.1875F;
            this.spO2AverageSupine.Left = 2.75F;
            this.spO2AverageSupine.Name = "spO2AverageSupine";
            resources.ApplyResources(this.spO2AverageSupine, "spO2AverageSupine");
            this.spO2AverageSupine.Text = null;
            this.spO2AverageSupine.Top = 0.3125F;
            this.spO2AverageSupine.Width = 0.6875F;
            // 
            // spO2Below85MinutesSupine
            // 
            this.spO2Below85MinutesSupine.Border.BottomColor = System.Drawing.Color.Black;
            this.spO2Below85MinutesSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below85MinutesSupine.Border.LeftColor = System.Drawing.Color.Black;
            this.spO2Below85MinutesSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below85MinutesSupine.Border.RightColor = System.Drawing.Color.Black;
            this.spO2Below85MinutesSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below85MinutesSupine.Border.TopColor = System.Drawing.Color.Black;
            this.spO2Below85MinutesSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below85MinutesSupine.CanGrow = false;
            this.spO2Below85MinutesSupine.Height = 0.1875F;
            this.spO2Below85MinutesSupine.Left = 2.75F;
            this.spO2Below85MinutesSupine.Name = "spO2Below85MinutesSupine";
            resources.ApplyResources(this.spO2Below85MinutesSupine, "spO2Below85MinutesSupine");
            this.spO2Below85MinutesSupine.Text = null;
            this.spO2Below85MinutesSupine.Top = 1.0625F;
            this.spO2Below85MinutesSupine.Width = 0.6875F;
            // 
            // spO2MinimumSupine
            // 
            this.spO2MinimumSupine.Border.BottomColor = System.Drawing.Color.Black;
            this.spO2MinimumSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2MinimumSupine.Border.LeftColor = System.Drawing.Color.Black;
            this.spO2MinimumSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2MinimumSupine.Border.RightColor = System.Drawing.Color.Black;
            this.spO2MinimumSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2MinimumSupine.Border.TopColor = System.Drawing.Color.Black;
            this.spO2MinimumSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2MinimumSupine.CanGrow = false;
            this.spO2MinimumSupine.Height = 0.1875F;
            this.spO2MinimumSupine.Left = 2.75F;
            this.spO2MinimumSupine.Name = "spO2MinimumSupine";
            resources.ApplyResources(this.spO2MinimumSupine, "spO2MinimumSupine");
            this.spO2MinimumSupine.Text = null;
            this.spO2MinimumSupine.Top = 0.5F;
            this.spO2MinimumSupine.Width = 0.6875F;
            // 
            // label1
            // 
            this.label1.Border.BottomColor = System.Drawing.Color.Black;
            this.label1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Border.LeftColor = System.Drawing.Color.Black;
            this.label1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Border.RightColor = System.Drawing.Color.Black;
            this.label1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Border.TopColor = System.Drawing.Color.Black;
            this.label1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label1.Height = 0.1875F;
            this.label1.HyperLink = null;
            this.label1.Left = 0.0625F;
            this.label1.Name = "label1";
            resources.ApplyResources(this.label1, "label1");
            this.label1.Top = 0.875F;
            this.label1.Width = 1.9375F;
            // 
            // spO2Below90MinutesAll
            // 
            this.spO2Below90MinutesAll.Border.BottomColor = System.Drawing.Color.Black;
            this.spO2Below90MinutesAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below90MinutesAll.Border.LeftColor = System.Drawing.Color.Black;
            this.spO2Below90MinutesAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below90MinutesAll.Border.RightColor = System.Drawing.Color.Black;
            this.spO2Below90MinutesAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below90MinutesAll.Border.TopColor = System.Drawing.Color.Black;
            this.spO2Below90MinutesAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below90MinutesAll.CanGrow = false;
            this.spO2Below90MinutesAll.Height = 0.1875F;
            this.spO2Below90MinutesAll.Left = 2F;
            this.spO2Below90MinutesAll.Name = "spO2Below90MinutesAll";
            resources.ApplyResources(this.spO2Below90MinutesAll, "spO2Below90MinutesAll");
            this.spO2Below90MinutesAll.Text = null;
            this.spO2Below90MinutesAll.Top = 0.875F;
            this.spO2Below90MinutesAll.Width = 0.6875F;
            // 
            // spO2Below90MinutesSupine
            // 
            this.spO2Below90MinutesSupine.Border.BottomColor = System.Drawing.Color.Black;
            this.spO2Below90MinutesSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below90MinutesSupine.Border.LeftColor = System.Drawing.Color.Black;
            this.spO2Below90MinutesSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below90MinutesSupine.Border.RightColor = System.Drawing.Color.Black;
            this.spO2Below90MinutesSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below90MinutesSupine.Border.TopColor = System.Drawing.Color.Black;
            this.spO2Below90MinutesSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below90MinutesSupine.CanGrow = false;
            this.spO2Below90MinutesSupine.Height = 0.1875F;
            this.spO2Below90MinutesSupine.Left = 2.75F;
            this.spO2Below90MinutesSupine.Name = "spO2Below90MinutesSupine";
            resources.ApplyResources(this.spO2Below90MinutesSupine, "spO2Below90MinutesSupine");
            this.spO2Below90MinutesSupine.Text = null;
            this.spO2Below90MinutesSupine.Top = 0.875F;
            this.spO2Below90MinutesSupine.Width = 0.6875F;
            // 
            // label5
            // 
            this.label5.Border.BottomColor = System.Drawing.Color.Black;
            this.label5.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label5.Border.LeftColor = System.Drawing.Color.Black;
            this.label5.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label5.Border.RightColor = System.Drawing.Color.Black;
            this.label5.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label5.Border.TopColor = System.Drawing.Color.Black;
            this.label5.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label5.Height = 0.1875F;
            this.label5.HyperLink = null;
            this.label5.Left = 0.0625F;
            this.label5.Name = "label5";
            resources.ApplyResources(this.label5, "label5");
            this.label5.Top = 0.6875F;
            this.label5.Width = 1.9375F;
            // 
            // spO2Below95MinutesAll
            // 
            this.spO2Below95MinutesAll.Border.BottomColor = System.Drawing.Color.Black;
            this.spO2Below95MinutesAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below95MinutesAll.Border.LeftColor = System.Drawing.Color.Black;
            this.spO2Below95MinutesAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below95MinutesAll.Border.RightColor = System.Drawing.Color.Black;
            this.spO2Below95MinutesAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below95MinutesAll.Border.TopColor = System.Drawing.Color.Black;
            this.spO2Below95MinutesAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below95MinutesAll.CanGrow = false;
            this.spO2Below95MinutesAll.Height = 0.1875F;
            this.spO2Below95MinutesAll.Left = 2F;
            this.spO2Below95MinutesAll.Name = "spO2Below95MinutesAll";
            resources.ApplyResources(this.spO2Below95MinutesAll, "spO2Below95MinutesAll");
            this.spO2Below95MinutesAll.Text = null;
            this.spO2Below95MinutesAll.Top = 0.6875F;
            this.spO2Below95MinutesAll.Width = 0.6875F;
            // 
            // spO2Below95MinutesSupine
            // 
            this.spO2Below95MinutesSupine.Border.BottomColor = System.Drawing.Color.Black;
            this.spO2Below95MinutesSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below95MinutesSupine.Border.LeftColor = System.Drawing.Color.Black;
            this.spO2Below95MinutesSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below95MinutesSupine.Border.RightColor = System.Drawing.Color.Black;
            this.spO2Below95MinutesSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below95MinutesSupine.Border.TopColor = System.Drawing.Color.Black;
            this.spO2Below95MinutesSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below95MinutesSupine.CanGrow = false;
            this.spO2Below95MinutesSupine.Height = 0.1875F;
            this.spO2Below95MinutesSupine.Left = 2.75F;
            this.spO2Below95MinutesSupine.Name = "spO2Below95MinutesSupine";
            resources.ApplyResources(this.spO2Below95MinutesSupine, "spO2Below95MinutesSupine");
            this.spO2Below95MinutesSupine.Text = null;
            this.spO2Below95MinutesSupine.Top = 0.6875F;
            this.spO2Below95MinutesSupine.Width = 0.6875F;
            // 
            // label6
            // 
            this.label6.Border.BottomColor = System.Drawing.Color.Black;
            this.label6.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label6.Border.LeftColor = System.Drawing.Color.Black;
            this.label6.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label6.Border.RightColor = System.Drawing.Color.Black;
            this.label6.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label6.Border.TopColor = System.Drawing.Color.Black;
            this.label6.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label6.Height = 0.1875F;
            this.label6.HyperLink = null;
            this.label6.Left = 0.0625F;
            this.label6.Name = "label6";
            resources.ApplyResources(this.label6, "label6");
            this.label6.Top = 1.25F;
            this.label6.Width = 1.9375F;
            // 
            // spO2Below80MinutesAll
            // 
            this.spO2Below80MinutesAll.Border.BottomColor = System.Drawing.Color.Black;
            this.spO2Below80MinutesAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below80MinutesAll.Border.LeftColor = System.Drawing.Color.Black;
            this.spO2Below80MinutesAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below80MinutesAll.Border.RightColor = System.Drawing.Color.Black;
            this.spO2Below80MinutesAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below80MinutesAll.Border.TopColor = System.Drawing.Color.Black;
            this.spO2Below80MinutesAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below80MinutesAll.CanGrow = false;
            this.spO2Below80MinutesAll.Height = 0.1875F;
            this.spO2Below80MinutesAll.Left = 2F;
            this.spO2Below80MinutesAll.Name = "spO2Below80MinutesAll";
            resources.ApplyResources(this.spO2Below80MinutesAll, "spO2Below80MinutesAll");
            this.spO2Below80MinutesAll.Text = null;
            this.spO2Below80MinutesAll.Top = 1.25F;
            this.spO2Below80MinutesAll.Width = 0.6875F;
            // 
            // spO2Below80MinutesSupine
            // 
            this.spO2Below80MinutesSupine.Border.BottomColor = System.Drawing.Color.Black;
            this.spO2Below80MinutesSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below80MinutesSupine.Border.LeftColor = System.Drawing.Color.Black;
            this.spO2Below80MinutesSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below80MinutesSupine.Border.RightColor = System.Drawing.Color.Black;
            this.spO2Below80MinutesSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below80MinutesSupine.Border.TopColor = System.Drawing.Color.Black;
            this.spO2Below80MinutesSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below80MinutesSupine.CanGrow = false;
            this.spO2Below80MinutesSupine.Height = 0.1875F;
            this.spO2Below80MinutesSupine.Left = 2.75F;
            this.spO2Below80MinutesSupine.Name = "spO2Below80MinutesSupine";
            resources.ApplyResources(this.spO2Below80MinutesSupine, "spO2Below80MinutesSupine");
            this.spO2Below80MinutesSupine.Text = null;
            this.spO2Below80MinutesSupine.Top = 1.25F;
            this.spO2Below80MinutesSupine.Width = 0.6875F;
            // 
            // label3
            // 
            this.label3.Border.BottomColor = System.Drawing.Color.Black;
            this.label3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label3.Border.LeftColor = System.Drawing.Color.Black;
            this.label3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label3.Border.RightColor = System.Drawing.Color.Black;
            this.label3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label3.Border.TopColor = System.Drawing.Color.Black;
            this.label3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label3.Height = 0.1875F;
            this.label3.HyperLink = null;
            this.label3.Left = 0.0625F;
            this.label3.Name = "label3";
            resources.ApplyResources(this.label3, "label3");
            this.label3.Top = 1.9375F;
            this.label3.Width = 1.9375F;
            // 
            // desatCountAll
            // 
            this.desatCountAll.Border.BottomColor = System.Drawing.Color.Black;
            this.desatCountAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountAll.Border.LeftColor = System.Drawing.Color.Black;
            this.desatCountAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountAll.Border.RightColor = System.Drawing.Color.Black;
            this.desatCountAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountAll.Border.TopColor = System.Drawing.Color.Black;
            this.desatCountAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountAll.CanGrow = false;
            this.desatCountAll.Height = 0.1875F;
            this.desatCountAll.Left = 2F;
            this.desatCountAll.Name = "desatCountAll";
            resources.ApplyResources(this.desatCountAll, "desatCountAll");
            this.desatCountAll.Text = null;
            this.desatCountAll.Top = 1.9375F;
            this.desatCountAll.Width = 0.6875F;
            // 
            // desatCountSupine
            // 
            this.desatCountSupine.Border.BottomColor = System.Drawing.Color.Black;
            this.desatCountSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountSupine.Border.LeftColor = System.Drawing.Color.Black;
            this.desatCountSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountSupine.Border.RightColor = System.Drawing.Color.Black;
            this.desatCountSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountSupine.Border.TopColor = System.Drawing.Color.Black;
            this.desatCountSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountSupine.CanGrow = false;
            this.desatCountSupine.Height = 0.1875F;
            this.desatCountSupine.Left = 2.75F;
            this.desatCountSupine.Name = "desatCountSupine";
            resources.ApplyResources(this.desatCountSupine, "desatCountSupine");
            this.desatCountSupine.Text = null;
            this.desatCountSupine.Top = 1.9375F;
            this.desatCountSupine.Width = 0.6875F;
            // 
            // label8
            // 
            this.label8.Border.BottomColor = System.Drawing.Color.Black;
            this.label8.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label8.Border.LeftColor = System.Drawing.Color.Black;
            this.label8.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label8.Border.RightColor = System.Drawing.Color.Black;
            this.label8.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label8.Border.TopColor = System.Drawing.Color.Black;
            this.label8.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label8.Height = 0.1875F;
            this.label8.HyperLink = null;
            this.label8.Left = 0.0625F;
            this.label8.Name = "label8";
            resources.ApplyResources(this.label8, "label8");
            this.label8.Top = 2.125F;
            this.label8.Width = 1.9375F;
            // 
            // desatIndexAll
            // 
            this.desatIndexAll.Border.BottomColor = System.Drawing.Color.Black;
            this.desatIndexAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatIndexAll.Border.LeftColor = System.Drawing.Color.Black;
            this.desatIndexAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatIndexAll.Border.RightColor = System.Drawing.Color.Black;
            this.desatIndexAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatIndexAll.Border.TopColor = System.Drawing.Color.Black;
            this.desatIndexAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatIndexAll.CanGrow = false;
            this.desatIndexAll.Height = 0.1875F;
            this.desatIndexAll.Left = 2F;
            this.desatIndexAll.Name = "desatIndexAll";
            resources.ApplyResources(this.desatIndexAll, "desatIndexAll");
            this.desatIndexAll.Text = null;
            this.desatIndexAll.Top = 2.125F;
            this.desatIndexAll.Width = 0.6875F;
            // 
            // desatIndexSupine
            // 
            this.desatIndexSupine.Border.BottomColor = System.Drawing.Color.Black;
            this.desatIndexSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatIndexSupine.Border.LeftColor = System.Drawing.Color.Black;
            this.desatIndexSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatIndexSupine.Border.RightColor = System.Drawing.Color.Black;
            this.desatIndexSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatIndexSupine.Border.TopColor = System.Drawing.Color.Black;
            this.desatIndexSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatIndexSupine.CanGrow = false;
            this.desatIndexSupine.Height = 0.1875F;
            this.desatIndexSupine.Left = 2.75F;
            this.desatIndexSupine.Name = "desatIndexSupine";
            resources.ApplyResources(this.desatIndexSupine, "desatIndexSupine");
            this.desatIndexSupine.Text = null;
            this.desatIndexSupine.Top = 2.125F;
            this.desatIndexSupine.Width = 0.6875F;
            // 
            // label10
            // 
            this.label10.Border.BottomColor = System.Drawing.Color.Black;
            this.label10.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label10.Border.LeftColor = System.Drawing.Color.Black;
            this.label10.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label10.Border.RightColor = System.Drawing.Color.Black;
            this.label10.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label10.Border.TopColor = System.Drawing.Color.Black;
            this.label10.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label10.Height = 0.1875F;
            this.label10.HyperLink = null;
            this.label10.Left = 0.0625F;
            this.label10.Name = "label10";
            resources.ApplyResources(this.label10, "label10");
            this.label10.Top = 2.875F;
            this.label10.Width = 1.9375F;
            // 
            // desatCountBelow90All
            // 
            this.desatCountBelow90All.Border.BottomColor = System.Drawing.Color.Black;
            this.desatCountBelow90All.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow90All.Border.LeftColor = System.Drawing.Color.Black;
            this.desatCountBelow90All.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow90All.Border.RightColor = System.Drawing.Color.Black;
            this.desatCountBelow90All.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow90All.Border.TopColor = System.Drawing.Color.Black;
            this.desatCountBelow90All.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow90All.CanGrow = false;
            this.desatCountBelow90All.Height = 0.1875F;
            this.desatCountBelow90All.Left = 2F;
            this.desatCountBelow90All.Name = "desatCountBelow90All";
            resources.ApplyResources(this.desatCountBelow90All, "desatCountBelow90All");
            this.desatCountBelow90All.Text = null;
            this.desatCountBelow90All.Top = 2.875F;
            this.desatCountBelow90All.Width = 0.6875F;
            // 
            // desatCountBelow90Supine
            // 
            this.desatCountBelow90Supine.Border.BottomColor = System.Drawing.Color.Black;
            this.desatCountBelow90Supine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow90Supine.Border.LeftColor = System.Drawing.Color.Black;
            this.desatCountBelow90Supine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow90Supine.Border.RightColor = System.Drawing.Color.Black;
            this.desatCountBelow90Supine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow90Supine.Border.TopColor = System.Drawing.Color.Black;
            this.desatCountBelow90Supine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow90Supine.CanGrow = false;
            this.desatCountBelow90Supine.Height = 0.1875F;
            this.desatCountBelow90Supine.Left = 2.75F;
            this.desatCountBelow90Supine.Name = "desatCountBelow90Supine";
            resources.ApplyResources(this.desatCountBelow90Supine, "desatCountBelow90Supine");
            this.desatCountBelow90Supine.Text = null;
            this.desatCountBelow90Supine.Top = 2.875F;
            this.desatCountBelow90Supine.Width = 0.6875F;
            // 
            // label16
            // 
            this.label16.Border.BottomColor = System.Drawing.Color.Black;
            this.label16.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label16.Border.LeftColor = System.Drawing.Color.Black;
            this.label16.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label16.Border.RightColor = System.Drawing.Color.Black;
            this.label16.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label16.Border.TopColor = System.Drawing.Color.Black;
            this.label16.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label16.Height = 0.1875F;
            this.label16.HyperLink = null;
            this.label16.Left = 0.0625F;
            this.label16.Name = "label16";
            resources.ApplyResources(this.label16, "label16");
            this.label16.Top = 1.4375F;
            this.label16.Width = 1.9375F;
            // 
            // spO2Below75MinutesAll
            // 
            this.spO2Below75MinutesAll.Border.BottomColor = System.Drawing.Color.Black;
            this.spO2Below75MinutesAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below75MinutesAll.Border.LeftColor = System.Drawing.Color.Black;
            this.spO2Below75MinutesAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below75MinutesAll.Border.RightColor = System.Drawing.Color.Black;
            this.spO2Below75MinutesAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below75MinutesAll.Border.TopColor = System.Drawing.Color.Black;
            this.spO2Below75MinutesAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below75MinutesAll.CanGrow = false;
            this.spO2Below75MinutesAll.Height = 0.1875F;
            this.spO2Below75MinutesAll.Left = 2F;
            this.spO2Below75MinutesAll.Name = "spO2Below75MinutesAll";
            resources.ApplyResources(this.spO2Below75MinutesAll, "spO2Below75MinutesAll");
            this.spO2Below75MinutesAll.Text = null;
            this.spO2Below75MinutesAll.Top = 1.4375F;
            this.spO2Below75MinutesAll.Width = 0.6875F;
            // 
            // spO2Below75MinutesSupine
            // 
            this.spO2Below75MinutesSupine.Border.BottomColor = System.Drawing.Color.Black;
            this.spO2Below75MinutesSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below75MinutesSupine.Border.LeftColor = System.Drawing.Color.Black;
            this.spO2Below75MinutesSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below75MinutesSupine.Border.RightColor = System.Drawing.Color.Black;
            this.spO2Below75MinutesSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below75MinutesSupine.Border.TopColor = System.Drawing.Color.Black;
            this.spO2Below75MinutesSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below75MinutesSupine.CanGrow = false;
            this.spO2Below75MinutesSupine.Height = 0.1875F;
            this.spO2Below75MinutesSupine.Left = 2.75F;
            this.spO2Below75MinutesSupine.Name = "spO2Below75MinutesSupine";
            resources.ApplyResources(this.spO2Below75MinutesSupine, "spO2Below75MinutesSupine");
            this.spO2Below75MinutesSupine.Text = null;
            this.spO2Below75MinutesSupine.Top = 1.4375F;
            this.spO2Below75MinutesSupine.Width = 0.6875F;
            // 
            // label17
            // 
            this.label17.Border.BottomColor = System.Drawing.Color.Black;
            this.label17.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label17.Border.LeftColor = System.Drawing.Color.Black;
            this.label17.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label17.Border.RightColor = System.Drawing.Color.Black;
            this.label17.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label17.Border.TopColor = System.Drawing.Color.Black;
            this.label17.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label17.Height = 0.1875F;
            this.label17.HyperLink = null;
            this.label17.Left = 0.0625F;
            this.label17.Name = "label17";
            resources.ApplyResources(this.label17, "label17");
            this.label17.Top = 1.625F;
            this.label17.Width = 1.9375F;
            // 
            // spO2Below70MinutesAll
            // 
            this.spO2Below70MinutesAll.Border.BottomColor = System.Drawing.Color.Black;
            this.spO2Below70MinutesAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below70MinutesAll.Border.LeftColor = System.Drawing.Color.Black;
            this.spO2Below70MinutesAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below70MinutesAll.Border.RightColor = System.Drawing.Color.Black;
            this.spO2Below70MinutesAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below70MinutesAll.Border.TopColor = System.Drawing.Color.Black;
            this.spO2Below70MinutesAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below70MinutesAll.CanGrow = false;
            this.spO2Below70MinutesAll.Height = 0.1875F;
            this.spO2Below70MinutesAll.Left = 2F;
            this.spO2Below70MinutesAll.Name = "spO2Below70MinutesAll";
            resources.ApplyResources(this.spO2Below70MinutesAll, "spO2Below70MinutesAll");
            this.spO2Below70MinutesAll.Text = null;
            this.spO2Below70MinutesAll.Top = 1.625F;
            this.spO2Below70MinutesAll.Width = 0.6875F;
            // 
            // spO2Below70MinutesSupine
            // 
            this.spO2Below70MinutesSupine.Border.BottomColor = System.Drawing.Color.Black;
            this.spO2Below70MinutesSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below70MinutesSupine.Border.LeftColor = System.Drawing.Color.Black;
            this.spO2Below70MinutesSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below70MinutesSupine.Border.RightColor = System.Drawing.Color.Black;
            this.spO2Below70MinutesSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below70MinutesSupine.Border.TopColor = System.Drawing.Color.Black;
            this.spO2Below70MinutesSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.spO2Below70MinutesSupine.CanGrow = false;
            this.spO2Below70MinutesSupine.Height = 0.1875F;
            this.spO2Below70MinutesSupine.Left = 2.75F;
            this.spO2Below70MinutesSupine.Name = "spO2Below70MinutesSupine";
            resources.ApplyResources(this.spO2Below70MinutesSupine, "spO2Below70MinutesSupine");
            this.spO2Below70MinutesSupine.Text = null;
            this.spO2Below70MinutesSupine.Top = 1.625F;
            this.spO2Below70MinutesSupine.Width = 0.6875F;
            // 
            // label11
            // 
            this.label11.Border.BottomColor = System.Drawing.Color.Black;
            this.label11.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label11.Border.LeftColor = System.Drawing.Color.Black;
            this.label11.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label11.Border.RightColor = System.Drawing.Color.Black;
            this.label11.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label11.Border.TopColor = System.Drawing.Color.Black;
            this.label11.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label11.Height = 0.1875F;
            this.label11.HyperLink = null;
            this.label11.Left = 0.0625F;
            this.label11.Name = "label11";
            resources.ApplyResources(this.label11, "label11");
            this.label11.Top = 2.5F;
            this.label11.Width = 1.9375F;
            // 
            // desatLargestDropAll
            // 
            this.desatLargestDropAll.Border.BottomColor = System.Drawing.Color.Black;
            this.desatLargestDropAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatLargestDropAll.Border.LeftColor = System.Drawing.Color.Black;
            this.desatLargestDropAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatLargestDropAll.Border.RightColor = System.Drawing.Color.Black;
            this.desatLargestDropAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatLargestDropAll.Border.TopColor = System.Drawing.Color.Black;
            this.desatLargestDropAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatLargestDropAll.CanGrow = false;
            this.desatLargestDropAll.Height = 0.1875F;
            this.desatLargestDropAll.Left = 2F;
            this.desatLargestDropAll.Name = "desatLargestDropAll";
            resources.ApplyResources(this.desatLargestDropAll, "desatLargestDropAll");
            this.desatLargestDropAll.Text = null;
            this.desatLargestDropAll.Top = 2.5F;
            this.desatLargestDropAll.Width = 0.6875F;
            // 
            // desatLargestDropSupine
            // 
            this.desatLargestDropSupine.Border.BottomColor = System.Drawing.Color.Black;
            this.desatLargestDropSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatLargestDropSupine.Border.LeftColor = System.Drawing.Color.Black;
            this.desatLargestDropSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatLargestDropSupine.Border.RightColor = System.Drawing.Color.Black;
            this.desatLargestDropSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatLargestDropSupine.Border.TopColor = System.Drawing.Color.Black;
            this.desatLargestDropSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatLargestDropSupine.CanGrow = false;
            this.desatLargestDropSupine.Height = 0.1875F;
            this.desatLargestDropSupine.Left = 2.75F;
            this.desatLargestDropSupine.Name = "desatLargestDropSupine";
            resources.ApplyResources(this.desatLargestDropSupine, "desatLargestDropSupine");
            this.desatLargestDropSupine.Text = null;
            this.desatLargestDropSupine.Top = 2.5F;
            this.desatLargestDropSupine.Width = 0.6875F;
            // 
            // label12
            // 
            this.label12.Border.BottomColor = System.Drawing.Color.Black;
            this.label12.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label12.Border.LeftColor = System.Drawing.Color.Black;
            this.label12.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label12.Border.RightColor = System.Drawing.Color.Black;
            this.label12.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label12.Border.TopColor = System.Drawing.Color.Black;
            this.label12.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label12.Height = 0.1875F;
            this.label12.HyperLink = null;
            this.label12.Left = 0.0625F;
            this.label12.Name = "label12";
            resources.ApplyResources(this.label12, "label12");
            this.label12.Top = 3.0625F;
            this.label12.Width = 1.9375F;
            // 
            // desatCountBelow85All
            // 
            this.desatCountBelow85All.Border.BottomColor = System.Drawing.Color.Black;
            this.desatCountBelow85All.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow85All.Border.LeftColor = System.Drawing.Color.Black;
            this.desatCountBelow85All.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow85All.Border.RightColor = System.Drawing.Color.Black;
            this.desatCountBelow85All.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow85All.Border.TopColor = System.Drawing.Color.Black;
            this.desatCountBelow85All.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow85All.CanGrow = false;
            this.desatCountBelow85All.Height = 0.1875F;
            this.desatCountBelow85All.Left = 2F;
            this.desatCountBelow85All.Name = "desatCountBelow85All";
            resources.ApplyResources(this.desatCountBelow85All, "desatCountBelow85All");
            this.desatCountBelow85All.Text = null;
            this.desatCountBelow85All.Top = 3.0625F;
            this.desatCountBelow85All.Width = 0.6875F;
            // 
            // desatCountBelow85Supine
            // 
            this.desatCountBelow85Supine.Border.BottomColor = System.Drawing.Color.Black;
            this.desatCountBelow85Supine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow85Supine.Border.LeftColor = System.Drawing.Color.Black;
            this.desatCountBelow85Supine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow85Supine.Border.RightColor = System.Drawing.Color.Black;
            this.desatCountBelow85Supine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow85Supine.Border.TopColor = System.Drawing.Color.Black;
            this.desatCountBelow85Supine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow85Supine.CanGrow = false;
            this.desatCountBelow85Supine.Height = 0.1875F;
            this.desatCountBelow85Supine.Left = 2.75F;
            this.desatCountBelow85Supine.Name = "desatCountBelow85Supine";
            resources.ApplyResources(this.desatCountBelow85Supine, "desatCountBelow85Supine");
            this.desatCountBelow85Supine.Text = null;
            this.desatCountBelow85Supine.Top = 3.0625F;
            this.desatCountBelow85Supine.Width = 0.6875F;
            // 
            // label13
            // 
            this.label13.Border.BottomColor = System.Drawing.Color.Black;
            this.label13.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label13.Border.LeftColor = System.Drawing.Color.Black;
            this.label13.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label13.Border.RightColor = System.Drawing.Color.Black;
            this.label13.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label13.Border.TopColor = System.Drawing.Color.Black;
            this.label13.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label13.Height = 0.1875F;
            this.label13.HyperLink = null;
            this.label13.Left = 0.0625F;
            this.label13.Name = "label13";
            resources.ApplyResources(this.label13, "label13");
            this.label13.Top = 3.25F;
            this.label13.Width = 1.9375F;
            // 
            // desatCountBelow80All
            // 
            this.desatCountBelow80All.Border.BottomColor = System.Drawing.Color.Black;
            this.desatCountBelow80All.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow80All.Border.LeftColor = System.Drawing.Color.Black;
            this.desatCountBelow80All.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow80All.Border.RightColor = System.Drawing.Color.Black;
            this.desatCountBelow80All.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow80All.Border.TopColor = System.Drawing.Color.Black;
            this.desatCountBelow80All.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow80All.CanGrow = false;
            this.desatCountBelow80All.Height = 0.1875F;
            this.desatCountBelow80All.Left = 2F;
            this.desatCountBelow80All.Name = "desatCountBelow80All";
            resources.ApplyResources(this.desatCountBelow80All, "desatCountBelow80All");
            this.desatCountBelow80All.Text = null;
            this.desatCountBelow80All.Top = 3.25F;
            this.desatCountBelow80All.Width = 0.6875F;
            // 
            // desatCountBelow80Supine
            // 
            this.desatCountBelow80Supine.Border.BottomColor = System.Drawing.Color.Black;
            this.desatCountBelow80Supine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow80Supine.Border.LeftColor = System.Drawing.Color.Black;
            this.desatCountBelow80Supine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow80Supine.Border.RightColor = System.Drawing.Color.Black;
            this.desatCountBelow80Supine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow80Supine.Border.TopColor = System.Drawing.Color.Black;
            this.desatCountBelow80Supine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow80Supine.CanGrow = false;
            this.desatCountBelow80Supine.Height = 0.1875F;
            this.desatCountBelow80Supine.Left = 2.75F;
            this.desatCountBelow80Supine.Name = "desatCountBelow80Supine";
            resources.ApplyResources(this.desatCountBelow80Supine, "desatCountBelow80Supine");
            this.desatCountBelow80Supine.Text = null;
            this.desatCountBelow80Supine.Top = 3.25F;
            this.desatCountBelow80Supine.Width = 0.6875F;
            // 
            // label14
            // 
            this.label14.Border.BottomColor = System.Drawing.Color.Black;
            this.label14.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label14.Border.LeftColor = System.Drawing.Color.Black;
            this.label14.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label14.Border.RightColor = System.Drawing.Color.Black;
            this.label14.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label14.Border.TopColor = System.Drawing.Color.Black;
            this.label14.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label14.Height = 0.1875F;
            this.label14.HyperLink = null;
            this.label14.Left = 0.0625F;
            this.label14.Name = "label14";
            resources.ApplyResources(this.label14, "label14");
            this.label14.Top = 3.4375F;
            this.label14.Width = 1.9375F;
            // 
            // desatCountBelow75All
            // 
            this.desatCountBelow75All.Border.BottomColor = System.Drawing.Color.Black;
            this.desatCountBelow75All.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow75All.Border.LeftColor = System.Drawing.Color.Black;
            this.desatCountBelow75All.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow75All.Border.RightColor = System.Drawing.Color.Black;
            this.desatCountBelow75All.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow75All.Border.TopColor = System.Drawing.Color.Black;
            this.desatCountBelow75All.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow75All.CanGrow = false;
            this.desatCountBelow75All.Height = 0.1875F;
            this.desatCountBelow75All.Left = 2F;
            this.desatCountBelow75All.Name = "desatCountBelow75All";
            resources.ApplyResources(this.desatCountBelow75All, "desatCountBelow75All");
            this.desatCountBelow75All.Text = null;
            this.desatCountBelow75All.Top = 3.4375F;
            this.desatCountBelow75All.Width = 0.6875F;
            // 
            // desatCountBelow75Supine
            // 
            this.desatCountBelow75Supine.Border.BottomColor = System.Drawing.Color.Black;
            this.desatCountBelow75Supine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow75Supine.Border.LeftColor = System.Drawing.Color.Black;
            this.desatCountBelow75Supine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow75Supine.Border.RightColor = System.Drawing.Color.Black;
            this.desatCountBelow75Supine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow75Supine.Border.TopColor = System.Drawing.Color.Black;
            this.desatCountBelow75Supine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow75Supine.CanGrow = false;
            this.desatCountBelow75Supine.Height = 0.1875F;
            this.desatCountBelow75Supine.Left = 2.75F;
            this.desatCountBelow75Supine.Name = "desatCountBelow75Supine";
            resources.ApplyResources(this.desatCountBelow75Supine, "desatCountBelow75Supine");
            this.desatCountBelow75Supine.Text = null;
            this.desatCountBelow75Supine.Top = 3.4375F;
            this.desatCountBelow75Supine.Width = 0.6875F;
            // 
            // label15
            // 
            this.label15.Border.BottomColor = System.Drawing.Color.Black;
            this.label15.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label15.Border.LeftColor = System.Drawing.Color.Black;
            this.label15.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label15.Border.RightColor = System.Drawing.Color.Black;
            this.label15.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label15.Border.TopColor = System.Drawing.Color.Black;
            this.label15.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label15.Height = 0.1875F;
            this.label15.HyperLink = null;
            this.label15.Left = 0.0625F;
            this.label15.Name = "label15";
            resources.ApplyResources(this.label15, "label15");
            this.label15.Top = 3.625F;
            this.label15.Width = 1.9375F;
            // 
            // desatCountBelow70All
            // 
            this.desatCountBelow70All.Border.BottomColor = System.Drawing.Color.Black;
            this.desatCountBelow70All.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow70All.Border.LeftColor = System.Drawing.Color.Black;
            this.desatCountBelow70All.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow70All.Border.RightColor = System.Drawing.Color.Black;
            this.desatCountBelow70All.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow70All.Border.TopColor = System.Drawing.Color.Black;
            this.desatCountBelow70All.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow70All.CanGrow = false;
            this.desatCountBelow70All.Height = 0.1875F;
            this.desatCountBelow70All.Left = 2F;
            this.desatCountBelow70All.Name = "desatCountBelow70All";
            resources.ApplyResources(this.desatCountBelow70All, "desatCountBelow70All");
            this.desatCountBelow70All.Text = null;
            this.desatCountBelow70All.Top = 3.625F;
            this.desatCountBelow70All.Width = 0.6875F;
            // 
            // desatCountBelow70Supine
            // 
            this.desatCountBelow70Supine.Border.BottomColor = System.Drawing.Color.Black;
            this.desatCountBelow70Supine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow70Supine.Border.LeftColor = System.Drawing.Color.Black;
            this.desatCountBelow70Supine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow70Supine.Border.RightColor = System.Drawing.Color.Black;
            this.desatCountBelow70Supine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow70Supine.Border.TopColor = System.Drawing.Color.Black;
            this.desatCountBelow70Supine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatCountBelow70Supine.CanGrow = false;
            this.desatCountBelow70Supine.Height = 0.1875F;
            this.desatCountBelow70Supine.Left = 2.75F;
            this.desatCountBelow70Supine.Name = "desatCountBelow70Supine";
            resources.ApplyResources(this.desatCountBelow70Supine, "desatCountBelow70Supine");
            this.desatCountBelow70Supine.Text = null;
            this.desatCountBelow70Supine.Top = 3.625F;
            this.desatCountBelow70Supine.Width = 0.6875F;
            // 
            // label18
            // 
            this.label18.Border.BottomColor = System.Drawing.Color.Black;
            this.label18.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label18.Border.LeftColor = System.Drawing.Color.Black;
            this.label18.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label18.Border.RightColor = System.Drawing.Color.Black;
            this.label18.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label18.Border.TopColor = System.Drawing.Color.Black;
            this.label18.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.label18.Height = 0.1875F;
            this.label18.HyperLink = null;
            this.label18.Left = 0.0625F;
            this.label18.Name = "label18";
            resources.ApplyResources(this.label18, "label18");
            this.label18.Top = 2.6875F;
            this.label18.Width = 1.9375F;
            // 
            // desatLongestAll
            // 
            this.desatLongestAll.Border.BottomColor = System.Drawing.Color.Black;
            this.desatLongestAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatLongestAll.Border.LeftColor = System.Drawing.Color.Black;
            this.desatLongestAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatLongestAll.Border.RightColor = System.Drawing.Color.Black;
            this.desatLongestAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatLongestAll.Border.TopColor = System.Drawing.Color.Black;
            this.desatLongestAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatLongestAll.CanGrow = false;
            this.desatLongestAll.Height = 0.1875F;
            this.desatLongestAll.Left = 2F;
            this.desatLongestAll.Name = "desatLongestAll";
            resources.ApplyResources(this.desatLongestAll, "desatLongestAll");
            this.desatLongestAll.Text = null;
            this.desatLongestAll.Top = 2.6875F;
            this.desatLongestAll.Width = 0.6875F;
            // 
            // desatLongestSupine
            // 
            this.desatLongestSupine.Border.BottomColor = System.Drawing.Color.Black;
            this.desatLongestSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatLongestSupine.Border.LeftColor = System.Drawing.Color.Black;
            this.desatLongestSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatLongestSupine.Border.RightColor = System.Drawing.Color.Black;
            this.desatLongestSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatLongestSupine.Border.TopColor = System.Drawing.Color.Black;
            this.desatLongestSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.desatLongestSupine.CanGrow = false;
            this.desatLongestSupine.Height = 0.1875F;
            this.desatLongestSupine.Left = 2.75F;
            this.desatLongestSupine.Name = "desatLongestSupine";
            resources.ApplyResources(this.desatLongestSupine, "desatLongestSupine");
            this.desatLongestSupine.Text = null;
            this.desatLongestSupine.Top = 2.6875F;
            this.desatLongestSupine.Width = 0.6875F;
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this.LabelX,
            this.spO2Below85MinutesAll,
            this.label4,
            this.spO2MinimumAll,
            this.label2,
            this.spO2AverageAll,
            this.label7,
            this.label9,
            this.spO2AverageSupine,
            this.spO2Below85MinutesSupine,
            this.spO2MinimumSupine,
            this.label1,
            this.spO2Below90MinutesAll,
            this.spO2Below90MinutesSupine,
            this.label5,
            this.spO2Below95MinutesAll,
            this.spO2Below95MinutesSupine,
            this.label6,
            this.spO2Below80MinutesAll,
            this.spO2Below80MinutesSupine,
            this.label3,
            this.desatCountAll,
            this.desatCountSupine,
            this.label8,
            this.desatIndexAll,
            this.desatIndexSupine,
            this.chartControl2,
            this.label10,
            this.desatCountBelow90All,
            this.desatCountBelow90Supine,
            this.chartControl1,
            this.label16,
            this.spO2Below75MinutesAll,
            this.spO2Below75MinutesSupine,
            this.label17,
            this.spO2Below70MinutesAll,
            this.spO2Below70MinutesSupine,
            this.label11,
            this.desatLargestDropAll,
            this.desatLargestDropSupine,
            this.label12,
            this.desatCountBelow85All,
            this.desatCountBelow85Supine,
            this.label13,
            this.desatCountBelow80All,
            this.desatCountBelow80Supine,
            this.label14,
            this.desatCountBelow75All,
            this.desatCountBelow75Supine,
            this.label15,
            this.desatCountBelow70All,
            this.desatCountBelow70Supine,
            this.label18,
            this.desatLongestAll,
            this.desatLongestSupine,
            this._averageDesatLabel,
            this._averageDesatAll,
            this._averageDesatSupine});
            this.detail.Height = 3.854167F;
            this.detail.KeepTogether = true;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler(this.detail_Format);
            // 
            // chartControl2
            // 
            this.chartControl2.AutoRefresh = true;
            this.chartControl2.Backdrop = new DataDynamics.ActiveReports.Chart.BackdropItem(DataDynamics.ActiveReports.Chart.Graphics.BackdropStyle.None, System.Drawing.Color.White, System.Drawing.Color.SteelBlue, DataDynamics.ActiveReports.Chart.Graphics.GradientType.Diagonal, System.Drawing.Drawing2D.HatchStyle.DottedGrid, null, DataDynamics.ActiveReports.Chart.Graphics.PicturePutStyle.Stretched);
            this.chartControl2.Border.BottomColor = System.Drawing.Color.Black;
            this.chartControl2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.chartControl2.Border.LeftColor = System.Drawing.Color.Black;
            this.chartControl2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.chartControl2.Border.RightColor = System.Drawing.Color.Black;
            this.chartControl2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.chartControl2.Border.TopColor = System.Drawing.Color.Black;
            this.chartControl2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            // 
            // Chart area
            // 
            DataDynamics.ActiveReports.Chart.ChartArea Chart_Area3 = new DataDynamics.ActiveReports.Chart.ChartArea();
            DataDynamics.ActiveReports.Chart.Axis Chart_Area3_Axis1 = new DataDynamics.ActiveReports.Chart.Axis();
            DataDynamics.ActiveReports.Chart.Axis Chart_Area3_Axis2 = new DataDynamics.ActiveReports.Chart.Axis();
            DataDynamics.ActiveReports.Chart.Axis Chart_Area3_Axis3 = new DataDynamics.ActiveReports.Chart.Axis();
            DataDynamics.ActiveReports.Chart.Axis Chart_Area3_Axis4 = new DataDynamics.ActiveReports.Chart.Axis();
            DataDynamics.ActiveReports.Chart.Axis Chart_Area3_Axis5 = new DataDynamics.ActiveReports.Chart.Axis();
            Chart_Area3.AntiAliasMode = DataDynamics.ActiveReports.Chart.Graphics.AntiAliasMode.SystemDefault;
            Chart_Area3_Axis1.Arrow = DataDynamics.ActiveReports.Chart.ArrowType.Filled;
            Chart_Area3_Axis1.LabelFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Area3_Axis1.Max = 50;
            Chart_Area3_Axis1.Min = 100;
            Chart_Area3_Axis1.MinorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(), 0.5, 5);
            Chart_Area3_Axis1.Title = "SpO2 (%)";
            Chart_Area3_Axis1.TitleFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Area3_Axis2.Arrow = DataDynamics.ActiveReports.Chart.ArrowType.Filled;
            Chart_Area3_Axis2.LabelFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Area3_Axis2.LabelsGap = 0;
            Chart_Area3_Axis2.LabelsVisible = false;
            Chart_Area3_Axis2.Line = new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid);
            Chart_Area3_Axis2.MajorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, 0F, false);
            Chart_Area3_Axis2.MinorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, 0F, false);
            Chart_Area3_Axis2.Position = 0;
            Chart_Area3_Axis2.TickOffset = 0;
            Chart_Area3_Axis2.TitleFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Area3_Axis2.Visible = false;
            Chart_Area3_Axis3.Arrow = DataDynamics.ActiveReports.Chart.ArrowType.Filled;
            Chart_Area3_Axis3.LabelFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Area3_Axis3.MajorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, 0F, false);
            Chart_Area3_Axis3.Max = 30;
            Chart_Area3_Axis3.Min = 0;
            Chart_Area3_Axis3.MinorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, 0F, false);
            Chart_Area3_Axis3.Position = 0;
            Chart_Area3_Axis3.Title = "%";
            Chart_Area3_Axis3.TitleFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F), -90F);
            Chart_Area3_Axis4.Arrow = DataDynamics.ActiveReports.Chart.ArrowType.Filled;
            Chart_Area3_Axis4.LabelFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Area3_Axis4.LabelsVisible = false;
            Chart_Area3_Axis4.Line = new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid);
            Chart_Area3_Axis4.MajorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, 0F, false);
            Chart_Area3_Axis4.MinorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, 0F, false);
            Chart_Area3_Axis4.TitleFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Area3_Axis4.Visible = false;
            Chart_Area3_Axis5.Arrow = DataDynamics.ActiveReports.Chart.ArrowType.Filled;
            Chart_Area3_Axis5.LabelFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Area3_Axis5.LabelsGap = 0;
            Chart_Area3_Axis5.LabelsVisible = false;
            Chart_Area3_Axis5.Line = new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid);
            Chart_Area3_Axis5.MajorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, 0F, false);
            Chart_Area3_Axis5.MinorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, 0F, false);
            Chart_Area3_Axis5.Position = 0;
            Chart_Area3_Axis5.TickOffset = 0;
            Chart_Area3_Axis5.TitleFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Area3_Axis5.Visible = false;
            Chart_Area3.Axes.AddRange(new DataDynamics.ActiveReports.Chart.AxisBase[] {
            Chart_Area3_Axis1,
            Chart_Area3_Axis2,
            Chart_Area3_Axis3,
            Chart_Area3_Axis4,
            Chart_Area3_Axis5});
            Chart_Area3.Backdrop = new DataDynamics.ActiveReports.Chart.BackdropItem(DataDynamics.ActiveReports.Chart.Graphics.BackdropStyle.None, System.Drawing.Color.White, System.Drawing.Color.White, DataDynamics.ActiveReports.Chart.Graphics.GradientType.Diagonal, System.Drawing.Drawing2D.HatchStyle.DottedGrid, null, DataDynamics.ActiveReports.Chart.Graphics.PicturePutStyle.Stretched);
            Chart_Area3.Border = new DataDynamics.ActiveReports.Chart.Border(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, System.Drawing.Color.Black);
            Chart_Area3.Light = new DataDynamics.ActiveReports.Chart.Light(new DataDynamics.ActiveReports.Chart.Graphics.Point3d(10F, 40F, 20F), DataDynamics.ActiveReports.Chart.LightType.Directional, 0.3F);
            Chart_Area3.Name = "defaultArea";
            Chart_Area3.WallXY = new DataDynamics.ActiveReports.Chart.PlaneItem(new DataDynamics.ActiveReports.Chart.Graphics.Backdrop(DataDynamics.ActiveReports.Chart.Graphics.BackdropStyle.None, System.Drawing.Color.White, System.Drawing.Color.White, DataDynamics.ActiveReports.Chart.Graphics.GradientType.Diagonal, System.Drawing.Drawing2D.HatchStyle.DottedGrid, null, DataDynamics.ActiveReports.Chart.Graphics.PicturePutStyle.Stretched));
            this.chartControl2.ChartAreas.AddRange(new DataDynamics.ActiveReports.Chart.ChartArea[] {
            Chart_Area3});
            this.chartControl2.ChartBorder = new DataDynamics.ActiveReports.Chart.Border(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, System.Drawing.Color.Black);
            this.chartControl2.Height = 1.75F;
            this.chartControl2.Left = 3.4375F;
            // 
            // Chart legend
            // 
            DataDynamics.ActiveReports.Chart.Legend Chart_Legend4 = new DataDynamics.ActiveReports.Chart.Legend();
            DataDynamics.ActiveReports.Chart.Title Chart_Legend4_Title1 = new DataDynamics.ActiveReports.Chart.Title();
            DataDynamics.ActiveReports.Chart.Title Chart_Legend4_Title2 = new DataDynamics.ActiveReports.Chart.Title();
            Chart_Legend4.Alignment = DataDynamics.ActiveReports.Chart.Alignment.LowerCenter;
            Chart_Legend4.Backdrop = new DataDynamics.ActiveReports.Chart.BackdropItem(System.Drawing.Color.White, 128);
            Chart_Legend4.Border = new DataDynamics.ActiveReports.Chart.Border(new DataDynamics.ActiveReports.Chart.Graphics.Line(), 0, System.Drawing.Color.Black);
            Chart_Legend4.DockArea = Chart_Area3;
            Chart_Legend4_Title1.Backdrop = new DataDynamics.ActiveReports.Chart.Graphics.Backdrop(DataDynamics.ActiveReports.Chart.Graphics.BackdropStyle.None, System.Drawing.Color.White, System.Drawing.Color.White, DataDynamics.ActiveReports.Chart.Graphics.GradientType.Diagonal, System.Drawing.Drawing2D.HatchStyle.DottedGrid, null, DataDynamics.ActiveReports.Chart.Graphics.PicturePutStyle.Stretched);
            Chart_Legend4_Title1.Border = new DataDynamics.ActiveReports.Chart.Border(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, System.Drawing.Color.Black);
            Chart_Legend4_Title1.DockArea = null;
            Chart_Legend4_Title1.Font = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Legend4_Title1.Name = "";
            Chart_Legend4_Title1.Text = "";
            Chart_Legend4.Footer = Chart_Legend4_Title1;
            Chart_Legend4.GridLayout = new DataDynamics.ActiveReports.Chart.GridLayout(0, 1);
            Chart_Legend4_Title2.Border = new DataDynamics.ActiveReports.Chart.Border(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.White, 2), 0, System.Drawing.Color.Black);
            Chart_Legend4_Title2.DockArea = null;
            Chart_Legend4_Title2.Font = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Legend4_Title2.Name = "";
            Chart_Legend4_Title2.Text = "Legend";
            Chart_Legend4.Header = Chart_Legend4_Title2;
            Chart_Legend4.LabelsFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Legend4.Name = "defaultLegend";
            Chart_Legend4.Visible = false;
            this.chartControl2.Legends.AddRange(new DataDynamics.ActiveReports.Chart.Legend[] {
            Chart_Legend4});
            this.chartControl2.Name = "chartControl2";
            // 
            // Chart series
            // 
            DataDynamics.ActiveReports.Chart.Series Chart_Series3 = new DataDynamics.ActiveReports.Chart.Series();
            DataDynamics.ActiveReports.Chart.Series Chart_Series4 = new DataDynamics.ActiveReports.Chart.Series();
            Chart_Series3.AxisX = Chart_Area3_Axis1;
            Chart_Series3.AxisY = Chart_Area3_Axis3;
            Chart_Series3.ChartArea = Chart_Area3;
            Chart_Series3.Legend = Chart_Legend4;
            Chart_Series3.Name = "Series1";
            Chart_Series3.Properties = new DataDynamics.ActiveReports.Chart.CustomProperties(new DataDynamics.ActiveReports.Chart.KeyValuePair[] {
            new DataDynamics.ActiveReports.Chart.KeyValuePair("Line", new DataDynamics.ActiveReports.Chart.Graphics.Line())});
            Chart_Series3.Type = DataDynamics.ActiveReports.Chart.ChartType.Line;
            Chart_Series3.ValueMembersY = null;
            Chart_Series3.ValueMemberX = null;
            Chart_Series4.AxisX = Chart_Area3_Axis1;
            Chart_Series4.AxisY = Chart_Area3_Axis3;
            Chart_Series4.ChartArea = Chart_Area3;
            Chart_Series4.Legend = Chart_Legend4;
            Chart_Series4.Name = "Series2";
            Chart_Series4.Properties = new DataDynamics.ActiveReports.Chart.CustomProperties(new DataDynamics.ActiveReports.Chart.KeyValuePair[] {
            new DataDynamics.ActiveReports.Chart.KeyValuePair("Line", new DataDynamics.ActiveReports.Chart.Graphics.Line())});
            Chart_Series4.Type = DataDynamics.ActiveReports.Chart.ChartType.Line;
            Chart_Series4.ValueMembersY = null;
            Chart_Series4.ValueMemberX = null;
            this.chartControl2.Series.AddRange(new DataDynamics.ActiveReports.Chart.Series[] {
            Chart_Series3,
            Chart_Series4});
            // 
            // Chart title
            // 
            DataDynamics.ActiveReports.Chart.Title Chart_Title5 = new DataDynamics.ActiveReports.Chart.Title();
            Chart_Title5.Alignment = DataDynamics.ActiveReports.Chart.Alignment.TopCenter;
            Chart_Title5.Backdrop = new DataDynamics.ActiveReports.Chart.Graphics.Backdrop(DataDynamics.ActiveReports.Chart.Graphics.BackdropStyle.None, System.Drawing.Color.Gainsboro, System.Drawing.Color.Black, DataDynamics.ActiveReports.Chart.Graphics.GradientType.Diagonal, System.Drawing.Drawing2D.HatchStyle.DottedGrid, null, DataDynamics.ActiveReports.Chart.Graphics.PicturePutStyle.Stretched);
            Chart_Title5.Border = new DataDynamics.ActiveReports.Chart.Border(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Black, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid));
            Chart_Title5.DockArea = Chart_Area3;
            Chart_Title5.Font = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))));
            Chart_Title5.Name = "Title1";
            Chart_Title5.Text = "Cumulative SpO2 Histogram";
            this.chartControl2.Titles.AddRange(new DataDynamics.ActiveReports.Chart.Title[] {
            Chart_Title5});
            this.chartControl2.Top = 2.0625F;
            this.chartControl2.Width = 3F;
            // 
            // chartControl1
            // 
            this.chartControl1.AutoRefresh = true;
            this.chartControl1.Backdrop = new DataDynamics.ActiveReports.Chart.BackdropItem(DataDynamics.ActiveReports.Chart.Graphics.BackdropStyle.None, System.Drawing.Color.White, System.Drawing.Color.SteelBlue, DataDynamics.ActiveReports.Chart.Graphics.GradientType.Diagonal, System.Drawing.Drawing2D.HatchStyle.DottedGrid, null, DataDynamics.ActiveReports.Chart.Graphics.PicturePutStyle.Stretched);
            this.chartControl1.Border.BottomColor = System.Drawing.Color.Black;
            this.chartControl1.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.chartControl1.Border.LeftColor = System.Drawing.Color.Black;
            this.chartControl1.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.chartControl1.Border.RightColor = System.Drawing.Color.Black;
            this.chartControl1.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this.chartControl1.Border.TopColor = System.Drawing.Color.Black;
            this.chartControl1.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            // 
            // Chart area
            // 
            DataDynamics.ActiveReports.Chart.ChartArea Chart_Area2 = new DataDynamics.ActiveReports.Chart.ChartArea();
            DataDynamics.ActiveReports.Chart.Axis Chart_Area2_Axis1 = new DataDynamics.ActiveReports.Chart.Axis();
            DataDynamics.ActiveReports.Chart.Axis Chart_Area2_Axis2 = new DataDynamics.ActiveReports.Chart.Axis();
            DataDynamics.ActiveReports.Chart.Axis Chart_Area2_Axis3 = new DataDynamics.ActiveReports.Chart.Axis();
            DataDynamics.ActiveReports.Chart.Axis Chart_Area2_Axis4 = new DataDynamics.ActiveReports.Chart.Axis();
            DataDynamics.ActiveReports.Chart.Axis Chart_Area2_Axis5 = new DataDynamics.ActiveReports.Chart.Axis();
            Chart_Area2.AntiAliasMode = DataDynamics.ActiveReports.Chart.Graphics.AntiAliasMode.SystemDefault;
            Chart_Area2_Axis1.AxisType = DataDynamics.ActiveReports.Chart.AxisType.Category;
            Chart_Area2_Axis1.LabelFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))), 45);
            Chart_Area2_Axis1.MajorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 1, 5, true);
            Chart_Area2_Axis1.MinorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, 0F, false);
            Chart_Area2_Axis1.SmartLabels = false;
            Chart_Area2_Axis1.StaggerLabels = true;
            Chart_Area2_Axis1.Title = "SpO2 (%)";
            Chart_Area2_Axis1.TitleFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Area2_Axis2.LabelFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Area2_Axis2.LabelsGap = 0;
            Chart_Area2_Axis2.LabelsVisible = false;
            Chart_Area2_Axis2.Line = new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid);
            Chart_Area2_Axis2.MajorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, 0F, false);
            Chart_Area2_Axis2.MinorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, 0F, false);
            Chart_Area2_Axis2.Position = 0;
            Chart_Area2_Axis2.TickOffset = 0;
            Chart_Area2_Axis2.TitleFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Area2_Axis2.Visible = false;
            Chart_Area2_Axis3.LabelFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Area2_Axis3.MajorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Black, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Dash), 1, 5, true);
            Chart_Area2_Axis3.MinorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, 0F, false);
            Chart_Area2_Axis3.Position = 0;
            Chart_Area2_Axis3.Title = "%";
            Chart_Area2_Axis3.TitleFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F), -90F);
            Chart_Area2_Axis4.LabelFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Area2_Axis4.LabelsVisible = false;
            Chart_Area2_Axis4.Line = new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid);
            Chart_Area2_Axis4.MajorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, 0F, false);
            Chart_Area2_Axis4.MinorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, 0F, false);
            Chart_Area2_Axis4.TitleFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Area2_Axis4.Visible = false;
            Chart_Area2_Axis5.LabelFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Area2_Axis5.LabelsGap = 0;
            Chart_Area2_Axis5.LabelsVisible = false;
            Chart_Area2_Axis5.Line = new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid);
            Chart_Area2_Axis5.MajorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, 0F, false);
            Chart_Area2_Axis5.MinorTick = new DataDynamics.ActiveReports.Chart.Tick(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, 0F, false);
            Chart_Area2_Axis5.Position = 0;
            Chart_Area2_Axis5.TickOffset = 0;
            Chart_Area2_Axis5.TitleFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Area2_Axis5.Visible = false;
            Chart_Area2.Axes.AddRange(new DataDynamics.ActiveReports.Chart.AxisBase[] {
            Chart_Area2_Axis1,
            Chart_Area2_Axis2,
            Chart_Area2_Axis3,
            Chart_Area2_Axis4,
            Chart_Area2_Axis5});
            Chart_Area2.Backdrop = new DataDynamics.ActiveReports.Chart.BackdropItem(DataDynamics.ActiveReports.Chart.Graphics.BackdropStyle.None, System.Drawing.Color.White, System.Drawing.Color.White, DataDynamics.ActiveReports.Chart.Graphics.GradientType.Diagonal, System.Drawing.Drawing2D.HatchStyle.DottedGrid, null, DataDynamics.ActiveReports.Chart.Graphics.PicturePutStyle.Stretched);
            Chart_Area2.Border = new DataDynamics.ActiveReports.Chart.Border(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, System.Drawing.Color.Black);
            Chart_Area2.Light = new DataDynamics.ActiveReports.Chart.Light(new DataDynamics.ActiveReports.Chart.Graphics.Point3d(10F, 40F, 20F), DataDynamics.ActiveReports.Chart.LightType.Directional, 0.3F);
            Chart_Area2.Name = "defaultArea";
            Chart_Area2.WallXY = new DataDynamics.ActiveReports.Chart.PlaneItem(new DataDynamics.ActiveReports.Chart.Graphics.Backdrop(DataDynamics.ActiveReports.Chart.Graphics.BackdropStyle.None, System.Drawing.Color.White, System.Drawing.Color.White, DataDynamics.ActiveReports.Chart.Graphics.GradientType.Diagonal, System.Drawing.Drawing2D.HatchStyle.DottedGrid, null, DataDynamics.ActiveReports.Chart.Graphics.PicturePutStyle.Stretched));
            this.chartControl1.ChartAreas.AddRange(new DataDynamics.ActiveReports.Chart.ChartArea[] {
            Chart_Area2});
            this.chartControl1.ChartBorder = new DataDynamics.ActiveReports.Chart.Border(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, System.Drawing.Color.Black);
            this.chartControl1.Height = 2F;
            this.chartControl1.Left = 3.4375F;
            // 
            // Chart legend
            // 
            DataDynamics.ActiveReports.Chart.Legend Chart_Legend2 = new DataDynamics.ActiveReports.Chart.Legend();
            DataDynamics.ActiveReports.Chart.Title Chart_Legend2_Title1 = new DataDynamics.ActiveReports.Chart.Title();
            DataDynamics.ActiveReports.Chart.Title Chart_Legend2_Title2 = new DataDynamics.ActiveReports.Chart.Title();
            Chart_Legend2.Alignment = DataDynamics.ActiveReports.Chart.Alignment.LowerCenter;
            Chart_Legend2.Backdrop = new DataDynamics.ActiveReports.Chart.BackdropItem(System.Drawing.Color.White, 128);
            Chart_Legend2.Border = new DataDynamics.ActiveReports.Chart.Border(new DataDynamics.ActiveReports.Chart.Graphics.Line(), 0, System.Drawing.Color.Black);
            Chart_Legend2.DockArea = Chart_Area2;
            Chart_Legend2_Title1.Backdrop = new DataDynamics.ActiveReports.Chart.Graphics.Backdrop(DataDynamics.ActiveReports.Chart.Graphics.BackdropStyle.None, System.Drawing.Color.White, System.Drawing.Color.White, DataDynamics.ActiveReports.Chart.Graphics.GradientType.Diagonal, System.Drawing.Drawing2D.HatchStyle.DottedGrid, null, DataDynamics.ActiveReports.Chart.Graphics.PicturePutStyle.Stretched);
            Chart_Legend2_Title1.Border = new DataDynamics.ActiveReports.Chart.Border(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, System.Drawing.Color.Black);
            Chart_Legend2_Title1.DockArea = null;
            Chart_Legend2_Title1.Font = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Legend2_Title1.Name = "";
            Chart_Legend2_Title1.Text = "";
            Chart_Legend2.Footer = Chart_Legend2_Title1;
            Chart_Legend2.GridLayout = new DataDynamics.ActiveReports.Chart.GridLayout(0, 1);
            Chart_Legend2_Title2.Border = new DataDynamics.ActiveReports.Chart.Border(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.White, 2), 0, System.Drawing.Color.Black);
            Chart_Legend2_Title2.DockArea = null;
            Chart_Legend2_Title2.Font = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Legend2_Title2.Name = "";
            Chart_Legend2_Title2.Text = "Legend";
            Chart_Legend2.Header = Chart_Legend2_Title2;
            Chart_Legend2.LabelsFont = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Legend2.Name = "defaultLegend";
            Chart_Legend2.Visible = false;
            this.chartControl1.Legends.AddRange(new DataDynamics.ActiveReports.Chart.Legend[] {
            Chart_Legend2});
            this.chartControl1.Name = "chartControl1";
            // 
            // Chart series
            // 
            DataDynamics.ActiveReports.Chart.Series Chart_Series1 = new DataDynamics.ActiveReports.Chart.Series();
            DataDynamics.ActiveReports.Chart.Series Chart_Series2 = new DataDynamics.ActiveReports.Chart.Series();
            Chart_Series1.AxisX = Chart_Area2_Axis1;
            Chart_Series1.AxisY = Chart_Area2_Axis3;
            Chart_Series1.ChartArea = Chart_Area2;
            Chart_Series1.Legend = Chart_Legend2;
            Chart_Series1.LegendText = "";
            Chart_Series1.Name = "Series1";
            Chart_Series1.Properties = new DataDynamics.ActiveReports.Chart.CustomProperties(new DataDynamics.ActiveReports.Chart.KeyValuePair[] {
            new DataDynamics.ActiveReports.Chart.KeyValuePair("BorderLine", new DataDynamics.ActiveReports.Chart.Graphics.Line()),
            new DataDynamics.ActiveReports.Chart.KeyValuePair("Gap", 0F),
            new DataDynamics.ActiveReports.Chart.KeyValuePair("BarType", DataDynamics.ActiveReports.Chart.BarType.Absolute),
            new DataDynamics.ActiveReports.Chart.KeyValuePair("Backdrop", new DataDynamics.ActiveReports.Chart.Graphics.Backdrop(System.Drawing.Color.Blue))});
            Chart_Series1.Type = DataDynamics.ActiveReports.Chart.ChartType.Column;
            Chart_Series1.ValueMembersY = null;
            Chart_Series1.ValueMemberX = null;
            Chart_Series2.AxisX = Chart_Area2_Axis1;
            Chart_Series2.AxisY = Chart_Area2_Axis3;
            Chart_Series2.ChartArea = Chart_Area2;
            Chart_Series2.Legend = Chart_Legend2;
            Chart_Series2.Name = "Series2";
            Chart_Series2.Properties = new DataDynamics.ActiveReports.Chart.CustomProperties(new DataDynamics.ActiveReports.Chart.KeyValuePair[] {
            new DataDynamics.ActiveReports.Chart.KeyValuePair("Backdrop", new DataDynamics.ActiveReports.Chart.Graphics.Backdrop(System.Drawing.Color.Green)),
            new DataDynamics.ActiveReports.Chart.KeyValuePair("BorderLine", new DataDynamics.ActiveReports.Chart.Graphics.Line()),
            new DataDynamics.ActiveReports.Chart.KeyValuePair("Gap", 0F)});
            Chart_Series2.Type = DataDynamics.ActiveReports.Chart.ChartType.Column;
            Chart_Series2.ValueMembersY = null;
            Chart_Series2.ValueMemberX = null;
            this.chartControl1.Series.AddRange(new DataDynamics.ActiveReports.Chart.Series[] {
            Chart_Series1,
            Chart_Series2});
            // 
            // Chart title
            // 
            DataDynamics.ActiveReports.Chart.Title Chart_Title3 = new DataDynamics.ActiveReports.Chart.Title();
            Chart_Title3.Alignment = DataDynamics.ActiveReports.Chart.Alignment.TopCenter;
            Chart_Title3.Backdrop = new DataDynamics.ActiveReports.Chart.Graphics.Backdrop(DataDynamics.ActiveReports.Chart.Graphics.BackdropStyle.None, System.Drawing.Color.Gainsboro, System.Drawing.Color.Black, DataDynamics.ActiveReports.Chart.Graphics.GradientType.Diagonal, System.Drawing.Drawing2D.HatchStyle.DottedGrid, null, DataDynamics.ActiveReports.Chart.Graphics.PicturePutStyle.Stretched);
            Chart_Title3.Border = new DataDynamics.ActiveReports.Chart.Border(new DataDynamics.ActiveReports.Chart.Graphics.Line(System.Drawing.Color.Transparent, 0, DataDynamics.ActiveReports.Chart.Graphics.LineStyle.Solid), 0, System.Drawing.Color.Black);
            Chart_Title3.DockArea = null;
            Chart_Title3.Font = new DataDynamics.ActiveReports.Chart.FontInfo(System.Drawing.Color.Black, new System.Drawing.Font("Arial", 8F));
            Chart_Title3.Name = "header";
            Chart_Title3.Text = "SpO2 Histogram";
            this.chartControl1.Titles.AddRange(new DataDynamics.ActiveReports.Chart.Title[] {
            Chart_Title3});
            this.chartControl1.Top = 0.0625F;
            this.chartControl1.UIOptions = DataDynamics.ActiveReports.Chart.UIOptions.ForceHitTesting;
            this.chartControl1.Width = 3F;
            // 
            // field1 
            // 
            this.field1.DefaultValue = null;
            this.field1.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.None;
            this.field1.Formula = null;
            this.field1.Name = "field1";
            this.field1.Tag = null;
            // 
            // field2 
            // 
            this.field2.DefaultValue = null;
            this.field2.FieldType = DataDynamics.ActiveReports.FieldTypeEnum.None;
            this.field2.Formula = null;
            this.field2.Name = "field2";
            this.field2.Tag = null;
            // 
            // _averageDesatLabel
            // 
            this._averageDesatLabel.Border.BottomColor = System.Drawing.Color.Black;
            this._averageDesatLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._averageDesatLabel.Border.LeftColor = System.Drawing.Color.Black;
            this._averageDesatLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._averageDesatLabel.Border.RightColor = System.Drawing.Color.Black;
            this._averageDesatLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._averageDesatLabel.Border.TopColor = System.Drawing.Color.Black;
            this._averageDesatLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._averageDesatLabel.Height = 0.1875F;
            this._averageDesatLabel.HyperLink = null;
            this._averageDesatLabel.Left = 0.0625F;
            this._averageDesatLabel.Name = "_averageDesatLabel";
            resources.ApplyResources(this._averageDesatLabel, "_averageDesatLabel");
            this._averageDesatLabel.Top = 2.3125F;
            this._averageDesatLabel.Width = 1.9375F;
            // 
            // _averageDesatAll
            // 
            this._averageDesatAll.Border.BottomColor = System.Drawing.Color.Black;
            this._averageDesatAll.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._averageDesatAll.Border.LeftColor = System.Drawing.Color.Black;
            this._averageDesatAll.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._averageDesatAll.Border.RightColor = System.Drawing.Color.Black;
            this._averageDesatAll.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._averageDesatAll.Border.TopColor = System.Drawing.Color.Black;
            this._averageDesatAll.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._averageDesatAll.CanGrow = false;
            this._averageDesatAll.Height = 0.1875F;
            this._averageDesatAll.Left = 2F;
            this._averageDesatAll.Name = "_averageDesatAll";
            resources.ApplyResources(this._averageDesatAll, "_averageDesatAll");
            this._averageDesatAll.Text = null;
            this._averageDesatAll.Top = 2.3125F;
            this._averageDesatAll.Width = 0.6875F;
            // 
            // _averageDesatSupine
            // 
            this._averageDesatSupine.Border.BottomColor = System.Drawing.Color.Black;
            this._averageDesatSupine.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._averageDesatSupine.Border.LeftColor = System.Drawing.Color.Black;
            this._averageDesatSupine.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._averageDesatSupine.Border.RightColor = System.Drawing.Color.Black;
            this._averageDesatSupine.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._averageDesatSupine.Border.TopColor = System.Drawing.Color.Black;
            this._averageDesatSupine.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
            this._averageDesatSupine.CanGrow = false;
            this._averageDesatSupine.Height = 0.1875F;
            this._averageDesatSupine.Left = 2.75F;
            this._averageDesatSupine.Name = "_averageDesatSupine";
            resources.ApplyResources(this._averageDesatSupine, "_averageDesatSupine");
            this._averageDesatSupine.Text = null;
            this._averageDesatSupine.Top = 2.3125F;
            this._averageDesatSupine.Width = 0.6875F;
            // 
            // DesaturationReportPart
            // 
            this.CalculatedFields.Add(this.field1);
            this.CalculatedFields.Add(this.field2);
            this.MasterReport = false;
            this.PageSettings.PaperHeight = 10.5F;
            this.PageSettings.PaperWidth = 7.25F;
            this.Sections.Add(this.detail);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font" +
                        "-size: 10pt; color: Black; ", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic" +
                        "; ", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
            ((System.ComponentModel.ISupportInitialize)(this.LabelX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below85MinutesAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2MinimumAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2AverageAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2AverageSupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below85MinutesSupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2MinimumSupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below90MinutesAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below90MinutesSupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below95MinutesAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below95MinutesSupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below80MinutesAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below80MinutesSupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountSupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatIndexAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatIndexSupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountBelow90All)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountBelow90Supine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below75MinutesAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below75MinutesSupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below70MinutesAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spO2Below70MinutesSupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatLargestDropAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatLargestDropSupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountBelow85All)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountBelow85Supine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountBelow80All)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountBelow80Supine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountBelow75All)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountBelow75Supine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountBelow70All)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatCountBelow70Supine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatLongestAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.desatLongestSupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._averageDesatLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._averageDesatAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._averageDesatSupine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion
    }
}
