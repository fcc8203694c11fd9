// Written from its callers: the part has no layout file (designer). In its plainest working form it creates
// the controls the part declares, lays them out in rows in the detail section and joins the section's Format and the
// report's ReportStart to the part, as OximetryReportPart.Designer.cs does.
namespace BraneRix.PSGReportParts
{
    partial class PulseOximetryReportPart
    {
        private void InitializeComponent()
        {
            this.detail = new DataDynamics.ActiveReports.Detail();
            this.label1 = new DataDynamics.ActiveReports.Label();
            this.label5 = new DataDynamics.ActiveReports.Label();
            this.label2 = new DataDynamics.ActiveReports.Label();
            this._odiTextBox = new DataDynamics.ActiveReports.TextBox();
            this._averageSpO2TextBox = new DataDynamics.ActiveReports.TextBox();
            this._averagePulseTextBox = new DataDynamics.ActiveReports.TextBox();
            this._desatLabel1 = new DataDynamics.ActiveReports.Label();
            this._desat90TextBox = new DataDynamics.ActiveReports.TextBox();
            this.picture1 = new DataDynamics.ActiveReports.Picture();
            this._heading = new DataDynamics.ActiveReports.TextBox();
            this.headingUnderline = new DataDynamics.ActiveReports.Line();
            this.textBox2 = new DataDynamics.ActiveReports.TextBox();
            this.picture2 = new DataDynamics.ActiveReports.Picture();
            this.line1 = new DataDynamics.ActiveReports.Line();
            this._odiSupineIndex = new DataDynamics.ActiveReports.TextBox();
            this._averageSpO2SupineTextBox = new DataDynamics.ActiveReports.TextBox();
            this._averagePulseSupineTextBox = new DataDynamics.ActiveReports.TextBox();
            this._desat90SupineTextBox = new DataDynamics.ActiveReports.TextBox();
            this._supineLabel = new DataDynamics.ActiveReports.Label();
            this.label12 = new DataDynamics.ActiveReports.Label();
            this.label3 = new DataDynamics.ActiveReports.Label();
            this.label9 = new DataDynamics.ActiveReports.Label();
            this.label15 = new DataDynamics.ActiveReports.Label();
            this.label16 = new DataDynamics.ActiveReports.Label();
            this.label17 = new DataDynamics.ActiveReports.Label();
            this.label18 = new DataDynamics.ActiveReports.Label();
            this._desatLabel2 = new DataDynamics.ActiveReports.Label();
            this._desat85TextBox = new DataDynamics.ActiveReports.TextBox();
            this._desat85SupineTextBox = new DataDynamics.ActiveReports.TextBox();
            this.label25 = new DataDynamics.ActiveReports.Label();
            this.label26 = new DataDynamics.ActiveReports.Label();
            this.label27 = new DataDynamics.ActiveReports.Label();
            this.label28 = new DataDynamics.ActiveReports.Label();
            this.label14 = new DataDynamics.ActiveReports.Label();
            this._desatCount = new DataDynamics.ActiveReports.TextBox();
            this._desatCountSupine = new DataDynamics.ActiveReports.TextBox();
            this._spo2Label1 = new DataDynamics.ActiveReports.Label();
            this._spO2Below90All = new DataDynamics.ActiveReports.TextBox();
            this._spO2Below90Supine = new DataDynamics.ActiveReports.TextBox();
            this._spo2Label2 = new DataDynamics.ActiveReports.Label();
            this._spO2Below85All = new DataDynamics.ActiveReports.TextBox();
            this._spO2Below85Supine = new DataDynamics.ActiveReports.TextBox();
            this.label32 = new DataDynamics.ActiveReports.Label();
            this.label33 = new DataDynamics.ActiveReports.Label();
            this.label34 = new DataDynamics.ActiveReports.Label();
            this.label35 = new DataDynamics.ActiveReports.Label();
            this.label4 = new DataDynamics.ActiveReports.Label();
            this.label6 = new DataDynamics.ActiveReports.Label();
            this.label7 = new DataDynamics.ActiveReports.Label();
            this._highestPulseTextBox = new DataDynamics.ActiveReports.TextBox();
            this._highestPulseSupineTextBox = new DataDynamics.ActiveReports.TextBox();
            this.label8 = new DataDynamics.ActiveReports.Label();
            this.label10 = new DataDynamics.ActiveReports.Label();
            this.label13 = new DataDynamics.ActiveReports.Label();
            this._lowestPulseTextBox = new DataDynamics.ActiveReports.TextBox();
            this._lowestPulseSupineTextBox = new DataDynamics.ActiveReports.TextBox();
            this.label19 = new DataDynamics.ActiveReports.Label();
            this.label20 = new DataDynamics.ActiveReports.Label();
            this.label21 = new DataDynamics.ActiveReports.Label();
            this._lowestSpO2TextBox = new DataDynamics.ActiveReports.TextBox();
            this._lowestSpO2SupineTextBox = new DataDynamics.ActiveReports.TextBox();
            this.label22 = new DataDynamics.ActiveReports.Label();
            this.label23 = new DataDynamics.ActiveReports.Label();
            this._pulseLabel2 = new DataDynamics.ActiveReports.Label();
            this._pulseTimeLT40 = new DataDynamics.ActiveReports.TextBox();
            this._pulseTimeLT40Supine = new DataDynamics.ActiveReports.TextBox();
            this._pulseLabel1 = new DataDynamics.ActiveReports.Label();
            this._pulseTimeGT100 = new DataDynamics.ActiveReports.TextBox();
            this._pulseTimeGT100Supine = new DataDynamics.ActiveReports.TextBox();
            this.label30 = new DataDynamics.ActiveReports.Label();
            this.label31 = new DataDynamics.ActiveReports.Label();
            this.label36 = new DataDynamics.ActiveReports.Label();
            this.label37 = new DataDynamics.ActiveReports.Label();
            this.label24 = new DataDynamics.ActiveReports.Label();
            this._averagePulseSDAll = new DataDynamics.ActiveReports.TextBox();
            this._averagePulseSDSupine = new DataDynamics.ActiveReports.TextBox();
            this.label29 = new DataDynamics.ActiveReports.Label();
            this.label38 = new DataDynamics.ActiveReports.Label();
            this._averageDesatDropLabel = new DataDynamics.ActiveReports.Label();
            this._averageDesatDropAll = new DataDynamics.ActiveReports.TextBox();
            this._averageDesatDropSupine = new DataDynamics.ActiveReports.TextBox();
            this._averageLowDesatLabel = new DataDynamics.ActiveReports.Label();
            this._averageLowDesatAll = new DataDynamics.ActiveReports.TextBox();
            this._averageLowDesatSupine = new DataDynamics.ActiveReports.TextBox();
            this.label40 = new DataDynamics.ActiveReports.Label();
            this.label41 = new DataDynamics.ActiveReports.Label();
            this.label42 = new DataDynamics.ActiveReports.Label();
            this.label43 = new DataDynamics.ActiveReports.Label();
            this.label11 = new DataDynamics.ActiveReports.Label();
            this.textBox1 = new DataDynamics.ActiveReports.TextBox();
            this.textBox3 = new DataDynamics.ActiveReports.TextBox();
            this.label39 = new DataDynamics.ActiveReports.Label();
            this.label44 = new DataDynamics.ActiveReports.Label();
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this.label1,
            this.label5,
            this.label2,
            this._odiTextBox,
            this._averageSpO2TextBox,
            this._averagePulseTextBox,
            this._desatLabel1,
            this._desat90TextBox,
            this.picture1,
            this._heading,
            this.headingUnderline,
            this.textBox2,
            this.picture2,
            this.line1,
            this._odiSupineIndex,
            this._averageSpO2SupineTextBox,
            this._averagePulseSupineTextBox,
            this._desat90SupineTextBox,
            this._supineLabel,
            this.label12,
            this.label3,
            this.label9,
            this.label15,
            this.label16,
            this.label17,
            this.label18,
            this._desatLabel2,
            this._desat85TextBox,
            this._desat85SupineTextBox,
            this.label25,
            this.label26,
            this.label27,
            this.label28,
            this.label14,
            this._desatCount,
            this._desatCountSupine,
            this._spo2Label1,
            this._spO2Below90All,
            this._spO2Below90Supine,
            this._spo2Label2,
            this._spO2Below85All,
            this._spO2Below85Supine,
            this.label32,
            this.label33,
            this.label34,
            this.label35,
            this.label4,
            this.label6,
            this.label7,
            this._highestPulseTextBox,
            this._highestPulseSupineTextBox,
            this.label8,
            this.label10,
            this.label13,
            this._lowestPulseTextBox,
            this._lowestPulseSupineTextBox,
            this.label19,
            this.label20,
            this.label21,
            this._lowestSpO2TextBox,
            this._lowestSpO2SupineTextBox,
            this.label22,
            this.label23,
            this._pulseLabel2,
            this._pulseTimeLT40,
            this._pulseTimeLT40Supine,
            this._pulseLabel1,
            this._pulseTimeGT100,
            this._pulseTimeGT100Supine,
            this.label30,
            this.label31,
            this.label36,
            this.label37,
            this.label24,
            this._averagePulseSDAll,
            this._averagePulseSDSupine,
            this.label29,
            this.label38,
            this._averageDesatDropLabel,
            this._averageDesatDropAll,
            this._averageDesatDropSupine,
            this._averageLowDesatLabel,
            this._averageLowDesatAll,
            this._averageLowDesatSupine,
            this.label40,
            this.label41,
            this.label42,
            this.label43,
            this.label11,
            this.textBox1,
            this.textBox3,
            this.label39,
            this.label44});
            this.label1.Name = "label1";
            this.label1.Left = 0.0F; this.label1.Top = 0.0F; this.label1.Width = 1.8F; this.label1.Height = 0.2F;
            this.label5.Name = "label5";
            this.label5.Left = 1.8F; this.label5.Top = 0.0F; this.label5.Width = 1.8F; this.label5.Height = 0.2F;
            this.label2.Name = "label2";
            this.label2.Left = 3.6F; this.label2.Top = 0.0F; this.label2.Width = 1.8F; this.label2.Height = 0.2F;
            this._odiTextBox.Name = "_odiTextBox";
            this._odiTextBox.Left = 5.4F; this._odiTextBox.Top = 0.0F; this._odiTextBox.Width = 1.8F; this._odiTextBox.Height = 0.2F;
            this._averageSpO2TextBox.Name = "_averageSpO2TextBox";
            this._averageSpO2TextBox.Left = 0.0F; this._averageSpO2TextBox.Top = 0.2F; this._averageSpO2TextBox.Width = 1.8F; this._averageSpO2TextBox.Height = 0.2F;
            this._averagePulseTextBox.Name = "_averagePulseTextBox";
            this._averagePulseTextBox.Left = 1.8F; this._averagePulseTextBox.Top = 0.2F; this._averagePulseTextBox.Width = 1.8F; this._averagePulseTextBox.Height = 0.2F;
            this._desatLabel1.Name = "_desatLabel1";
            this._desatLabel1.Left = 3.6F; this._desatLabel1.Top = 0.2F; this._desatLabel1.Width = 1.8F; this._desatLabel1.Height = 0.2F;
            this._desat90TextBox.Name = "_desat90TextBox";
            this._desat90TextBox.Left = 5.4F; this._desat90TextBox.Top = 0.2F; this._desat90TextBox.Width = 1.8F; this._desat90TextBox.Height = 0.2F;
            this.picture1.Name = "picture1";
            this.picture1.Left = 0.0F; this.picture1.Top = 0.4F; this.picture1.Width = 1.8F; this.picture1.Height = 0.2F;
            this._heading.Name = "_heading";
            this._heading.Left = 1.8F; this._heading.Top = 0.4F; this._heading.Width = 1.8F; this._heading.Height = 0.2F;
            this.headingUnderline.Name = "headingUnderline";
            this.headingUnderline.Left = 3.6F; this.headingUnderline.Top = 0.4F; this.headingUnderline.Width = 1.8F; this.headingUnderline.Height = 0.2F;
            this.textBox2.Name = "textBox2";
            this.textBox2.Left = 5.4F; this.textBox2.Top = 0.4F; this.textBox2.Width = 1.8F; this.textBox2.Height = 0.2F;
            this.picture2.Name = "picture2";
            this.picture2.Left = 0.0F; this.picture2.Top = 0.6F; this.picture2.Width = 1.8F; this.picture2.Height = 0.2F;
            this.line1.Name = "line1";
            this.line1.Left = 1.8F; this.line1.Top = 0.6F; this.line1.Width = 1.8F; this.line1.Height = 0.2F;
            this._odiSupineIndex.Name = "_odiSupineIndex";
            this._odiSupineIndex.Left = 3.6F; this._odiSupineIndex.Top = 0.6F; this._odiSupineIndex.Width = 1.8F; this._odiSupineIndex.Height = 0.2F;
            this._averageSpO2SupineTextBox.Name = "_averageSpO2SupineTextBox";
            this._averageSpO2SupineTextBox.Left = 5.4F; this._averageSpO2SupineTextBox.Top = 0.6F; this._averageSpO2SupineTextBox.Width = 1.8F; this._averageSpO2SupineTextBox.Height = 0.2F;
            this._averagePulseSupineTextBox.Name = "_averagePulseSupineTextBox";
            this._averagePulseSupineTextBox.Left = 0.0F; this._averagePulseSupineTextBox.Top = 0.8F; this._averagePulseSupineTextBox.Width = 1.8F; this._averagePulseSupineTextBox.Height = 0.2F;
            this._desat90SupineTextBox.Name = "_desat90SupineTextBox";
            this._desat90SupineTextBox.Left = 1.8F; this._desat90SupineTextBox.Top = 0.8F; this._desat90SupineTextBox.Width = 1.8F; this._desat90SupineTextBox.Height = 0.2F;
            this._supineLabel.Name = "_supineLabel";
            this._supineLabel.Left = 3.6F; this._supineLabel.Top = 0.8F; this._supineLabel.Width = 1.8F; this._supineLabel.Height = 0.2F;
            this.label12.Name = "label12";
            this.label12.Left = 5.4F; this.label12.Top = 0.8F; this.label12.Width = 1.8F; this.label12.Height = 0.2F;
            this.label3.Name = "label3";
            this.label3.Left = 0.0F; this.label3.Top = 1.0F; this.label3.Width = 1.8F; this.label3.Height = 0.2F;
            this.label9.Name = "label9";
            this.label9.Left = 1.8F; this.label9.Top = 1.0F; this.label9.Width = 1.8F; this.label9.Height = 0.2F;
            this.label15.Name = "label15";
            this.label15.Left = 3.6F; this.label15.Top = 1.0F; this.label15.Width = 1.8F; this.label15.Height = 0.2F;
            this.label16.Name = "label16";
            this.label16.Left = 5.4F; this.label16.Top = 1.0F; this.label16.Width = 1.8F; this.label16.Height = 0.2F;
            this.label17.Name = "label17";
            this.label17.Left = 0.0F; this.label17.Top = 1.2F; this.label17.Width = 1.8F; this.label17.Height = 0.2F;
            this.label18.Name = "label18";
            this.label18.Left = 1.8F; this.label18.Top = 1.2F; this.label18.Width = 1.8F; this.label18.Height = 0.2F;
            this._desatLabel2.Name = "_desatLabel2";
            this._desatLabel2.Left = 3.6F; this._desatLabel2.Top = 1.2F; this._desatLabel2.Width = 1.8F; this._desatLabel2.Height = 0.2F;
            this._desat85TextBox.Name = "_desat85TextBox";
            this._desat85TextBox.Left = 5.4F; this._desat85TextBox.Top = 1.2F; this._desat85TextBox.Width = 1.8F; this._desat85TextBox.Height = 0.2F;
            this._desat85SupineTextBox.Name = "_desat85SupineTextBox";
            this._desat85SupineTextBox.Left = 0.0F; this._desat85SupineTextBox.Top = 1.4F; this._desat85SupineTextBox.Width = 1.8F; this._desat85SupineTextBox.Height = 0.2F;
            this.label25.Name = "label25";
            this.label25.Left = 1.8F; this.label25.Top = 1.4F; this.label25.Width = 1.8F; this.label25.Height = 0.2F;
            this.label26.Name = "label26";
            this.label26.Left = 3.6F; this.label26.Top = 1.4F; this.label26.Width = 1.8F; this.label26.Height = 0.2F;
            this.label27.Name = "label27";
            this.label27.Left = 5.4F; this.label27.Top = 1.4F; this.label27.Width = 1.8F; this.label27.Height = 0.2F;
            this.label28.Name = "label28";
            this.label28.Left = 0.0F; this.label28.Top = 1.6F; this.label28.Width = 1.8F; this.label28.Height = 0.2F;
            this.label14.Name = "label14";
            this.label14.Left = 1.8F; this.label14.Top = 1.6F; this.label14.Width = 1.8F; this.label14.Height = 0.2F;
            this._desatCount.Name = "_desatCount";
            this._desatCount.Left = 3.6F; this._desatCount.Top = 1.6F; this._desatCount.Width = 1.8F; this._desatCount.Height = 0.2F;
            this._desatCountSupine.Name = "_desatCountSupine";
            this._desatCountSupine.Left = 5.4F; this._desatCountSupine.Top = 1.6F; this._desatCountSupine.Width = 1.8F; this._desatCountSupine.Height = 0.2F;
            this._spo2Label1.Name = "_spo2Label1";
            this._spo2Label1.Left = 0.0F; this._spo2Label1.Top = 1.8F; this._spo2Label1.Width = 1.8F; this._spo2Label1.Height = 0.2F;
            this._spO2Below90All.Name = "_spO2Below90All";
            this._spO2Below90All.Left = 1.8F; this._spO2Below90All.Top = 1.8F; this._spO2Below90All.Width = 1.8F; this._spO2Below90All.Height = 0.2F;
            this._spO2Below90Supine.Name = "_spO2Below90Supine";
            this._spO2Below90Supine.Left = 3.6F; this._spO2Below90Supine.Top = 1.8F; this._spO2Below90Supine.Width = 1.8F; this._spO2Below90Supine.Height = 0.2F;
            this._spo2Label2.Name = "_spo2Label2";
            this._spo2Label2.Left = 5.4F; this._spo2Label2.Top = 1.8F; this._spo2Label2.Width = 1.8F; this._spo2Label2.Height = 0.2F;
            this._spO2Below85All.Name = "_spO2Below85All";
            this._spO2Below85All.Left = 0.0F; this._spO2Below85All.Top = 2.0F; this._spO2Below85All.Width = 1.8F; this._spO2Below85All.Height = 0.2F;
            this._spO2Below85Supine.Name = "_spO2Below85Supine";
            this._spO2Below85Supine.Left = 1.8F; this._spO2Below85Supine.Top = 2.0F; this._spO2Below85Supine.Width = 1.8F; this._spO2Below85Supine.Height = 0.2F;
            this.label32.Name = "label32";
            this.label32.Left = 3.6F; this.label32.Top = 2.0F; this.label32.Width = 1.8F; this.label32.Height = 0.2F;
            this.label33.Name = "label33";
            this.label33.Left = 5.4F; this.label33.Top = 2.0F; this.label33.Width = 1.8F; this.label33.Height = 0.2F;
            this.label34.Name = "label34";
            this.label34.Left = 0.0F; this.label34.Top = 2.2F; this.label34.Width = 1.8F; this.label34.Height = 0.2F;
            this.label35.Name = "label35";
            this.label35.Left = 1.8F; this.label35.Top = 2.2F; this.label35.Width = 1.8F; this.label35.Height = 0.2F;
            this.label4.Name = "label4";
            this.label4.Left = 3.6F; this.label4.Top = 2.2F; this.label4.Width = 1.8F; this.label4.Height = 0.2F;
            this.label6.Name = "label6";
            this.label6.Left = 5.4F; this.label6.Top = 2.2F; this.label6.Width = 1.8F; this.label6.Height = 0.2F;
            this.label7.Name = "label7";
            this.label7.Left = 0.0F; this.label7.Top = 2.4F; this.label7.Width = 1.8F; this.label7.Height = 0.2F;
            this._highestPulseTextBox.Name = "_highestPulseTextBox";
            this._highestPulseTextBox.Left = 1.8F; this._highestPulseTextBox.Top = 2.4F; this._highestPulseTextBox.Width = 1.8F; this._highestPulseTextBox.Height = 0.2F;
            this._highestPulseSupineTextBox.Name = "_highestPulseSupineTextBox";
            this._highestPulseSupineTextBox.Left = 3.6F; this._highestPulseSupineTextBox.Top = 2.4F; this._highestPulseSupineTextBox.Width = 1.8F; this._highestPulseSupineTextBox.Height = 0.2F;
            this.label8.Name = "label8";
            this.label8.Left = 5.4F; this.label8.Top = 2.4F; this.label8.Width = 1.8F; this.label8.Height = 0.2F;
            this.label10.Name = "label10";
            this.label10.Left = 0.0F; this.label10.Top = 2.6F; this.label10.Width = 1.8F; this.label10.Height = 0.2F;
            this.label13.Name = "label13";
            this.label13.Left = 1.8F; this.label13.Top = 2.6F; this.label13.Width = 1.8F; this.label13.Height = 0.2F;
            this._lowestPulseTextBox.Name = "_lowestPulseTextBox";
            this._lowestPulseTextBox.Left = 3.6F; this._lowestPulseTextBox.Top = 2.6F; this._lowestPulseTextBox.Width = 1.8F; this._lowestPulseTextBox.Height = 0.2F;
            this._lowestPulseSupineTextBox.Name = "_lowestPulseSupineTextBox";
            this._lowestPulseSupineTextBox.Left = 5.4F; this._lowestPulseSupineTextBox.Top = 2.6F; this._lowestPulseSupineTextBox.Width = 1.8F; this._lowestPulseSupineTextBox.Height = 0.2F;
            this.label19.Name = "label19";
            this.label19.Left = 0.0F; this.label19.Top = 2.8F; this.label19.Width = 1.8F; this.label19.Height = 0.2F;
            this.label20.Name = "label20";
            this.label20.Left = 1.8F; this.label20.Top = 2.8F; this.label20.Width = 1.8F; this.label20.Height = 0.2F;
            this.label21.Name = "label21";
            this.label21.Left = 3.6F; this.label21.Top = 2.8F; this.label21.Width = 1.8F; this.label21.Height = 0.2F;
            this._lowestSpO2TextBox.Name = "_lowestSpO2TextBox";
            this._lowestSpO2TextBox.Left = 5.4F; this._lowestSpO2TextBox.Top = 2.8F; this._lowestSpO2TextBox.Width = 1.8F; this._lowestSpO2TextBox.Height = 0.2F;
            this._lowestSpO2SupineTextBox.Name = "_lowestSpO2SupineTextBox";
            this._lowestSpO2SupineTextBox.Left = 0.0F; this._lowestSpO2SupineTextBox.Top = 3.0F; this._lowestSpO2SupineTextBox.Width = 1.8F; this._lowestSpO2SupineTextBox.Height = 0.2F;
            this.label22.Name = "label22";
            this.label22.Left = 1.8F; this.label22.Top = 3.0F; this.label22.Width = 1.8F; this.label22.Height = 0.2F;
            this.label23.Name = "label23";
            this.label23.Left = 3.6F; this.label23.Top = 3.0F; this.label23.Width = 1.8F; this.label23.Height = 0.2F;
            this._pulseLabel2.Name = "_pulseLabel2";
            this._pulseLabel2.Left = 5.4F; this._pulseLabel2.Top = 3.0F; this._pulseLabel2.Width = 1.8F; this._pulseLabel2.Height = 0.2F;
            this._pulseTimeLT40.Name = "_pulseTimeLT40";
            this._pulseTimeLT40.Left = 0.0F; this._pulseTimeLT40.Top = 3.2F; this._pulseTimeLT40.Width = 1.8F; this._pulseTimeLT40.Height = 0.2F;
            this._pulseTimeLT40Supine.Name = "_pulseTimeLT40Supine";
            this._pulseTimeLT40Supine.Left = 1.8F; this._pulseTimeLT40Supine.Top = 3.2F; this._pulseTimeLT40Supine.Width = 1.8F; this._pulseTimeLT40Supine.Height = 0.2F;
            this._pulseLabel1.Name = "_pulseLabel1";
            this._pulseLabel1.Left = 3.6F; this._pulseLabel1.Top = 3.2F; this._pulseLabel1.Width = 1.8F; this._pulseLabel1.Height = 0.2F;
            this._pulseTimeGT100.Name = "_pulseTimeGT100";
            this._pulseTimeGT100.Left = 5.4F; this._pulseTimeGT100.Top = 3.2F; this._pulseTimeGT100.Width = 1.8F; this._pulseTimeGT100.Height = 0.2F;
            this._pulseTimeGT100Supine.Name = "_pulseTimeGT100Supine";
            this._pulseTimeGT100Supine.Left = 0.0F; this._pulseTimeGT100Supine.Top = 3.4F; this._pulseTimeGT100Supine.Width = 1.8F; this._pulseTimeGT100Supine.Height = 0.2F;
            this.label30.Name = "label30";
            this.label30.Left = 1.8F; this.label30.Top = 3.4F; this.label30.Width = 1.8F; this.label30.Height = 0.2F;
            this.label31.Name = "label31";
            this.label31.Left = 3.6F; this.label31.Top = 3.4F; this.label31.Width = 1.8F; this.label31.Height = 0.2F;
            this.label36.Name = "label36";
            this.label36.Left = 5.4F; this.label36.Top = 3.4F; this.label36.Width = 1.8F; this.label36.Height = 0.2F;
            this.label37.Name = "label37";
            this.label37.Left = 0.0F; this.label37.Top = 3.6F; this.label37.Width = 1.8F; this.label37.Height = 0.2F;
            this.label24.Name = "label24";
            this.label24.Left = 1.8F; this.label24.Top = 3.6F; this.label24.Width = 1.8F; this.label24.Height = 0.2F;
            this._averagePulseSDAll.Name = "_averagePulseSDAll";
            this._averagePulseSDAll.Left = 3.6F; this._averagePulseSDAll.Top = 3.6F; this._averagePulseSDAll.Width = 1.8F; this._averagePulseSDAll.Height = 0.2F;
            this._averagePulseSDSupine.Name = "_averagePulseSDSupine";
            this._averagePulseSDSupine.Left = 5.4F; this._averagePulseSDSupine.Top = 3.6F; this._averagePulseSDSupine.Width = 1.8F; this._averagePulseSDSupine.Height = 0.2F;
            this.label29.Name = "label29";
            this.label29.Left = 0.0F; this.label29.Top = 3.8F; this.label29.Width = 1.8F; this.label29.Height = 0.2F;
            this.label38.Name = "label38";
            this.label38.Left = 1.8F; this.label38.Top = 3.8F; this.label38.Width = 1.8F; this.label38.Height = 0.2F;
            this._averageDesatDropLabel.Name = "_averageDesatDropLabel";
            this._averageDesatDropLabel.Left = 3.6F; this._averageDesatDropLabel.Top = 3.8F; this._averageDesatDropLabel.Width = 1.8F; this._averageDesatDropLabel.Height = 0.2F;
            this._averageDesatDropAll.Name = "_averageDesatDropAll";
            this._averageDesatDropAll.Left = 5.4F; this._averageDesatDropAll.Top = 3.8F; this._averageDesatDropAll.Width = 1.8F; this._averageDesatDropAll.Height = 0.2F;
            this._averageDesatDropSupine.Name = "_averageDesatDropSupine";
            this._averageDesatDropSupine.Left = 0.0F; this._averageDesatDropSupine.Top = 4.0F; this._averageDesatDropSupine.Width = 1.8F; this._averageDesatDropSupine.Height = 0.2F;
            this._averageLowDesatLabel.Name = "_averageLowDesatLabel";
            this._averageLowDesatLabel.Left = 1.8F; this._averageLowDesatLabel.Top = 4.0F; this._averageLowDesatLabel.Width = 1.8F; this._averageLowDesatLabel.Height = 0.2F;
            this._averageLowDesatAll.Name = "_averageLowDesatAll";
            this._averageLowDesatAll.Left = 3.6F; this._averageLowDesatAll.Top = 4.0F; this._averageLowDesatAll.Width = 1.8F; this._averageLowDesatAll.Height = 0.2F;
            this._averageLowDesatSupine.Name = "_averageLowDesatSupine";
            this._averageLowDesatSupine.Left = 5.4F; this._averageLowDesatSupine.Top = 4.0F; this._averageLowDesatSupine.Width = 1.8F; this._averageLowDesatSupine.Height = 0.2F;
            this.label40.Name = "label40";
            this.label40.Left = 0.0F; this.label40.Top = 4.2F; this.label40.Width = 1.8F; this.label40.Height = 0.2F;
            this.label41.Name = "label41";
            this.label41.Left = 1.8F; this.label41.Top = 4.2F; this.label41.Width = 1.8F; this.label41.Height = 0.2F;
            this.label42.Name = "label42";
            this.label42.Left = 3.6F; this.label42.Top = 4.2F; this.label42.Width = 1.8F; this.label42.Height = 0.2F;
            this.label43.Name = "label43";
            this.label43.Left = 5.4F; this.label43.Top = 4.2F; this.label43.Width = 1.8F; this.label43.Height = 0.2F;
            this.label11.Name = "label11";
            this.label11.Left = 0.0F; this.label11.Top = 4.4F; this.label11.Width = 1.8F; this.label11.Height = 0.2F;
            this.textBox1.Name = "textBox1";
            this.textBox1.Left = 1.8F; this.textBox1.Top = 4.4F; this.textBox1.Width = 1.8F; this.textBox1.Height = 0.2F;
            this.textBox3.Name = "textBox3";
            this.textBox3.Left = 3.6F; this.textBox3.Top = 4.4F; this.textBox3.Width = 1.8F; this.textBox3.Height = 0.2F;
            this.label39.Name = "label39";
            this.label39.Left = 5.4F; this.label39.Top = 4.4F; this.label39.Width = 1.8F; this.label39.Height = 0.2F;
            this.label44.Name = "label44";
            this.label44.Left = 0.0F; this.label44.Top = 4.6F; this.label44.Width = 1.8F; this.label44.Height = 0.2F;
            this.detail.Name = "detail";
            this.detail.Height = 4.8F;
            this.detail.Format += new System.EventHandler(this.detail_Format);
            this.ReportStart += new System.EventHandler(this.PulseOximetryReportPart_ReportStart);
            this.PrintWidth = 7.2F;
            this.Sections.Add(this.detail);
        }
    }
}
