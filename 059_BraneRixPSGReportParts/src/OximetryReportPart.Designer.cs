// Written from its callers: the part has no layout file (designer). In its plainest working form it creates
// the controls the part declares, lays them out in rows in the detail section and joins the section's Format to the part.
namespace BraneRix.PSGReportParts
{
    partial class OximetryReportPart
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
            this._totalEventsDesat = new DataDynamics.ActiveReports.Label();
            this.label39 = new DataDynamics.ActiveReports.Label();
            this._timeInEventsDesats = new DataDynamics.ActiveReports.Label();
            this._averageEventDurationDesat = new DataDynamics.ActiveReports.Label();
            this._indexDesats = new DataDynamics.ActiveReports.Label();
            this._adjustedIndexDesats = new DataDynamics.ActiveReports.Label();
            this._longestEventDesats = new DataDynamics.ActiveReports.Label();
            this._totalEventsHeart = new DataDynamics.ActiveReports.Label();
            this.label53 = new DataDynamics.ActiveReports.Label();
            this._timeInEventsHeart = new DataDynamics.ActiveReports.Label();
            this._averageEventDurationHeart = new DataDynamics.ActiveReports.Label();
            this._indexHeart = new DataDynamics.ActiveReports.Label();
            this._adjustedIndexHeart = new DataDynamics.ActiveReports.Label();
            this._longestEventHeart = new DataDynamics.ActiveReports.Label();
            this.label73 = new DataDynamics.ActiveReports.Label();
            this.label74 = new DataDynamics.ActiveReports.Label();
            this.label75 = new DataDynamics.ActiveReports.Label();
            this.label76 = new DataDynamics.ActiveReports.Label();
            this.label77 = new DataDynamics.ActiveReports.Label();
            this.label78 = new DataDynamics.ActiveReports.Label();
            this._oximetryAverageLowO2 = new DataDynamics.ActiveReports.Label();
            this._oximetryEventsLT90 = new DataDynamics.ActiveReports.Label();
            this._oximetryAverageLow02LT90 = new DataDynamics.ActiveReports.Label();
            this._oximetryTimeBelow90 = new DataDynamics.ActiveReports.Label();
            this._oximetryBasalO2 = new DataDynamics.ActiveReports.Label();
            this._oximetryMinimumO2 = new DataDynamics.ActiveReports.Label();
            this.label24 = new DataDynamics.ActiveReports.Label();
            this._artifactualDesats = new DataDynamics.ActiveReports.Label();
            this._artifactualHeart = new DataDynamics.ActiveReports.Label();
            this.shape2 = new DataDynamics.ActiveReports.Shape();
            this.shape1 = new DataDynamics.ActiveReports.Shape();
            this.line1 = new DataDynamics.ActiveReports.Line();
            this.line2 = new DataDynamics.ActiveReports.Line();
            this.label15 = new DataDynamics.ActiveReports.Label();
            this.label16 = new DataDynamics.ActiveReports.Label();
            this.label25 = new DataDynamics.ActiveReports.Label();
            this.label26 = new DataDynamics.ActiveReports.Label();
            this._events100to95 = new DataDynamics.ActiveReports.Label();
            this._events95to90 = new DataDynamics.ActiveReports.Label();
            this._events90to85 = new DataDynamics.ActiveReports.Label();
            this._events85to80 = new DataDynamics.ActiveReports.Label();
            this._events80to75 = new DataDynamics.ActiveReports.Label();
            this.label32 = new DataDynamics.ActiveReports.Label();
            this.label33 = new DataDynamics.ActiveReports.Label();
            this.label34 = new DataDynamics.ActiveReports.Label();
            this.label35 = new DataDynamics.ActiveReports.Label();
            this.label36 = new DataDynamics.ActiveReports.Label();
            this.label37 = new DataDynamics.ActiveReports.Label();
            this.label38 = new DataDynamics.ActiveReports.Label();
            this.label40 = new DataDynamics.ActiveReports.Label();
            this.label41 = new DataDynamics.ActiveReports.Label();
            this.label42 = new DataDynamics.ActiveReports.Label();
            this._percentTime100 = new DataDynamics.ActiveReports.Label();
            this._percentTime95 = new DataDynamics.ActiveReports.Label();
            this._percentTime90 = new DataDynamics.ActiveReports.Label();
            this._percentTime85 = new DataDynamics.ActiveReports.Label();
            this._percentTime80 = new DataDynamics.ActiveReports.Label();
            this._companyNameLabel = new DataDynamics.ActiveReports.Label();
            this.line3 = new DataDynamics.ActiveReports.Line();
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
            this._totalEventsDesat,
            this.label39,
            this._timeInEventsDesats,
            this._averageEventDurationDesat,
            this._indexDesats,
            this._adjustedIndexDesats,
            this._longestEventDesats,
            this._totalEventsHeart,
            this.label53,
            this._timeInEventsHeart,
            this._averageEventDurationHeart,
            this._indexHeart,
            this._adjustedIndexHeart,
            this._longestEventHeart,
            this.label73,
            this.label74,
            this.label75,
            this.label76,
            this.label77,
            this.label78,
            this._oximetryAverageLowO2,
            this._oximetryEventsLT90,
            this._oximetryAverageLow02LT90,
            this._oximetryTimeBelow90,
            this._oximetryBasalO2,
            this._oximetryMinimumO2,
            this.label24,
            this._artifactualDesats,
            this._artifactualHeart,
            this.shape2,
            this.shape1,
            this.line1,
            this.line2,
            this.label15,
            this.label16,
            this.label25,
            this.label26,
            this._events100to95,
            this._events95to90,
            this._events90to85,
            this._events85to80,
            this._events80to75,
            this.label32,
            this.label33,
            this.label34,
            this.label35,
            this.label36,
            this.label37,
            this.label38,
            this.label40,
            this.label41,
            this.label42,
            this._percentTime100,
            this._percentTime95,
            this._percentTime90,
            this._percentTime85,
            this._percentTime80,
            this._companyNameLabel,
            this.line3});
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
            this._totalEventsDesat.Name = "_totalEventsDesat";
            this._totalEventsDesat.Left = 0.0F; this._totalEventsDesat.Top = 1.6F; this._totalEventsDesat.Width = 1.8F; this._totalEventsDesat.Height = 0.2F;
            this.label39.Name = "label39";
            this.label39.Left = 1.8F; this.label39.Top = 1.6F; this.label39.Width = 1.8F; this.label39.Height = 0.2F;
            this._timeInEventsDesats.Name = "_timeInEventsDesats";
            this._timeInEventsDesats.Left = 3.6F; this._timeInEventsDesats.Top = 1.6F; this._timeInEventsDesats.Width = 1.8F; this._timeInEventsDesats.Height = 0.2F;
            this._averageEventDurationDesat.Name = "_averageEventDurationDesat";
            this._averageEventDurationDesat.Left = 5.4F; this._averageEventDurationDesat.Top = 1.6F; this._averageEventDurationDesat.Width = 1.8F; this._averageEventDurationDesat.Height = 0.2F;
            this._indexDesats.Name = "_indexDesats";
            this._indexDesats.Left = 0.0F; this._indexDesats.Top = 1.8F; this._indexDesats.Width = 1.8F; this._indexDesats.Height = 0.2F;
            this._adjustedIndexDesats.Name = "_adjustedIndexDesats";
            this._adjustedIndexDesats.Left = 1.8F; this._adjustedIndexDesats.Top = 1.8F; this._adjustedIndexDesats.Width = 1.8F; this._adjustedIndexDesats.Height = 0.2F;
            this._longestEventDesats.Name = "_longestEventDesats";
            this._longestEventDesats.Left = 3.6F; this._longestEventDesats.Top = 1.8F; this._longestEventDesats.Width = 1.8F; this._longestEventDesats.Height = 0.2F;
            this._totalEventsHeart.Name = "_totalEventsHeart";
            this._totalEventsHeart.Left = 5.4F; this._totalEventsHeart.Top = 1.8F; this._totalEventsHeart.Width = 1.8F; this._totalEventsHeart.Height = 0.2F;
            this.label53.Name = "label53";
            this.label53.Left = 0.0F; this.label53.Top = 2.0F; this.label53.Width = 1.8F; this.label53.Height = 0.2F;
            this._timeInEventsHeart.Name = "_timeInEventsHeart";
            this._timeInEventsHeart.Left = 1.8F; this._timeInEventsHeart.Top = 2.0F; this._timeInEventsHeart.Width = 1.8F; this._timeInEventsHeart.Height = 0.2F;
            this._averageEventDurationHeart.Name = "_averageEventDurationHeart";
            this._averageEventDurationHeart.Left = 3.6F; this._averageEventDurationHeart.Top = 2.0F; this._averageEventDurationHeart.Width = 1.8F; this._averageEventDurationHeart.Height = 0.2F;
            this._indexHeart.Name = "_indexHeart";
            this._indexHeart.Left = 5.4F; this._indexHeart.Top = 2.0F; this._indexHeart.Width = 1.8F; this._indexHeart.Height = 0.2F;
            this._adjustedIndexHeart.Name = "_adjustedIndexHeart";
            this._adjustedIndexHeart.Left = 0.0F; this._adjustedIndexHeart.Top = 2.2F; this._adjustedIndexHeart.Width = 1.8F; this._adjustedIndexHeart.Height = 0.2F;
            this._longestEventHeart.Name = "_longestEventHeart";
            this._longestEventHeart.Left = 1.8F; this._longestEventHeart.Top = 2.2F; this._longestEventHeart.Width = 1.8F; this._longestEventHeart.Height = 0.2F;
            this.label73.Name = "label73";
            this.label73.Left = 3.6F; this.label73.Top = 2.2F; this.label73.Width = 1.8F; this.label73.Height = 0.2F;
            this.label74.Name = "label74";
            this.label74.Left = 5.4F; this.label74.Top = 2.2F; this.label74.Width = 1.8F; this.label74.Height = 0.2F;
            this.label75.Name = "label75";
            this.label75.Left = 0.0F; this.label75.Top = 2.4F; this.label75.Width = 1.8F; this.label75.Height = 0.2F;
            this.label76.Name = "label76";
            this.label76.Left = 1.8F; this.label76.Top = 2.4F; this.label76.Width = 1.8F; this.label76.Height = 0.2F;
            this.label77.Name = "label77";
            this.label77.Left = 3.6F; this.label77.Top = 2.4F; this.label77.Width = 1.8F; this.label77.Height = 0.2F;
            this.label78.Name = "label78";
            this.label78.Left = 5.4F; this.label78.Top = 2.4F; this.label78.Width = 1.8F; this.label78.Height = 0.2F;
            this._oximetryAverageLowO2.Name = "_oximetryAverageLowO2";
            this._oximetryAverageLowO2.Left = 0.0F; this._oximetryAverageLowO2.Top = 2.6F; this._oximetryAverageLowO2.Width = 1.8F; this._oximetryAverageLowO2.Height = 0.2F;
            this._oximetryEventsLT90.Name = "_oximetryEventsLT90";
            this._oximetryEventsLT90.Left = 1.8F; this._oximetryEventsLT90.Top = 2.6F; this._oximetryEventsLT90.Width = 1.8F; this._oximetryEventsLT90.Height = 0.2F;
            this._oximetryAverageLow02LT90.Name = "_oximetryAverageLow02LT90";
            this._oximetryAverageLow02LT90.Left = 3.6F; this._oximetryAverageLow02LT90.Top = 2.6F; this._oximetryAverageLow02LT90.Width = 1.8F; this._oximetryAverageLow02LT90.Height = 0.2F;
            this._oximetryTimeBelow90.Name = "_oximetryTimeBelow90";
            this._oximetryTimeBelow90.Left = 5.4F; this._oximetryTimeBelow90.Top = 2.6F; this._oximetryTimeBelow90.Width = 1.8F; this._oximetryTimeBelow90.Height = 0.2F;
            this._oximetryBasalO2.Name = "_oximetryBasalO2";
            this._oximetryBasalO2.Left = 0.0F; this._oximetryBasalO2.Top = 2.8F; this._oximetryBasalO2.Width = 1.8F; this._oximetryBasalO2.Height = 0.2F;
            this._oximetryMinimumO2.Name = "_oximetryMinimumO2";
            this._oximetryMinimumO2.Left = 1.8F; this._oximetryMinimumO2.Top = 2.8F; this._oximetryMinimumO2.Width = 1.8F; this._oximetryMinimumO2.Height = 0.2F;
            this.label24.Name = "label24";
            this.label24.Left = 3.6F; this.label24.Top = 2.8F; this.label24.Width = 1.8F; this.label24.Height = 0.2F;
            this._artifactualDesats.Name = "_artifactualDesats";
            this._artifactualDesats.Left = 5.4F; this._artifactualDesats.Top = 2.8F; this._artifactualDesats.Width = 1.8F; this._artifactualDesats.Height = 0.2F;
            this._artifactualHeart.Name = "_artifactualHeart";
            this._artifactualHeart.Left = 0.0F; this._artifactualHeart.Top = 3.0F; this._artifactualHeart.Width = 1.8F; this._artifactualHeart.Height = 0.2F;
            this.shape2.Name = "shape2";
            this.shape2.Left = 1.8F; this.shape2.Top = 3.0F; this.shape2.Width = 1.8F; this.shape2.Height = 0.2F;
            this.shape1.Name = "shape1";
            this.shape1.Left = 3.6F; this.shape1.Top = 3.0F; this.shape1.Width = 1.8F; this.shape1.Height = 0.2F;
            this.line1.Name = "line1";
            this.line1.Left = 5.4F; this.line1.Top = 3.0F; this.line1.Width = 1.8F; this.line1.Height = 0.2F;
            this.line2.Name = "line2";
            this.line2.Left = 0.0F; this.line2.Top = 3.2F; this.line2.Width = 1.8F; this.line2.Height = 0.2F;
            this.label15.Name = "label15";
            this.label15.Left = 1.8F; this.label15.Top = 3.2F; this.label15.Width = 1.8F; this.label15.Height = 0.2F;
            this.label16.Name = "label16";
            this.label16.Left = 3.6F; this.label16.Top = 3.2F; this.label16.Width = 1.8F; this.label16.Height = 0.2F;
            this.label25.Name = "label25";
            this.label25.Left = 5.4F; this.label25.Top = 3.2F; this.label25.Width = 1.8F; this.label25.Height = 0.2F;
            this.label26.Name = "label26";
            this.label26.Left = 0.0F; this.label26.Top = 3.4F; this.label26.Width = 1.8F; this.label26.Height = 0.2F;
            this._events100to95.Name = "_events100to95";
            this._events100to95.Left = 1.8F; this._events100to95.Top = 3.4F; this._events100to95.Width = 1.8F; this._events100to95.Height = 0.2F;
            this._events95to90.Name = "_events95to90";
            this._events95to90.Left = 3.6F; this._events95to90.Top = 3.4F; this._events95to90.Width = 1.8F; this._events95to90.Height = 0.2F;
            this._events90to85.Name = "_events90to85";
            this._events90to85.Left = 5.4F; this._events90to85.Top = 3.4F; this._events90to85.Width = 1.8F; this._events90to85.Height = 0.2F;
            this._events85to80.Name = "_events85to80";
            this._events85to80.Left = 0.0F; this._events85to80.Top = 3.6F; this._events85to80.Width = 1.8F; this._events85to80.Height = 0.2F;
            this._events80to75.Name = "_events80to75";
            this._events80to75.Left = 1.8F; this._events80to75.Top = 3.6F; this._events80to75.Width = 1.8F; this._events80to75.Height = 0.2F;
            this.label32.Name = "label32";
            this.label32.Left = 3.6F; this.label32.Top = 3.6F; this.label32.Width = 1.8F; this.label32.Height = 0.2F;
            this.label33.Name = "label33";
            this.label33.Left = 5.4F; this.label33.Top = 3.6F; this.label33.Width = 1.8F; this.label33.Height = 0.2F;
            this.label34.Name = "label34";
            this.label34.Left = 0.0F; this.label34.Top = 3.8F; this.label34.Width = 1.8F; this.label34.Height = 0.2F;
            this.label35.Name = "label35";
            this.label35.Left = 1.8F; this.label35.Top = 3.8F; this.label35.Width = 1.8F; this.label35.Height = 0.2F;
            this.label36.Name = "label36";
            this.label36.Left = 3.6F; this.label36.Top = 3.8F; this.label36.Width = 1.8F; this.label36.Height = 0.2F;
            this.label37.Name = "label37";
            this.label37.Left = 5.4F; this.label37.Top = 3.8F; this.label37.Width = 1.8F; this.label37.Height = 0.2F;
            this.label38.Name = "label38";
            this.label38.Left = 0.0F; this.label38.Top = 4.0F; this.label38.Width = 1.8F; this.label38.Height = 0.2F;
            this.label40.Name = "label40";
            this.label40.Left = 1.8F; this.label40.Top = 4.0F; this.label40.Width = 1.8F; this.label40.Height = 0.2F;
            this.label41.Name = "label41";
            this.label41.Left = 3.6F; this.label41.Top = 4.0F; this.label41.Width = 1.8F; this.label41.Height = 0.2F;
            this.label42.Name = "label42";
            this.label42.Left = 5.4F; this.label42.Top = 4.0F; this.label42.Width = 1.8F; this.label42.Height = 0.2F;
            this._percentTime100.Name = "_percentTime100";
            this._percentTime100.Left = 0.0F; this._percentTime100.Top = 4.2F; this._percentTime100.Width = 1.8F; this._percentTime100.Height = 0.2F;
            this._percentTime95.Name = "_percentTime95";
            this._percentTime95.Left = 1.8F; this._percentTime95.Top = 4.2F; this._percentTime95.Width = 1.8F; this._percentTime95.Height = 0.2F;
            this._percentTime90.Name = "_percentTime90";
            this._percentTime90.Left = 3.6F; this._percentTime90.Top = 4.2F; this._percentTime90.Width = 1.8F; this._percentTime90.Height = 0.2F;
            this._percentTime85.Name = "_percentTime85";
            this._percentTime85.Left = 5.4F; this._percentTime85.Top = 4.2F; this._percentTime85.Width = 1.8F; this._percentTime85.Height = 0.2F;
            this._percentTime80.Name = "_percentTime80";
            this._percentTime80.Left = 0.0F; this._percentTime80.Top = 4.4F; this._percentTime80.Width = 1.8F; this._percentTime80.Height = 0.2F;
            this._companyNameLabel.Name = "_companyNameLabel";
            this._companyNameLabel.Left = 1.8F; this._companyNameLabel.Top = 4.4F; this._companyNameLabel.Width = 1.8F; this._companyNameLabel.Height = 0.2F;
            this.line3.Name = "line3";
            this.line3.Left = 3.6F; this.line3.Top = 4.4F; this.line3.Width = 1.8F; this.line3.Height = 0.2F;
            this.detail.Name = "detail";
            this.detail.Height = 4.6F;
            this.detail.Format += new System.EventHandler(this.detail_Format);
            this.PrintWidth = 7.2F;
            this.Sections.Add(this.detail);
        }
    }
}
