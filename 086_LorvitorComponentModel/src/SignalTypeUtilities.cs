/*
 * Supplies fixed lists of signal types for callers that need a family of related signals, such as
 * the standard EEG, EOG, EMG and ECG reference derivations, SpO2, pulse, airflow, RIP, position or
 * CPAP pressure. Each method builds a new array on every call and takes no input or state, so
 * callers may change the returned array. Entries come from predefined SignalTypes members or from
 * SignalType.Parse on tokens from SignalTypeConstants and the private Schema class; one method
 * returns lowercased main-type strings instead. Several lists overlap: the cannula and RIP flow
 * lists together hold exactly the airflow list's entries, and the hidden re-reference list is a
 * subset of the standard derivations.
 */
using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
	public class SignalTypeUtilities
	{
        /// <summary>
        /// Whole type names passed to the one-argument SignalType.Parse below, outside the main and
        /// sub tokens of SignalTypeConstants. Some differ from the matching constant, such as
        /// "Position" against Position.Main "Pos", while "SpO2" and "Pulse" equal the Main values
        /// of their groups.
        /// </summary>
        private static class Schema
        {
            internal const string SpO2GroupName = "SpO2";
            internal const string PulseGroupName = "Pulse";

            /// <summary>
            /// The second part is hyphenated, as in "SpO2.Average-Probe", and the whole string goes
            /// to Parse as one argument rather than as a main and a sub token.
            /// </summary>
            internal const string SpO2AverageProbeType = "SpO2.Average-Probe";
            internal const string SpO2Type = "SpO2";
            internal const string SaO2Type = "SaO2";
            internal const string PulseAverageProbeType = "Pulse.Average-Probe";
            internal const string PulseType = "Pulse";

            internal const string FlowType = "Flow";
            internal const string AbdomenType = "Abdomen";
            internal const string ThoraxType = "Thorax";
            internal const string ActivityType = "Activity";
            internal const string PositionType = "Position";
        }

        /// <summary>
        /// Bipolar derivations treated as standard.
        /// </summary>
        public static SignalType[] GetStandardReferenceDerivations()
        {
            // Most EEG pairs follow one pattern: odd-numbered electrodes against A2 or M2,
            // even-numbered ones against A1 or M1, and midline electrodes against the combined
            // A1A2 or M1M2. F4 appears against both A1 and A2. Each of the three ECG lead pairs is
            // listed twice, once plain and once with _Legacy.
            return new SignalType[]
            {
                SignalTypes.EEG_C3_A2, SignalTypes.EEG_C3_M2, SignalTypes.EEG_C4_A1, SignalTypes.EEG_C4_M1, 
                SignalTypes.EEG_F3_M2, SignalTypes.EEG_F4_A1, SignalTypes.EEG_F4_A2, SignalTypes.EEG_F4_M1, 
                SignalTypes.EEG_Fp1_A2, SignalTypes.EEG_Fp1_M2, SignalTypes.EEG_Fp2_A1, SignalTypes.EEG_Fp2_M1, 
                SignalTypes.EEG_O1_A2, SignalTypes.EEG_O1_M2, SignalTypes.EEG_O2_A1, SignalTypes.EEG_O2_M1, 
                SignalTypes.EEG_P3_A2, SignalTypes.EEG_P3_M2, SignalTypes.EEG_P4_A1, SignalTypes.EEG_P4_M1, 
                SignalTypes.EEG_Cz_A1A2, SignalTypes.EEG_Cz_M1M2, SignalTypes.EEG_Fz_A1A2, SignalTypes.EEG_Fz_M1M2, 
                SignalTypes.EEG_Oz_A1A2, SignalTypes.EEG_Oz_M1M2, SignalTypes.EEG_Pz_A1A2, SignalTypes.EEG_Pz_M1M2, 

                SignalTypes.EEG_F7_A2, SignalTypes.EEG_T3_A2, SignalTypes.EEG_T5_A2, SignalTypes.EEG_F7_M2, 
                SignalTypes.EEG_T3_M2, SignalTypes.EEG_T5_M2, SignalTypes.EEG_F8_A1, SignalTypes.EEG_T4_A1, 
                SignalTypes.EEG_T6_A1, SignalTypes.EEG_F8_M1, SignalTypes.EEG_T4_M1, SignalTypes.EEG_T6_M1,

                SignalTypes.EEG_AF3_E3E4, SignalTypes.EEG_AF4_E3E4, SignalTypes.EEG_AF7_E3E4, SignalTypes.EEG_AF8_E3E4, 

                SignalTypes.EOG_E1_E4, SignalTypes.EOG_E2_E3, SignalTypes.EOG_E2_AFZ, SignalTypes.EOG_E3_AFZ, 
                SignalTypes.EOG_E1_A2, SignalTypes.EOG_E1_M2, SignalTypes.EOG_E2_A1, SignalTypes.EOG_E2_M1, 
                SignalTypes.EOG_LOC_A2, SignalTypes.EOG_LOC_M2, SignalTypes.EOG_ROC_A1, SignalTypes.EOG_ROC_M1, 
                SignalTypes.EOG_Left_A2, SignalTypes.EOG_Left_M2, SignalTypes.EOG_Right_A1, SignalTypes.EOG_Right_M1, 

                SignalTypes.EMG_1_2, SignalTypes.EMG_1_F, SignalTypes.EMG_2_F,

                SignalTypes.EKG_LF_RA, SignalTypes.EKG_LA_RA, SignalTypes.EKG_LF_LA,
                SignalTypes.EKG_LF_RA_Legacy, SignalTypes.EKG_LA_RA_Legacy, SignalTypes.EKG_LF_LA_Legacy
            };
        }

        /// <summary>
        /// Only the two combined references count as baselines; they are the same reference tokens
        /// the midline derivations in the standard list use.
        /// </summary>
        public static SignalType[] GetStandardBaselines()
        {
            return new SignalType[]
            {
                SignalTypes.EEG_M1M2,
                SignalTypes.EEG_A1A2
            };
        }

		/// <summary>
		/// A subset of GetStandardReferenceDerivations. It keeps the Cz, Fz, Pz, Fp1, Fp2, F7, F8,
		/// P3, P4 and T3 to T6 derivations and leaves out those for C3, C4, F3, F4, O1, O2 and Oz,
		/// as well as every AF, EOG, EMG and ECG entry.
		/// </summary>
		public static SignalType[] GetHiddenRereferenceSignalTypes()
		{
			return new SignalType[]
			{
                SignalTypes.EEG_Cz_A1A2, SignalTypes.EEG_Cz_M1M2, SignalTypes.EEG_F7_A2, SignalTypes.EEG_F7_M2,
				SignalTypes.EEG_F8_A1, SignalTypes.EEG_F8_M1, SignalTypes.EEG_Fp1_A2,SignalTypes.EEG_Fp1_M2, 
				SignalTypes.EEG_Fp2_A1, SignalTypes.EEG_Fp2_M1, SignalTypes.EEG_Fz_A1A2, SignalTypes.EEG_Fz_M1M2, 
				SignalTypes.EEG_P3_A2, SignalTypes.EEG_P3_M2, SignalTypes.EEG_P4_A1, SignalTypes.EEG_P4_M1,
				SignalTypes.EEG_Pz_A1A2, SignalTypes.EEG_Pz_M1M2, SignalTypes.EEG_T3_A2, SignalTypes.EEG_T3_M2,
				SignalTypes.EEG_T4_A1, SignalTypes.EEG_T4_M1, SignalTypes.EEG_T5_A2, SignalTypes.EEG_T5_M2,
				SignalTypes.EEG_T6_A1, SignalTypes.EEG_T6_M1
			};
		}

		public static string[] GetReferencableMainTypes()
		{
            // Values are lowercased, so EKG.Main "ECG" becomes "ecg" and LegacyType gives "ekg". A
            // caller must lowercase the main type it tests before comparing it against this array.
            // EMG.Submental appears as "emg.submental" next to "emg".
            return new List<string>() {
                SignalTypeConstants.EEG.Main.ToLower(),
                SignalTypeConstants.EOG.Main.ToLower(),
                SignalTypeConstants.EMG.Main.ToLower(),
                SignalTypeConstants.EMG.Submental.ToLower(),
                SignalTypeConstants.EKG.Main.ToLower(),
                SignalTypeConstants.EKG.LegacyType.ToLower()
            }.ToArray();
		}

        public static SignalType[] GetSpO2SignalTypes()
        {
            // The order is averaged SpO2 with sub Probe, then the single string
            // "SpO2.Average-Probe", plain "SpO2" and finally "SaO2". Schema.SpO2GroupName supplies
            // the plain "SpO2" and has the same value as Schema.SpO2Type.
            return new SignalType[] {
                SignalType.Parse(SignalTypeConstants.SpO2.Averaged, SignalTypeConstants.SpO2.Sub_Probe),
                SignalType.Parse(Schema.SpO2AverageProbeType),
                SignalType.Parse(Schema.SpO2GroupName),
                SignalType.Parse(Schema.SaO2Type) };
        }

        public static SignalType[] GetPulseSignalTypes()
        {
            // Same shape as the SpO2 list but with no SaO2 counterpart: the averaged/probe pair,
            // then the single string "Pulse.Average-Probe", then plain "Pulse".
            return new SignalType[] {
                SignalType.Parse(SignalTypeConstants.Pulse.Averaged, SignalTypeConstants.Pulse.Sub_Probe),
                SignalType.Parse(Schema.PulseAverageProbeType),
                SignalType.Parse(Schema.PulseGroupName)
            };
        }

        public static SignalType[] GetAirflowSignalTypes()
        {
            // Cannula entries come first, then RIP and inductive, with the bare "Flow" name last.
            return new SignalType[] {
                SignalType.Parse(SignalTypeConstants.Resp.Flow, SignalTypeConstants.Resp.Sub_CannulaNasal),
                SignalType.Parse(SignalTypeConstants.Resp.Flow, SignalTypeConstants.Resp.Sub_CannulaNasalOral),
                SignalType.Parse(SignalTypeConstants.Resp.Flow, SignalTypeConstants.Resp.Sub_RIP),
                SignalType.Parse(SignalTypeConstants.Resp.Flow, SignalTypeConstants.Resp.Sub_Inductive),
				SignalType.Parse(Schema.FlowType)
            };
        }

        public static SignalType[] GetCannulaFlowSignalTypes()
        {
            // The cannula part of GetAirflowSignalTypes plus bare "Flow", which therefore belongs
            // to both lists.
            return new SignalType[] {
                SignalType.Parse(SignalTypeConstants.Resp.Flow, SignalTypeConstants.Resp.Sub_CannulaNasal),
                SignalType.Parse(SignalTypeConstants.Resp.Flow, SignalTypeConstants.Resp.Sub_CannulaNasalOral),
                SignalType.Parse(Schema.FlowType)
            };
        }

		public static SignalType[] GetRIPFlowSignalTypes()
		{
			// The RIP and inductive part of GetAirflowSignalTypes; unlike the cannula list, it
			// does not include bare "Flow".
			return new SignalType[] {
				SignalType.Parse(SignalTypeConstants.Resp.Flow, SignalTypeConstants.Resp.Sub_RIP),
				SignalType.Parse(SignalTypeConstants.Resp.Flow, SignalTypeConstants.Resp.Sub_Inductive),
			};
		}
		
		public static SignalType[] GetRIPSumSignalTypes()
		{
			// Two predefined SignalTypes members plus a Resp.Sum token parsed with the Inductive
			// sub token.
			return new SignalType[] {
				SignalTypes.RIPSumCal,
				SignalTypes.RIPSum,
				SignalType.Parse(SignalTypeConstants.Resp.Sum, SignalTypeConstants.Resp.Sub_Inductive)
			};
		}

		public static SignalType[] GetRIPSignalTypes()
		{
			// Abdomen and thorax movement from inductive sensors, plus the bare "Abdomen" and
			// "Thorax" names from Schema.
			return new SignalType[] {
				SignalType.Parse(SignalTypeConstants.Resp.Movement, SignalTypeConstants.Resp.Sub_InductiveAbdomen),
				SignalType.Parse(SignalTypeConstants.Resp.Movement, SignalTypeConstants.Resp.Sub_InductiveThorax),
				SignalType.Parse(Schema.AbdomenType),
				SignalType.Parse(Schema.ThoraxType)
			};
		}
		
		public static SignalType[] GetRIPPhaseSignalTypes()
		{
			return new SignalType[] {
				SignalType.Parse(SignalTypeConstants.Resp.Phase, SignalTypeConstants.Resp.Sub_RIP),
                SignalType.Parse(SignalTypeConstants.Resp.Phase, SignalTypeConstants.Resp.Sub_Inductive),
            };
		}

        public static SignalType[] GetCO2SignalTypes()
        {
            // Holds both end-tidal and transcutaneous CO2; GetEtCO2SignalTypes returns only the
            // first of these.
            return new SignalType[] {
                SignalTypes.EtCO2,
                SignalTypes.TcCO2
            };
        }

        public static SignalType[] GetPositionSignalTypes()
        {
            // Sub Gravity is paired with both Pos.Angle and "Activity", and bare "Position" is a
            // different string from Position.Main "Pos".
            return new SignalType[] {
                SignalType.Parse(SignalTypeConstants.Position.Angle, SignalTypeConstants.Position.Sub_Gravity),
                SignalType.Parse(Schema.ActivityType, SignalTypeConstants.Position.Sub_Gravity),
                SignalType.Parse(Schema.ActivityType),
                SignalType.Parse(Schema.PositionType)
            };
        }

        public static SignalType[] GetCPAPSignalTypes()
        {
            // Built by parsing Resp.Pressure with the Mask and FlowGenerator sub tokens, while
            // GetCPAPPressureSignalTypes returns predefined SignalTypes members instead.
            return new SignalType[] {
                SignalType.Parse(SignalTypeConstants.Resp.Pressure, SignalTypeConstants.Resp.Sub_Mask),
                SignalType.Parse(SignalTypeConstants.Resp.Pressure, SignalTypeConstants.Resp.Sub_FlowGenerator)
            };
        }

        public static SignalType[] GetAbdomenSignalTypes()
        {
            return new SignalType[] {
                SignalTypes.AbdomenCal, SignalTypes.AbdomenBeltAC
            };
        }

        public static SignalType[] GetThoraxSignalTypes()
        {
            return new SignalType[] {
                SignalTypes.ThoraxBeltAC
            };
        }

        public static SignalType[] GetHeartRateSignalTypes()
        {
            return new SignalType[] {  SignalTypes.HeartRate, SignalTypes.HeartRate2  };
        }

        public static SignalType[] GetCPAPPressureSignalTypes()
        {
            return new SignalType[] { SignalTypes.MaskPressure, SignalTypes.FlowGeneratorPressure };
        }

        public static SignalType[] GetPTTSignalTypes()
        {
            return new SignalType[] { SignalTypes.PTT };
        }

        public static SignalType[] GetEtCO2SignalTypes()
        {
            return new SignalType[] { SignalTypes.EtCO2 };
        }

        public static SignalType[] GetRespRateSignalTypes()
        {
            return new SignalType [] { SignalTypes.RespRate };
        }

        public static SignalType[] GetAudioVolumeSignalTypes()
        {
            return new SignalType [] { SignalTypes.AudioVolumeDB };
        }

        public static SignalType[] GetFlatteningSignalTypes()
        {
            return new SignalType[] { SignalTypes.Flattening };
        }

        public static SignalType[] GetSetPressureSignalTypes()
        {
            return new SignalType[] { SignalTypes.FG_CPAPSetPressure, SignalTypes.FG_SetPressure, SignalTypes.FG_SetPressure2, SignalTypes.MaskSetPressure };
        }

        public static SignalType[] GetLeakPressureSignalTypes()
        {
            return new SignalType[] { SignalTypes.FG_InstantLeak, SignalTypes.FG_FilteredLeak, SignalTypes.FG_FilteredLeak2, SignalTypes.FG_RawLeak2 };
        }
    }
}
