namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// A wrapper of query of channel names for use in detector queries.
	/// </summary>
	public static class Inputs
	{
		/// <summary>
		/// Constants built with nameof take the field name as their value. Renaming such a field
		/// therefore changes the query string that detectors match on. Being const, the values are
		/// compiled into callers, so callers need rebuilding after any change.
		/// </summary>
		public const string Activity = nameof(Activity); //Used for unusually quiet signals - possible movement artifacts.
		public const string EMG = nameof(EMG); //Used for general EMG detection e.g., as part of MSLT.
		public const string EOG = nameof(EOG); //Used for general EOG detection.
		public const string Theta = nameof(Theta);
		public const string Cortical = nameof(Cortical); //Queries "EEG" or "AF*". Eg- c-Alpha.
		public const string EEG = nameof(EEG); //Queries for any EEG type.
		public const string LeftLeg = nameof(LeftLeg); //LeftLeg and RightLeg for single channel detections.
		public const string RightLeg = nameof(RightLeg);
		public const string EitherLeg = nameof(EitherLeg);

		/// <summary>
		/// The position axes are queried by the single letters X, Y and Z, not by their field
		/// names.
		/// </summary>
		public const string PositionX = "X";
		public const string PositionY = "Y";
		public const string PositionZ = "Z";
		public const string Position = nameof(Position);
		public const string DiscretePosition = nameof(DiscretePosition);
		public const string Elevation = nameof(Elevation);

		public const string Phase = nameof(Phase);

		public const string Snore = nameof(Snore);

		public const string Saturation = nameof(Saturation);
		public const string CannulaFlow = nameof(CannulaFlow); //A good signal to query for Hypopnea and Apnea as it removes reliance on a single belt
		public const string HeartRate = nameof(HeartRate);
		public const string Pulse = nameof(Pulse);
		public const string Thorax = nameof(Thorax);
		public const string Abdomen = nameof(Abdomen);
		public const string RIPFlow = nameof(RIPFlow);
		public const string PTT = nameof(PTT);
		public const string CPAPPressure = nameof(CPAPPressure);
		public const string Thermistor = nameof(Thermistor);
		public const string CannulaOnly = nameof(CannulaOnly);
		public const string Cheek = nameof(Cheek);

		public const string Audio = nameof(Audio);
		/// <summary>
		/// Built with nameof, so the query string keeps the underscore exactly as written.
		/// </summary>
		public const string AudioVolume_dB = nameof(AudioVolume_dB);

		public const string PulseWave = nameof(PulseWave);
		public const string Pleth = nameof(Pleth);
		public const string RespRate = nameof(RespRate);

		/// <summary>
		/// Most electrodes have three query names: the bare name, the name plus Only, and the name
		/// plus _Imp. For example, C3, C3Only and C3_Imp.
		/// </summary>
		public const string EEG_AF7 = "AF7";
		public const string EEG_AF7_Only = "AF7Only";
		public const string EEG_AF7_Imp = "AF7_Imp";

		public const string EEG_AF8 = "AF8";
		public const string EEG_AF8_Only = "AF8Only";
		public const string EEG_AF8_Imp = "AF8_Imp";

		public const string EEG_AF3 = "AF3";
		public const string EEG_AF3_Only = "AF3Only";
		public const string EEG_AF3_Imp = "AF3_Imp";

		public const string EEG_AF4 = "AF4";
		public const string EEG_AF4_Only = "AF4Only";
		public const string EEG_AF4_Imp = "AF4_Imp";

		public const string EEG_C3 = "C3";
		public const string EEG_C3_Only = "C3Only";
		public const string EEG_C3_Imp = "C3_Imp";

		public const string EEG_C4 = "C4";
		public const string EEG_C4_Only = "C4Only";
		public const string EEG_C4_Imp = "C4_Imp";

		public const string EEG_F3 = "F3";
		public const string EEG_F3_Only = "F3Only";
		public const string EEG_F3_Imp = "F3_Imp";

		public const string EEG_F4 = "F4";
		public const string EEG_F4_Only = "F4Only";
		public const string EEG_F4_Imp = "F4_Imp";

		public const string EEG_O1 = "O1";
		public const string EEG_O1_Only = "O1Only";
		public const string EEG_O1_Imp = "O1_Imp";

		public const string EEG_O2 = "O2";
		public const string EEG_O2_Only = "O2Only";
		public const string EEG_O2_Imp = "O2_Imp";

		/// <summary>
		/// M1 and M2 have no _Imp query name.
		/// </summary>
		public const string EEG_M1 = "M1";
		public const string EEG_M1_Only = "M1Only";

		public const string EEG_M2 = "M2";
		public const string EEG_M2_Only = "M2Only";

		public const string EOG_E1 = "E1";
		public const string EOG_E1_Only = "E1Only";
		public const string EOG_E1_Imp = "E1_Imp";

		public const string EOG_E3 = "E3";
		public const string EOG_E3_Only = "E3_Only";
		public const string EOG_E3_Imp = "E3_Imp";

		public const string EOG_E4 = "E4";
		public const string EOG_E4_Only = "E4Only";
		public const string EOG_E4_Imp = "E4_Imp";

		public const string EOG_E2 = "E2"; //Query "E2" to match all types and differentiate with EOG_E2_M1
		public const string EOG_E2_Only = "E2Only";
		public const string EOG_E2_Imp = "E2_Imp";
		public const string EOG_E2_M1 = "E2-M1";

		public const string EMG_Submental = "Submental"; //Query "Submental" to match all types of Submental
		public const string EMG_Submental_1_Only = "Submental_1";
		public const string EMG_Submental_2_Only = "Submental_2";
		public const string EMG_Submental_F_Only = "Submental_F";
		public const string EMG_Submental_Imp = "Submental_Imp";

		public const string RIPSumOnly = nameof(RIPSumOnly);
		public const string RIPFlowOnly = nameof(RIPFlowOnly);
	}
}
