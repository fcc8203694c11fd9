using Lorvitor.ApplicationModel;
namespace BraneRix.PSGReportParts
{
    public partial class SummaryReportPart : DataDynamics.ActiveReports.ActiveReport, IReportPart, BraneRix.ReportEngine.IReportPeriodsProvider
    {
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummaryReportPart));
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
			this.label15 = new DataDynamics.ActiveReports.Label();
			this.label16 = new DataDynamics.ActiveReports.Label();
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
			this._totalEventsAandH = new DataDynamics.ActiveReports.Label();
			this.label25 = new DataDynamics.ActiveReports.Label();
			this._timeInEventsAandH = new DataDynamics.ActiveReports.Label();
			this._averageEventDurationAandH = new DataDynamics.ActiveReports.Label();
			this._indexAandH = new DataDynamics.ActiveReports.Label();
			this._adjustedIndexAandH = new DataDynamics.ActiveReports.Label();
			this._longestEventAandH = new DataDynamics.ActiveReports.Label();
			this._totalEventsAorH = new DataDynamics.ActiveReports.Label();
			this.label32 = new DataDynamics.ActiveReports.Label();
			this._timeInEventsAorH = new DataDynamics.ActiveReports.Label();
			this._averageEventDurationAorH = new DataDynamics.ActiveReports.Label();
			this._indexAorH = new DataDynamics.ActiveReports.Label();
			this._adjustedIndexAorH = new DataDynamics.ActiveReports.Label();
			this._longestEventAorH = new DataDynamics.ActiveReports.Label();
			this._totalEventsDesat = new DataDynamics.ActiveReports.Label();
			this.label39 = new DataDynamics.ActiveReports.Label();
			this._timeInEventsDesats = new DataDynamics.ActiveReports.Label();
			this._averageEventDurationDesat = new DataDynamics.ActiveReports.Label();
			this._indexDesats = new DataDynamics.ActiveReports.Label();
			this._adjustedIndexDesats = new DataDynamics.ActiveReports.Label();
			this._longestEventDesats = new DataDynamics.ActiveReports.Label();
			this._totalEventsSnores = new DataDynamics.ActiveReports.Label();
			this.label46 = new DataDynamics.ActiveReports.Label();
			this._timeInEventsSnores = new DataDynamics.ActiveReports.Label();
			this._averageEventDurationSnores = new DataDynamics.ActiveReports.Label();
			this._indexSnores = new DataDynamics.ActiveReports.Label();
			this._adjustedIndexSnores = new DataDynamics.ActiveReports.Label();
			this._longestEventSnores = new DataDynamics.ActiveReports.Label();
			this._totalEventsHeart = new DataDynamics.ActiveReports.Label();
			this.label53 = new DataDynamics.ActiveReports.Label();
			this._timeInEventsHeart = new DataDynamics.ActiveReports.Label();
			this._averageEventDurationHeart = new DataDynamics.ActiveReports.Label();
			this._indexHeart = new DataDynamics.ActiveReports.Label();
			this._adjustedIndexHeart = new DataDynamics.ActiveReports.Label();
			this._longestEventHeart = new DataDynamics.ActiveReports.Label();
			this._totalEventsPulse = new DataDynamics.ActiveReports.Label();
			this._timeInEventsPulse = new DataDynamics.ActiveReports.Label();
			this._averageEventDurationPulse = new DataDynamics.ActiveReports.Label();
			this._indexPulse = new DataDynamics.ActiveReports.Label();
			this._adjustedIndexPulse = new DataDynamics.ActiveReports.Label();
			this._longestEventPulse = new DataDynamics.ActiveReports.Label();
			this._totalEventsAwakenings = new DataDynamics.ActiveReports.Label();
			this.label66 = new DataDynamics.ActiveReports.Label();
			this._timeInEventsAwakenings = new DataDynamics.ActiveReports.Label();
			this._averageEventDurationAwakenings = new DataDynamics.ActiveReports.Label();
			this._indexAwakenings = new DataDynamics.ActiveReports.Label();
			this._adjustedIndexAwakenings = new DataDynamics.ActiveReports.Label();
			this._longestEventAwakenings = new DataDynamics.ActiveReports.Label();
			this.label72 = new DataDynamics.ActiveReports.Label();
			this.label73 = new DataDynamics.ActiveReports.Label();
			this.label74 = new DataDynamics.ActiveReports.Label();
			this.label75 = new DataDynamics.ActiveReports.Label();
			this.label76 = new DataDynamics.ActiveReports.Label();
			this.label77 = new DataDynamics.ActiveReports.Label();
			this.label78 = new DataDynamics.ActiveReports.Label();
			this._countAandHSupine = new DataDynamics.ActiveReports.Label();
			this.label80 = new DataDynamics.ActiveReports.Label();
			this._countAandHProne = new DataDynamics.ActiveReports.Label();
			this._countAandHLeft = new DataDynamics.ActiveReports.Label();
			this._countAandHRight = new DataDynamics.ActiveReports.Label();
			this._countAorHSupine = new DataDynamics.ActiveReports.Label();
			this.label87 = new DataDynamics.ActiveReports.Label();
			this._countAorHProne = new DataDynamics.ActiveReports.Label();
			this._countAorHLeft = new DataDynamics.ActiveReports.Label();
			this._countAorHRight = new DataDynamics.ActiveReports.Label();
			this._countDesatsSupine = new DataDynamics.ActiveReports.Label();
			this.label94 = new DataDynamics.ActiveReports.Label();
			this._countDesatsProne = new DataDynamics.ActiveReports.Label();
			this._countDesatsLeft = new DataDynamics.ActiveReports.Label();
			this._countDesatsRight = new DataDynamics.ActiveReports.Label();
			this._countSnoresSupine = new DataDynamics.ActiveReports.Label();
			this.label101 = new DataDynamics.ActiveReports.Label();
			this._countSnoresProne = new DataDynamics.ActiveReports.Label();
			this._countSnoresLeft = new DataDynamics.ActiveReports.Label();
			this._countSnoresRight = new DataDynamics.ActiveReports.Label();
			this._countHeartSupine = new DataDynamics.ActiveReports.Label();
			this.label108 = new DataDynamics.ActiveReports.Label();
			this._countHeartProne = new DataDynamics.ActiveReports.Label();
			this._countHeartLeft = new DataDynamics.ActiveReports.Label();
			this._countHeartRight = new DataDynamics.ActiveReports.Label();
			this._countPulseSupine = new DataDynamics.ActiveReports.Label();
			this._countPulseProne = new DataDynamics.ActiveReports.Label();
			this._countPulseLeft = new DataDynamics.ActiveReports.Label();
			this._countPulseRight = new DataDynamics.ActiveReports.Label();
			this._countAwakeningSupine = new DataDynamics.ActiveReports.Label();
			this.label121 = new DataDynamics.ActiveReports.Label();
			this._countAwakeningProne = new DataDynamics.ActiveReports.Label();
			this._countAwakeningLeft = new DataDynamics.ActiveReports.Label();
			this._countAwakeningRight = new DataDynamics.ActiveReports.Label();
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
			this._oximetryEventsTotal = new DataDynamics.ActiveReports.Label();
			this._oximetryAverageLowO2 = new DataDynamics.ActiveReports.Label();
			this._oximetryEventsLT90 = new DataDynamics.ActiveReports.Label();
			this._oximetryAverageLow02LT90 = new DataDynamics.ActiveReports.Label();
			this._oximetryTimeBelow90 = new DataDynamics.ActiveReports.Label();
			this._oximetryBasalO2 = new DataDynamics.ActiveReports.Label();
			this._oximetryMinimumO2 = new DataDynamics.ActiveReports.Label();
			this.label130 = new DataDynamics.ActiveReports.Label();
			this._activitySleepTime = new DataDynamics.ActiveReports.Label();
			this.label132 = new DataDynamics.ActiveReports.Label();
			this._activitySleepOnset = new DataDynamics.ActiveReports.Label();
			this.label134 = new DataDynamics.ActiveReports.Label();
			this._activitySleepEfficecny = new DataDynamics.ActiveReports.Label();
			this.label24 = new DataDynamics.ActiveReports.Label();
			this._artifactualAandH = new DataDynamics.ActiveReports.Label();
			this._artifactualDesats = new DataDynamics.ActiveReports.Label();
			this.label29 = new DataDynamics.ActiveReports.Label();
			this._artifactualHeart = new DataDynamics.ActiveReports.Label();
			this._artifactualPulse = new DataDynamics.ActiveReports.Label();
			this.label33 = new DataDynamics.ActiveReports.Label();
			this.detail = new DataDynamics.ActiveReports.Detail();
			this.shape4 = new DataDynamics.ActiveReports.Shape();
			this.shape3 = new DataDynamics.ActiveReports.Shape();
			this.shape2 = new DataDynamics.ActiveReports.Shape();
			this.shape1 = new DataDynamics.ActiveReports.Shape();
			this._companyNameLabel = new DataDynamics.ActiveReports.Label();
			this.line1 = new DataDynamics.ActiveReports.Line();
			((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label14)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._lastNameLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._firstNameLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dobLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._heightLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._weightLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ageLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._bmiLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._info1Label)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._caseRecordedOnLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._idNumberLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._info2Label)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label19)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label20)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label22)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label23)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._totalEventsAandH)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label25)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timeInEventsAandH)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._averageEventDurationAandH)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._indexAandH)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._adjustedIndexAandH)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._longestEventAandH)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._totalEventsAorH)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label32)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timeInEventsAorH)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._averageEventDurationAorH)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._indexAorH)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._adjustedIndexAorH)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._longestEventAorH)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._totalEventsDesat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label39)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timeInEventsDesats)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._averageEventDurationDesat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._indexDesats)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._adjustedIndexDesats)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._longestEventDesats)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._totalEventsSnores)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label46)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timeInEventsSnores)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._averageEventDurationSnores)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._indexSnores)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._adjustedIndexSnores)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._longestEventSnores)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._totalEventsHeart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label53)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timeInEventsHeart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._averageEventDurationHeart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._indexHeart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._adjustedIndexHeart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._longestEventHeart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._totalEventsPulse)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timeInEventsPulse)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._averageEventDurationPulse)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._indexPulse)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._adjustedIndexPulse)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._longestEventPulse)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._totalEventsAwakenings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label66)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timeInEventsAwakenings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._averageEventDurationAwakenings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._indexAwakenings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._adjustedIndexAwakenings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._longestEventAwakenings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label72)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label73)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label74)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label75)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label76)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label77)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label78)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countAandHSupine)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label80)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countAandHProne)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countAandHLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countAandHRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countAorHSupine)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label87)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countAorHProne)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countAorHLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countAorHRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countDesatsSupine)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label94)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countDesatsProne)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countDesatsLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countDesatsRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countSnoresSupine)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label101)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countSnoresProne)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countSnoresLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countSnoresRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countHeartSupine)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label108)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countHeartProne)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countHeartLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countHeartRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countPulseSupine)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countPulseProne)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countPulseLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countPulseRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countAwakeningSupine)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label121)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countAwakeningProne)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countAwakeningLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._countAwakeningRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label84)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label85)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._indexAHSupine)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._indexAHProne)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._indexAHLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._indexAHRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label105)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label106)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label112)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label113)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._oximetryEventsTotal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._oximetryAverageLowO2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._oximetryEventsLT90)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._oximetryAverageLow02LT90)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._oximetryTimeBelow90)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._oximetryBasalO2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._oximetryMinimumO2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label130)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._activitySleepTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label132)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._activitySleepOnset)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label134)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._activitySleepEfficecny)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label24)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._artifactualAandH)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._artifactualDesats)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label29)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._artifactualHeart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._artifactualPulse)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label33)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._companyNameLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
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
			this.label1.Height = 0.375F;
			this.label1.HyperLink = null;
			this.label1.Left = 0F;
			this.label1.Name = "label1";
			resources.ApplyResources(this.label1, "label1");
			this.label1.Top = 0.1875F;
			this.label1.Width = 5.375F;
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
			this.label2.Height = 0.1979167F;
			this.label2.HyperLink = null;
			this.label2.Left = 0F;
			this.label2.Name = "label2";
			resources.ApplyResources(this.label2, "label2");
			this.label2.Top = 0.5625F;
			this.label2.Width = 1F;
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
			this.label3.Left = 0F;
			this.label3.Name = "label3";
			resources.ApplyResources(this.label3, "label3");
			this.label3.Top = 0.75F;
			this.label3.Width = 1.25F;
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
			this.label4.Left = 0F;
			this.label4.Name = "label4";
			resources.ApplyResources(this.label4, "label4");
			this.label4.Top = 0.9375F;
			this.label4.Width = 1.25F;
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
			this.label5.Left = 0F;
			this.label5.Name = "label5";
			resources.ApplyResources(this.label5, "label5");
			this.label5.Top = 1.125F;
			this.label5.Width = 1.25F;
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
			this.label6.Left = 2.8125F;
			this.label6.Name = "label6";
			resources.ApplyResources(this.label6, "label6");
			this.label6.Top = 0.75F;
			this.label6.Width = 0.5F;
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
			this.label7.Height = 0.1875F;
			this.label7.HyperLink = null;
			this.label7.Left = 2.8125F;
			this.label7.Name = "label7";
			resources.ApplyResources(this.label7, "label7");
			this.label7.Top = 0.9375F;
			this.label7.Width = 0.5F;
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
			this.label8.Left = 2.8125F;
			this.label8.Name = "label8";
			resources.ApplyResources(this.label8, "label8");
			this.label8.Top = 1.125F;
			this.label8.Width = 0.5F;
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
			this.label9.Height = 0.1875F;
			this.label9.HyperLink = null;
			this.label9.Left = 4F;
			this.label9.Name = "label9";
			resources.ApplyResources(this.label9, "label9");
			this.label9.Top = 0.75F;
			this.label9.Width = 0.4375F;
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
			this.label10.Left = 4F;
			this.label10.Name = "label10";
			resources.ApplyResources(this.label10, "label10");
			this.label10.Top = 0.9375F;
			this.label10.Width = 0.4375F;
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
			this.label11.Left = 4F;
			this.label11.Name = "label11";
			resources.ApplyResources(this.label11, "label11");
			this.label11.Top = 1.125F;
			this.label11.Width = 1.125F;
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
			this.label12.Left = 5.3125F;
			this.label12.Name = "label12";
			resources.ApplyResources(this.label12, "label12");
			this.label12.Top = 0.75F;
			this.label12.Width = 0.75F;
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
			this.label13.Left = 5.3125F;
			this.label13.Name = "label13";
			resources.ApplyResources(this.label13, "label13");
			this.label13.Top = 0.9375F;
			this.label13.Width = 0.375F;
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
			this.label14.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.ThickSolid;
			this.label14.Height = 0.1875F;
			this.label14.HyperLink = null;
			this.label14.Left = 0F;
			this.label14.Name = "label14";
			resources.ApplyResources(this.label14, "label14");
			this.label14.Top = 1.375F;
			this.label14.Width = 5.1875F;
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
			this.label15.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.ThickSolid;
			this.label15.Height = 0.1875F;
			this.label15.HyperLink = null;
			this.label15.Left = 5.3125F;
			this.label15.Name = "label15";
			resources.ApplyResources(this.label15, "label15");
			this.label15.Top = 1.375F;
			this.label15.Width = 2.125F;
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
			this.label16.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.ThickSolid;
			this.label16.Height = 0.1875F;
			this.label16.HyperLink = null;
			this.label16.Left = 5.3125F;
			this.label16.Name = "label16";
			resources.ApplyResources(this.label16, "label16");
			this.label16.Top = 3.125F;
			this.label16.Width = 2.125F;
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
			this.label17.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.ThickSolid;
			this.label17.Height = 0.1875F;
			this.label17.HyperLink = null;
			this.label17.Left = 0F;
			this.label17.Name = "label17";
			resources.ApplyResources(this.label17, "label17");
			this.label17.Top = 4.125F;
			this.label17.Width = 7.4375F;
			// 
			// _lastNameLabel
			// 
			this._lastNameLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._lastNameLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._lastNameLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._lastNameLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._lastNameLabel.Border.RightColor = System.Drawing.Color.Black;
			this._lastNameLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._lastNameLabel.Border.TopColor = System.Drawing.Color.Black;
			this._lastNameLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._lastNameLabel.Height = 0.1875F;
			this._lastNameLabel.HyperLink = null;
			this._lastNameLabel.Left = 1.25F;
			this._lastNameLabel.MultiLine = false;
			this._lastNameLabel.Name = "_lastNameLabel";
			resources.ApplyResources(this._lastNameLabel, "_lastNameLabel");
			this._lastNameLabel.Text = null;
			this._lastNameLabel.Top = 0.75F;
			this._lastNameLabel.Width = 1.5F;
			// 
			// _firstNameLabel
			// 
			this._firstNameLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._firstNameLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._firstNameLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._firstNameLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._firstNameLabel.Border.RightColor = System.Drawing.Color.Black;
			this._firstNameLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._firstNameLabel.Border.TopColor = System.Drawing.Color.Black;
			this._firstNameLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._firstNameLabel.Height = 0.1875F;
			this._firstNameLabel.HyperLink = null;
			this._firstNameLabel.Left = 1.25F;
			this._firstNameLabel.MultiLine = false;
			this._firstNameLabel.Name = "_firstNameLabel";
			resources.ApplyResources(this._firstNameLabel, "_firstNameLabel");
			this._firstNameLabel.Text = null;
			this._firstNameLabel.Top = 0.9375F;
			this._firstNameLabel.Width = 1.5F;
			// 
			// _dobLabel
			// 
			this._dobLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._dobLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dobLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._dobLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dobLabel.Border.RightColor = System.Drawing.Color.Black;
			this._dobLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dobLabel.Border.TopColor = System.Drawing.Color.Black;
			this._dobLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dobLabel.Height = 0.1875F;
			this._dobLabel.HyperLink = null;
			this._dobLabel.Left = 1.25F;
			this._dobLabel.MultiLine = false;
			this._dobLabel.Name = "_dobLabel";
			resources.ApplyResources(this._dobLabel, "_dobLabel");
			this._dobLabel.Text = null;
			this._dobLabel.Top = 1.125F;
			this._dobLabel.Width = 1.5F;
			// 
			// _heightLabel
			// 
			this._heightLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._heightLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._heightLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._heightLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._heightLabel.Border.RightColor = System.Drawing.Color.Black;
			this._heightLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._heightLabel.Border.TopColor = System.Drawing.Color.Black;
			this._heightLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._heightLabel.Height = 0.1875F;
			this._heightLabel.HyperLink = null;
			this._heightLabel.Left = 3.3125F;
			this._heightLabel.MultiLine = false;
			this._heightLabel.Name = "_heightLabel";
			resources.ApplyResources(this._heightLabel, "_heightLabel");
			this._heightLabel.Text = null;
			this._heightLabel.Top = 0.75F;
			this._heightLabel.Width = 0.625F;
			// 
			// _weightLabel
			// 
			this._weightLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._weightLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._weightLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._weightLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._weightLabel.Border.RightColor = System.Drawing.Color.Black;
			this._weightLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._weightLabel.Border.TopColor = System.Drawing.Color.Black;
			this._weightLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._weightLabel.Height = 0.1875F;
			this._weightLabel.HyperLink = null;
			this._weightLabel.Left = 3.3125F;
			this._weightLabel.MultiLine = false;
			this._weightLabel.Name = "_weightLabel";
			resources.ApplyResources(this._weightLabel, "_weightLabel");
			this._weightLabel.Text = null;
			this._weightLabel.Top = 0.9375F;
			this._weightLabel.Width = 0.625F;
			// 
			// _ageLabel
			// 
			this._ageLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._ageLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ageLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._ageLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ageLabel.Border.RightColor = System.Drawing.Color.Black;
			this._ageLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ageLabel.Border.TopColor = System.Drawing.Color.Black;
			this._ageLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ageLabel.Height = 0.1875F;
			this._ageLabel.HyperLink = null;
			this._ageLabel.Left = 3.3125F;
			this._ageLabel.MultiLine = false;
			this._ageLabel.Name = "_ageLabel";
			resources.ApplyResources(this._ageLabel, "_ageLabel");
			this._ageLabel.Text = null;
			this._ageLabel.Top = 1.125F;
			this._ageLabel.Width = 0.625F;
			// 
			// _bmiLabel
			// 
			this._bmiLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._bmiLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._bmiLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._bmiLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._bmiLabel.Border.RightColor = System.Drawing.Color.Black;
			this._bmiLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._bmiLabel.Border.TopColor = System.Drawing.Color.Black;
			this._bmiLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._bmiLabel.Height = 0.1875F;
			this._bmiLabel.HyperLink = null;
			this._bmiLabel.Left = 4.4375F;
			this._bmiLabel.MultiLine = false;
			this._bmiLabel.Name = "_bmiLabel";
			resources.ApplyResources(this._bmiLabel, "_bmiLabel");
			this._bmiLabel.Text = null;
			this._bmiLabel.Top = 0.75F;
			this._bmiLabel.Width = 0.8125F;
			// 
			// _info1Label
			// 
			this._info1Label.Border.BottomColor = System.Drawing.Color.Black;
			this._info1Label.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._info1Label.Border.LeftColor = System.Drawing.Color.Black;
			this._info1Label.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._info1Label.Border.RightColor = System.Drawing.Color.Black;
			this._info1Label.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._info1Label.Border.TopColor = System.Drawing.Color.Black;
			this._info1Label.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._info1Label.Height = 0.1875F;
			this._info1Label.HyperLink = null;
			this._info1Label.Left = 4.4375F;
			this._info1Label.MultiLine = false;
			this._info1Label.Name = "_info1Label";
			resources.ApplyResources(this._info1Label, "_info1Label");
			this._info1Label.Text = null;
			this._info1Label.Top = 0.9375F;
			this._info1Label.Width = 0.8125F;
			this.InitializeComponentPart2();
			this.InitializeComponentPart3();
			this.InitializeComponentPart4();
			this.InitializeComponentPart5();
		}
    }
}
