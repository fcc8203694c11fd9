#region

using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.SignalProcessing;

#endregion

/// <summary>
/// This class keeps all relevant information (global state) between the processing phases.
/// </summary>
internal sealed partial class SleepRecording
{
	#region Fields

	public DateTime StartTime;

	public TimeSpan SampleInterval;

	private Dictionary<int, Epoch> _dynamicStateData =
		new Dictionary<int, Epoch>();

	private double _gsEmg = Double.NaN;
	private double _gsEmg_NREM = Double.NaN;
	private double _gsEmg_Wake = Double.NaN;
	private List<Marker> _markers = new List<Marker>();

	#endregion

	#region Construction

	/// <summary>
	/// Instantiates the global state
	/// </summary>
	public SleepRecording()
	{
	}

	#endregion

	#region Methods

	/// <summary>
	/// Adds the data of an epoch to the global state.
	/// </summary>
	public void AddEpoch(int epochIndex, double[] emgData,
													double absoluteDelta, double amplitude, double zeroCutsRate)
	{
		// Dictionary.Add throws if an epoch with the same index is already stored, so each index
		// can be added only once.
		_dynamicStateData.Add(epochIndex,
													new Epoch(epochIndex, emgData, absoluteDelta, amplitude,
																					 zeroCutsRate));
	}

	/// <summary>
	/// Add a marker to the global state.
	/// </summary>
	/// <param name="m"></param>
	public void AddMarker(Marker m)
	{
		_markers.Add(m);
	}

	/// <summary>
	/// Gets the markers of the global state.
	/// </summary>
	public List<Marker> GetMarkers()
	{
		// This returns the live list, not a copy, so callers that change it change the shared
		// state.
		return _markers;
	}

	/// <summary>
	/// Calculates the mean EMG activity in the whole recording segment (gs_EMG)
	/// The mean EMG is calculated in a 60% central range of all epochs (to exclude outliers).
	/// </summary>
	public double ComputeSumMean()
	{
		// The first 20% and last 20% of the sorted per-epoch sums are dropped. With 10 sums,
		// indices 2 to 7 are kept (6 values). With 7 sums, indices 1 to 5 are kept.
		var helper = new List<double>();
		foreach (Epoch d in _dynamicStateData.Values)
		{
			// Epochs with no EMG array, or whose sum is NaN, are left out of both the count and
			// the mean.
			if (d.getEmgData() != null)
			{
				double sum = Maths.Sum(d.getEmgData());
				if (!Double.IsNaN(sum))
				{
					helper.Add(sum);
				}
			}
		}
		helper.Sort();

		int firstIndex = (int) Math.Floor(0.2*helper.Count);
		int lastIndex = (int) Math.Ceiling(0.8*helper.Count);
		double mu = 0;
		for (int i = firstIndex; i < lastIndex; i++)
		{
			mu += helper[i];
		}
		// If no epoch qualifies, both indices are 0 and 0.0/0 yields NaN rather than an exception.
		mu = mu/(lastIndex - firstIndex);
		return mu;
	}

	/// <summary>
	/// Mean of the sorted amplitudes between the 50% and 80% positions. With 10 values, indices 5
	/// to 7 are used. An empty set gives NaN.
	/// </summary>
	public double ComputeUpperMean()
	{
		var helper = new List<double>();
		foreach (Epoch d in _dynamicStateData.Values)
		{
			if (!Double.IsNaN(d.getAmplitude()))
			{
				helper.Add(d.getAmplitude());
			}
		}
		helper.Sort();

		int firstIndex = (int) Math.Floor(0.5*helper.Count);
		int lastIndex = (int) Math.Ceiling(0.8*helper.Count);
		double mu = 0;
		for (int i = firstIndex; i < lastIndex; i++)
		{
			mu += helper[i];
		}
		mu = mu/(lastIndex - firstIndex);
		return mu;
	}

	/// <summary>
	/// Mean of the sorted absolute delta values between the 20% and 50% positions. With 10 values,
	/// indices 2 to 4 are used. An empty set gives NaN.
	/// </summary>
	public double ComputeLowerMean()
	{
		var helper = new List<double>();
		foreach (Epoch d in _dynamicStateData.Values)
		{
			if (!Double.IsNaN(d.getAbsoluteDelta()))
			{
				helper.Add(d.getAbsoluteDelta());
			}
		}
		helper.Sort();

		int firstIndex = (int) Math.Floor(0.2*helper.Count);
		int lastIndex = (int) Math.Ceiling(0.5*helper.Count);
		double mu = 0;
		for (int i = firstIndex; i < lastIndex; i++)
		{
			mu += helper[i];
		}
		mu = mu/(lastIndex - firstIndex);
		return mu;
	}

	#endregion

	#region Properties

	public DateTime GetStartTime()
	{
		return StartTime;
	}

	public void SetStartTime(DateTime value)
	{
		StartTime = value;
	}

	public TimeSpan GetSampleInterval()
	{
		return SampleInterval;
	}

	public void SetSampleInterval(TimeSpan value)
	{
		SampleInterval = value;
	}

	/// <summary>
	/// Gets the start time of the epoch with the given index
	/// </summary>
	public DateTime GetEpochTime(int epochIndex)
	{
		// Each index step is one SampleInterval. For example, with a 30 s interval, index 4 starts
		// 120 s after StartTime.
		return StartTime.AddSeconds(SampleInterval.TotalSeconds*epochIndex);
	}

	public double GetBaselineValue()
	{
		return _gsEmg;
	}

	public void SetBaselineValue(double value)
	{
		_gsEmg = value;
	}

	public double GetActivityValue()
	{
		return _gsEmg_NREM;
	}

	public void SetActivityValue(double value)
	{
		_gsEmg_NREM = value;
	}

	public double GetThresholdValue()
	{
		return _gsEmg_Wake;
	}

	public void SetThresholdValue(double value)
	{
		_gsEmg_Wake = value;
	}

	/// <summary>
	/// Gets the current number of epochs
	/// </summary>
	public int GetEpochCount()
	{
		return _dynamicStateData.Count;
	}

	/// <summary>
	/// Gets a given epoch for the corresponding index
	/// </summary>
	/// <param name="epochIndex">Identifier of the epoch to get</param>
	public Epoch GetEpoch(int epochIndex)
	{
		// Returns null when no epoch has the given index.
		Epoch d = null;
		_dynamicStateData.TryGetValue(epochIndex, out d);
		return d;
	}

	#endregion

	/// <summary>
	/// All relevant information about the epochs.
	/// </summary>
	internal sealed partial class Epoch
	{
		#region Fields

		private double[] _emgData;

		private double m_absoluteDelta;

		private double m_amplitudeMax;

		private double m_zeroCutsRate;

		private int m_epochIndex;

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a new epoch
		/// </summary>
		/// <param name="epochIndex">Unique identifier of the epoch</param>
		public Epoch(int epochIndex, double[] emgData, double absoluteDelta, double amplitude, double zeroCutsRate)
		{
			_emgData = emgData;
			m_epochIndex = epochIndex;
			m_amplitudeMax = amplitude;
			m_absoluteDelta = absoluteDelta;
			m_zeroCutsRate = zeroCutsRate;
		}

		#endregion
	}
}
