/*
 * Fixes the detector's constants: a 30-second epoch, RIP at 25 Hz, acceleration at 20 Hz and a
 * five-epoch model window, plus the sample counts derived from them that size the buffers and
 * model inputs. Field initializers run before the constructor body, so the constructor can derive
 * those counts from them once.
 */
using System;
using System.Collections.Generic;
using Lorvitor.CNNDetectorUtilities;
using Lorvitor.ComponentModel;

namespace Lorvitor.BodySleepDetectorV1_2
{
	public class BodySleepDetectorSettings : AppDetectorSettings
	{
		public readonly int RIPSamplingRate = 25; // [Hz]
		public readonly int ActivitySamplingRate = 20; // [Hz]
		public readonly int RIPSamplesPerEpoch;
		public readonly int ActivitySamplesPerEpoch;

		public readonly int NumberOfEpochsForModelInput = 5;
		/// <summary>
		/// Index 2 of epochs 0 to 4 leaves two epochs before and two after the scored one.
		/// </summary>
		public readonly int IndexOfPredictedEpoch = 2; // The predicted epoch is the middle of the input window

		public readonly int SamplesInRIPLine;
		public readonly int SamplesInActivityLine;
		public readonly int NumberOfChannels;

		public readonly List<string> RequiredRIPSignals = new List<string>
		{
			KnownSignalIds.RIP_Abdomen,
			KnownSignalIds.RIP_Thorax
		};

		public readonly List<string> RequiredActivitySignals = new List<string>
		{
			KnownSignalIds.Acceleration_X,
			KnownSignalIds.Acceleration_Y,
			KnownSignalIds.Acceleration_Z
		};

		public readonly MarkerType[] SleepEvents = new[]
		{
			FullTypes.Sleep.Wake,
			FullTypes.Sleep.REM,
			FullTypes.Sleep.NREM
		};

		public readonly bool RunSmoothing = true;


		public BodySleepDetectorSettings()
		{
			EpochDuration = TimeSpan.FromSeconds(30);

			// With a 30-second epoch this gives 25 × 30 = 750 RIP samples and 20 × 30 = 600
			// activity samples per epoch; the cast truncates TotalSeconds, so any fraction of a
			// second would be dropped.
			RIPSamplesPerEpoch = RIPSamplingRate * (int)EpochDuration.TotalSeconds;
			ActivitySamplesPerEpoch = ActivitySamplingRate * (int)EpochDuration.TotalSeconds;

			// Five epochs give 3750 RIP and 3000 activity samples per line, equal to RIPTimeSteps
			// and ActivityTimeSteps in BodySleepTensorFlowModel.
			SamplesInRIPLine = NumberOfEpochsForModelInput * RIPSamplesPerEpoch;
			SamplesInActivityLine = NumberOfEpochsForModelInput * ActivitySamplesPerEpoch;

			NumberOfChannels = RequiredActivitySignals.Count + RequiredRIPSignals.Count;
		}

		protected override void CreateMarkerDescriptions()
		{
		}

		protected override void CreateInputSources()
		{
			RequiredActivitySignals.ForEach(s => AddInputSource(KnownInputs.Describe(s, true)));
			RequiredRIPSignals.ForEach(s => AddInputSource(KnownInputs.Describe(s, true)));
		}

		protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
		{
		}

		protected override void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
		{
		}
	}
}
