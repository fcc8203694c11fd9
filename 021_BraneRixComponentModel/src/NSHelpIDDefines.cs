/// <summary>
/// Numeric help topic identifiers, declared outside any namespace and each given an explicit value.
/// Declaration order does not follow value order; for example, MG_Markers_wizard (1406) is declared
/// after Bouts_wizard (1412). Bouts_wizard and Spectrum_Export share the value 1412, so the two
/// compare equal, and converting 1412 back to a name gives only one of them. Adding a member
/// therefore needs a check that its value is not already in use.
/// </summary>
public enum NSHelpIDDefines
{
	DG_AR_Spectrum	=	1110,
	DG_Power_Bands	=	1130,
	Prop_AR_graph	=	1111,
	Prop_PB_graph	=	1131,

	Prop_waveform_sig = 1301,
	Prop_derived_sig = 1302,
			
	Marker_types_and_groups = 2101,
	Scoring_short_cut_keys = 2102,

	Derived_signal_wizard = 1401,
	Signal_column_wizard = 1402,
	Marker_column_wizard = 1403,
	Formula_wizard = 1404,		
	Bouts_wizard = 1412,
    MG_Markers_wizard = 1406,
    MG_Signals_Wizard = 1407,
    MG_Formula_Wizard = 1408,

	Periods = 3001,

    DG_History		=	1120,
    DG_Periodogram	=	1140,
    DG_Mark_Over	=	1150,
    DG_FFT			=	1160,
    DG_Hypnogram	=	1170,

    Prop_History_graph=	       1121,
    Prop_Periodogram_graph =	1141,
    Prop_Mark_Over_graph   =	1151,
    Prop_FFT_graph		   =	1161,
    Prop_Hypno_graph	   =	1171,

    Markers_window		   =	1405,
    DerivedSignal		   =	1303,
    Signal				   =	1304,
    
    SignalTypesGroupsWizard = 1409,
    MappingWizard = 1411,
    PowerbandsWizard = 1410,

    Analysis = 3002,
    Scorings = 3003,
    SignalsandData = 3004,
    SignalTab     =	4001,
    SignalGridTab   =	4002,
    MarkerGridTab	=	4003,
    OverviewTab		=	4004,

    MGProperties	=	5001,
    SGProperties	=	5002,
    ToolsOptions	=	5003,
    ToolsPlugnis	=	5004,
    ToolsViewLogFiles = 5005,
    ToolBar			=	5006,

    Amplitude_Detector = 1700,
    Activity_Detector = 1701,
    EMG_Activity_Detector = 1702,
    Report_Sleep = 1500,
    Rodent_Sleep_Scoring_Detector = 1703,
    Theta_Detector = 1704,
    Spike_Train_Detector = 1705,
    Recording_Library = 1305,
    Spectrum_Export = 1412,
    Creating_Custom_Report_Templates = 1501,
    Reviewing_Video_Data = 1180,
    Large_Animal_Detector = 1706,
} // NSHelpIDDefines
