/*
 * Maps numeric values to colors by blending linearly between an ordered list of color stops spaced
 * evenly from MinValue to MaxValue, and supplies preset maps. The constructor, the
 * MinValue/MaxValue setters and AddColor all go through CalculateStepSize, which derives the stop
 * spacing and the range and clears the lookup table. ValueToColor computes each color directly.
 * CachedColor reads from a 1000-entry table that it builds from ValueToColor on first use. The
 * gradient presets return a new instance per call, while the others are created once and kept in
 * static fields, so their callers share one instance and see each other's MinValue/MaxValue
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace Lorvitor.ApplicationModel
{
    public class ColorMap
    {
        /// <summary>
        /// Ordered color stops: index 0 sits at MinValue and the last index sits at MaxValue.
        /// </summary>
        List<System.Drawing.Color> _colors = new List<System.Drawing.Color>();
        double _minValue;
        /// <summary>
        /// MinValue defaults to 0 and MaxValue to 1, so a map whose range is never set covers 0..1.
        /// </summary>
        double _maxValue = 1;
        /// <summary>
        /// Value distance between adjacent stops. It is 0 with fewer than two stops, and zero or
        /// negative when MaxValue does not exceed MinValue; in every such case ValueToColor returns
        /// the first stop.
        /// </summary>
        double _stepSize = default(double);
        /// <summary>
        /// MaxValue - MinValue, kept current by CalculateStepSize and used by CachedColor to scale
        /// values into table indexes.
        /// </summary>
        double _range = 1;
        string _label = string.Empty; 

        /// <summary>
        /// Stops are appended in the given order and the spacing is computed for the default 0..1
        /// range; seven stops give a step of 1/6.
        /// </summary>
        public ColorMap(System.Drawing.Color[] colors, string label = "")
        {
            this.Label = label;
            _colors.AddRange(colors);
            CalculateStepSize();
        }
 
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        /// <summary>
        /// A value set here lasts only until the next CalculateStepSize call, which any change to
        /// MinValue, MaxValue or the stop list triggers.
        /// </summary>
        public double StepSize
        {
            get { return _stepSize; }
            set { _stepSize = value; }
        }

        /// <summary>
        /// With n stops there are n-1 intervals between them; four stops over 0..40 give a step of
        /// 40/3, about 13.33.
        /// </summary>
        public void CalculateStepSize()
        {
            if (_colors.Count > 1)
            {
                _stepSize = (_maxValue - _minValue ) / (_colors.Count - 1); 
            }
            else
            {
                _stepSize = 0;
            }

            // Nulling the table makes CachedColor rebuild it for the new range or stops; otherwise
            // it would keep returning colors computed for the old settings.
            _mapCache = null;

            _range = _maxValue - _minValue;
        }

        /// <summary>
        /// With no stops, ValueToColor returns Black for every non-NaN value.
        /// </summary>
        public ColorMap()
        {
            
        }

        public override string ToString()
        {
            return this.Label;
        }

        /// <summary>
        /// Appends a stop at the top end and respaces all stops evenly over the current range.
        /// </summary>
        private void AddColor(System.Drawing.Color color)
        {
            _colors.Add(color);
            CalculateStepSize();
        }

        public double MinValue
        {
            get { return _minValue; }
            // Object initializers assign MinValue before MaxValue, and each setter recalculates,
            // so only the final pair determines the spacing.
            set  
            {
                _minValue = value;
                CalculateStepSize();
            }
        }

        public double MaxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                CalculateStepSize();
            }
        }

        /// <summary>
        /// Clamps the value, scales it into a 0..999 index and returns the precomputed color,
        /// trading a small quantization for skipping interpolation on each call.
        /// </summary>
        public Color CachedColor(double value)
        {
            if (_mapCache == null)
            {
                CreateCache();
            }

            // NaN goes straight to ValueToColor, which returns red, instead of being turned into a
            // table index.
            if (double.IsNaN(value))
                return ValueToColor(value);

            // Out-of-range values clamp to the end entries of the table.
            value = Math.Max(_minValue, Math.Min(_maxValue, value));

            // A zero range would divide by zero below, so white is returned instead.
            if (_range == 0)
                return System.Drawing.Color.White;

            // Over 0..1, value 0.5 gives 0.5 * 999 = 499.5, which truncates to index 499; a value
            // at MaxValue gives 999, the last entry.
            return _mapCache[(int)((value - _minValue) / _range * ( _mapCache.Length - 1))];
        }
        
        /// <summary>
        /// Lookup table: null until the first CachedColor call and again after each
        /// CalculateStepSize.
        /// </summary>
        Color[] _mapCache;
        private void CreateCache()
        {
            double cacheStep;

            _mapCache = new Color[1000];
            // Entry i holds the color for MinValue + i * range / 1000; over 0..40, entry 500 holds
            // the color for 20.
            cacheStep = (_maxValue - _minValue) / (_mapCache.Length);

            for (int i = 0; i < _mapCache.Length; ++i)
            {
                _mapCache[i] = ValueToColor(_minValue + i * cacheStep);
            }
        }

        /// <summary>
        /// Samples size values from MinValue upward in steps of range / size, so the last sample is
        /// one step below MaxValue: size 4 over 0..1 samples 0, 0.25, 0.5 and 0.75. A zero or
        /// negative size gives an empty array.
        /// </summary>
        public Color[] CreateColorMap(int size)
        {
            List<Color> colors = new List<Color>();
            double step = (MaxValue - MinValue) / size;

            for (int i = 0; i < size; ++i)
            {
                colors.Add(ValueToColor(this.MinValue + step * i));
            }

            return colors.ToArray();
        }

        /// <summary>
        /// Finds which pair of stops the value falls between and blends them by the fractional
        /// position, clamping the value to the range first.
        /// </summary>
        public Color ValueToColor(double value)
        {
            // NaN gets its own fixed color, separate from every stop.
            if (double.IsNaN(value))
            {
                return Color.Red;
            }

            // Blending needs at least two stops and a positive spacing; otherwise the first stop,
            // or black when there are none, stands for every value.
            if (_colors.Count > 1 && _stepSize > 0)
            {
                value = Math.Max(_minValue, Math.Min(_maxValue, value));
                // With four stops over 0..1 the step is 1/3. A value of 0.5 gives vIndex 1.5, so i
                // = 1 and remainder = 0.5, and the result lies halfway between stops 1 and 2.
                var vIndex = ((value - _minValue) / (_stepSize));
                var i = (int)Math.Truncate(vIndex);
                var remainder = vIndex - i;

                // Guards the index in case floating-point division carries vIndex past the last
                // stop.
                if (i >= _colors.Count)
                {
                    i = _colors.Count - 1;
                }

                // A value at MaxValue lands exactly on the last stop, which has no successor to
                // blend with.
                if (i == _colors.Count - 1)
                {
                    return _colors[i];
                }

                Color c1 = _colors[(int)i];
                Color c2 = _colors[(int)i + 1];

                // Each channel moves the fraction remainder from c1 toward c2, truncated toward
                // zero. For red going from 255 to 0 with remainder 0.5, the result is 255 +
                // (int)(-127.5) = 128.
                int red = c1.R + (int)((c2.R - c1.R) * remainder);
                int green = c1.G + (int)((c2.G - c1.G) * remainder);
                int blue = c1.B + (int)((c2.B - c1.B) * remainder);

                // Alpha is blended as well, so a transparent stop fades smoothly into its
                // neighbor.
                return Color.FromArgb(c1.A + (int)((c2.A - c1.A) * remainder), red, green, blue);
            }
            else
            {
                if (_colors.Count == 0)
                {
                    return Color.Black;
                }
                return _colors[0];
            }
        }

        /// <summary>
        /// Each access builds five new 0..1 maps, in this order.
        /// </summary>
        public static ColorMap[] PeriodogramMaps
        {
            get
            {
                return new ColorMap[] 
                {
                    HighContrast(),
                    Burnout(),
                    BlackWhite(),
                    WhiteBlack(),
                    Enhanced()                  
                };
            }
        }

        public static ColorMap HighContrast()
        {
            return HighContrast(0, 1.0);
        }

        /// <summary>
        /// Seven stops, with white at both ends, so the lowest and highest values both render
        /// white.
        /// </summary>
        public static ColorMap HighContrast(double min, double max)
        {
            return new ColorMap(new Color[]
            {
                Color.White, 
                Lorvitor.CommonStyles.Colors.Blue.Primary, 
                Lorvitor.CommonStyles.Colors.Purple.Primary,
                Lorvitor.CommonStyles.Colors.Red.Primary, 
                Lorvitor.CommonStyles.Colors.Orange.Primary, 
                Lorvitor.CommonStyles.Colors.Yellow.Primary,                   
                System.Drawing.Color.White 
            }, Lorvitor.ApplicationModel.Properties.Resources.HighContrast) { MinValue = min, MaxValue = max };
        }

        public static ColorMap Burnout()
        {
            return Burnout(0, 1.0);
        }

        /// <summary>
        /// Six stops over the given range; the step is range / 5.
        /// </summary>
        public static ColorMap Burnout(double min, double max)
        {
            return new ColorMap(new Color[] 
            {
                System.Drawing.Color.White, 
                Lorvitor.CommonStyles.Colors.Black.EightyPercent, 
                Lorvitor.CommonStyles.Colors.Red.Primary, 
                Lorvitor.CommonStyles.Colors.Orange.Primary, 
                Lorvitor.CommonStyles.Colors.Yellow.Primary, 
                Lorvitor.CommonStyles.Colors.Blue.SixtyPercent
            }, Lorvitor.ApplicationModel.Properties.Resources.Burnout){ MinValue = min, MaxValue = max};
        }

        public static ColorMap Enhanced()
        {
            return Enhanced(0, 1.0);
        }

        /// <summary>
        /// Six stops parsed from HTML color strings; the step is range / 5.
        /// </summary>
        public static ColorMap Enhanced(double min, double max)
        {
            return new ColorMap(
                new Color[]{ 
                    System.Drawing.ColorTranslator.FromHtml("#282a75"),
                    System.Drawing.ColorTranslator.FromHtml("#1071B8"),
                    System.Drawing.ColorTranslator.FromHtml("#CCDB2A"),
                    System.Drawing.ColorTranslator.FromHtml("#F99D24"),
				    System.Drawing.ColorTranslator.FromHtml("#EE3332"),
				    System.Drawing.ColorTranslator.FromHtml("#951B1D"),
                },
                Lorvitor.ApplicationModel.Properties.Resources.EnhancedSpectrum) { MinValue = min, MaxValue = max };
        }

        public static ColorMap BlackWhite()
        {
            return BlackWhite(0, 1.0);
        }

        /// <summary>
        /// Two stops, so colors ramp straight from the first stop to the second across the range.
        /// </summary>
        public static ColorMap BlackWhite(double min, double max)
        {
            return new ColorMap(new Color[] 
            {
                Lorvitor.CommonStyles.Colors.Black.Primary, 
                System.Drawing.Color.White, 
            }, Lorvitor.ApplicationModel.Properties.Resources.BlackWhite) { MinValue = min, MaxValue = max };
        }

        public static ColorMap WhiteBlack()
        {
            return WhiteBlack(0, 1.0);
        }

        /// <summary>
        /// The first stop is fully transparent white, so low values are invisible and opacity rises
        /// toward MaxValue.
        /// </summary>
        public static ColorMap WhiteBlack(double min, double max)
        {
            return new ColorMap(new Color[]
            {
                Color.FromArgb(0, System.Drawing.Color.White), 
                Lorvitor.CommonStyles.Colors.Black.Primary
            }, Lorvitor.ApplicationModel.Properties.Resources.WhiteBlack) { MinValue = min, MaxValue = max };
        }

        /// <summary>
        /// Five stops starting from transparent white; this preset has no parameterless overload
        /// and always needs a range.
        /// </summary>
        public static ColorMap AudioSpectrum(double min, double max)
        {
            return new ColorMap(
                new Color[]{ 
                    Color.FromArgb(0, Color.White), 
                    Color.LightBlue, 
                    Color.Violet, 
                    Color.Red, 
                    Color.Yellow},
                Lorvitor.ApplicationModel.Properties.Resources.AudioSpectrum)
            { 
                MinValue = min, 
                MaxValue = max
            };
        }

        /// <summary>
        /// One lazily built map per age band, shared by all callers in that band.
        /// </summary>
        private static ColorMap ApneaSeverityColormap1;
        private static ColorMap ApneaSeverityColormap2;
        private static ColorMap ApneaSeverityColormap3;
        /// <summary>
        /// Ages 0 to 3 use 0..1, ages 4 to 10 use 0..5, and every other age, negative ones
        /// included, uses 0..40. Each band's map is built on first request, and later callers get
        /// the same instance.
        /// </summary>
        public static ColorMap ApneaSeverity(int age)
        {
            if ((age >= 0) && (age <= 3))
            {
                if (ApneaSeverityColormap1 == null)
                {
                    ApneaSeverityColormap1 = new ColorMap(
                            new Color[] {
                    System.Drawing.Color.DarkSeaGreen,
                    System.Drawing.Color.Gold,
                    System.Drawing.Color.Orange,
                    System.Drawing.Color.Red,
                    }, "") { MinValue = 0, MaxValue = 1 };
                }
                return ApneaSeverityColormap1;
            }
            else if ((age > 3) && (age <= 10))
            {
                if (ApneaSeverityColormap2 == null)
                {
                    ApneaSeverityColormap2 = new ColorMap(
                            new Color[] {
                            System.Drawing.Color.DarkSeaGreen,
                            System.Drawing.Color.Gold,
                            System.Drawing.Color.Orange,
                            System.Drawing.Color.Red,
                    }, "") { MinValue = 0, MaxValue = 5 };
                }
                return ApneaSeverityColormap2;
            }
            else
            {
                if (ApneaSeverityColormap3 == null)
                {
                    ApneaSeverityColormap3 = new ColorMap(
                            new Color[] {
                            System.Drawing.Color.DarkSeaGreen,
                            System.Drawing.Color.Gold,
                            System.Drawing.Color.Orange,
                            System.Drawing.Color.Red,
                    }, "") { MinValue = 0, MaxValue = 40 };
                    
                }
                return ApneaSeverityColormap3;
            }
        }

        static ColorMap LimbMovementSeverityColormap;
        /// <summary>
        /// Four stops over 0..60 fall at 0, 20, 40 and 60.
        /// </summary>
        public static ColorMap LimbMovementSeverity()
        {
            if (LimbMovementSeverityColormap == null)
            {
                LimbMovementSeverityColormap = new ColorMap(
                        new Color[] {
                            System.Drawing.Color.DarkSeaGreen,
                            System.Drawing.Color.Gold,
                            System.Drawing.Color.Orange,
                            System.Drawing.Color.Red,
                    }, "") { MinValue = 0, MaxValue = 60 };
                   
            }
            return LimbMovementSeverityColormap;
        }


        static ColorMap SnoringSeverityColormap;
        public static ColorMap SnoreSeverity()
        {
            if (SnoringSeverityColormap == null)
            {
                SnoringSeverityColormap = new ColorMap(
                        new Color[] {
                            System.Drawing.Color.DarkSeaGreen,
                            System.Drawing.Color.Gold,
                            System.Drawing.Color.Orange,
                            System.Drawing.Color.Red,
                    }, "") { MinValue = 0, MaxValue = 40 };

            }
            return SnoringSeverityColormap;
        }

        static ColorMap SnoreDecibelSeverityColorMap;
        /// <summary>
        /// The range starts at 70, so every value at or below 70 gets the first stop; the stops
        /// fall at 70, about 76.7, about 83.3, and 90.
        /// </summary>
        public static ColorMap SnoreDecibelSeverity()
        {
            if (SnoreDecibelSeverityColorMap == null)
            {
                SnoreDecibelSeverityColorMap = new ColorMap(
                        new Color[] {
                            System.Drawing.Color.DarkSeaGreen,
                            System.Drawing.Color.Gold,
                            System.Drawing.Color.Orange,
                            System.Drawing.Color.Red,
                    }, "") { MinValue = 70, MaxValue = 90 };
            }
            return SnoreDecibelSeverityColorMap;
        }

        static ColorMap ArousalIndexSeverityColorMap;
        public static ColorMap ArousalIndexSeverity()
        {
            if (ArousalIndexSeverityColorMap == null)
            {
                ArousalIndexSeverityColorMap = new ColorMap(
                        new Color[] {
                            System.Drawing.Color.DarkSeaGreen,
                            System.Drawing.Color.Gold,
                            System.Drawing.Color.Orange,
                            System.Drawing.Color.Red,
                    }, "") { MinValue = 0, MaxValue = 60 };
            }
            return ArousalIndexSeverityColorMap;
        }

        static ColorMap ActivityColorMap;
        public static ColorMap Activity()
        {
            if (ActivityColorMap == null)
            {
                ActivityColorMap = new ColorMap(
                        new Color[] {
                            System.Drawing.Color.DarkSeaGreen,
                            System.Drawing.Color.Yellow,
                            System.Drawing.Color.Orange,
                            System.Drawing.Color.Red,
                    }, "") { MinValue = 0, MaxValue = 1 };
            }
            return ActivityColorMap;
        }

        static ColorMap EtCO2ColorMap;
        public static ColorMap ETCO2()
        {
            if (EtCO2ColorMap == null)
            {
                EtCO2ColorMap = new ColorMap(
                        new Color[] {
                            System.Drawing.Color.DarkSeaGreen,
                            System.Drawing.Color.Gold,
                            System.Drawing.Color.Orange,
                            System.Drawing.Color.Red,
                    }, "") { MinValue = 0, MaxValue = 1 };
            }
            return EtCO2ColorMap;
        }

        static ColorMap SleepEfficiencyColorMap;
        /// <summary>
        /// The stops run in reverse of the severity maps, so higher values turn greener.
        /// </summary>
        public static ColorMap SleepEffeciencey()
        {
            if (SleepEfficiencyColorMap == null)
            {
                SleepEfficiencyColorMap = new ColorMap(
                        new Color[] {
                            System.Drawing.Color.Red,
                            System.Drawing.Color.Orange,
                            System.Drawing.Color.Gold,
                            System.Drawing.Color.DarkSeaGreen
                    }, "") { MinValue = 0, MaxValue = 100 };
            }
            return SleepEfficiencyColorMap;
        }

        static ColorMap TIBColorMap;
        /// <summary>
        /// MaxValue is 8 * 60 = 480. Five stops give a step of 120, so the partly transparent green
        /// stop sits at 360 and full green at 480.
        /// </summary>
        public static ColorMap TimeInBed()
        {
            if(TIBColorMap == null)
            {
                TIBColorMap = new ColorMap(
                    new Color[] {
                        Color.Red,
                        Color.Orange,
                        Color.Gold,
                        Color.FromArgb(190, Color.DarkSeaGreen),
                        Color.DarkSeaGreen
                    }){ MinValue = 0, MaxValue = TimeSpan.FromHours(8).TotalMinutes};
            }
            return TIBColorMap;
        }

        static ColorMap FlatteningColorMap;
        public static ColorMap Flattening()
        {
            if (FlatteningColorMap == null)
            {
                FlatteningColorMap = new ColorMap(
                        new Color[] {
                            System.Drawing.Color.DarkSeaGreen,
                            System.Drawing.Color.Gold,
                            System.Drawing.Color.Orange,
                            System.Drawing.Color.Red,
                    }, "") { MinValue = 0, MaxValue = 0.4 };
            }
            return FlatteningColorMap;
        }

        static ColorMap SignalQualityColorMap;
        /// <summary>
        /// Range 0.5..1 with stops every 1/6; values below 0.5 clamp to red.
        /// </summary>
        internal static ColorMap SignalQuality()
        {
            if (SignalQualityColorMap == null)
            {
                SignalQualityColorMap = new ColorMap(
                        new Color[] {
                            System.Drawing.Color.Red,
                            System.Drawing.Color.Orange,
                            System.Drawing.Color.Gold,
                            System.Drawing.Color.DarkSeaGreen,
                    }, "") { MinValue = 0.50, MaxValue = 1 };
            }
            return SignalQualityColorMap;
        }

        static ColorMap MinSpO2Colormap;
        /// <summary>
        /// Range 80..95 with stops every 5; readings at or below 80 get red and readings at or
        /// above 95 get full green.
        /// </summary>
        internal static ColorMap MinSpO2()
        {
            if (MinSpO2Colormap == null)
            {
                MinSpO2Colormap = new ColorMap(
                        new Color[] {
                            System.Drawing.Color.Red,
                            System.Drawing.Color.Orange,
                            Color.Gold,
                            System.Drawing.Color.DarkSeaGreen,
                    }, "") { MinValue = 80, MaxValue = 95 };
            }
            return MinSpO2Colormap;
        }
    }
}
