/*
 * Holds parallel arrays of pressure levels and cumulative time values for IPAP and for CPAP/EPAP,
 * and finds the pressure at which a cumulative value first reaches a threshold between 0 and 1.
 * Pressure and the searched array must have equal lengths; the two public methods only choose
 * which array is searched.
 */
using System;
using Lorvitor.CommonStrings;

namespace BraneRix.Statistics.PAP {
	public class CumulativePressureStatistics {
		public CumulativePressureStatistics() {
		}

		public double[] Pressure {
			get => pressure;
			set => pressure = value;
		}

		public double[] IpapCumulativeTime {
			get => ipapCumulativeTime;
			set => ipapCumulativeTime = value;
		}

		public double[] CpapEpapCumulativeTime {
			get => cpapEpapCumulativeTime;
			set => cpapEpapCumulativeTime = value;
		}

		private double[] pressure;
		private double[] ipapCumulativeTime;
		private double[] cpapEpapCumulativeTime;

		public double GetIpapThresholdCutoffValue(double threshold) {
			return GetThresholdCutoffValue(IpapCumulativeTime, threshold);
		}
		
		public double GetCpapEpapThresholdCutoffValue(double threshold) {
			return GetThresholdCutoffValue(CpapEpapCumulativeTime, threshold);
		}
		
		private double GetThresholdCutoffValue(double[] cumulativeTimeAtPressure, double threshold) {
			if (threshold < 0 || 1 < threshold) {
				throw new ArgumentException(Strings.InvalidPercentageException, Strings.ThresholdArgumentName);
			}

			if (cumulativeTimeAtPressure == null) {
				throw new ArgumentNullException(Strings.NullCumulativeTimeArrayExceptionMessage, Strings.CumulativeTimeArrayArgumentName);
			}
			if (cumulativeTimeAtPressure.Length != Pressure.Length) {
				throw new ArgumentException(Strings.DifferentPressureLengthExceptionMessage, Strings.CumulativeTimeArrayArgumentName);
			}

			// Returns the pressure paired with the first index whose cumulative value meets the
			// threshold, e.g. cumulative [0.2, 0.6, 1.0] with threshold 0.5 gives Pressure[1].
			for (int index = 0; index < cumulativeTimeAtPressure.Length; ++index) {
				var cumulativeTime = cumulativeTimeAtPressure[index];
				var pressure = Pressure[index];
				if (cumulativeTime >= threshold) {
					return pressure;
				}
			}

			// Reached when no cumulative value meets the threshold.
			throw new ArgumentException(Strings.PercentageTooLargeException, Strings.ThresholdArgumentName);
		}
	}
}
