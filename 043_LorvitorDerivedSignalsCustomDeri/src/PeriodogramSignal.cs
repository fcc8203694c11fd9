using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;

using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing.Windowing;

using Lorvitor.ComponentModel;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    /// <summary>
    /// Derived signal that calculates the periodogram for an input signal.
    /// </summary>
    public class PeriodogramSignal : DerivedEpochSignal
    {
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
            // Derived from the order on every read, for example order 10 gives 1024 samples.
            get { return FFT.OrderToLength(_fftOrder); }
        }

        /// <summary>
        /// Gets or sets the overlap between window segments. 
        /// </summary>
        /// <value>A value between 0 and 1.</value>
        [Browsable(false)]
        public double Overlap
		{
			get{ return _overlap;}
			set{ _overlap = value;}
		}

        /// <summary>
        /// Gets or sets a value indicating whether the periodogram is normalized.
        /// </summary>
        [Browsable(false)]
        public bool Normalized
		{
			get{ return _normalized;}
			set{ _normalized = value; }
		}

        /// <summary>
        /// Gets or sets the signal window.
        /// </summary>
        /// <value>A <see cref="WindowType"/>.</value>
        [Browsable(false)]
        public WindowType SignalWindow
		{
			get{ return _windowType;}
			set{ _windowType = value; }
		}


		#region Implementation

		/// <summary>
		/// Initialize the signal.
		/// </summary>
		/// <returns>True if initialization is successful otherwise false.</returns>
		public override bool Initialize()
		{
			base.ValidateInputSource();

			CreateLabel(Resources.Strings.PeriodogramLabel);
			SetSourceType(SourceType.Spectral);
			CreateSignalType("Periodogram");
            
			return base.Initialize();
		}

        /// <summary>
        /// Called when the signal is initialized; sets the unit and the name of the signal.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The periodogram is in squared units of the source, for example µV becomes µV^2.
            Info.Unit = string.Format("{0}^2", this.Info.Unit);

            this.Info.Name = "Periodogram - Derived Signal";
        }

        /// <summary>
        /// Populates a property bag with the properties for a signal.
        /// Properties are usually shown in a PropertyGrid.
        /// </summary>
		protected override void PopulateProperties(PropertyBag properties)
		{
			base.PopulateProperties(properties);
			// Keys here must match the ones ApplyProperties reads back.
			properties["FFTOrder"] = _fftOrder;
			properties["Overlap"] = _overlap;
			properties["Normalized"] = _normalized;
			// Stored as the enum name; ApplyProperties parses it ignoring case.
			properties["WindowType"] = _windowType.ToString();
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

			if(properties.ValueExists("Normalized", typeof(bool)))
				_normalized = (bool)properties["Normalized"];

			if(properties.ValueExists("WindowType", typeof(string)))
				_windowType = (WindowType)Enum.Parse(typeof(WindowType), (string)properties["WindowType"], true);
		}

		/// <summary>
		/// Initialize the session
		/// </summary>
		/// <param name="session">The current session</param>
		protected override ISession InitializeSession(ISession session)
		{
			// The window type is passed to the periodogram here, and the normalized flag only to
			// the session.
			Periodogram periodogram = new Periodogram(_fftOrder, _overlap, _windowType);
            return new PeriodogramSession(session, this.EpochDuration, periodogram, _normalized, this.HasInvalidSamples);
		}

		/// <summary>
		/// Loads its state from an XmlNode. 
		/// </summary>
		protected override void LoadSignalProperties(XmlNode node)
		{
			base.LoadSignalProperties (node);

			if(node["FFTOrder"] != null)
				_fftOrder = Convert.ToInt32(node["FFTOrder"].InnerText);

			if(node["Overlap"] != null)
				_overlap = SystemUtilities.DoubleUtils.DoubleStringToValue(node["Overlap"].InnerText);

			// A missing element keeps the current value, so older files fall back to the field
			// defaults.
			if(node["Normalized"] != null)
				_normalized = Convert.ToBoolean(node["Normalized"].InnerText);

			// The window type is stored as its numeric enum value, so renumbering WindowType
			// changes what saved files load as.
			if(node["SignalWindow"] != null)
				_windowType = (WindowType)Convert.ToInt32(node["SignalWindow"].InnerText);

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
			base.SaveSignalProperties (writer);

			writer.WriteElementString("FFTOrder", _fftOrder.ToString());
			writer.WriteElementString("Overlap", SystemUtilities.DoubleUtils.DoubleValueToString(_overlap));
			writer.WriteElementString("Normalized", _normalized.ToString());
			writer.WriteElementString("SignalWindow", ((int)_windowType).ToString());
		}
		
		#endregion

        #region ISignalProcessor implementation

        /// <summary>
        /// Gets an id for the signal processor
        /// </summary>
        public override string GetSignalID()
        {
            // This id matches the ID of PeriodogramSignalPlugin.
            return "BraneRix.Periodogram";
        }

        #endregion

        private int _fftOrder = 10;
		private double _overlap = 0.5d;
		private bool _normalized = true;
		private WindowType _windowType = WindowType.Hann;
    }
}
