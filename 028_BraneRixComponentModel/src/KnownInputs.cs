/*
 * Maps well-known signal names to builder methods that each construct an InputSourceDescription
 * for that signal. The static constructor registers every builder in descriptionBuilders under a
 * BraneRix.CommonStrings.Strings constant, and Describe then looks a name up and invokes its
 * builder with the caller's required flag. Each builder passes its own registration key as the
 * first constructor argument and the flag unchanged as the last, so a returned description always
 * carries the name it was requested by. Every call builds a new object, so callers never share a
 * description instance.
 */
namespace BraneRix.ComponentModel
{
	/// <summary>
	/// StandardInputSources provide canonical alternatives to custom inputs
	/// </summary>
	public static class KnownInputs
	{
		/// <summary>
		/// a simple lambda for returning an InputSourceDescription
		/// </summary>
		/// <param name="required">a flag indicating whether the signal is required or not</param>
		/// <returns>an InputSourceDescription given the particular lambda</returns>
		private delegate InputSourceDescription MakeInputDescription(bool required);

		/// <summary>
		/// a dictionary of alias names to InputSourceDescription builders
		/// </summary>
		/// <remarks>
		///
		///   these descriptions are modeled on the AASM standard and can be used by devices
		///   when registering to handle specific classes of data. Note that different devices
		///   are allowed to handle multiple input source types in a channel.
		///
		/// </remarks>
		private static System.Collections.Generic.Dictionary<string, MakeInputDescription> descriptionBuilders;

		/// <summary>
		///
		/// maintains a list of standard or well known input sources for easy
		///  reference when registering them for use with devices and configs.
		///
		/// </summary>
		static KnownInputs()
		{
			// Uses the default string comparer, so lookups in Describe are ordinal and
			// case-sensitive: a name must match the constant's text exactly, including case.
			descriptionBuilders = new System.Collections.Generic.Dictionary<string, MakeInputDescription>();

			// Registration uses the indexer rather than Add, so if two of these constants ever
			// held the same text, the later line would silently replace the earlier builder. With
			// Add, the duplicate would instead throw and fail the type initializer. EKG and ECG
			// are registered here as separate keys with separate builders.
			descriptionBuilders[BraneRix.CommonStrings.Strings.EKG] = Ekg;
			descriptionBuilders[BraneRix.CommonStrings.Strings.ECG] = Ecg;
			descriptionBuilders[BraneRix.CommonStrings.Strings.EKG0] = Ekg0;
			descriptionBuilders[BraneRix.CommonStrings.Strings.ChinEKG] = ChinEkg;
			descriptionBuilders[BraneRix.CommonStrings.Strings.CentralEEG] = CentralEeg;
			descriptionBuilders[BraneRix.CommonStrings.Strings.EMG1] = Emg1;
			descriptionBuilders[BraneRix.CommonStrings.Strings.EMG2] = Emg2;
			descriptionBuilders[BraneRix.CommonStrings.Strings.Wam] = Wam;
			descriptionBuilders[BraneRix.CommonStrings.Strings.Tibias] = Tibias;
			descriptionBuilders[BraneRix.CommonStrings.Strings.Patch] = Patch;
			descriptionBuilders[BraneRix.CommonStrings.Strings.Sao2Percentage] = Sao2Percentage;
			descriptionBuilders[BraneRix.CommonStrings.Strings.ChestStrain] = ChestStrain;
			descriptionBuilders[BraneRix.CommonStrings.Strings.EMG3] = Emg3;
			descriptionBuilders[BraneRix.CommonStrings.Strings.AbdoStrain] = AbdoStrain;
			descriptionBuilders[BraneRix.CommonStrings.Strings.Position] = Position;
			descriptionBuilders[BraneRix.CommonStrings.Strings.Temp] = Temp;
			descriptionBuilders[BraneRix.CommonStrings.Strings.Pulse] = Pulse;
			descriptionBuilders[BraneRix.CommonStrings.Strings.NasalPress] = NasalPress;
			descriptionBuilders[BraneRix.CommonStrings.Strings.Abdo] = Abdo;
			descriptionBuilders[BraneRix.CommonStrings.Strings.Thor] = Thor;
			descriptionBuilders[BraneRix.CommonStrings.Strings.Snore] = Snore;
			descriptionBuilders[BraneRix.CommonStrings.Strings.PulseRate] = PulseRate;
			descriptionBuilders[BraneRix.CommonStrings.Strings.Sao2] = Sao2;
			descriptionBuilders[BraneRix.CommonStrings.Strings.Nasal] = Nasal;
			descriptionBuilders[BraneRix.CommonStrings.Strings.Cannula] = Cannula;
			descriptionBuilders[BraneRix.CommonStrings.Strings.CannulaFlow] = CannulaFlow;
			descriptionBuilders[BraneRix.CommonStrings.Strings.Pap] = Pap;
			descriptionBuilders[BraneRix.CommonStrings.Strings.Audio] = Audio;
			descriptionBuilders[BraneRix.CommonStrings.Strings.Audio_Volume_dB] = AudioVolume;
			descriptionBuilders[BraneRix.CommonStrings.Strings.PulseWave] = PulseWave;

			// The electrode entries come in pairs. A bare name such as C3 has a builder that puts
			// its key in the fifth argument and leaves the fourth empty. A name ending in _M1 or
			// _M2, such as C3_M2, has a builder that fills the fourth argument with
			// SignalTypePrefix plus a SignalTypes value and leaves the fifth empty.
			descriptionBuilders[BraneRix.CommonStrings.Strings.C3] = C3;
			descriptionBuilders[BraneRix.CommonStrings.Strings.C3_M2] = C3_M2;
			descriptionBuilders[BraneRix.CommonStrings.Strings.C4] = C4;
			descriptionBuilders[BraneRix.CommonStrings.Strings.C4_M1] = C4_M1;
			descriptionBuilders[BraneRix.CommonStrings.Strings.F3] = F3;
			descriptionBuilders[BraneRix.CommonStrings.Strings.F3_M2] = F3_M2;
			descriptionBuilders[BraneRix.CommonStrings.Strings.F4] = F4;
			descriptionBuilders[BraneRix.CommonStrings.Strings.F4_M1] = F4_M1;
			descriptionBuilders[BraneRix.CommonStrings.Strings.O1] = O1;
			descriptionBuilders[BraneRix.CommonStrings.Strings.O1_M2] = O1_M2;
			descriptionBuilders[BraneRix.CommonStrings.Strings.O2] = O2;
			descriptionBuilders[BraneRix.CommonStrings.Strings.O2_M1] = O2_M1;
			descriptionBuilders[BraneRix.CommonStrings.Strings.Chin] = Chin;
			// Chin and EMG are separate keys: Chin's builder has the bare-name shape, while EMG's
			// has the prefixed shape, using SignalTypes.EMG_F.
			descriptionBuilders[BraneRix.CommonStrings.Strings.EMG] = Emg;
			descriptionBuilders[BraneRix.CommonStrings.Strings.E1] = E1;
			descriptionBuilders[BraneRix.CommonStrings.Strings.E1_M2] = E1_M2;
			descriptionBuilders[BraneRix.CommonStrings.Strings.E2] = E2;
			descriptionBuilders[BraneRix.CommonStrings.Strings.E2_M1] = E2_M1;
		}

		/// <summary>
		/// converts a known name into an InputSourceDescription
		/// </summary>
		public static InputSourceDescription Describe(string name, bool required)
		{
			// Looks the name up and invokes the builder at once, with no fallback description. A
			// name not registered in the static constructor makes the dictionary indexer throw
			// KeyNotFoundException, and a null name throws ArgumentNullException. Example:
			// Describe(Strings.Thor, true) runs Thor(true), which yields a description whose first
			// argument is Strings.Thor, whose third is Strings.Effort and whose last is true.
			return descriptionBuilders[name](required);
		}

		#region description builder defintions

		private static InputSourceDescription Abdo(bool r)
		{
			// Abdo and Thor are the only builders that pass Strings.Effort as the third argument.
			// Cannula passes Airflow, CannulaFlow passes Flow, and every other builder leaves the
			// third argument empty.
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.Abdo, BraneRix.CommonStrings.Strings.Abdo, BraneRix.CommonStrings.Strings.Effort, string.Empty, BraneRix.CommonStrings.Strings.Abdo, r);
		}

		private static InputSourceDescription AbdoStrain(bool r)
		{
			// Unlike Abdo, the fifth argument here is Strings.Abdominal rather than the key
			// itself, and the third argument is empty.
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.AbdoStrain, BraneRix.CommonStrings.Strings.AbdoStrain, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.Abdominal, r);
		}

		private static InputSourceDescription Audio(bool r)
		{
			// Audio, AudioVolume, CannulaFlow, Pulse and PulseWave set the fourth argument from a
			// SignalTypes value's ToString() without SignalTypePrefix. Only the electrode-pair
			// builders and Emg prepend the prefix.
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.Audio, BraneRix.CommonStrings.Strings.Audio, string.Empty, SignalTypes.Audio.ToString(), string.Empty, r);
		}

		private static InputSourceDescription AudioVolume(bool r)
		{
			// Registered under Audio_Volume_dB but passes Audio_Volume_dB_Name as the second
			// argument, so here the second value is not the lookup key.
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.Audio_Volume_dB, BraneRix.CommonStrings.Strings.Audio_Volume_dB_Name, string.Empty, SignalTypes.AudioVolumeDB.ToString(), string.Empty, r);
		}

		private static InputSourceDescription C3(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.C3, BraneRix.CommonStrings.Strings.C3, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.C3, r);
		}

		private static InputSourceDescription C3_M2(bool r)
		{
			// String concatenation converts SignalTypes.EEG_C3_M2 to its string form before
			// joining it to SignalTypePrefix. The other builders ending in _M1 or _M2 repeat this
			// pattern with their own SignalTypes value and a matching _Name constant as the second
			// argument.
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.C3_M2, BraneRix.CommonStrings.Strings.C3_M2_Name, string.Empty, BraneRix.CommonStrings.Strings.SignalTypePrefix + SignalTypes.EEG_C3_M2, string.Empty, r);
		}

		private static InputSourceDescription C4(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.C4, BraneRix.CommonStrings.Strings.C4, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.C4, r);
		}

		private static InputSourceDescription C4_M1(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.C4_M1, BraneRix.CommonStrings.Strings.C4_M1_Name, string.Empty, BraneRix.CommonStrings.Strings.SignalTypePrefix + SignalTypes.EEG_C4_M1, string.Empty, r);
		}

		private static InputSourceDescription Cannula(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.Cannula, BraneRix.CommonStrings.Strings.Cannula, BraneRix.CommonStrings.Strings.Airflow, string.Empty, BraneRix.CommonStrings.Strings.Cannula, r);
		}

		private static InputSourceDescription CannulaFlow(bool r)
		{
			// The only builder whose second argument is Strings.Derived rather than a name tied to
			// its key. Its fourth argument comes from SignalTypes.CannulaFlow without the prefix.
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.CannulaFlow, BraneRix.CommonStrings.Strings.Derived, BraneRix.CommonStrings.Strings.Flow, SignalTypes.CannulaFlow.ToString(), string.Empty, r);
		}

		private static InputSourceDescription CentralEeg(bool r)
		{
			// The key constant CentralEEG and the CentralEeg constant used for the second and
			// fifth arguments are distinct members of Strings, differing in case.
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.CentralEEG, BraneRix.CommonStrings.Strings.CentralEeg, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.CentralEeg, r);
		}

		private static InputSourceDescription ChestStrain(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.ChestStrain, BraneRix.CommonStrings.Strings.ChestStrain, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.ThoracicStrain, r);
		}

		private static InputSourceDescription Chin(bool r)
		{
			// Registered under Chin, but the second argument is ChinEMG. ChinEkg below is a
			// separate entry with its own key.
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.Chin, BraneRix.CommonStrings.Strings.ChinEMG, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.Chin, r);
		}

		private static InputSourceDescription ChinEkg(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.ChinEKG, BraneRix.CommonStrings.Strings.ChinEkg, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.ChinEkg, r);
		}

		private static InputSourceDescription E1(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.E1, BraneRix.CommonStrings.Strings.E1, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.E1_Label, r);
		}

		private static InputSourceDescription E1_M2(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.E1_M2, BraneRix.CommonStrings.Strings.E1_M2_Name, string.Empty, BraneRix.CommonStrings.Strings.SignalTypePrefix + SignalTypes.EOG_E1_M2, string.Empty, r);
		}

		private static InputSourceDescription E2(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.E2, BraneRix.CommonStrings.Strings.E2, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.E2_Label, r);
		}

		private static InputSourceDescription E2_M1(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.E2_M1, BraneRix.CommonStrings.Strings.E2_M1_Name, string.Empty, BraneRix.CommonStrings.Strings.SignalTypePrefix + SignalTypes.EOG_E2_M1, string.Empty, r);
		}

		private static InputSourceDescription Ecg(bool r)
		{
			// Shares Strings.EKG as its fifth argument with Ekg, while its first argument stays
			// ECG, so the two descriptions differ in the lookup name they carry.
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.ECG, BraneRix.CommonStrings.Strings.ECG, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.EKG, r);
		}

		private static InputSourceDescription Ekg(bool required)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.EKG, BraneRix.CommonStrings.Strings.EKG, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.EKG, required);
		}

		private static InputSourceDescription Ekg0(bool r)
		{
			// The second argument is Electrocardiogram, not the key, while the fifth repeats the
			// key EKG0.
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.EKG0, BraneRix.CommonStrings.Strings.Electrocardiogram, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.EKG0, r);
		}

		private static InputSourceDescription Emg(bool r)
		{
			// The only prefixed builder not named after an electrode pair; its fourth argument is
			// SignalTypePrefix joined with SignalTypes.EMG_F, and its second is Electromyogram
			// rather than a _Name constant.
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.EMG, BraneRix.CommonStrings.Strings.Electromyogram, string.Empty, BraneRix.CommonStrings.Strings.SignalTypePrefix + SignalTypes.EMG_F, string.Empty, r);
		}

		private static InputSourceDescription Emg1(bool r)
		{
			// Emg1, Emg2 and Emg3 differ from Emg by leaving the fourth argument empty and putting
			// their own key in the fifth.
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.EMG1, BraneRix.CommonStrings.Strings.ElectromyogramOne, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.EMG1, r);
		}

		private static InputSourceDescription Emg2(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.EMG2, BraneRix.CommonStrings.Strings.ElectromyogramTwo, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.EMG2, r);
		}

		private static InputSourceDescription Emg3(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.EMG3, BraneRix.CommonStrings.Strings.ElectromyogramThree, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.EMG3, r);
		}

		private static InputSourceDescription F3(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.F3, BraneRix.CommonStrings.Strings.F3, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.F3, r);
		}

		private static InputSourceDescription F3_M2(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.F3_M2, BraneRix.CommonStrings.Strings.F3_M2_Name, string.Empty, BraneRix.CommonStrings.Strings.SignalTypePrefix + SignalTypes.EEG_F3_M2, string.Empty, r);
		}

		private static InputSourceDescription F4(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.F4, BraneRix.CommonStrings.Strings.F4, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.F4, r);
		}

		private static InputSourceDescription F4_M1(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.F4_M1, BraneRix.CommonStrings.Strings.F4_M1_Name, string.Empty, BraneRix.CommonStrings.Strings.SignalTypePrefix + SignalTypes.EEG_F4_M1, string.Empty, r);
		}

		private static InputSourceDescription Nasal(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.Nasal, BraneRix.CommonStrings.Strings.Nasal, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.Nasal, r);
		}

		private static InputSourceDescription NasalPress(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.NasalPress, BraneRix.CommonStrings.Strings.NasalPress, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.NasalPress, r);
		}

		private static InputSourceDescription O1(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.O1, BraneRix.CommonStrings.Strings.O1, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.O1, r);
		}

		private static InputSourceDescription O1_M2(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.O1_M2, BraneRix.CommonStrings.Strings.O1_M2_Name, string.Empty, BraneRix.CommonStrings.Strings.SignalTypePrefix + SignalTypes.EEG_O1_M2, string.Empty, r);
		}

		private static InputSourceDescription O2(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.O2, BraneRix.CommonStrings.Strings.O2, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.O2, r);
		}

		private static InputSourceDescription O2_M1(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.O2_M1, BraneRix.CommonStrings.Strings.O2_M1_Name, string.Empty, BraneRix.CommonStrings.Strings.SignalTypePrefix + SignalTypes.EEG_O2_M1, string.Empty, r);
		}

		private static InputSourceDescription Pap(bool r)
		{
			// The first argument is Strings.Pap while the fifth is Strings.PAP, a separate
			// constant.
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.Pap, BraneRix.CommonStrings.Strings.Pap, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.PAP, r);
		}

		private static InputSourceDescription Patch(bool r)
		{
			// The fifth argument is EKG1, a constant that is not itself registered as a key in the
			// static constructor; the second is EkgPatch.
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.Patch, BraneRix.CommonStrings.Strings.EkgPatch, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.EKG1, r);
		}

		private static InputSourceDescription Position(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.Position, BraneRix.CommonStrings.Strings.Position, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.Position, r);
		}

		private static InputSourceDescription Pulse(bool r)
		{
			// The only builder that fills both the fourth argument (SignalTypes.Pulse, without
			// prefix) and the fifth (its own key).
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.Pulse, BraneRix.CommonStrings.Strings.Pulse, string.Empty, SignalTypes.Pulse.ToString(), BraneRix.CommonStrings.Strings.Pulse, r);
		}

		private static InputSourceDescription PulseRate(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.PulseRate, BraneRix.CommonStrings.Strings.PulseRate, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.PulseRate, r);
		}

		private static InputSourceDescription PulseWave(bool r)
		{
			// Registered as PulseWave, but its fourth argument comes from
			// SignalTypes.PlethAmplitude, not from a SignalTypes member of the same name.
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.PulseWave, BraneRix.CommonStrings.Strings.PulseWave, string.Empty, SignalTypes.PlethAmplitude.ToString(), string.Empty, r);
		}

		private static InputSourceDescription Sao2(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.Sao2, BraneRix.CommonStrings.Strings.Sao2, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.Sao2, r);
		}

		private static InputSourceDescription Sao2Percentage(bool r)
		{
			// Uses Sao2 as its fifth argument, the same value the Sao2 builder uses, while keeping
			// Sao2Percentage as the first and second arguments.
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.Sao2Percentage, BraneRix.CommonStrings.Strings.Sao2Percentage, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.Sao2, r);
		}

		private static InputSourceDescription Snore(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.Snore, BraneRix.CommonStrings.Strings.Snore, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.Snore, r);
		}

		private static InputSourceDescription Temp(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.Temp, BraneRix.CommonStrings.Strings.Temp, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.Temp, r);
		}

		private static InputSourceDescription Thor(bool r)
		{
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.Thor, BraneRix.CommonStrings.Strings.Thor, BraneRix.CommonStrings.Strings.Effort, string.Empty, BraneRix.CommonStrings.Strings.Thor, r);
		}

		private static InputSourceDescription Tibias(bool r)
		{
			// The second argument is TibialisElectromyogram and the fifth is Tib; neither equals
			// the key Tibias.
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.Tibias, BraneRix.CommonStrings.Strings.TibialisElectromyogram, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.Tib, r);
		}

		private static InputSourceDescription Wam(bool r)
		{
			// Neither the second argument nor the fifth (Wrist) is the key Wam.
			return new InputSourceDescription(BraneRix.CommonStrings.Strings.Wam, BraneRix.CommonStrings.Strings.ActomedWrist, string.Empty, string.Empty, BraneRix.CommonStrings.Strings.Wrist, r);
		}

		#endregion description builder defintions
	}
}
