using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;

using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing.Windowing;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
	/// <summary>
	/// Session that turns each epoch of the source signal into one value per configured powerband,
	/// in the order the bands were added.
	/// </summary>
	internal class PeriodogramPowerbandsSession : DerivedEpochSession
	{
		private PeriodogramPowerbands _powerbands;

		public PeriodogramPowerbandsSession(ISession session, TimeSpan epochSize, PeriodogramPowerbands powerbands, bool hasInvalidValues) : base(session, epochSize, hasInvalidValues)
		{
			_powerbands = powerbands;
		}

		public override double[] ReadSamples(long index, long length, ReadOptions options)
		{
			List<double> result = new List<double>();

			// Each index is one epoch; an epoch shorter than the minimum sample size, or one whose
			// calculation throws, adds nothing, so the result can hold fewer values than length
			// times the band count.
			for(long i=index; i < index+length; i++)
			{
				double[] samples = ReadEpochSamples(i, options);
				if(samples.Length >= _powerbands.MinimumSampleSize)
				{
					try
					{
						double[] values = _powerbands.Calculate(samples);

						PowerbandInfo[] pbinfos = _powerbands.PowerbandInfos;

						for(int j=0; j < pbinfos.Length; j++)
						{
							// A NaN band power is written as 0 so the output holds only numbers.
							if(double.IsNaN(values[j]))
								values[j] = 0;
							// Relative powers are fractions of total power; multiplying by 100
							// makes them match the percentage unit, for example 0.25 becomes 25.
							if(pbinfos[j].Relative)
								values[j] *= 100;
						}

						result.AddRange(values);
					}
					catch
					{
					}
				}
			}
			return result.ToArray();
		}
	}

    /// <summary>
    /// Derived signal that calculates powerbands (for instance DELTA, THETA, ALPHA, SIGMA, BETA) 
    /// by using the periodogram method.
    /// </summary>
    public class PeriodogramPowerbandsSignal : DerivedEpochSignal, IPowerbandDescriptions
    {
		private bool _relative = false;
		/// <summary>
		/// An FFT order of 10 gives an FFT size of 2^10 = 1024 samples.
		/// </summary>
		private int _fftOrder = 10;
		/// <summary>
		/// Half of each window segment is shared with the next one.
		/// </summary>
		private double _overlap = 0.5d;
		private WindowType _windowType = WindowType.Hann;
		private List<PowerbandDescription> _powerbands = new List<PowerbandDescription>();

		public PeriodogramPowerbandsSignal()
        {
            // New signals start with delta, theta, alpha, sigma and beta selected; sigma has no
            // stock band in AddStockPowerband, so setting it adds nothing.
            ShowDelta = true;
            ShowTheta = true;
            ShowAlpha = true;
            ShowSigma = true;
            ShowBeta = true;
        }

		private void UpdateUnits()
		{
			// Builds the unit from the current unit, so calling this twice on absolute values
			// squares the unit text twice.
			Info.Unit = (_relative ? Resources.Strings.Percentage : string.Format("{0}^2", this.Info.Unit));
		}

        #region Properties

        /// <summary>
        /// Gets or sets the order of the FFT.
        /// </summary>
        /// <value>An integer between 5 and 12.</value>
        /// <remarks>The relationship between this property and the <see cref="FFTSize"/> property is 
        /// FFTSize = 2^fftOrder. <see cref="FFTSize"/> returns the size of the FFT that will be used 
        /// internally when calculating the periodogram</remarks>
        [Browsable(false)]
        public int FFTOrder
		{
			get{ return _fftOrder;}
			set{ _fftOrder = value;}
		}

        /// <summary>
        /// Gets the size of the FFT used internally when calculating the periodogram.
        /// </summary>
        [Browsable(false)]
        public int FFTSize
        {
            // Derived from the order on every read, for example order 10 gives 1024 and order 12
            // gives 4096.
            get { return FFT.OrderToLength(_fftOrder); }
        }

        /// <summary>
        /// Gets or sets the overlap between window segments. 
        /// </summary>
        /// <value>A value between 0 and 1.</value>
		[Browsable(true)]
        public double Overlap
		{
			get{ return _overlap;}
			set{ _overlap = value;}
		}

        /// <summary>
        /// Gets or sets a value indicating whether the powerbands are presented as relative values.
        /// </summary>
        /// <value><b>true</b> if the powerbands are presented as relative values, otherwise <b>false</b>.</value>
		[Browsable(false)]
        public bool Relative
		{
			get{ return _relative;}
			set{ _relative = value;}
		}

        /// <summary>
        /// Gets or sets the signal window.
        /// </summary>
        /// <value>A <see cref="WindowType"/>.</value>
		[Browsable(true)]
        public WindowType SignalWindow
		{
			get{ return _windowType;}
			set{ _windowType = value; }
		}

		/// <summary>
		/// Gets the list of powerband descriptions.
		/// </summary>
		[Browsable(false)]
		public List<PowerbandDescription> Powerbands
		{
			// Returns the live list, so callers that change it change the bands this signal saves
			// and calculates.
			get{ return _powerbands;}
		}

        /// <summary>
        /// Gets or sets a value indicating whether the DELTA power (0 - 4 Hz) will be included in 
        /// <see cref="PeriodogramPowerbandsSignal"/>.
        /// </summary>
        /// <value><b>true</b> if DELTA power value is included, otherwise <b>false</b>.</value>
        [Browsable(false)]
		public bool ShowDelta
        {
			get{ return ContainsBand("delta"); }
			set
			{
				if(value == true )
					AddStockPowerband("delta");
				else
					RemovePowerband("delta");
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether the DELTA power (0.4 - 2 Hz) will be included in 
        /// <see cref="PeriodogramPowerbandsSignal"/>.
        /// </summary>
        /// <value><b>true</b> if DELTA power value is included, otherwise <b>false</b>.</value>
        [Browsable(false)]
		public bool ShowDelta1
        {
			get{ return ContainsBand("delta1"); }
			set
			{
				if(value == true)
					AddStockPowerband("delta1");
				else
					RemovePowerband("delta1");
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether the DELTA power (2 - 4 Hz) will be included in 
        /// <see cref="PeriodogramPowerbandsSignal"/>.
        /// </summary>
        /// <value><b>true</b> if DELTA power value is included, otherwise <b>false</b>.</value>
        [Browsable(false)]
		public bool ShowDelta2
        {
			get{ return ContainsBand("delta2"); }
			set
			{
				if(value == true)
					AddStockPowerband("delta2");
				else
					RemovePowerband("delta2");
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether the THETA power (4 - 8 Hz) will be included in 
        /// <see cref="PeriodogramPowerbandsSignal"/>.
        /// </summary>
        /// <value><b>true</b> if THETA power value is included, otherwise <b>false</b>.</value>
        [Browsable(false)]
		public bool ShowTheta
        {
			get{ return ContainsBand("theta"); }
			set
			{
				if(value == true)
					AddStockPowerband("theta");
				else
					RemovePowerband("theta");
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether the ALPHA bandpower (8 - 14 Hz) will be included in 
        /// <see cref="PeriodogramPowerbandsSignal"/>.
        /// </summary>
        /// <value><b>true</b> if ALPHA power value is included, otherwise <b>false</b>.</value>
        [Browsable(false)]
		public bool ShowAlpha
        {
			get{ return ContainsBand("alpha"); }
			set
			{
				if(value == true)
					AddStockPowerband("alpha");
				else
					RemovePowerband("alpha");
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether the SIGMA power (14 - 17 Hz) will be included in 
        /// <see cref="PeriodogramPowerbandsSignal"/>.
        /// </summary>
        /// <value><b>true</b> if SIGMA power value is included, otherwise <b>false</b>.</value>
        [Browsable(false)]
		public bool ShowSigma
        {
			get{ return ContainsBand("sigma"); }
			set
			{
				if(value == true)
					AddStockPowerband("sigma");
				else
					RemovePowerband("sigma");
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether the BETA power (14 - 30 Hz) will be included in 
        /// <see cref="PeriodogramPowerbandsSignal"/>.
        /// </summary>
        /// <value><b>true</b> if BETA power value is included, otherwise <b>false</b>.</value>
        [Browsable(false)]
		public bool ShowBeta
        {
			get{ return ContainsBand("beta"); }
			set
			{
				if(value == true)
					AddStockPowerband("beta");
				else
					RemovePowerband("beta");
			}
		}

        #endregion

		private void RemovePowerband(string name)
		{
			// Names are compared ignoring case, so "Delta" and "delta" are the same band.
			PowerbandDescription pbd = _powerbands.Find(delegate(PowerbandDescription description)
			{
			  return string.Compare(description.Name, name, StringComparison.CurrentCultureIgnoreCase) == 0;
			});

			if(pbd != null)
				_powerbands.Remove(pbd);
		}

		private void AddStockPowerband(string name)
		{
			// Keeps each stock band in the list at most once.
			if(ContainsBand(name))
				return;

			// Names with no case here, such as "sigma", are ignored without an error.
			switch(name)
			{
				case "delta":
					_powerbands.Add(PowerbandDescription.Delta);
					break;
				case "delta1":
					_powerbands.Add(PowerbandDescription.Delta1);
					break;
				case "delta2":
					_powerbands.Add(PowerbandDescription.Delta2);
					break;
				case "theta":
					_powerbands.Add(PowerbandDescription.Theta);
					break;
				case "alpha":
					_powerbands.Add(PowerbandDescription.Alpha);
					break;
				case "beta":
					_powerbands.Add(PowerbandDescription.Beta);
					break;
			}
		}

		private bool ContainsBand(string name)
		{
			PowerbandDescription pbd = _powerbands.Find(delegate(PowerbandDescription description)
			{
				return string.Compare(description.Name, name, StringComparison.CurrentCultureIgnoreCase) == 0;
			});

			return (pbd != null);
		}

		/// <summary>
		/// Initialize the signal.
		/// </summary>
		/// <returns>True if initialization is successful otherwise false.</returns>
		public override bool Initialize()
		{
			base.ValidateInputSource();

			// The label lists the bands after sorting, so its order follows ascending lower bounds
			// rather than insertion order.
			CreateSignalType("Powerbands");

			string expr = Resources.Strings.Powerbands;

			// Sorting here also fixes the order used by InitializeSession, which builds the bands
			// from this same list.
			SortPowerbands();
			foreach(PowerbandDescription description in _powerbands)
				expr = string.Concat(expr, ", " , description.Name);

			CreateLabel(expr);

            this.Info.Name = "Periodogram Powerbands - Derived Signal";
            SetSourceType(SourceType.Spectral);

			return base.Initialize();
		}

		private void SortPowerbands()
		{
			_powerbands.Sort(delegate(PowerbandDescription band1, PowerbandDescription band2)
			{
				return CompareBands(band1, band2);
			});
		}

		private static int CompareBands(PowerbandDescription band1, PowerbandDescription band2)
		{
			// Null descriptions sort before all others.
			if(band1 == null)
			{
				if(band2 == null)
					return 0;

				return -1;
			}
			else if(band2 == null)
				return 1;

			return band1.LowerBounds.CompareTo(band2.LowerBounds);
		}

        /// <summary>
        /// Populates a property bag with the properties for a signal.
        /// Properties are usually shown in a PropertyGrid.
        /// </summary>
		protected override void PopulateProperties(PropertyBag properties)
		{
			base.PopulateProperties(properties);
			properties["FFTOrder"] = _fftOrder;
			properties["Overlap"] = _overlap;
			properties["Relative"] = _relative;
			properties["WindowType"] = _windowType.ToString();
			// The whole band list is stored as one XML string so ApplyProperties can rebuild it
			// exactly.
			properties["Powerbands"] = PowerbandDescription.ToXml(_powerbands.ToArray());
		}

        /// <summary>
        /// Applies the signal properties to a signal.
        /// </summary>
        /// <param name="properties">A PropertyBag containing properties for the signal.</param>
        /// <remarks>This method is called as a result of PropertyGrid triggering a property 
        /// value changed event. The implementation must test the properties to make sure they are 
        /// the correct type before trying to apply the settings.</remarks>
		protected override void ApplyProperties(PropertyBag properties)
		{
			base.ApplyProperties(properties);

			if(properties.ValueExists("FFTOrder", typeof(int)))
				_fftOrder = (int)properties["FFTOrder"];

			if(properties.ValueExists("Overlap", typeof(double)))
				_overlap = (double)properties["Overlap"];

			if(properties.ValueExists("Relative", typeof(bool)))
				_relative = (bool)properties["Relative"];

			if(properties.ValueExists("WindowType", typeof(string)))
				_windowType = (WindowType)Enum.Parse(typeof(WindowType), (string)properties["WindowType"], true);

			// A full band list replaces the current bands; the separate Show flags are read only
			// when no list is present.
			if(properties.ValueExists("Powerbands", typeof(string)))
			{
				_powerbands.Clear();
				_powerbands.AddRange(PowerbandDescription.FromXml((string)properties["Powerbands"]));
			}
			else
			{
				if(properties.ValueExists("ShowDelta", typeof(bool)))
					ShowDelta = (bool)properties["ShowDelta"];
				if(properties.ValueExists("ShowDelta1", typeof(bool)))
					ShowDelta1 = (bool)properties["ShowDelta1"];
				if(properties.ValueExists("ShowDelta2", typeof(bool)))
					ShowDelta2 = (bool)properties["ShowDelta2"];
				if(properties.ValueExists("ShowTheta", typeof(bool)))
					ShowTheta = (bool)properties["ShowTheta"];
				if(properties.ValueExists("ShowAlpha", typeof(bool)))
					ShowAlpha = (bool)properties["ShowAlpha"];
				if(properties.ValueExists("ShowSigma", typeof(bool)))
					ShowSigma = (bool)properties["ShowSigma"];
				if(properties.ValueExists("ShowBeta", typeof(bool)))
					ShowBeta = (bool)properties["ShowBeta"];
			}
		}

		/// <summary>
		/// Initialize the session
		/// </summary>
		/// <param name="session">The current session</param>
		protected override ISession InitializeSession(ISession session)
		{
			// Half the sampling rate is the highest frequency the periodogram can resolve, for
			// example 128 Hz at 256 Hz sampling.
			PeriodogramPowerbands powerbands = new PeriodogramPowerbands(_fftOrder, _overlap, session.SamplingRate / 2, _windowType);

			foreach(PowerbandDescription description in _powerbands)
			{
				PowerbandInfo bandInfo = new PowerbandInfo();
				bandInfo.Name = description.Name;
				bandInfo.Low = description.LowerBounds;
				bandInfo.High = description.UpperBounds;
				// The relative setting applies to all bands at once; bands cannot be set
				// individually.
				bandInfo.Relative = _relative;
				powerbands.AddPowerBand(bandInfo);
			}

			return new PeriodogramPowerbandsSession(session, EpochDuration, powerbands, HasInvalidSamples);
		}

		/// <summary>
		/// Loads its state from an XmlNode. 
		/// </summary>
		protected override void LoadSignalProperties(XmlNode node)
		{
			base.LoadSignalProperties(node);

			// Cleared first so loading replaces the default bands set in the constructor instead
			// of adding to them.
			_powerbands.Clear();

			if(node["FFTOrder"] != null)
				_fftOrder = Convert.ToInt32(node["FFTOrder"].InnerText);

			if(node["Overlap"] != null)
				_overlap = SystemUtilities.DoubleUtils.DoubleStringToValue(node["Overlap"].InnerText);

			// The relative flag is stored under the element name "Normalized".
			if(node["Normalized"] != null)
				_relative = Convert.ToBoolean(node["Normalized"].InnerText);

			// The window type is stored as its numeric enum value, so renumbering WindowType
			// changes what saved files load as.
			if(node["SignalWindow"] != null)
				_windowType = (WindowType)Convert.ToInt32(node["SignalWindow"].InnerText);

			// The search covers all descendants, matching bands saved inside the PowerBands
			// element.
			XmlNodeList nodes = node.SelectNodes(".//PowerBand");

			foreach(XmlNode powerNode in nodes)
			{
				try
				{
					// A band that fails to load is skipped and the rest still load.
					PowerbandDescription description = new PowerbandDescription();
					((IPersistsXML)description).Load(powerNode);
					_powerbands.Add(description);
				}
				catch{}
			}
		}

        /// <summary>
        /// Save the state to the supplied XmlWriter
        /// </summary>
        /// <param name="writer">An XmlWriter. This allows for only saving the changes 
        /// without having to rebuild the entire XmlDocument. Only call this XmlWriters WriteXXX 
        /// methods. Only these are persited</param>
        /// <remarks>
        /// The methods for persisting the state in this method, is the WriteXXX
        /// methods on the XmlWriter object. These will only write to the parameters 
        /// node in the signal specification.
        /// 
        /// This is when you are overriding one of the signals own save methods, for 
        /// instance SaveSignalProperties. This is not the case if you are defining 
        /// a new plugin type. In this case you should always call the base implementation.
        /// </remarks>
		protected override void SaveSignalProperties(XmlWriter writer)
		{
			base.SaveSignalProperties(writer);

			writer.WriteElementString("FFTOrder", _fftOrder.ToString());
			writer.WriteElementString("Overlap", SystemUtilities.DoubleUtils.DoubleValueToString(_overlap));
			writer.WriteElementString("Normalized", _relative.ToString());
			writer.WriteElementString("SignalWindow", ((int)_windowType).ToString());
			// The bands are written inside one PowerBands element that LoadSignalProperties
			// searches for PowerBand nodes.
			writer.WriteStartElement("PowerBands");
			foreach(PowerbandDescription description in _powerbands)
			{
				try
				{
					((IPersistsXML)description).Save(writer);
				}
				catch
				{}
			}
			writer.WriteEndElement();
		}

        #region IPowerbandDescriptions Members

		/// <summary>
		/// Gets the powerband description, used in quantifying the periodogram powerbands
		/// </summary>
		[Browsable(false)]
		public PowerbandDescription[] Descriptions
		{
			get { return _powerbands.ToArray(); }
		}

        #endregion

		#region ISignalProcessor implementation

        /// <summary>
        /// Gets an id for the signal processor
        /// </summary>
        public override string GetSignalID()
        {
            // This id matches the ID of PeriodogramPowerbandsSignalPlugin.
            return "BraneRix.PeriodogramPowerbands";
        }

        #endregion
    }
}
