using System.Collections.Generic;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalProcessing.Spectral
{
	/// <summary>
	/// Calculation of PowerBands (low, mid, high)
	/// </summary>
	public abstract class Powerbands
	{
		protected List<PowerbandInfo> _powerbands;
		protected double _scalingFactor;

		public Powerbands(double bandwidth, WindowType windowType)
		{
			_bandwidth = bandwidth; _windowType = windowType;
			_powerbands = new List<PowerbandInfo>();
		}

		public void AddPowerBand(PowerbandInfo info)
		{
			_powerbands.Add(info);
		}

		public double Bandwidth
		{
			get { return _bandwidth; }
			set { _bandwidth = value; }
		}

		protected WindowType _windowType = WindowType.Rectangular;

		public WindowType WindowType
		{
			get { return _windowType; }
		}

		protected double _bandwidth = 1.0;

		/// <summary>
		/// Should return power spectrum, then use CalculatePowerbands with the 
		/// power spectrum and default window scaling factor for the type of window.
		/// </summary>
		/// <param name="data">Raw data to compute powerband energies for.</param>
		/// <returns></returns>
		public abstract double[] Calculate(double[] data);

		protected double[] CalculatePowerbands(double[] power, double windowScaling)
		{
			double[] result = new double[_powerbands.Count];

			// Normalization is 2 * bandwidth / (N * windowScaling); for bandwidth 500, N 1024 and
			// scaling 1 it is about 0.977. A zero or negative result falls back to 1 / band count,
			// since ScaleFactor rejects values that are not positive.
			double normalization = (2 * _bandwidth) / (power.Length * windowScaling);

			if (normalization <= 0)
			{
				if (_powerbands.Count > 0)
				{
					normalization = 1.0d / _powerbands.Count;
				}
				else
				{
					normalization = 1.0d;
				}
			}

			for (int i = 0; i < _powerbands.Count; i++)
			{
				// Each band's ScaleFactor is overwritten on every call, so values set by callers
				// do not survive a calculation.
				_powerbands[i].ScaleFactor = normalization;
				result[i] = PowerbandInfo.CalculatePowerband(power, _powerbands[i], _bandwidth);
			}

			return result;
		}

		public PowerbandInfo[] PowerbandInfos
		{
			// Returns a copy of the list, so adding to the array does not register a band; use
			// AddPowerBand.
			get { return _powerbands.ToArray(); }
		}

		public virtual int MinimumSampleSize
		{
			get
			{
				return 4;
			}
		}
	}
}
