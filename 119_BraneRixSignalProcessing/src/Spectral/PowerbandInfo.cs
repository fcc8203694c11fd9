using System;

using Lorvitor.CommonStrings;

namespace BraneRix.SignalProcessing.Spectral
{
   /// <summary>
   /// Represents a slice of the spectrum to calculate average power of.
   /// </summary>
   public class PowerbandInfo
   {
      private double _low=0;
      private string _name = string.Empty;
      private double _high = 1;
      private bool _relative = false;
      private double _scaleFactor = 1;
      
      /// <summary>
      /// Create a new instance of the PowerbandInfo class.
      /// </summary>
      public PowerbandInfo()
      {

      }

      /// <summary>
      /// Get or set the lower index of the powerband in the frequency
      /// domain (Hz).
      /// </summary>
      public double Low
      {
         get { return _low; }
         set
         {
            if (value < 0)
            {
               // Zero is accepted, despite the "> 0" in the message.
               throw new ArgumentException("The low must be > 0 Hz");
            }

            _low = value;
         }
      }

      /// <summary>
      /// Get the value formatted as 'Name (Low-High Hz)'.
      /// </summary>
      public override string ToString()
      {
         // Strings.HzRange must take three format arguments: name, low and high.
         return String.Format(Resources.Strings.HzRAnge, Name, Low, High);
      }

      /// <summary>
      /// Get or set the upper index of the powerband in the frequency
      /// domain, e.g 50 Hz.
      /// </summary>
      public double High
      {
         get { return _high; }
         set
         {
            if (value <= 0)
            {
               throw new ArgumentException("The high must be > 0 Hz");
            }

            _high = value;
         }
      }

      /// <summary>
      /// Get or set the name associated with the powerband. This
      /// can be 'delta', 'theta', alpha and beta'.
      /// </summary>
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }

      /// <summary>
      /// Get or set the scale factor by which the output, when this powerband
      /// is calculated.
      /// </summary>
      public double ScaleFactor
      {
         get { return _scaleFactor; }
         set
         {
            if (value <= 0)
            {
               throw new ArgumentException("The scale factor must be > 0");
            }
            _scaleFactor = value;
         }
      }

      /// <summary>
      /// Get or set whether the output, when this powerband is calgulated, shall be 
      /// a fractional value between 0-1 in regards to the entire power spectrum.
      /// </summary>
      public bool Relative
      {
         get { return _relative; }
         set { _relative = value; }
      }

      /// <summary>
      /// Calculate the low index of the powerband.
      /// </summary>
      /// <param name="bandwidth">
      /// The bandwidth (0&lt;bandwidth&lt;&lt;length of spectrum) of the 
      /// given spectrum.
      /// </param>
      /// <returns>The converted low index.</returns>
      public double GetLowScaling(double bandwidth)
      {
         // Low as a fraction of the bandwidth, capped at 1.
         return Math.Min(_low / bandwidth, 1);
      }

      /// <summary>
      /// Calculate the high index of the powerband.
      /// </summary>
      /// <param name="bandwidth">
      /// The bandwidth (0&lt;bandwidth&lt;&lt;length of spectrum) of the 
      /// given spectrum.
      /// </param>
      /// <returns>The converted high index.</returns>
      public double HighScaling(double bandwidth)
      {
         return Math.Min(_high / bandwidth, 1);
      }

      /// <summary>
      /// Calculate the given powerband from a given spectral magnitude.
      /// </summary>
      /// <param name="magnitude">
      /// The magnitude of a given spectrum.
      /// </param>
      /// <param name="powerbandInfo">
      /// The powerband information (i.e. powerband low and high) to calculate
      /// the band over.
      /// </param>
      /// <param name="bandwidth">
      /// The bandwidth of the spectrum.
      /// </param>
      /// <param name="fullSpectrum">
      /// True if its the entire processed spectrum, false if it shall only
      /// be half of the spectrum (due to symmetry in frequency domain).
      /// </param>
      /// <returns>
      /// The power over the given powerband..
      /// </returns>
      public static double CalculatePowerband(double[] magnitude, PowerbandInfo powerbandInfo, double bandwidth, bool fullSpectrum = true)
      {
         double p1;
         double low;
         double high;
         int state;
         int low1;
         int high1;

         // For a full spectrum only the bins up to Nyquist, length/2+1, map onto 0..bandwidth.
         int spectralLength = magnitude.Length/2+1;
         if (!fullSpectrum)
         {
            spectralLength = magnitude.Length;
         }
         // Band edges are converted to fractional bin positions. For example, 8 Hz with a
         // bandwidth of 64 and 129 bins gives position 16.125.
         low = ((Math.Min(powerbandInfo.Low, bandwidth) / bandwidth) * spectralLength);
         high = ((Math.Min(powerbandInfo.High, bandwidth) / bandwidth) * spectralLength);
         
         // An empty or reversed band, including one that lies wholly above the bandwidth, gives
         // NaN.
         if (high <= low) return double.NaN;
         
         // part1 and part3 are the fractional bin coverage at each edge. These partial bins are
         // added only when the band spans at least one whole bin.
         double part1 = Math.Ceiling(low) - low;
         double part3 = high - System.Math.Floor(high);
         low1 = (int)Math.Ceiling(low);
         high1 = (int)Math.Floor(high);
         p1 = 0;
         if (high1 > low1)
         {
            // the powerband fits between several bins
            // calculate the power of the powerband
            for (state = low1; state < high1; state++)
            {
               // Sums the whole bins from ceil(low) up to floor(high), excluding floor(high).
               p1 = p1+magnitude[state];
            }
            if (low1 > 0)
            {
               p1 = (p1 + (part1 * magnitude[low1-1]));
            }
            if (high1 < (magnitude.Length/2))
            {
               p1 = (p1 + (part3 * magnitude[high1]));
            }
         }
         else
         {
            // scale the powerband to the range 0-1.
            p1 = (magnitude[Math.Min(high1, magnitude.Length - 1)] * (high-low));
         }

         if (powerbandInfo.Relative)
         {
            p1 = (p1/Maths.Sum((DoubleVector)magnitude));
            // Doubled only for a full spectrum, whose total sums both halves while the band covers
            // only one half.
            return fullSpectrum ? p1 * 2 : p1;
         }
         else
         {
            return (p1*powerbandInfo.ScaleFactor);
         }
      }

      /// <summary>
      /// Alternative calculation method of the power band that takes the accurate 
      /// bin information into account.
      /// </summary>
      /// <param name="magnitude"></param>
      /// <param name="powerbandInfo"></param>
      /// <param name="bandwidth"></param>
      /// <param name="fullSpectrum"></param>
      public static double CalculatePowerband2(double[] magnitude, PowerbandInfo powerbandInfo, double bandwidth, bool fullSpectrum = true)
      {
         double p1;

         int spectralLength = magnitude.Length/2+1;
         if (!fullSpectrum)
         {
            spectralLength = magnitude.Length;
         }
         double low = ((Math.Min(powerbandInfo.Low, bandwidth) / bandwidth) * spectralLength);
         double high = ((Math.Min(powerbandInfo.High, bandwidth) / bandwidth) * spectralLength);
         
         if (high <= low) return double.NaN;
         
         // Uses whole bins only, from floor(low) to floor(high), excluding floor(high). The edge
         // fractions are dropped.
         var low1 = (int)Math.Floor(low);
         var high1 = (int)Math.Floor(high);
         p1 = 0;
         if (high1 > low1)
         {
            // the powerband fits between several bins
            // calculate the power of the powerband
            for (int state = low1; state < high1; state++)
            {
               p1 = p1 + magnitude[state];
            }
         }

         if (powerbandInfo.Relative)
         {
            p1 = (p1 / Maths.Sum((DoubleVector)magnitude));
            // Only a full spectrum counts both halves in its total, so only that case is doubled.
            return fullSpectrum ? p1 * 2 : p1;
         }
            
         // Divided by the band width in bins, which gives an average power per bin.
         return p1 * powerbandInfo.ScaleFactor / (high - low);
      }
   }
}
