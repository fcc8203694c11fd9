namespace BraneRix.PSGReportParts.AASM
{
    partial class AasmArousalEvents
    {
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region ActiveReport Designer generated code
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AasmArousalEvents));
            this.detail = new DataDynamics.ActiveReports.Detail();
            this.label1 = new DataDynamics.ActiveReports.Label();
            this.label3 = new DataDynamics.ActiveReports.Label();
            this.label4 = new DataDynamics.ActiveReports.Label();
            this.label6 = new DataDynamics.ActiveReports.Label();
            this.label7 = new DataDynamics.ActiveReports.Label();
            this.label8 = new DataDynamics.ActiveReports.Label();
            this.label9 = new DataDynamics.ActiveReports.Label();
            this.label10 = new DataDynamics.ActiveReports.Label();
            this.label11 = new DataDynamics.ActiveReports.Label();
            this.label13 = new DataDynamics.ActiveReports.Label();
            this.label15 = new DataDynamics.ActiveReports.Label();
            this.label16 = new DataDynamics.ActiveReports.Label();
            this.label17 = new DataDynamics.ActiveReports.Label();
            this._spontaneousCount = new DataDynamics.ActiveReports.Label();
            this._plmCount = new DataDynamics.ActiveReports.Label();
            this._spontaneousIndex = new DataDynamics.ActiveReports.Label();
            this._plmIndex = new DataDynamics.ActiveReports.Label();
            this._ahCount = new DataDynamics.ActiveReports.Label();
            this._desatCount = new DataDynamics.ActiveReports.Label();
            this._snoreCount = new DataDynamics.ActiveReports.Label();
            this._reraCount = new DataDynamics.ActiveReports.Label();
            this._ahIndex = new DataDynamics.ActiveReports.Label();
            this._desatIndex = new DataDynamics.ActiveReports.Label();
            this._snoreIndex = new DataDynamics.ActiveReports.Label();
            this._reraIndex = new DataDynamics.ActiveReports.Label();
            this._totalCount = new DataDynamics.ActiveReports.Label();
            this._totalIndex = new DataDynamics.ActiveReports.Label();
            this.label14 = new DataDynamics.ActiveReports.Label();
            this._userDefCount = new DataDynamics.ActiveReports.Label();
            this._userDefIndex = new DataDynamics.ActiveReports.Label();
            this._spontaneousCountSup = new DataDynamics.ActiveReports.Label();
            this._spontaneousIndexSup = new DataDynamics.ActiveReports.Label();
            this._spontaneousCountRem = new DataDynamics.ActiveReports.Label();
            this._spontaneousIndexRem = new DataDynamics.ActiveReports.Label();
            this._ahCountSup = new DataDynamics.ActiveReports.Label();
            this._ahIndexSup = new DataDynamics.ActiveReports.Label();
            this._ahCountRem = new DataDynamics.ActiveReports.Label();
            this._ahIndexRem = new DataDynamics.ActiveReports.Label();
            this._desatCountSup = new DataDynamics.ActiveReports.Label();
            this._desatIndexSup = new DataDynamics.ActiveReports.Label();
            this._desatCountRem = new DataDynamics.ActiveReports.Label();
            this._desatIndexRem = new DataDynamics.ActiveReports.Label();
            this._reraCountSup = new DataDynamics.ActiveReports.Label();
            this._reraIndexSup = new DataDynamics.ActiveReports.Label();
            this._reraCountRem = new DataDynamics.ActiveReports.Label();
            this._reraIndexRem = new DataDynamics.ActiveReports.Label();
            this._snoreCountSup = new DataDynamics.ActiveReports.Label();
            this._snoreIndexSup = new DataDynamics.ActiveReports.Label();
            this._snoreCountRem = new DataDynamics.ActiveReports.Label();
            this._snoreIndexRem = new DataDynamics.ActiveReports.Label();
            this._plmCountSup = new DataDynamics.ActiveReports.Label();
            this._plmIndexSup = new DataDynamics.ActiveReports.Label();
            this._plmCountRem = new DataDynamics.ActiveReports.Label();
            this._plmIndexRem = new DataDynamics.ActiveReports.Label();
            this._userDefCountSup = new DataDynamics.ActiveReports.Label();
            this._userDefIndexSup = new DataDynamics.ActiveReports.Label();
            this._userDefCountRem = new DataDynamics.ActiveReports.Label();
            this._userDefIndexRem = new DataDynamics.ActiveReports.Label();
            this._totalCountSup = new DataDynamics.ActiveReports.Label();
            this._totalIndexSup = new DataDynamics.ActiveReports.Label();
            this._totalCountRem = new DataDynamics.ActiveReports.Label();
            this._totalIndexRem = new DataDynamics.ActiveReports.Label();
            this.line1 = new DataDynamics.ActiveReports.Line();
            this.label47 = new DataDynamics.ActiveReports.Label();
            this.label48 = new DataDynamics.ActiveReports.Label();
            this.label49 = new DataDynamics.ActiveReports.Label();
            this.line7 = new DataDynamics.ActiveReports.Line();
            this.line8 = new DataDynamics.ActiveReports.Line();
            this.label2 = new DataDynamics.ActiveReports.Label();
            this._bruxismCount = new DataDynamics.ActiveReports.Label();
            this._bruxismIndex = new DataDynamics.ActiveReports.Label();
            this._bruxismCountSup = new DataDynamics.ActiveReports.Label();
            this._bruxismIndexSup = new DataDynamics.ActiveReports.Label();
            this._bruxismCountRem = new DataDynamics.ActiveReports.Label();
            this._bruxismIndexRem = new DataDynamics.ActiveReports.Label();
            this.line5 = new DataDynamics.ActiveReports.Line();
            this.line2 = new DataDynamics.ActiveReports.Line();
            this.line3 = new DataDynamics.ActiveReports.Line();
            this.line4 = new DataDynamics.ActiveReports.Line();
            this.line6 = new DataDynamics.ActiveReports.Line();
            this.line9 = new DataDynamics.ActiveReports.Line();
            this.line10 = new DataDynamics.ActiveReports.Line();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._spontaneousCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._plmCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._spontaneousIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._plmIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._desatCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._snoreCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._desatIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._snoreIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._userDefCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._userDefIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._spontaneousCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._spontaneousIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._spontaneousCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._spontaneousIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._desatCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._desatIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._desatCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._desatIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._snoreCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._snoreIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._snoreCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._snoreIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._plmCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._plmIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._plmCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._plmIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._userDefCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._userDefIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._userDefCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._userDefIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label47)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label48)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label49)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._bruxismCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._bruxismIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._bruxismCountSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._bruxismIndexSup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._bruxismCountRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._bruxismIndexRem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.ColumnSpacing = 0F;
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this.label1,
            this.label3,
            this.label4,
            this.label6,
            this.label7,
            this.label8,
            this.label9,
            this.label10,
            this.label11,
            this.label13,
            this.label15,
            this.label16,
            this.label17,
            this._spontaneousCount,
            this._plmCount,
            this._spontaneousIndex,
            this._plmIndex,
            this._ahCount,
            this._desatCount,
            this._snoreCount,
            this._reraCount,
            this._ahIndex,
            this._desatIndex,
            this._snoreIndex,
            this._reraIndex,
            this._totalCount,
            this._totalIndex,
            this.label14,
            this._userDefCount,
            this._userDefIndex,
            this._spontaneousCountSup,
            this._spontaneousIndexSup,
            this._spontaneousCountRem,
            this._spontaneousIndexRem,
            this._ahCountSup,
            this._ahIndexSup,
            this._ahCountRem,
            this._ahIndexRem,
            this._desatCountSup,
            this._desatIndexSup,
            this._desatCountRem,
            this._desatIndexRem,
            this._reraCountSup,
            this._reraIndexSup,
            this._reraCountRem,
            this._reraIndexRem,
            this._snoreCountSup,
            this._snoreIndexSup,
            this._snoreCountRem,
            this._snoreIndexRem,
            this._plmCountSup,
            this._plmIndexSup,
            this._plmCountRem,
            this._plmIndexRem,
            this._userDefCountSup,
            this._userDefIndexSup,
            this._userDefCountRem,
            this._userDefIndexRem,
            this._totalCountSup,
            this._totalIndexSup,
            this._totalCountRem,
            this._totalIndexRem,
            this.line1,
            this.label47,
            this.label48,
            this.label49,
            this.line7,
            this.line8,
            this.label2,
            this._bruxismCount,
            this._bruxismIndex,
            this._bruxismCountSup,
            this._bruxismIndexSup,
            this._bruxismCountRem,
            this._bruxismIndexRem,
            this.line5,
            this.line2,
            this.line3,
            this.line4,
            this.line6,
            this.line9,
            this.line10});
            this.detail.Height = 2.387611F;
            this.detail.Name = "detail";
            this.detail.Format += new System.EventHandler(this.OnFormat);
            // 
            // label1
            // 
            this.label1.Height = 0.1875F;
            this.label1.HyperLink = null;
            this.label1.Left = 3.44F;
            this.label1.MultiLine = false;
            this.label1.Name = "label1";
            this.label1.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: center; ddo-char-set: 0";
            this.label1.Text = "Count";
            this.label1.Top = 0.345F;
            this.label1.Width = 0.6999999F;
            // 
            // label3
            // 
            this.label3.Height = 0.1875F;
            this.label3.HyperLink = null;
            this.label3.Left = 4.14F;
            this.label3.MultiLine = false;
            this.label3.Name = "label3";
            this.label3.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: center; ddo-char-set: 0";
            this.label3.Text = "Index";
            this.label3.Top = 0.345F;
            this.label3.Width = 0.7F;
            // 
            // label4
            // 
            this.label4.Height = 0.1875F;
            this.label4.HyperLink = null;
            this.label4.Left = 0.07999992F;
            this.label4.MultiLine = false;
            this.label4.Name = "label4";
            this.label4.Style = "white-space: nowrap";
            this.label4.Text = "Respiratory Arousal:";
            this.label4.Top = 0.728F;
            this.label4.Width = 1.96F;
            // 
            // label6
            // 
            this.label6.Height = 0.1875F;
            this.label6.HyperLink = null;
            this.label6.Left = 0.07999992F;
            this.label6.MultiLine = false;
            this.label6.Name = "label6";
            this.label6.Style = "white-space: nowrap";
            this.label6.Text = "Desaturation Arousal:";
            this.label6.Top = 0.916F;
            this.label6.Width = 1.96F;
            // 
            // label7
            // 
            this.label7.Height = 0.1875F;
            this.label7.HyperLink = null;
            this.label7.Left = 0.08000001F;
            this.label7.MultiLine = false;
            this.label7.Name = "label7";
            this.label7.Style = "white-space: nowrap";
            this.label7.Text = "Snore Arousal:";
            this.label7.Top = 1.29F;
            this.label7.Width = 1.96F;
            // 
            // label8
            // 
            this.label8.Height = 0.1875F;
            this.label8.HyperLink = null;
            this.label8.Left = 0.08000001F;
            this.label8.MultiLine = false;
            this.label8.Name = "label8";
            this.label8.Style = "white-space: nowrap";
            this.label8.Text = "Spontaneous Arousal:";
            this.label8.Top = 0.54F;
            this.label8.Width = 1.96F;
            // 
            // label9
            // 
            this.label9.Height = 0.1875F;
            this.label9.HyperLink = null;
            this.label9.Left = 4.84F;
            this.label9.MultiLine = false;
            this.label9.Name = "label9";
            this.label9.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: center; ddo-char-set: 0";
            this.label9.Text = "Count";
            this.label9.Top = 0.345F;
            this.label9.Width = 0.7F;
            // 
            // label10
            // 
            this.label10.Height = 0.1875F;
            this.label10.HyperLink = null;
            this.label10.Left = 5.54F;
            this.label10.MultiLine = false;
            this.label10.Name = "label10";
            this.label10.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: center; ddo-char-set: 0";
            this.label10.Text = "Index";
            this.label10.Top = 0.345F;
            this.label10.Width = 0.7F;
            // 
            // label11
            // 
            this.label11.Height = 0.1875F;
            this.label11.HyperLink = null;
            this.label11.Left = 0.07999992F;
            this.label11.MultiLine = false;
            this.label11.Name = "label11";
            this.label11.Style = "white-space: nowrap";
            this.label11.Text = "RERA:";
            this.label11.Top = 1.103F;
            this.label11.Width = 1.96F;
            // 
            // label13
            // 
            this.label13.Height = 0.1875F;
            this.label13.HyperLink = null;
            this.label13.Left = 0.08000001F;
            this.label13.MultiLine = false;
            this.label13.Name = "label13";
            this.label13.Style = "white-space: nowrap";
            this.label13.Text = "PLM Arousal:";
            this.label13.Top = 1.478F;
            this.label13.Width = 1.96F;
            // 
            // label15
            // 
            this.label15.Height = 0.1875F;
            this.label15.HyperLink = null;
            this.label15.Left = 0.08000001F;
            this.label15.MultiLine = false;
            this.label15.Name = "label15";
            this.label15.Style = "font-weight: bold; text-align: center; white-space: nowrap";
            this.label15.Text = "Total:";
            this.label15.Top = 2.04F;
            this.label15.Width = 1.96F;
            // 
            // label16
            // 
            this.label16.Height = 0.1875F;
            this.label16.HyperLink = null;
            this.label16.Left = 2.04F;
            this.label16.MultiLine = false;
            this.label16.Name = "label16";
            this.label16.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: center; ddo-char-set: 0";
            this.label16.Text = "Count";
            this.label16.Top = 0.345F;
            this.label16.Width = 0.7F;
            // 
            // label17
            // 
            this.label17.Height = 0.1875F;
            this.label17.HyperLink = null;
            this.label17.Left = 2.74F;
            this.label17.MultiLine = false;
            this.label17.Name = "label17";
            this.label17.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: center; ddo-char-set: 0";
            this.label17.Text = "Index";
            this.label17.Top = 0.345F;
            this.label17.Width = 0.7F;
            // 
            // _spontaneousCount
            // 
            this._spontaneousCount.Height = 0.1875F;
            this._spontaneousCount.HyperLink = null;
            this._spontaneousCount.Left = 2.04F;
            this._spontaneousCount.MultiLine = false;
            this._spontaneousCount.Name = "_spontaneousCount";
            this._spontaneousCount.Style = "text-align: center; white-space: nowrap";
            this._spontaneousCount.Text = "-";
            this._spontaneousCount.Top = 0.54F;
            this._spontaneousCount.Width = 0.7F;
            // 
            // _plmCount
            // 
            this._plmCount.Height = 0.1875F;
            this._plmCount.HyperLink = null;
            this._plmCount.Left = 2.04F;
            this._plmCount.MultiLine = false;
            this._plmCount.Name = "_plmCount";
            this._plmCount.Style = "text-align: center; white-space: nowrap";
            this._plmCount.Text = "-";
            this._plmCount.Top = 1.478F;
            this._plmCount.Width = 0.7F;
            // 
            // _spontaneousIndex
            // 
            this._spontaneousIndex.Height = 0.1875F;
            this._spontaneousIndex.HyperLink = null;
            this._spontaneousIndex.Left = 2.74F;
            this._spontaneousIndex.MultiLine = false;
            this._spontaneousIndex.Name = "_spontaneousIndex";
            this._spontaneousIndex.Style = "text-align: center; white-space: nowrap";
            this._spontaneousIndex.Text = "-";
            this._spontaneousIndex.Top = 0.54F;
            this._spontaneousIndex.Width = 0.7F;
            // 
            // _plmIndex
            // 
            this._plmIndex.Height = 0.1875F;
            this._plmIndex.HyperLink = null;
            this._plmIndex.Left = 2.74F;
            this._plmIndex.MultiLine = false;
            this._plmIndex.Name = "_plmIndex";
            this._plmIndex.Style = "text-align: center; white-space: nowrap";
            this._plmIndex.Text = "-";
            this._plmIndex.Top = 1.478F;
            this._plmIndex.Width = 0.7F;
            // 
            // _ahCount
            // 
            this._ahCount.Height = 0.1835001F;
            this._ahCount.HyperLink = null;
            this._ahCount.Left = 2.04F;
            this._ahCount.MultiLine = false;
            this._ahCount.Name = "_ahCount";
            this._ahCount.Style = "text-align: center; white-space: nowrap";
            this._ahCount.Text = "-";
            this._ahCount.Top = 0.7270001F;
            this._ahCount.Width = 0.7F;
            // 
            // _desatCount
            // 
            this._desatCount.Height = 0.1875F;
            this._desatCount.HyperLink = null;
            this._desatCount.Left = 2.04F;
            this._desatCount.MultiLine = false;
            this._desatCount.Name = "_desatCount";
            this._desatCount.Style = "text-align: center; white-space: nowrap";
            this._desatCount.Text = "-";
            this._desatCount.Top = 0.916F;
            this._desatCount.Width = 0.7F;
            // 
            // _snoreCount
            // 
            this._snoreCount.Height = 0.1875F;
            this._snoreCount.HyperLink = null;
            this._snoreCount.Left = 2.04F;
            this._snoreCount.MultiLine = false;
            this._snoreCount.Name = "_snoreCount";
            this._snoreCount.Style = "text-align: center; white-space: nowrap";
            this._snoreCount.Text = "-";
            this._snoreCount.Top = 1.29F;
            this._snoreCount.Width = 0.7F;
            // 
            // _reraCount
            // 
            this._reraCount.Height = 0.1875F;
            this._reraCount.HyperLink = null;
            this._reraCount.Left = 2.04F;
            this._reraCount.MultiLine = false;
            this._reraCount.Name = "_reraCount";
            this._reraCount.Style = "text-align: center; white-space: nowrap";
            this._reraCount.Text = "-";
            this._reraCount.Top = 1.101F;
            this._reraCount.Width = 0.7F;
            // 
            // _ahIndex
            // 
            this._ahIndex.Height = 0.1825001F;
            this._ahIndex.HyperLink = null;
            this._ahIndex.Left = 2.74F;
            this._ahIndex.MultiLine = false;
            this._ahIndex.Name = "_ahIndex";
            this._ahIndex.Style = "text-align: center; white-space: nowrap";
            this._ahIndex.Text = "-";
            this._ahIndex.Top = 0.728F;
            this._ahIndex.Width = 0.7F;
            // 
            // _desatIndex
            // 
            this._desatIndex.Height = 0.1875F;
            this._desatIndex.HyperLink = null;
            this._desatIndex.Left = 2.74F;
            this._desatIndex.MultiLine = false;
            this._desatIndex.Name = "_desatIndex";
            this._desatIndex.Style = "text-align: center; white-space: nowrap";
            this._desatIndex.Text = "-";
            this._desatIndex.Top = 0.916F;
            this._desatIndex.Width = 0.7F;
            // 
            // _snoreIndex
            // 
            this._snoreIndex.Height = 0.1875F;
            this._snoreIndex.HyperLink = null;
            this._snoreIndex.Left = 2.74F;
            this._snoreIndex.MultiLine = false;
            this._snoreIndex.Name = "_snoreIndex";
            this._snoreIndex.Style = "text-align: center; white-space: nowrap";
            this._snoreIndex.Text = "-";
            this._snoreIndex.Top = 1.29F;
            this._snoreIndex.Width = 0.7F;
            // 
            // _reraIndex
            // 
            this._reraIndex.Height = 0.1875F;
            this._reraIndex.HyperLink = null;
            this._reraIndex.Left = 2.74F;
            this._reraIndex.MultiLine = false;
            this._reraIndex.Name = "_reraIndex";
            this._reraIndex.Style = "text-align: center; white-space: nowrap";
            this._reraIndex.Text = "-";
            this._reraIndex.Top = 1.101F;
            this._reraIndex.Width = 0.7F;
            // 
            // _totalCount
            // 
            this._totalCount.Height = 0.1875F;
            this._totalCount.HyperLink = null;
            this._totalCount.Left = 2.04F;
            this._totalCount.MultiLine = false;
            this._totalCount.Name = "_totalCount";
            this._totalCount.Style = "text-align: center; white-space: nowrap";
            this._totalCount.Text = "-";
            this._totalCount.Top = 2.04F;
            this._totalCount.Width = 0.7F;
            // 
            // _totalIndex
            // 
            this._totalIndex.Height = 0.1875F;
            this._totalIndex.HyperLink = null;
            this._totalIndex.Left = 2.74F;
            this._totalIndex.MultiLine = false;
            this._totalIndex.Name = "_totalIndex";
            this._totalIndex.Style = "text-align: center; white-space: nowrap";
            this._totalIndex.Text = "-";
            this._totalIndex.Top = 2.04F;
            this._totalIndex.Width = 0.7F;
            // 
            // label14
            // 
            this.label14.Height = 0.1875F;
            this.label14.HyperLink = null;
            this.label14.Left = 0.08000001F;
            this.label14.MultiLine = false;
            this.label14.Name = "label14";
            this.label14.Style = "font-style: italic; text-align: left; white-space: nowrap";
            this.label14.Text = "Other Arousal:";
            this.label14.Top = 1.853F;
            this.label14.Width = 1.96F;
            // 
            // _userDefCount
            // 
            this._userDefCount.Height = 0.1875F;
            this._userDefCount.HyperLink = null;
            this._userDefCount.Left = 2.04F;
            this._userDefCount.MultiLine = false;
            this._userDefCount.Name = "_userDefCount";
            this._userDefCount.Style = "font-style: italic; text-align: center; white-space: nowrap";
            this._userDefCount.Text = "-";
            this._userDefCount.Top = 1.853F;
            this._userDefCount.Width = 0.7F;
            // 
            // _userDefIndex
            // 
            this._userDefIndex.Height = 0.1875F;
            this._userDefIndex.HyperLink = null;
            this._userDefIndex.Left = 2.74F;
            this._userDefIndex.MultiLine = false;
            this._userDefIndex.Name = "_userDefIndex";
            this._userDefIndex.Style = "font-style: italic; text-align: center; white-space: nowrap";
            this._userDefIndex.Text = "-";
            this._userDefIndex.Top = 1.853F;
            this._userDefIndex.Width = 0.7F;
            // 
            // _spontaneousCountSup
            // 
            this._spontaneousCountSup.Height = 0.1875F;
            this._spontaneousCountSup.HyperLink = null;
            this._spontaneousCountSup.Left = 3.44F;
            this._spontaneousCountSup.MultiLine = false;
            this._spontaneousCountSup.Name = "_spontaneousCountSup";
            this._spontaneousCountSup.Style = "text-align: center; white-space: nowrap";
            this._spontaneousCountSup.Text = "-";
            this._spontaneousCountSup.Top = 0.541F;
            this._spontaneousCountSup.Width = 0.7F;
            // 
            // _spontaneousIndexSup
            // 
            this._spontaneousIndexSup.Height = 0.1875F;
            this._spontaneousIndexSup.HyperLink = null;
            this._spontaneousIndexSup.Left = 4.14F;
            this._spontaneousIndexSup.MultiLine = false;
            this._spontaneousIndexSup.Name = "_spontaneousIndexSup";
            this._spontaneousIndexSup.Style = "text-align: center; white-space: nowrap";
            this._spontaneousIndexSup.Text = "-";
            this._spontaneousIndexSup.Top = 0.541F;
            this._spontaneousIndexSup.Width = 0.7F;
            // 
            // _spontaneousCountRem
            // 
            this._spontaneousCountRem.Height = 0.1875F;
            this._spontaneousCountRem.HyperLink = null;
            this._spontaneousCountRem.Left = 4.84F;
            this._spontaneousCountRem.MultiLine = false;
            this._spontaneousCountRem.Name = "_spontaneousCountRem";
            this._spontaneousCountRem.Style = "text-align: center; white-space: nowrap";
            this._spontaneousCountRem.Text = "-";
            this._spontaneousCountRem.Top = 0.541F;
            this._spontaneousCountRem.Width = 0.7F;
            // 
            // _spontaneousIndexRem
            // 
            this._spontaneousIndexRem.Height = 0.1875F;
            this._spontaneousIndexRem.HyperLink = null;
            this._spontaneousIndexRem.Left = 5.54F;
            this._spontaneousIndexRem.MultiLine = false;
            this._spontaneousIndexRem.Name = "_spontaneousIndexRem";
            this._spontaneousIndexRem.Style = "text-align: center; white-space: nowrap";
            this._spontaneousIndexRem.Text = "-";
            this._spontaneousIndexRem.Top = 0.541F;
            this._spontaneousIndexRem.Width = 0.7F;
            // 
            // _ahCountSup
            // 
            this._ahCountSup.Height = 0.1875F;
            this._ahCountSup.HyperLink = null;
            this._ahCountSup.Left = 3.44F;
            this._ahCountSup.MultiLine = false;
            this._ahCountSup.Name = "_ahCountSup";
            this._ahCountSup.Style = "text-align: center; white-space: nowrap";
            this._ahCountSup.Text = "-";
            this._ahCountSup.Top = 0.728F;
            this._ahCountSup.Width = 0.7F;
            // 
            // _ahIndexSup
            // 
            this._ahIndexSup.Height = 0.1875F;
            this._ahIndexSup.HyperLink = null;
            this._ahIndexSup.Left = 4.140001F;
            this._ahIndexSup.MultiLine = false;
            this._ahIndexSup.Name = "_ahIndexSup";
            this._ahIndexSup.Style = "text-align: center; white-space: nowrap";
            this._ahIndexSup.Text = "-";
            this._ahIndexSup.Top = 0.728F;
            this._ahIndexSup.Width = 0.7F;
            // 
            // _ahCountRem
            // 
            this._ahCountRem.Height = 0.1875F;
            this._ahCountRem.HyperLink = null;
            this._ahCountRem.Left = 4.84F;
            this._ahCountRem.MultiLine = false;
            this._ahCountRem.Name = "_ahCountRem";
            this._ahCountRem.Style = "text-align: center; white-space: nowrap";
            this._ahCountRem.Text = "-";
            this._ahCountRem.Top = 0.728F;
            this._ahCountRem.Width = 0.7F;
            // 
            // _ahIndexRem
            // 
            this._ahIndexRem.Height = 0.1875F;
            this._ahIndexRem.HyperLink = null;
            this._ahIndexRem.Left = 5.540001F;
            this._ahIndexRem.MultiLine = false;
            this._ahIndexRem.Name = "_ahIndexRem";
            this._ahIndexRem.Style = "text-align: center; white-space: nowrap";
            this._ahIndexRem.Text = "-";
            this._ahIndexRem.Top = 0.728F;
            this._ahIndexRem.Width = 0.7F;
            // 
            // _desatCountSup
            // 
            this._desatCountSup.Height = 0.1875F;
            this._desatCountSup.HyperLink = null;
            this._desatCountSup.Left = 3.44F;
            this._desatCountSup.MultiLine = false;
            this._desatCountSup.Name = "_desatCountSup";
            this._desatCountSup.Style = "text-align: center; white-space: nowrap";
            this._desatCountSup.Text = "-";
            this._desatCountSup.Top = 0.916F;
            this._desatCountSup.Width = 0.7F;
            // 
            // _desatIndexSup
            // 
            this._desatIndexSup.Height = 0.1875F;
            this._desatIndexSup.HyperLink = null;
            this._desatIndexSup.Left = 4.140001F;
            this._desatIndexSup.MultiLine = false;
            this._desatIndexSup.Name = "_desatIndexSup";
            this._desatIndexSup.Style = "text-align: center; white-space: nowrap";
            this._desatIndexSup.Text = "-";
            this._desatIndexSup.Top = 0.916F;
            this._desatIndexSup.Width = 0.7F;
            // 
            // _desatCountRem
            // 
            this._desatCountRem.Height = 0.1875F;
            this._desatCountRem.HyperLink = null;
            this._desatCountRem.Left = 4.84F;
            this._desatCountRem.MultiLine = false;
            this._desatCountRem.Name = "_desatCountRem";
            this._desatCountRem.Style = "text-align: center; white-space: nowrap";
            this._desatCountRem.Text = "-";
            this._desatCountRem.Top = 0.916F;
            this._desatCountRem.Width = 0.7F;
            // 
            // _desatIndexRem
            // 
            this._desatIndexRem.Height = 0.1875F;
            this._desatIndexRem.HyperLink = null;
            this._desatIndexRem.Left = 5.540001F;
            this._desatIndexRem.MultiLine = false;
            this._desatIndexRem.Name = "_desatIndexRem";
            this._desatIndexRem.Style = "text-align: center; white-space: nowrap";
            this._desatIndexRem.Text = "-";
            this._desatIndexRem.Top = 0.916F;
            this._desatIndexRem.Width = 0.7F;
            // 
            // _reraCountSup
            // 
            this._reraCountSup.Height = 0.1875F;
            this._reraCountSup.HyperLink = null;
            this._reraCountSup.Left = 3.44F;
            this._reraCountSup.MultiLine = false;
            this._reraCountSup.Name = "_reraCountSup";
            this._reraCountSup.Style = "text-align: center; white-space: nowrap";
            this._reraCountSup.Text = "-";
            this._reraCountSup.Top = 1.103F;
            this._reraCountSup.Width = 0.7F;
            // 
            // _reraIndexSup
            // 
            this._reraIndexSup.Height = 0.1875F;
            this._reraIndexSup.HyperLink = null;
            this._reraIndexSup.Left = 4.14F;
            this._reraIndexSup.MultiLine = false;
            this._reraIndexSup.Name = "_reraIndexSup";
            this._reraIndexSup.Style = "text-align: center; white-space: nowrap";
            this._reraIndexSup.Text = "-";
            this._reraIndexSup.Top = 1.103F;
            this._reraIndexSup.Width = 0.7F;
            // 
            // _reraCountRem
            // 
            this._reraCountRem.Height = 0.1875F;
            this._reraCountRem.HyperLink = null;
            this._reraCountRem.Left = 4.84F;
            this._reraCountRem.MultiLine = false;
            this._reraCountRem.Name = "_reraCountRem";
            this._reraCountRem.Style = "text-align: center; white-space: nowrap";
            this._reraCountRem.Text = "-";
            this._reraCountRem.Top = 1.103F;
            this._reraCountRem.Width = 0.7F;
            // 
            // _reraIndexRem
            // 
            this._reraIndexRem.Height = 0.1875F;
            this._reraIndexRem.HyperLink = null;
            this._reraIndexRem.Left = 5.54F;
            this._reraIndexRem.MultiLine = false;
            this._reraIndexRem.Name = "_reraIndexRem";
            this._reraIndexRem.Style = "text-align: center; white-space: nowrap";
            this._reraIndexRem.Text = "-";
            this._reraIndexRem.Top = 1.103F;
            this._reraIndexRem.Width = 0.7F;
            // 
            // _snoreCountSup
            // 
            this._snoreCountSup.Height = 0.1875F;
            this._snoreCountSup.HyperLink = null;
            this._snoreCountSup.Left = 3.44F;
            this._snoreCountSup.MultiLine = false;
            this._snoreCountSup.Name = "_snoreCountSup";
            this._snoreCountSup.Style = "text-align: center; white-space: nowrap";
            this._snoreCountSup.Text = "-";
            this._snoreCountSup.Top = 1.29F;
            this._snoreCountSup.Width = 0.7F;
            // 
            // _snoreIndexSup
            // 
            this._snoreIndexSup.Height = 0.1875F;
            this._snoreIndexSup.HyperLink = null;
            this._snoreIndexSup.Left = 4.14F;
            this._snoreIndexSup.MultiLine = false;
            this._snoreIndexSup.Name = "_snoreIndexSup";
            this._snoreIndexSup.Style = "text-align: center; white-space: nowrap";
            this._snoreIndexSup.Text = "-";
            this._snoreIndexSup.Top = 1.29F;
            this._snoreIndexSup.Width = 0.7F;
            // 
            // _snoreCountRem
            // 
            this._snoreCountRem.Height = 0.1875F;
            this._snoreCountRem.HyperLink = null;
            this._snoreCountRem.Left = 4.84F;
            this._snoreCountRem.MultiLine = false;
            this._snoreCountRem.Name = "_snoreCountRem";
            this._snoreCountRem.Style = "text-align: center; white-space: nowrap";
            this._snoreCountRem.Text = "-";
            this._snoreCountRem.Top = 1.29F;
            this._snoreCountRem.Width = 0.7F;
            // 
            // _snoreIndexRem
            // 
            this._snoreIndexRem.Height = 0.1875F;
            this._snoreIndexRem.HyperLink = null;
            this._snoreIndexRem.Left = 5.54F;
            this._snoreIndexRem.MultiLine = false;
            this._snoreIndexRem.Name = "_snoreIndexRem";
            this._snoreIndexRem.Style = "text-align: center; white-space: nowrap";
            this._snoreIndexRem.Text = "-";
            this._snoreIndexRem.Top = 1.29F;
            this._snoreIndexRem.Width = 0.7F;
            // 
            // _plmCountSup
            // 
            this._plmCountSup.Height = 0.1875F;
            this._plmCountSup.HyperLink = null;
            this._plmCountSup.Left = 3.44F;
            this._plmCountSup.MultiLine = false;
            this._plmCountSup.Name = "_plmCountSup";
            this._plmCountSup.Style = "text-align: center; white-space: nowrap";
            this._plmCountSup.Text = "-";
            this._plmCountSup.Top = 1.478F;
            this._plmCountSup.Width = 0.7F;
            // 
            // _plmIndexSup
            // 
            this._plmIndexSup.Height = 0.1875F;
            this._plmIndexSup.HyperLink = null;
            this._plmIndexSup.Left = 4.14F;
            this._plmIndexSup.MultiLine = false;
            this._plmIndexSup.Name = "_plmIndexSup";
            this._plmIndexSup.Style = "text-align: center; white-space: nowrap";
            this._plmIndexSup.Text = "-";
            this._plmIndexSup.Top = 1.478F;
            this._plmIndexSup.Width = 0.7F;
            // 
            // _plmCountRem
            // 
            this._plmCountRem.Height = 0.1875F;
            this._plmCountRem.HyperLink = null;
            this._plmCountRem.Left = 4.84F;
            this._plmCountRem.MultiLine = false;
            this._plmCountRem.Name = "_plmCountRem";
            this._plmCountRem.Style = "text-align: center; white-space: nowrap";
            this._plmCountRem.Text = "-";
            this._plmCountRem.Top = 1.478F;
            this._plmCountRem.Width = 0.7F;
            // 
            // _plmIndexRem
            // 
            this._plmIndexRem.Height = 0.1875F;
            this._plmIndexRem.HyperLink = null;
            this._plmIndexRem.Left = 5.54F;
            this._plmIndexRem.MultiLine = false;
            this._plmIndexRem.Name = "_plmIndexRem";
            this._plmIndexRem.Style = "text-align: center; white-space: nowrap";
            this._plmIndexRem.Text = "-";
            this._plmIndexRem.Top = 1.478F;
            this._plmIndexRem.Width = 0.7F;
            // 
            // _userDefCountSup
            // 
            this._userDefCountSup.Height = 0.1875F;
            this._userDefCountSup.HyperLink = null;
            this._userDefCountSup.Left = 3.44F;
            this._userDefCountSup.MultiLine = false;
            this._userDefCountSup.Name = "_userDefCountSup";
            this._userDefCountSup.Style = "text-align: center; white-space: nowrap";
            this._userDefCountSup.Text = "-";
            this._userDefCountSup.Top = 1.852F;
            this._userDefCountSup.Width = 0.7F;
            // 
            // _userDefIndexSup
            // 
            this._userDefIndexSup.Height = 0.1875F;
            this._userDefIndexSup.HyperLink = null;
            this._userDefIndexSup.Left = 4.14F;
            this._userDefIndexSup.MultiLine = false;
            this._userDefIndexSup.Name = "_userDefIndexSup";
            this._userDefIndexSup.Style = "text-align: center; white-space: nowrap";
            this._userDefIndexSup.Text = "-";
            this._userDefIndexSup.Top = 1.852F;
            this._userDefIndexSup.Width = 0.7F;
            // 
            // _userDefCountRem
            // 
            this._userDefCountRem.Height = 0.1875F;
            this._userDefCountRem.HyperLink = null;
            this._userDefCountRem.Left = 4.84F;
            this._userDefCountRem.MultiLine = false;
            this._userDefCountRem.Name = "_userDefCountRem";
            this._userDefCountRem.Style = "text-align: center; white-space: nowrap";
            this._userDefCountRem.Text = "-";
            this._userDefCountRem.Top = 1.852F;
            this._userDefCountRem.Width = 0.7F;
            // 
            // _userDefIndexRem
            // 
            this._userDefIndexRem.Height = 0.1875F;
            this._userDefIndexRem.HyperLink = null;
            this._userDefIndexRem.Left = 5.54F;
            this._userDefIndexRem.MultiLine = false;
            this._userDefIndexRem.Name = "_userDefIndexRem";
            this._userDefIndexRem.Style = "text-align: center; white-space: nowrap";
            this._userDefIndexRem.Text = "-";
            this._userDefIndexRem.Top = 1.852F;
            this._userDefIndexRem.Width = 0.7F;
            // 
            // _totalCountSup
            // 
            this._totalCountSup.Height = 0.1875F;
            this._totalCountSup.HyperLink = null;
            this._totalCountSup.Left = 3.44F;
            this._totalCountSup.MultiLine = false;
            this._totalCountSup.Name = "_totalCountSup";
            this._totalCountSup.Style = "text-align: center; white-space: nowrap";
            this._totalCountSup.Text = "-";
            this._totalCountSup.Top = 2.039F;
            this._totalCountSup.Width = 0.7F;
            // 
            // _totalIndexSup
            // 
            this._totalIndexSup.Height = 0.1875F;
            this._totalIndexSup.HyperLink = null;
            this._totalIndexSup.Left = 4.140001F;
            this._totalIndexSup.MultiLine = false;
            this._totalIndexSup.Name = "_totalIndexSup";
            this._totalIndexSup.Style = "text-align: center; white-space: nowrap";
            this._totalIndexSup.Text = "-";
            this._totalIndexSup.Top = 2.039F;
            this._totalIndexSup.Width = 0.7F;
            // 
            // _totalCountRem
            // 
            this._totalCountRem.Height = 0.1875F;
            this._totalCountRem.HyperLink = null;
            this._totalCountRem.Left = 4.84F;
            this._totalCountRem.MultiLine = false;
            this._totalCountRem.Name = "_totalCountRem";
            this._totalCountRem.Style = "text-align: center; white-space: nowrap";
            this._totalCountRem.Text = "-";
            this._totalCountRem.Top = 2.039F;
            this._totalCountRem.Width = 0.7F;
            // 
            // _totalIndexRem
            // 
            this._totalIndexRem.Height = 0.1875F;
            this._totalIndexRem.HyperLink = null;
            this._totalIndexRem.Left = 5.540001F;
            this._totalIndexRem.MultiLine = false;
            this._totalIndexRem.Name = "_totalIndexRem";
            this._totalIndexRem.Style = "text-align: center; white-space: nowrap";
            this._totalIndexRem.Text = "-";
            this._totalIndexRem.Top = 2.039F;
            this._totalIndexRem.Width = 0.7F;
            // 
            // line1
            // 
            this.line1.Height = 0F;
            this.line1.Left = 0.07999992F;
            this.line1.LineWeight = 1F;
            this.line1.Name = "line1";
            this.line1.Top = 0.541F;
            this.line1.Width = 6.16F;
            this.line1.X1 = 0.07999992F;
            this.line1.X2 = 6.24F;
            this.line1.Y1 = 0.541F;
            this.line1.Y2 = 0.541F;
            // 
            // label47
            // 
            this.label47.Height = 0.1875F;
            this.label47.HyperLink = null;
            this.label47.Left = 2.04F;
            this.label47.MultiLine = false;
            this.label47.Name = "label47";
            this.label47.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: center; ddo-char-set: 0";
            this.label47.Text = "All";
            this.label47.Top = 0.156F;
            this.label47.Width = 1.4F;
            // 
            // label48
            // 
            this.label48.Height = 0.1875F;
            this.label48.HyperLink = null;
            this.label48.Left = 3.44F;
            this.label48.MultiLine = false;
            this.label48.Name = "label48";
            this.label48.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: center; ddo-char-set: 0";
            this.label48.Text = "Supine";
            this.label48.Top = 0.156F;
            this.label48.Width = 1.4F;
            // 
            // label49
            // 
            this.label49.Height = 0.1875F;
            this.label49.HyperLink = null;
            this.label49.Left = 4.84F;
            this.label49.MultiLine = false;
            this.label49.Name = "label49";
            this.label49.Style = "background-color: WhiteSmoke; font-size: 9.75pt; font-weight: bold; text-align: center; ddo-char-set: 0";
            this.label49.Text = "REM";
            this.label49.Top = 0.156F;
            this.label49.Width = 1.4F;
            // 
            // line7
            // 
            this.line7.Height = 0.385F;
            this.line7.Left = 2.04F;
            this.line7.LineWeight = 1F;
            this.line7.Name = "line7";
            this.line7.Top = 0.156F;
            this.line7.Width = 0F;
            this.line7.X1 = 2.04F;
            this.line7.X2 = 2.04F;
            this.line7.Y1 = 0.541F;
            this.line7.Y2 = 0.156F;
            // 
            // line8
            // 
            this.line8.Height = 0F;
            this.line8.Left = 2.04F;
            this.line8.LineWeight = 1F;
            this.line8.Name = "line8";
            this.line8.Top = 0.156F;
            this.line8.Width = 4.2F;
            this.line8.X1 = 2.04F;
            this.line8.X2 = 6.24F;
            this.line8.Y1 = 0.156F;
            this.line8.Y2 = 0.156F;
            // 
            // label2
            // 
            this.label2.Height = 0.1875F;
            this.label2.HyperLink = null;
            this.label2.Left = 0.08000001F;
            this.label2.MultiLine = false;
            this.label2.Name = "label2";
            this.label2.Style = "white-space: nowrap";
            this.label2.Text = "Bruxism Arousal:";
            this.label2.Top = 1.665F;
            this.label2.Width = 1.96F;
            // 
            // _bruxismCount
            // 
            this._bruxismCount.Height = 0.1875F;
            this._bruxismCount.HyperLink = null;
            this._bruxismCount.Left = 2.04F;
            this._bruxismCount.MultiLine = false;
            this._bruxismCount.Name = "_bruxismCount";
            this._bruxismCount.Style = "text-align: center; white-space: nowrap";
            this._bruxismCount.Text = "-";
            this._bruxismCount.Top = 1.665F;
            this._bruxismCount.Width = 0.7F;
            // 
            // _bruxismIndex
            // 
            this._bruxismIndex.Height = 0.1875F;
            this._bruxismIndex.HyperLink = null;
            this._bruxismIndex.Left = 2.74F;
            this._bruxismIndex.MultiLine = false;
            this._bruxismIndex.Name = "_bruxismIndex";
            this._bruxismIndex.Style = "text-align: center; white-space: nowrap";
            this._bruxismIndex.Text = "-";
            this._bruxismIndex.Top = 1.665F;
            this._bruxismIndex.Width = 0.7F;
            // 
            // _bruxismCountSup
            // 
            this._bruxismCountSup.Height = 0.1875F;
            this._bruxismCountSup.HyperLink = null;
            this._bruxismCountSup.Left = 3.44F;
            this._bruxismCountSup.MultiLine = false;
            this._bruxismCountSup.Name = "_bruxismCountSup";
            this._bruxismCountSup.Style = "text-align: center; white-space: nowrap";
            this._bruxismCountSup.Text = "-";
            this._bruxismCountSup.Top = 1.665F;
            this._bruxismCountSup.Width = 0.7F;
            // 
            // _bruxismIndexSup
            // 
            this._bruxismIndexSup.Height = 0.1875F;
            this._bruxismIndexSup.HyperLink = null;
            this._bruxismIndexSup.Left = 4.140001F;
            this._bruxismIndexSup.MultiLine = false;
            this._bruxismIndexSup.Name = "_bruxismIndexSup";
            this._bruxismIndexSup.Style = "text-align: center; white-space: nowrap";
            this._bruxismIndexSup.Text = "-";
            this._bruxismIndexSup.Top = 1.665F;
            this._bruxismIndexSup.Width = 0.7F;
            // 
            // _bruxismCountRem
            // 
            this._bruxismCountRem.Height = 0.1875F;
            this._bruxismCountRem.HyperLink = null;
            this._bruxismCountRem.Left = 4.84F;
            this._bruxismCountRem.MultiLine = false;
            this._bruxismCountRem.Name = "_bruxismCountRem";
            this._bruxismCountRem.Style = "text-align: center; white-space: nowrap";
            this._bruxismCountRem.Text = "-";
            this._bruxismCountRem.Top = 1.665F;
            this._bruxismCountRem.Width = 0.7F;
            // 
            // _bruxismIndexRem
            // 
            this._bruxismIndexRem.Height = 0.1875F;
            this._bruxismIndexRem.HyperLink = null;
            this._bruxismIndexRem.Left = 5.540001F;
            this._bruxismIndexRem.MultiLine = false;
            this._bruxismIndexRem.Name = "_bruxismIndexRem";
            this._bruxismIndexRem.Style = "text-align: center; white-space: nowrap";
            this._bruxismIndexRem.Text = "-";
            this._bruxismIndexRem.Top = 1.665F;
            this._bruxismIndexRem.Width = 0.7F;
            // 
            // line5
            // 
            this.line5.Height = 1.696F;
            this.line5.Left = 2.74F;
            this.line5.LineWeight = 1F;
            this.line5.Name = "line5";
            this.line5.Top = 0.345F;
            this.line5.Width = 0F;
            this.line5.X1 = 2.74F;
            this.line5.X2 = 2.74F;
            this.line5.Y1 = 0.345F;
            this.line5.Y2 = 2.041F;
            // 
            // line2
            // 
            this.line2.Height = 1.885F;
            this.line2.Left = 3.44F;
            this.line2.LineWeight = 1F;
            this.line2.Name = "line2";
            this.line2.Top = 0.156F;
            this.line2.Width = 0F;
            this.line2.X1 = 3.44F;
            this.line2.X2 = 3.44F;
            this.line2.Y1 = 0.156F;
            this.line2.Y2 = 2.041F;
            // 
            // line3
            // 
            this.line3.Height = 1.696F;
            this.line3.Left = 4.14F;
            this.line3.LineWeight = 1F;
            this.line3.Name = "line3";
            this.line3.Top = 0.345F;
            this.line3.Width = 0F;
            this.line3.X1 = 4.14F;
            this.line3.X2 = 4.14F;
            this.line3.Y1 = 0.345F;
            this.line3.Y2 = 2.041F;
            // 
            // line4
            // 
            this.line4.Height = 1.883F;
            this.line4.Left = 4.84F;
            this.line4.LineWeight = 1F;
            this.line4.Name = "line4";
            this.line4.Top = 0.156F;
            this.line4.Width = 0F;
            this.line4.X1 = 4.84F;
            this.line4.X2 = 4.84F;
            this.line4.Y1 = 0.156F;
            this.line4.Y2 = 2.039F;
            // 
            // line6
            // 
            this.line6.Height = 1.696F;
            this.line6.Left = 5.54F;
            this.line6.LineWeight = 1F;
            this.line6.Name = "line6";
            this.line6.Top = 0.345F;
            this.line6.Width = 0F;
            this.line6.X1 = 5.54F;
            this.line6.X2 = 5.54F;
            this.line6.Y1 = 0.345F;
            this.line6.Y2 = 2.041F;
            // 
            // line9
            // 
            this.line9.Height = 1.883F;
            this.line9.Left = 6.24F;
            this.line9.LineWeight = 1F;
            this.line9.Name = "line9";
            this.line9.Top = 0.156F;
            this.line9.Width = 0F;
            this.line9.X1 = 6.24F;
            this.line9.X2 = 6.24F;
            this.line9.Y1 = 0.156F;
            this.line9.Y2 = 2.039F;
            // 
            // line10
            // 
            this.line10.Height = 0F;
            this.line10.Left = 0.08000001F;
            this.line10.LineWeight = 1F;
            this.line10.Name = "line10";
            this.line10.Top = 2.041F;
            this.line10.Width = 6.16F;
            this.line10.X1 = 0.08000001F;
            this.line10.X2 = 6.24F;
            this.line10.Y1 = 2.041F;
            this.line10.Y2 = 2.041F;
            // 
            // AasmArousalEvents
            // 
            this.MasterReport = false;
            this.PageSettings.PaperHeight = 11F;
            this.PageSettings.PaperWidth = 8.5F;
            this.PrintWidth = 6.406583F;
            this.Sections.Add(this.detail);
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-size: 10pt; color: Black", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold", "Heading1", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic", "Heading2", "Normal"));
            this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold", "Heading3", "Normal"));
            ((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._spontaneousCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._plmCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._spontaneousIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._plmIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._desatCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._snoreCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._desatIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._snoreIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._userDefCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._userDefIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._spontaneousCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._spontaneousIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._spontaneousCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._spontaneousIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ahIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._desatCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._desatIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._desatCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._desatIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._reraIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._snoreCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._snoreIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._snoreCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._snoreIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._plmCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._plmIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._plmCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._plmIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._userDefCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._userDefIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._userDefCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._userDefIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._totalIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label47)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label48)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label49)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._bruxismCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._bruxismIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._bruxismCountSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._bruxismIndexSup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._bruxismCountRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._bruxismIndexRem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion

        private DataDynamics.ActiveReports.Detail detail;
        private DataDynamics.ActiveReports.Label label1;
        private DataDynamics.ActiveReports.Label label3;
        private DataDynamics.ActiveReports.Label label4;
        private DataDynamics.ActiveReports.Label label6;
        private DataDynamics.ActiveReports.Label label7;
        private DataDynamics.ActiveReports.Label label8;
        private DataDynamics.ActiveReports.Label label9;
        private DataDynamics.ActiveReports.Label label10;
        private DataDynamics.ActiveReports.Label label11;
        private DataDynamics.ActiveReports.Label label13;
        private DataDynamics.ActiveReports.Label label15;
        private DataDynamics.ActiveReports.Label label16;
        private DataDynamics.ActiveReports.Label label17;
        private DataDynamics.ActiveReports.Label _spontaneousCount;
        private DataDynamics.ActiveReports.Label _plmCount;
        private DataDynamics.ActiveReports.Label _spontaneousIndex;
        private DataDynamics.ActiveReports.Label _plmIndex;
        private DataDynamics.ActiveReports.Label _ahCount;
        private DataDynamics.ActiveReports.Label _desatCount;
        private DataDynamics.ActiveReports.Label _snoreCount;
        private DataDynamics.ActiveReports.Label _reraCount;
        private DataDynamics.ActiveReports.Label _ahIndex;
        private DataDynamics.ActiveReports.Label _desatIndex;
        private DataDynamics.ActiveReports.Label _snoreIndex;
        private DataDynamics.ActiveReports.Label _reraIndex;
        private DataDynamics.ActiveReports.Label _totalCount;
        private DataDynamics.ActiveReports.Label label14;
        private DataDynamics.ActiveReports.Label _userDefCount;
        private DataDynamics.ActiveReports.Label _userDefIndex;
        private DataDynamics.ActiveReports.Label _totalIndex;
        private DataDynamics.ActiveReports.Label _spontaneousCountSup;
        private DataDynamics.ActiveReports.Label _spontaneousIndexSup;
        private DataDynamics.ActiveReports.Label _spontaneousCountRem;
        private DataDynamics.ActiveReports.Label _spontaneousIndexRem;
        private DataDynamics.ActiveReports.Label _ahCountSup;
        private DataDynamics.ActiveReports.Label _ahIndexSup;
        private DataDynamics.ActiveReports.Label _ahCountRem;
        private DataDynamics.ActiveReports.Label _ahIndexRem;
        private DataDynamics.ActiveReports.Label _desatCountSup;
        private DataDynamics.ActiveReports.Label _desatIndexSup;
        private DataDynamics.ActiveReports.Label _desatCountRem;
        private DataDynamics.ActiveReports.Label _desatIndexRem;
        private DataDynamics.ActiveReports.Label _reraCountSup;
        private DataDynamics.ActiveReports.Label _reraIndexSup;
        private DataDynamics.ActiveReports.Label _reraCountRem;
        private DataDynamics.ActiveReports.Label _reraIndexRem;
        private DataDynamics.ActiveReports.Label _snoreCountSup;
        private DataDynamics.ActiveReports.Label _snoreIndexSup;
        private DataDynamics.ActiveReports.Label _snoreCountRem;
        private DataDynamics.ActiveReports.Label _snoreIndexRem;
        private DataDynamics.ActiveReports.Label _plmCountSup;
        private DataDynamics.ActiveReports.Label _plmIndexSup;
        private DataDynamics.ActiveReports.Label _plmCountRem;
        private DataDynamics.ActiveReports.Label _plmIndexRem;
        private DataDynamics.ActiveReports.Label _userDefCountSup;
        private DataDynamics.ActiveReports.Label _userDefIndexSup;
        private DataDynamics.ActiveReports.Label _userDefCountRem;
        private DataDynamics.ActiveReports.Label _userDefIndexRem;
        private DataDynamics.ActiveReports.Label _totalCountSup;
        private DataDynamics.ActiveReports.Label _totalIndexSup;
        private DataDynamics.ActiveReports.Label _totalCountRem;
        private DataDynamics.ActiveReports.Label _totalIndexRem;
        private DataDynamics.ActiveReports.Line line1;
        private DataDynamics.ActiveReports.Label label47;
        private DataDynamics.ActiveReports.Label label48;
        private DataDynamics.ActiveReports.Label label49;
        private DataDynamics.ActiveReports.Line line7;
        private DataDynamics.ActiveReports.Line line8;
        private DataDynamics.ActiveReports.Label label2;
        private DataDynamics.ActiveReports.Label _bruxismCount;
        private DataDynamics.ActiveReports.Label _bruxismIndex;
        private DataDynamics.ActiveReports.Label _bruxismCountSup;
        private DataDynamics.ActiveReports.Label _bruxismIndexSup;
        private DataDynamics.ActiveReports.Label _bruxismCountRem;
        private DataDynamics.ActiveReports.Label _bruxismIndexRem;
        private DataDynamics.ActiveReports.Line line5;
        private DataDynamics.ActiveReports.Line line2;
        private DataDynamics.ActiveReports.Line line3;
        private DataDynamics.ActiveReports.Line line4;
        private DataDynamics.ActiveReports.Line line6;
        private DataDynamics.ActiveReports.Line line9;
        private DataDynamics.ActiveReports.Line line10;
    }
}
