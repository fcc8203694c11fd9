// Written from its callers: the part has no layout file (designer). In its plainest working form it creates
// the controls the part declares, lays them out in rows in the detail section and joins the section's Format to the
// part; the duration chart gets the two series (apneas, hypopneas) the part fills.
namespace BraneRix.PSGReportParts
{
    partial class RespiratoryReportPart
    {

        private void InitializeComponent()
        {
            this.detail = new DataDynamics.ActiveReports.Detail();
            this.label1 = new DataDynamics.ActiveReports.Label();
            this.label2 = new DataDynamics.ActiveReports.Label();
            this.label3 = new DataDynamics.ActiveReports.Label();
            this.label4 = new DataDynamics.ActiveReports.Label();
            this.label5 = new DataDynamics.ActiveReports.Label();
            this.label6 = new DataDynamics.ActiveReports.Label();
            this.label7 = new DataDynamics.ActiveReports.Label();
            this.label8 = new DataDynamics.ActiveReports.Label();
            this.label9 = new DataDynamics.ActiveReports.Label();
            this.label10 = new DataDynamics.ActiveReports.Label();
            this.label11 = new DataDynamics.ActiveReports.Label();
            this.label12 = new DataDynamics.ActiveReports.Label();
            this.label13 = new DataDynamics.ActiveReports.Label();
            this.label14 = new DataDynamics.ActiveReports.Label();
            this.label17 = new DataDynamics.ActiveReports.Label();
            this._lastNameLabel = new DataDynamics.ActiveReports.Label();
            this._firstNameLabel = new DataDynamics.ActiveReports.Label();
            this._dobLabel = new DataDynamics.ActiveReports.Label();
            this._heightLabel = new DataDynamics.ActiveReports.Label();
            this._weightLabel = new DataDynamics.ActiveReports.Label();
            this._ageLabel = new DataDynamics.ActiveReports.Label();
            this._bmiLabel = new DataDynamics.ActiveReports.Label();
            this._info1Label = new DataDynamics.ActiveReports.Label();
            this._caseRecordedOnLabel = new DataDynamics.ActiveReports.Label();
            this._idNumberLabel = new DataDynamics.ActiveReports.Label();
            this._info2Label = new DataDynamics.ActiveReports.Label();
            this.label18 = new DataDynamics.ActiveReports.Label();
            this.label19 = new DataDynamics.ActiveReports.Label();
            this.label20 = new DataDynamics.ActiveReports.Label();
            this.label21 = new DataDynamics.ActiveReports.Label();
            this.label22 = new DataDynamics.ActiveReports.Label();
            this.label23 = new DataDynamics.ActiveReports.Label();
            this._totalEventsA = new DataDynamics.ActiveReports.Label();
            this.label25 = new DataDynamics.ActiveReports.Label();
            this._timeInEventsA = new DataDynamics.ActiveReports.Label();
            this._averageEventDurationA = new DataDynamics.ActiveReports.Label();
            this._indexA = new DataDynamics.ActiveReports.Label();
            this._adjustedIndexA = new DataDynamics.ActiveReports.Label();
            this._longestEventA = new DataDynamics.ActiveReports.Label();
            this._totalEventsOMC = new DataDynamics.ActiveReports.Label();
            this.label32 = new DataDynamics.ActiveReports.Label();
            this._timeInEventsOMC = new DataDynamics.ActiveReports.Label();
            this._averageEventDurationOMC = new DataDynamics.ActiveReports.Label();
            this._indexOMC = new DataDynamics.ActiveReports.Label();
            this._adjustedIndexOMC = new DataDynamics.ActiveReports.Label();
            this._longestEventOMC = new DataDynamics.ActiveReports.Label();
            this._totalEventsH = new DataDynamics.ActiveReports.Label();
            this.label39 = new DataDynamics.ActiveReports.Label();
            this._timeInEventsH = new DataDynamics.ActiveReports.Label();
            this._averageEventDurationH = new DataDynamics.ActiveReports.Label();
            this._indexH = new DataDynamics.ActiveReports.Label();
            this._adjustedIndexH = new DataDynamics.ActiveReports.Label();
            this._longestEventH = new DataDynamics.ActiveReports.Label();
            this._totalEventsAH = new DataDynamics.ActiveReports.Label();
            this.label46 = new DataDynamics.ActiveReports.Label();
            this._timeInEventsAH = new DataDynamics.ActiveReports.Label();
            this._averageEventDurationAH = new DataDynamics.ActiveReports.Label();
            this._indexAH = new DataDynamics.ActiveReports.Label();
            this._adjustedIndexAH = new DataDynamics.ActiveReports.Label();
            this._longestEventAH = new DataDynamics.ActiveReports.Label();
            this._countASupine = new DataDynamics.ActiveReports.Label();
            this._countAProne = new DataDynamics.ActiveReports.Label();
            this._countALeft = new DataDynamics.ActiveReports.Label();
            this._countARight = new DataDynamics.ActiveReports.Label();
            this._countOMCSupine = new DataDynamics.ActiveReports.Label();
            this._countOMCProne = new DataDynamics.ActiveReports.Label();
            this._countOMCLeft = new DataDynamics.ActiveReports.Label();
            this._countOMCRight = new DataDynamics.ActiveReports.Label();
            this._countHSupine = new DataDynamics.ActiveReports.Label();
            this.label94 = new DataDynamics.ActiveReports.Label();
            this._countHProne = new DataDynamics.ActiveReports.Label();
            this._countHLeft = new DataDynamics.ActiveReports.Label();
            this._countHRight = new DataDynamics.ActiveReports.Label();
            this._countAHSupine = new DataDynamics.ActiveReports.Label();
            this.label101 = new DataDynamics.ActiveReports.Label();
            this._countAHProne = new DataDynamics.ActiveReports.Label();
            this._countAHLeft = new DataDynamics.ActiveReports.Label();
            this._countAHRight = new DataDynamics.ActiveReports.Label();
            this.label84 = new DataDynamics.ActiveReports.Label();
            this.label85 = new DataDynamics.ActiveReports.Label();
            this._indexAHSupine = new DataDynamics.ActiveReports.Label();
            this._indexAHProne = new DataDynamics.ActiveReports.Label();
            this._indexAHLeft = new DataDynamics.ActiveReports.Label();
            this._indexAHRight = new DataDynamics.ActiveReports.Label();
            this.label105 = new DataDynamics.ActiveReports.Label();
            this.label106 = new DataDynamics.ActiveReports.Label();
            this.label112 = new DataDynamics.ActiveReports.Label();
            this.label113 = new DataDynamics.ActiveReports.Label();
            this.shape1 = new DataDynamics.ActiveReports.Shape();
            this.shape2 = new DataDynamics.ActiveReports.Shape();
            this.label24 = new DataDynamics.ActiveReports.Label();
            this._artifactualA = new DataDynamics.ActiveReports.Label();
            this._artifactualH = new DataDynamics.ActiveReports.Label();
            this._artifactualAH = new DataDynamics.ActiveReports.Label();
            this._artifactualOMC = new DataDynamics.ActiveReports.Label();
            this.label16 = new DataDynamics.ActiveReports.Label();
            this.label26 = new DataDynamics.ActiveReports.Label();
            this.label27 = new DataDynamics.ActiveReports.Label();
            this.label28 = new DataDynamics.ActiveReports.Label();
            this.label30 = new DataDynamics.ActiveReports.Label();
            this.chartControl1 = new DataDynamics.ActiveReports.ChartControl();
            this._companyNameLabel = new DataDynamics.ActiveReports.Label();
            this.line1 = new DataDynamics.ActiveReports.Line();
            this.chartControl1.Series.AddRange(new DataDynamics.ActiveReports.Chart.Series[] { new DataDynamics.ActiveReports.Chart.Series(), new DataDynamics.ActiveReports.Chart.Series() });
            this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this.label1,
            this.label2,
            this.label3,
            this.label4,
            this.label5,
            this.label6,
            this.label7,
            this.label8,
            this.label9,
            this.label10,
            this.label11,
            this.label12,
            this.label13,
            this.label14,
            this.label17,
            this._lastNameLabel,
            this._firstNameLabel,
            this._dobLabel,
            this._heightLabel,
            this._weightLabel,
            this._ageLabel,
            this._bmiLabel,
            this._info1Label,
            this._caseRecordedOnLabel,
            this._idNumberLabel,
            this._info2Label,
            this.label18,
            this.label19,
            this.label20,
            this.label21,
            this.label22,
            this.label23,
            this._totalEventsA,
            this.label25,
            this._timeInEventsA,
            this._averageEventDurationA,
            this._indexA,
            this._adjustedIndexA,
            this._longestEventA,
            this._totalEventsOMC,
            this.label32,
            this._timeInEventsOMC,
            this._averageEventDurationOMC,
            this._indexOMC,
            this._adjustedIndexOMC,
            this._longestEventOMC,
            this._totalEventsH,
            this.label39,
            this._timeInEventsH,
            this._averageEventDurationH,
            this._indexH,
            this._adjustedIndexH,
            this._longestEventH,
            this._totalEventsAH,
            this.label46,
            this._timeInEventsAH,
            this._averageEventDurationAH,
            this._indexAH,
            this._adjustedIndexAH,
            this._longestEventAH,
            this._countASupine,
            this._countAProne,
            this._countALeft,
            this._countARight,
            this._countOMCSupine,
            this._countOMCProne,
            this._countOMCLeft,
            this._countOMCRight,
            this._countHSupine,
            this.label94,
            this._countHProne,
            this._countHLeft,
            this._countHRight,
            this._countAHSupine,
            this.label101,
            this._countAHProne,
            this._countAHLeft,
            this._countAHRight,
            this.label84,
            this.label85,
            this._indexAHSupine,
            this._indexAHProne,
            this._indexAHLeft,
            this._indexAHRight,
            this.label105,
            this.label106,
            this.label112,
            this.label113,
            this.shape1,
            this.shape2,
            this.label24,
            this._artifactualA,
            this._artifactualH,
            this._artifactualAH,
            this._artifactualOMC,
            this.label16,
            this.label26,
            this.label27,
            this.label28,
            this.label30,
            this.chartControl1,
            this._companyNameLabel,
            this.line1});
            this.label1.Name = "label1";
            this.label1.Left = 0.0F; this.label1.Top = 0.0F; this.label1.Width = 1.8F; this.label1.Height = 0.2F;
            this.label2.Name = "label2";
            this.label2.Left = 1.8F; this.label2.Top = 0.0F; this.label2.Width = 1.8F; this.label2.Height = 0.2F;
            this.label3.Name = "label3";
            this.label3.Left = 3.6F; this.label3.Top = 0.0F; this.label3.Width = 1.8F; this.label3.Height = 0.2F;
            this.label4.Name = "label4";
            this.label4.Left = 5.4F; this.label4.Top = 0.0F; this.label4.Width = 1.8F; this.label4.Height = 0.2F;
            this.label5.Name = "label5";
            this.label5.Left = 0.0F; this.label5.Top = 0.2F; this.label5.Width = 1.8F; this.label5.Height = 0.2F;
            this.label6.Name = "label6";
            this.label6.Left = 1.8F; this.label6.Top = 0.2F; this.label6.Width = 1.8F; this.label6.Height = 0.2F;
            this.label7.Name = "label7";
            this.label7.Left = 3.6F; this.label7.Top = 0.2F; this.label7.Width = 1.8F; this.label7.Height = 0.2F;
            this.label8.Name = "label8";
            this.label8.Left = 5.4F; this.label8.Top = 0.2F; this.label8.Width = 1.8F; this.label8.Height = 0.2F;
            this.label9.Name = "label9";
            this.label9.Left = 0.0F; this.label9.Top = 0.4F; this.label9.Width = 1.8F; this.label9.Height = 0.2F;
            this.label10.Name = "label10";
            this.label10.Left = 1.8F; this.label10.Top = 0.4F; this.label10.Width = 1.8F; this.label10.Height = 0.2F;
            this.label11.Name = "label11";
            this.label11.Left = 3.6F; this.label11.Top = 0.4F; this.label11.Width = 1.8F; this.label11.Height = 0.2F;
            this.label12.Name = "label12";
            this.label12.Left = 5.4F; this.label12.Top = 0.4F; this.label12.Width = 1.8F; this.label12.Height = 0.2F;
            this.label13.Name = "label13";
            this.label13.Left = 0.0F; this.label13.Top = 0.6F; this.label13.Width = 1.8F; this.label13.Height = 0.2F;
            this.label14.Name = "label14";
            this.label14.Left = 1.8F; this.label14.Top = 0.6F; this.label14.Width = 1.8F; this.label14.Height = 0.2F;
            this.label17.Name = "label17";
            this.label17.Left = 3.6F; this.label17.Top = 0.6F; this.label17.Width = 1.8F; this.label17.Height = 0.2F;
            this._lastNameLabel.Name = "_lastNameLabel";
            this._lastNameLabel.Left = 5.4F; this._lastNameLabel.Top = 0.6F; this._lastNameLabel.Width = 1.8F; this._lastNameLabel.Height = 0.2F;
            this._firstNameLabel.Name = "_firstNameLabel";
            this._firstNameLabel.Left = 0.0F; this._firstNameLabel.Top = 0.8F; this._firstNameLabel.Width = 1.8F; this._firstNameLabel.Height = 0.2F;
            this._dobLabel.Name = "_dobLabel";
            this._dobLabel.Left = 1.8F; this._dobLabel.Top = 0.8F; this._dobLabel.Width = 1.8F; this._dobLabel.Height = 0.2F;
            this._heightLabel.Name = "_heightLabel";
            this._heightLabel.Left = 3.6F; this._heightLabel.Top = 0.8F; this._heightLabel.Width = 1.8F; this._heightLabel.Height = 0.2F;
            this._weightLabel.Name = "_weightLabel";
            this._weightLabel.Left = 5.4F; this._weightLabel.Top = 0.8F; this._weightLabel.Width = 1.8F; this._weightLabel.Height = 0.2F;
            this._ageLabel.Name = "_ageLabel";
            this._ageLabel.Left = 0.0F; this._ageLabel.Top = 1.0F; this._ageLabel.Width = 1.8F; this._ageLabel.Height = 0.2F;
            this._bmiLabel.Name = "_bmiLabel";
            this._bmiLabel.Left = 1.8F; this._bmiLabel.Top = 1.0F; this._bmiLabel.Width = 1.8F; this._bmiLabel.Height = 0.2F;
            this._info1Label.Name = "_info1Label";
            this._info1Label.Left = 3.6F; this._info1Label.Top = 1.0F; this._info1Label.Width = 1.8F; this._info1Label.Height = 0.2F;
            this._caseRecordedOnLabel.Name = "_caseRecordedOnLabel";
            this._caseRecordedOnLabel.Left = 5.4F; this._caseRecordedOnLabel.Top = 1.0F; this._caseRecordedOnLabel.Width = 1.8F; this._caseRecordedOnLabel.Height = 0.2F;
            this._idNumberLabel.Name = "_idNumberLabel";
            this._idNumberLabel.Left = 0.0F; this._idNumberLabel.Top = 1.2F; this._idNumberLabel.Width = 1.8F; this._idNumberLabel.Height = 0.2F;
            this._info2Label.Name = "_info2Label";
            this._info2Label.Left = 1.8F; this._info2Label.Top = 1.2F; this._info2Label.Width = 1.8F; this._info2Label.Height = 0.2F;
            this.label18.Name = "label18";
            this.label18.Left = 3.6F; this.label18.Top = 1.2F; this.label18.Width = 1.8F; this.label18.Height = 0.2F;
            this.label19.Name = "label19";
            this.label19.Left = 5.4F; this.label19.Top = 1.2F; this.label19.Width = 1.8F; this.label19.Height = 0.2F;
            this.label20.Name = "label20";
            this.label20.Left = 0.0F; this.label20.Top = 1.4F; this.label20.Width = 1.8F; this.label20.Height = 0.2F;
            this.label21.Name = "label21";
            this.label21.Left = 1.8F; this.label21.Top = 1.4F; this.label21.Width = 1.8F; this.label21.Height = 0.2F;
            this.label22.Name = "label22";
            this.label22.Left = 3.6F; this.label22.Top = 1.4F; this.label22.Width = 1.8F; this.label22.Height = 0.2F;
            this.label23.Name = "label23";
            this.label23.Left = 5.4F; this.label23.Top = 1.4F; this.label23.Width = 1.8F; this.label23.Height = 0.2F;
            this._totalEventsA.Name = "_totalEventsA";
            this._totalEventsA.Left = 0.0F; this._totalEventsA.Top = 1.6F; this._totalEventsA.Width = 1.8F; this._totalEventsA.Height = 0.2F;
            this.label25.Name = "label25";
            this.label25.Left = 1.8F; this.label25.Top = 1.6F; this.label25.Width = 1.8F; this.label25.Height = 0.2F;
            this._timeInEventsA.Name = "_timeInEventsA";
            this._timeInEventsA.Left = 3.6F; this._timeInEventsA.Top = 1.6F; this._timeInEventsA.Width = 1.8F; this._timeInEventsA.Height = 0.2F;
            this._averageEventDurationA.Name = "_averageEventDurationA";
            this._averageEventDurationA.Left = 5.4F; this._averageEventDurationA.Top = 1.6F; this._averageEventDurationA.Width = 1.8F; this._averageEventDurationA.Height = 0.2F;
            this._indexA.Name = "_indexA";
            this._indexA.Left = 0.0F; this._indexA.Top = 1.8F; this._indexA.Width = 1.8F; this._indexA.Height = 0.2F;
            this._adjustedIndexA.Name = "_adjustedIndexA";
            this._adjustedIndexA.Left = 1.8F; this._adjustedIndexA.Top = 1.8F; this._adjustedIndexA.Width = 1.8F; this._adjustedIndexA.Height = 0.2F;
            this._longestEventA.Name = "_longestEventA";
            this._longestEventA.Left = 3.6F; this._longestEventA.Top = 1.8F; this._longestEventA.Width = 1.8F; this._longestEventA.Height = 0.2F;
            this._totalEventsOMC.Name = "_totalEventsOMC";
            this._totalEventsOMC.Left = 5.4F; this._totalEventsOMC.Top = 1.8F; this._totalEventsOMC.Width = 1.8F; this._totalEventsOMC.Height = 0.2F;
            this.label32.Name = "label32";
            this.label32.Left = 0.0F; this.label32.Top = 2.0F; this.label32.Width = 1.8F; this.label32.Height = 0.2F;
            this._timeInEventsOMC.Name = "_timeInEventsOMC";
            this._timeInEventsOMC.Left = 1.8F; this._timeInEventsOMC.Top = 2.0F; this._timeInEventsOMC.Width = 1.8F; this._timeInEventsOMC.Height = 0.2F;
            this._averageEventDurationOMC.Name = "_averageEventDurationOMC";
            this._averageEventDurationOMC.Left = 3.6F; this._averageEventDurationOMC.Top = 2.0F; this._averageEventDurationOMC.Width = 1.8F; this._averageEventDurationOMC.Height = 0.2F;
            this._indexOMC.Name = "_indexOMC";
            this._indexOMC.Left = 5.4F; this._indexOMC.Top = 2.0F; this._indexOMC.Width = 1.8F; this._indexOMC.Height = 0.2F;
            this._adjustedIndexOMC.Name = "_adjustedIndexOMC";
            this._adjustedIndexOMC.Left = 0.0F; this._adjustedIndexOMC.Top = 2.2F; this._adjustedIndexOMC.Width = 1.8F; this._adjustedIndexOMC.Height = 0.2F;
            this._longestEventOMC.Name = "_longestEventOMC";
            this._longestEventOMC.Left = 1.8F; this._longestEventOMC.Top = 2.2F; this._longestEventOMC.Width = 1.8F; this._longestEventOMC.Height = 0.2F;
            this._totalEventsH.Name = "_totalEventsH";
            this._totalEventsH.Left = 3.6F; this._totalEventsH.Top = 2.2F; this._totalEventsH.Width = 1.8F; this._totalEventsH.Height = 0.2F;
            this.label39.Name = "label39";
            this.label39.Left = 5.4F; this.label39.Top = 2.2F; this.label39.Width = 1.8F; this.label39.Height = 0.2F;
            this._timeInEventsH.Name = "_timeInEventsH";
            this._timeInEventsH.Left = 0.0F; this._timeInEventsH.Top = 2.4F; this._timeInEventsH.Width = 1.8F; this._timeInEventsH.Height = 0.2F;
            this._averageEventDurationH.Name = "_averageEventDurationH";
            this._averageEventDurationH.Left = 1.8F; this._averageEventDurationH.Top = 2.4F; this._averageEventDurationH.Width = 1.8F; this._averageEventDurationH.Height = 0.2F;
            this._indexH.Name = "_indexH";
            this._indexH.Left = 3.6F; this._indexH.Top = 2.4F; this._indexH.Width = 1.8F; this._indexH.Height = 0.2F;
            this._adjustedIndexH.Name = "_adjustedIndexH";
            this._adjustedIndexH.Left = 5.4F; this._adjustedIndexH.Top = 2.4F; this._adjustedIndexH.Width = 1.8F; this._adjustedIndexH.Height = 0.2F;
            this._longestEventH.Name = "_longestEventH";
            this._longestEventH.Left = 0.0F; this._longestEventH.Top = 2.6F; this._longestEventH.Width = 1.8F; this._longestEventH.Height = 0.2F;
            this._totalEventsAH.Name = "_totalEventsAH";
            this._totalEventsAH.Left = 1.8F; this._totalEventsAH.Top = 2.6F; this._totalEventsAH.Width = 1.8F; this._totalEventsAH.Height = 0.2F;
            this.label46.Name = "label46";
            this.label46.Left = 3.6F; this.label46.Top = 2.6F; this.label46.Width = 1.8F; this.label46.Height = 0.2F;
            this._timeInEventsAH.Name = "_timeInEventsAH";
            this._timeInEventsAH.Left = 5.4F; this._timeInEventsAH.Top = 2.6F; this._timeInEventsAH.Width = 1.8F; this._timeInEventsAH.Height = 0.2F;
            this._averageEventDurationAH.Name = "_averageEventDurationAH";
            this._averageEventDurationAH.Left = 0.0F; this._averageEventDurationAH.Top = 2.8F; this._averageEventDurationAH.Width = 1.8F; this._averageEventDurationAH.Height = 0.2F;
            this._indexAH.Name = "_indexAH";
            this._indexAH.Left = 1.8F; this._indexAH.Top = 2.8F; this._indexAH.Width = 1.8F; this._indexAH.Height = 0.2F;
            this._adjustedIndexAH.Name = "_adjustedIndexAH";
            this._adjustedIndexAH.Left = 3.6F; this._adjustedIndexAH.Top = 2.8F; this._adjustedIndexAH.Width = 1.8F; this._adjustedIndexAH.Height = 0.2F;
            this._longestEventAH.Name = "_longestEventAH";
            this._longestEventAH.Left = 5.4F; this._longestEventAH.Top = 2.8F; this._longestEventAH.Width = 1.8F; this._longestEventAH.Height = 0.2F;
            this._countASupine.Name = "_countASupine";
            this._countASupine.Left = 0.0F; this._countASupine.Top = 3.0F; this._countASupine.Width = 1.8F; this._countASupine.Height = 0.2F;
            this._countAProne.Name = "_countAProne";
            this._countAProne.Left = 1.8F; this._countAProne.Top = 3.0F; this._countAProne.Width = 1.8F; this._countAProne.Height = 0.2F;
            this._countALeft.Name = "_countALeft";
            this._countALeft.Left = 3.6F; this._countALeft.Top = 3.0F; this._countALeft.Width = 1.8F; this._countALeft.Height = 0.2F;
            this._countARight.Name = "_countARight";
            this._countARight.Left = 5.4F; this._countARight.Top = 3.0F; this._countARight.Width = 1.8F; this._countARight.Height = 0.2F;
            this._countOMCSupine.Name = "_countOMCSupine";
            this._countOMCSupine.Left = 0.0F; this._countOMCSupine.Top = 3.2F; this._countOMCSupine.Width = 1.8F; this._countOMCSupine.Height = 0.2F;
            this._countOMCProne.Name = "_countOMCProne";
            this._countOMCProne.Left = 1.8F; this._countOMCProne.Top = 3.2F; this._countOMCProne.Width = 1.8F; this._countOMCProne.Height = 0.2F;
            this._countOMCLeft.Name = "_countOMCLeft";
            this._countOMCLeft.Left = 3.6F; this._countOMCLeft.Top = 3.2F; this._countOMCLeft.Width = 1.8F; this._countOMCLeft.Height = 0.2F;
            this._countOMCRight.Name = "_countOMCRight";
            this._countOMCRight.Left = 5.4F; this._countOMCRight.Top = 3.2F; this._countOMCRight.Width = 1.8F; this._countOMCRight.Height = 0.2F;
            this._countHSupine.Name = "_countHSupine";
            this._countHSupine.Left = 0.0F; this._countHSupine.Top = 3.4F; this._countHSupine.Width = 1.8F; this._countHSupine.Height = 0.2F;
            this.label94.Name = "label94";
            this.label94.Left = 1.8F; this.label94.Top = 3.4F; this.label94.Width = 1.8F; this.label94.Height = 0.2F;
            this._countHProne.Name = "_countHProne";
            this._countHProne.Left = 3.6F; this._countHProne.Top = 3.4F; this._countHProne.Width = 1.8F; this._countHProne.Height = 0.2F;
            this._countHLeft.Name = "_countHLeft";
            this._countHLeft.Left = 5.4F; this._countHLeft.Top = 3.4F; this._countHLeft.Width = 1.8F; this._countHLeft.Height = 0.2F;
            this._countHRight.Name = "_countHRight";
            this._countHRight.Left = 0.0F; this._countHRight.Top = 3.6F; this._countHRight.Width = 1.8F; this._countHRight.Height = 0.2F;
            this._countAHSupine.Name = "_countAHSupine";
            this._countAHSupine.Left = 1.8F; this._countAHSupine.Top = 3.6F; this._countAHSupine.Width = 1.8F; this._countAHSupine.Height = 0.2F;
            this.label101.Name = "label101";
            this.label101.Left = 3.6F; this.label101.Top = 3.6F; this.label101.Width = 1.8F; this.label101.Height = 0.2F;
            this._countAHProne.Name = "_countAHProne";
            this._countAHProne.Left = 5.4F; this._countAHProne.Top = 3.6F; this._countAHProne.Width = 1.8F; this._countAHProne.Height = 0.2F;
            this._countAHLeft.Name = "_countAHLeft";
            this._countAHLeft.Left = 0.0F; this._countAHLeft.Top = 3.8F; this._countAHLeft.Width = 1.8F; this._countAHLeft.Height = 0.2F;
            this._countAHRight.Name = "_countAHRight";
            this._countAHRight.Left = 1.8F; this._countAHRight.Top = 3.8F; this._countAHRight.Width = 1.8F; this._countAHRight.Height = 0.2F;
            this.label84.Name = "label84";
            this.label84.Left = 3.6F; this.label84.Top = 3.8F; this.label84.Width = 1.8F; this.label84.Height = 0.2F;
            this.label85.Name = "label85";
            this.label85.Left = 5.4F; this.label85.Top = 3.8F; this.label85.Width = 1.8F; this.label85.Height = 0.2F;
            this._indexAHSupine.Name = "_indexAHSupine";
            this._indexAHSupine.Left = 0.0F; this._indexAHSupine.Top = 4.0F; this._indexAHSupine.Width = 1.8F; this._indexAHSupine.Height = 0.2F;
            this._indexAHProne.Name = "_indexAHProne";
            this._indexAHProne.Left = 1.8F; this._indexAHProne.Top = 4.0F; this._indexAHProne.Width = 1.8F; this._indexAHProne.Height = 0.2F;
            this._indexAHLeft.Name = "_indexAHLeft";
            this._indexAHLeft.Left = 3.6F; this._indexAHLeft.Top = 4.0F; this._indexAHLeft.Width = 1.8F; this._indexAHLeft.Height = 0.2F;
            this._indexAHRight.Name = "_indexAHRight";
            this._indexAHRight.Left = 5.4F; this._indexAHRight.Top = 4.0F; this._indexAHRight.Width = 1.8F; this._indexAHRight.Height = 0.2F;
            this.label105.Name = "label105";
            this.label105.Left = 0.0F; this.label105.Top = 4.2F; this.label105.Width = 1.8F; this.label105.Height = 0.2F;
            this.label106.Name = "label106";
            this.label106.Left = 1.8F; this.label106.Top = 4.2F; this.label106.Width = 1.8F; this.label106.Height = 0.2F;
            this.label112.Name = "label112";
            this.label112.Left = 3.6F; this.label112.Top = 4.2F; this.label112.Width = 1.8F; this.label112.Height = 0.2F;
            this.label113.Name = "label113";
            this.label113.Left = 5.4F; this.label113.Top = 4.2F; this.label113.Width = 1.8F; this.label113.Height = 0.2F;
            this.shape1.Name = "shape1";
            this.shape1.Left = 0.0F; this.shape1.Top = 4.4F; this.shape1.Width = 1.8F; this.shape1.Height = 0.2F;
            this.shape2.Name = "shape2";
            this.shape2.Left = 1.8F; this.shape2.Top = 4.4F; this.shape2.Width = 1.8F; this.shape2.Height = 0.2F;
            this.label24.Name = "label24";
            this.label24.Left = 3.6F; this.label24.Top = 4.4F; this.label24.Width = 1.8F; this.label24.Height = 0.2F;
            this._artifactualA.Name = "_artifactualA";
            this._artifactualA.Left = 5.4F; this._artifactualA.Top = 4.4F; this._artifactualA.Width = 1.8F; this._artifactualA.Height = 0.2F;
            this._artifactualH.Name = "_artifactualH";
            this._artifactualH.Left = 0.0F; this._artifactualH.Top = 4.6F; this._artifactualH.Width = 1.8F; this._artifactualH.Height = 0.2F;
            this._artifactualAH.Name = "_artifactualAH";
            this._artifactualAH.Left = 1.8F; this._artifactualAH.Top = 4.6F; this._artifactualAH.Width = 1.8F; this._artifactualAH.Height = 0.2F;
            this._artifactualOMC.Name = "_artifactualOMC";
            this._artifactualOMC.Left = 3.6F; this._artifactualOMC.Top = 4.6F; this._artifactualOMC.Width = 1.8F; this._artifactualOMC.Height = 0.2F;
            this.label16.Name = "label16";
            this.label16.Left = 5.4F; this.label16.Top = 4.6F; this.label16.Width = 1.8F; this.label16.Height = 0.2F;
            this.label26.Name = "label26";
            this.label26.Left = 0.0F; this.label26.Top = 4.8F; this.label26.Width = 1.8F; this.label26.Height = 0.2F;
            this.label27.Name = "label27";
            this.label27.Left = 1.8F; this.label27.Top = 4.8F; this.label27.Width = 1.8F; this.label27.Height = 0.2F;
            this.label28.Name = "label28";
            this.label28.Left = 3.6F; this.label28.Top = 4.8F; this.label28.Width = 1.8F; this.label28.Height = 0.2F;
            this.label30.Name = "label30";
            this.label30.Left = 5.4F; this.label30.Top = 4.8F; this.label30.Width = 1.8F; this.label30.Height = 0.2F;
            this.chartControl1.Name = "chartControl1";
            this.chartControl1.Left = 0.0F; this.chartControl1.Top = 5.0F; this.chartControl1.Width = 1.8F; this.chartControl1.Height = 0.2F;
            this._companyNameLabel.Name = "_companyNameLabel";
            this._companyNameLabel.Left = 1.8F; this._companyNameLabel.Top = 5.0F; this._companyNameLabel.Width = 1.8F; this._companyNameLabel.Height = 0.2F;
            this.line1.Name = "line1";
            this.line1.Left = 3.6F; this.line1.Top = 5.0F; this.line1.Width = 1.8F; this.line1.Height = 0.2F;
            this.detail.Name = "detail";
            this.detail.Height = 5.2F;
            this.detail.Format += new System.EventHandler(this.detail_Format);
            this.PrintWidth = 7.2F;
            this.Sections.Add(this.detail);
        }
    }
}
