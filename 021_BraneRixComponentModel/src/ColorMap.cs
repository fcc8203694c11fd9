using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BraneRix.ComponentModel.Properties; 

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Class that handles colormap creation and color retrieval
    /// </summary>    
    public class ColorMap
    {
        /// <summary>
        /// Each lazily built map is shared by every caller, so changing MinValue or MaxValue on a
        /// returned instance changes it everywhere. Creation is not locked, so two threads may each
        /// build one on first use.
        /// </summary>
        static ColorMap ApneaSeverityColormap1;
        static ColorMap ApneaSeverityColormap2;
        static ColorMap ApneaSeverityColormap3;
        static ColorMap LimbMovementSeverityColormap;
        static ColorMap SnoringSeverityColormap;
        static ColorMap ActivityColorMap;
        static ColorMap EtCO2ColorMap;
        static ColorMap SleepEfficiencyColorMap;
        static ColorMap TIBColorMap;
        static ColorMap SignalQualityColorMap;
        static ColorMap MinSpO2Colormap;
        static ColorMap FlatteningColorMap;
        static ColorMap SnoreDecibelSeverityColorMap;
        static ColorMap ArousalIndexSeverityColorMap;

        private double _minValue;
        private double _maxValue = 1;
        private double _stepSize;
        private double _range = 1;
        private string _label = string.Empty;

        /// <summary>
        ///  The color map to use for the colors of the periodograms.
        /// </summary>
        public static ColorMap[] PeriodogramMaps
        {
            get
            {
                // Builds fresh instances on every read, so callers can set their own bounds
                // without touching the other maps. Each read also allocates four maps and their
                // colour lists.
                return new ColorMap[] { HighContrast(), Burnout(), BlackWhite(), WhiteBlack() };
            }
        }

        /// <summary>
        /// The colors used for colorcoding the severity of snoring events
        /// </summary>
        /// <returns></returns>
        public static ColorMap SnoreSeverity()
        {
            if (SnoringSeverityColormap == null)
            {
                SnoringSeverityColormap = new ColorMap(new Color[]{Color.DarkSeaGreen,
                    Color.Gold,
                    Color.Orange,
                    Color.Red});

                SnoringSeverityColormap.MinValue = 0;
                SnoringSeverityColormap.MaxValue = 40; 
            }

            return SnoringSeverityColormap;
        }

        /// <summary>
        ///  The colors used for color coding the severity of snoring events, based on the sound level in decibel.
        /// </summary>
        /// <returns></returns>
        public static ColorMap SnoreDecibelSeverity()
        {
            if (SnoreDecibelSeverityColorMap == null)
            {
                SnoreDecibelSeverityColorMap = new ColorMap(new Color[]{
                     Color.DarkSeaGreen,
                    Color.Gold,
                    Color.Orange,
                    Color.Red});

                SnoreDecibelSeverityColorMap.MinValue = 70;
                SnoreDecibelSeverityColorMap.MaxValue = 90; 
            }

            return SnoreDecibelSeverityColorMap;
        }

        /// <summary>
        /// The colors used for colorcoding the severity of arousals
        /// </summary>
        /// <returns></returns>
        public static ColorMap ArousalIndexSeverity()
        {
            if (ArousalIndexSeverityColorMap == null)
            {
                ArousalIndexSeverityColorMap = new ColorMap(new Color[]{
                     Color.DarkSeaGreen,
                    Color.Gold,
                    Color.Orange,
                    Color.Red});

                ArousalIndexSeverityColorMap.MinValue = 0;
                ArousalIndexSeverityColorMap.MaxValue = 60; 
            }

            return ArousalIndexSeverityColorMap;
        }

        /// <summary>
        ///  The colors used for colorcoding the severity of LM events
        /// </summary>
        /// <returns></returns>
        public static ColorMap LimbMovementSeverity()
        {
            if (LimbMovementSeverityColormap == null)
            {
                LimbMovementSeverityColormap = new ColorMap(new Color[]{Color.DarkSeaGreen,
                    Color.Gold,
                    Color.Orange,
                    Color.Red});

                LimbMovementSeverityColormap.MinValue = 0;
                LimbMovementSeverityColormap.MaxValue = 60; 
            }

            return LimbMovementSeverityColormap;
        }

        /// <summary>
        /// The colors used for colorcoding the severity of activity events
        /// </summary>
        /// <returns></returns>
        public static ColorMap Activity()
        {
            if (ActivityColorMap == null)
            {
                ActivityColorMap = new ColorMap(new Color[]{Color.DarkSeaGreen,
                    Color.Yellow,
                    Color.Orange,
                    Color.Red});

                ActivityColorMap.MinValue = 0;
                ActivityColorMap.MaxValue = 1; 
            }

            return ActivityColorMap;
        }

        /// <summary>
        /// The colors used to colorcode the severity of ETCO2 events
        /// </summary>
        /// <returns></returns>
        public static ColorMap ETCO2()
        {
            if (EtCO2ColorMap == null)
            {
                EtCO2ColorMap = new ColorMap(new Color[]{Color.DarkSeaGreen,
                    Color.Gold,
                    Color.Orange,
                    Color.Red});

                EtCO2ColorMap.MinValue = 0;
                EtCO2ColorMap.MaxValue = 1; 
            }

            return EtCO2ColorMap;
        }

        /// <summary>
        /// The colors used for colorcoding the sleep effeciency
        /// </summary>
        /// <returns></returns>
        public static ColorMap SleepEffeciencey()
        {
            if (SleepEfficiencyColorMap == null)
            {
                SleepEfficiencyColorMap = new ColorMap(new Color[] { 
                    Color.Red,
                    Color.Orange,
                    Color.Gold, 
                    Color.DarkSeaGreen });

                SleepEfficiencyColorMap.MinValue = 0;
                SleepEfficiencyColorMap.MaxValue = 100; 
            }
            return SleepEfficiencyColorMap;
        }

        /// <summary>
        /// The colors used for colorcoding the TIB
        /// </summary>
        /// <returns></returns>
        public static ColorMap TimeInBed()
        {
            if (TIBColorMap == null)
            {
                TIBColorMap = new ColorMap(new Color[] { 
                    Color.Red,
                    Color.Orange,
                    Color.Gold, 
                    Color.FromArgb(190, Color.DarkSeaGreen),
                    Color.DarkSeaGreen });

                TIBColorMap.MinValue = 0;
                // TimeSpan gives 8 hours as 480 minutes, so input values are expected in minutes.
                TIBColorMap.MaxValue = System.TimeSpan.FromHours(8).TotalMinutes; 
            }
            
            return TIBColorMap;
        }

        /// <summary>
        /// The colors used for colorcoding flattening severity
        /// </summary>
        /// <returns></returns>
        public static ColorMap Flattening()
        {
            if (FlatteningColorMap == null)
            {
                FlatteningColorMap = new ColorMap(new Color[]{Color.DarkSeaGreen,
                    Color.Gold,
                    Color.Orange,
                    Color.Red});

                FlatteningColorMap.MinValue = 0;
                FlatteningColorMap.MaxValue = 0.4;
            }

            return FlatteningColorMap;
        }

        /// <summary>
        /// The colors used for colorcoding the signal quality
        /// </summary>
        /// <returns></returns>
        internal static ColorMap SignalQuality()
        {
            if (SignalQualityColorMap == null)
            {
                SignalQualityColorMap = new ColorMap(new Color[]{Color.Red,
                    Color.Orange,
                    Color.Gold,
                    Color.DarkSeaGreen});

                // Values below 0.5 are clamped and show as full red.
                SignalQualityColorMap.MinValue = 0.5;
                SignalQualityColorMap.MaxValue = 1;
            }

            return SignalQualityColorMap;
        }

        /// <summary>
        /// The colors used to colorcode the min SpO2 
        /// </summary>
        /// <returns></returns>
        internal static ColorMap MinSpO2()
        {
            if (MinSpO2Colormap == null)
            {
                MinSpO2Colormap = new ColorMap(new Color[]{Color.Red,
                    Color.Orange,
                    Color.Gold,
                    Color.DarkSeaGreen});

                // Values below 80 clamp to red and values above 95 clamp to green. With 4 colours
                // each step is 5, giving 80, 85, 90 and 95.
                MinSpO2Colormap.MinValue = 80;
                MinSpO2Colormap.MaxValue = 95;
            }

            return MinSpO2Colormap;
        }

        /// <summary>
        /// Default ctor
        /// </summary>
        public ColorMap()
        {
        }

        /// <summary>
        /// The label defaults to empty, so ToString returns an empty string for maps built without
        /// one.
        /// </summary>
        public ColorMap(Color[] colors, string label = "")
        {
            this.Label = label;
            _colors.AddRange(colors);
            // Must run after the colours are added. The step size depends on the colour count, and
            // this also drops any stale cache.
            CalculateStepSize();
        }

        /// <summary>
        /// The label of the colormap
        /// </summary>
        public string Label
        {
            get
            {
                return this._label;
            }
            set
            {
                this._label = value;
            }
        }

        public double StepSize
        {
            get
            {
                return this._stepSize;
            }
            set
            {
                this._stepSize = value;
            }
        }

        /// <summary>
        /// Calculates the step size of the colormap
        /// </summary>
        public void CalculateStepSize()
        {
            if (_colors.Count > 1)
            {
                // Example: min 0, max 40 and 4 colours give a step of 40 / 3 ≈ 13.33 per colour
                // band.
                _stepSize = (_maxValue - _minValue) / (_colors.Count - 1);
            }
            else
            {
                // With zero or one colour there is nothing to interpolate, and ValueToColor
                // returns a fixed colour.
                _stepSize = 0;
            }
            // Bounds or colours have changed, so the cached lookup table no longer matches and is
            // rebuilt on the next CachedColor call.
            _cache = null;
            _range = _maxValue - _minValue;
        }

        private List<Color> _colors = new List<Color>();

        /// <summary>
        /// Returns the name of the colormap
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.Label;
        }
        /// <summary>
        /// Add a color to an existing colormap
        /// </summary>
        /// <param name="color"></param>    
        private void AddColor(Color color)
        {
            _colors.Add(color);
            CalculateStepSize();
        }


        /// <summary>
        ///  The lower bound to be converted into the first color in the colormap
        /// </summary>
        public double MinValue
        {
            get { return _minValue; }
            set
            {
                this._minValue = value;
                // Setting MinValue first and MaxValue second is fine, because each setter
                // recomputes the step size and range. A map with min above max gets a negative
                // step, and ValueToColor then returns the first colour.
                CalculateStepSize();
            }
        }

        /// <summary>
        ///  The upper bound to be converted into the last color in the colormap
        /// </summary>
        public double MaxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                CalculateStepSize();
            }
        }

        Color[] _cache = null;
        /// <summary>
        /// Returns a cached colormapped color. Much faster
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public Color CachedColor(double value)
        {
            if (_cache == null)
            {
                CreateCache();
            }

            if (double.IsNaN(value))
                return ValueToColor(value);

            // Clamping keeps the index inside 0..999. Without it, out-of-range values would index
            // outside the cache.
            value = System.Math.Max(_minValue, System.Math.Min(_maxValue, value));
            // A zero range would divide by zero below.
            if (_range == 0)
                return Color.White;

            // Example: min 0, max 40, value 20 gives index (int)(0.5 * 999) = 499. The cache
            // samples min to max minus one step, so the top entry sits just below MaxValue.
            return _cache[(int)((value - _minValue) / _range * (_cache.Length - 1))];
        }

        private void CreateCache()
        {
            // A fixed 1000-entry table trades a little colour precision for skipping interpolation
            // on every lookup.
            _cache = new Color[1000];
            double stepSize = (_maxValue - _minValue) / _cache.Length;
            for (int i = 0; i < _cache.Length; i++)
            {
                _cache[i] = ValueToColor(_minValue + (i * stepSize));
            }
        }

        /// <summary>
        /// Create a color map with a specific number of colors
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        public Color[] CreateColorMap(int size)
        {
            List<Color> result = new List<Color>();
            // Dividing by size, not size - 1, means the last colour is one step short of MaxValue
            // and never the exact top colour.
            double stepSize = (this.MaxValue - this.MinValue) / size;
            for (int i = 0; i < size; i++)
            {
                result.Add(ValueToColor(MinValue + (i * stepSize)));
            }

            return result.ToArray();
        }
        /// <summary>
        /// Map an ColorMap element to a color
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public Color ValueToColor(double value)
        {
            // NaN would pass through Math.Max and Math.Min unchanged and give a garbage index, so
            // it is mapped to red.
            if (double.IsNaN(value))
            {
                return Color.Red;
            }
            else if (_colors.Count > 1 && _stepSize > 0)
            {
                // Clamp before computing the index so values outside the bounds take the end
                // colours.
                value = System.Math.Max(_minValue, System.Math.Min(_maxValue, value));
                double idx = (value - _minValue) / _stepSize;
                int _idx = (int)System.Math.Truncate(idx);
                double frac = idx - _idx;

                // Floating-point error at exactly MaxValue can push the index to the colour count,
                // so it is pulled back to the last colour.
                if (_idx >= _colors.Count)
                    _idx = _colors.Count - 1;

                // The last colour has no successor to blend towards.
                if (_idx == _colors.Count - 1)
                    return _colors[_idx];

                Color c1 = _colors[_idx];
                Color c2 = _colors[_idx + 1];
                // Linear blend per channel, alpha included. Example: frac 0.5 between R 143 and R
                // 255 gives 143 + 56 = 199.
                int R = (int)c1.R + (int)((c2.R - c1.R) * frac);
                int G = (int)c1.G + (int)((c2.G - c1.G) * frac);
                int B = (int)c1.B + (int)((c2.B - c1.B) * frac);
                int A = (int)c1.A + (int)((c2.A - c1.A) * frac);
                return Color.FromArgb(A, R, G, B);
            }
            else if (_colors.Count == 0)
            {
                return Color.Black;
            }
            else
            {
                return _colors[0];
            }
        }

     
        /// <summary>
        /// HighContrast color scheme
        /// </summary>
        /// <returns></returns>
        public static ColorMap HighContrast()
        {
            return HighContrast(0, 1);
        }


        /// <summary>
        ///  HighContrast color scheme
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static ColorMap HighContrast(double min, double max)
        {
            return new ColorMap(new[] {
                Color.White,Color.Blue,Color.Purple,
                Color.Red,Color.Orange,Color.Yellow,Color.White,
            },Properties.Resources.HighContrast) { MinValue = min, MaxValue = max };
        }


        /// <summary>
        /// Burnout color scheme
        /// </summary>
        /// <returns></returns>
        public static ColorMap Burnout()
        {
            return Burnout(0, 1);
        }

        /// <summary>
        /// Burnout color scheme
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static ColorMap Burnout(double min, double max)
        {
            return new ColorMap(new[] {
                    Color.White,
                     Color.Gray,
                    Color.Red,
                    Color.Orange,
                    Color.Yellow,
                    Color.LightBlue},Properties.Resources.Burnout) { MinValue = min, MaxValue = max };

        }

        /// <summary>
        /// BlackWhite color scheme
        /// </summary>
        /// <returns></returns>
        public static ColorMap BlackWhite()
        {
            return BlackWhite(0, 1);
        }

        /// <summary>
        /// Black White color scheme
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static ColorMap BlackWhite(double min, double max)
        {
            return new ColorMap(new[] {
                    Color.Black,
                    Color.White,
                    },Properties.Resources.BlackWhite) { MinValue = min, MaxValue = max };
        }

        /// <summary>
        /// WhiteBlack color scheme
        /// </summary>
        /// <returns></returns>
        public static ColorMap WhiteBlack()
        {
            return WhiteBlack(0, 1);
        }

        /// <summary>
        /// WhiteBlack color scheme
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static ColorMap WhiteBlack(double min, double max)
        {
            return new ColorMap(new[] {
                    Color.FromArgb(0,Color.White),
                    Color.Black,
                    },Properties.Resources.WhiteBlack) { MinValue = min, MaxValue = max };
        }

        /// <summary>
        /// Audio Spectrum color scheme
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static ColorMap AudioSpectrum(double min, double max)
        {
            return new ColorMap(new[] {
                    Color.FromArgb(0,Color.White),
                     Color.LightBlue,
                     Color.Violet,
                    Color.Red,
                    Color.Yellow,
                    },Properties.Resources.AudioSpectrum) { MinValue = min, MaxValue = max };
        }

        /// <summary>
        /// The colors used to colorcode the apnea severity
        /// </summary>
        /// <returns></returns>
        public static ColorMap ApneaSeverity(int age)
        {
            // The three age bands each cache their own map with a different upper bound: 1, 5 or
            // 40. Negative ages fall into the last band.
            if (age >= 0 && age <= 3)
            {
                if (ApneaSeverityColormap1 == null)
                {
                    ApneaSeverityColormap1 = new ColorMap(new Color[]{Color.DarkSeaGreen,
                    Color.Gold,
                    Color.Orange,
                    Color.Red});

                    ApneaSeverityColormap1.MinValue = 0;
                    ApneaSeverityColormap1.MaxValue = 1;
                }

                return ApneaSeverityColormap1;
            }
            else if (age > 3 && age <= 10)
            {
                if (ApneaSeverityColormap2 == null)
                {
                    ApneaSeverityColormap2 = new ColorMap(new Color[]{Color.DarkSeaGreen,
                    Color.Gold,
                    Color.Orange,
                    Color.Red});

                    ApneaSeverityColormap2.MinValue = 0;
                    ApneaSeverityColormap2.MaxValue = 5;
                }

                return ApneaSeverityColormap2;
            }
            else
            {
                if (ApneaSeverityColormap3 == null)
                {
                    ApneaSeverityColormap3 = new ColorMap(new Color[]{Color.DarkSeaGreen,
                    Color.Gold,
                    Color.Orange,
                    Color.Red});

                    ApneaSeverityColormap3.MinValue = 0;
                    ApneaSeverityColormap3.MaxValue = 40;
                }

                return ApneaSeverityColormap3;
            }
        }
    }
}
