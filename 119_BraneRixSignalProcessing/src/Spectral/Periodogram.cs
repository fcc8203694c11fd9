using System;

using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalProcessing.Spectral
{
   /// <summary>
   /// Periodogram for spectral representation of a signal.
   /// </summary>
   public class Periodogram
   {
      private WindowType _signalWindowType;
      private double _overlap;
      private int _fftOrder;
      private int _overlapSize;
      private int _fftSize;
      private FFT _fft;
      
      private bool normalize, attenuation = true;

      /// <summary>
      /// As below; normalize scales each segment's transform by 1/N, attenuation divides by the window's power scaling.
      /// </summary>
      public Periodogram(int fftOrder, double overlapRatio, WindowType signalWindowType, bool normalize, bool attenuation)
         : this(fftOrder, overlapRatio, signalWindowType)
      {
         this.normalize = normalize;
         this.attenuation = attenuation;
      }

      /// <summary>
      /// Create a new instance of the Periodogram.
      /// </summary>
      /// <param name="fftOrder">
      /// The order at which to create the FFT sizes.
      /// </param>
      /// <param name="overlapRatio">
      /// The overlapratio (0 - 0.9) is expected.
      /// </param>
      /// <param name="signalWindowType">
      /// The signal window that shall be used when
      /// calculating the psd (power spectral density).
      /// </param>
      public Periodogram(int fftOrder, double overlapRatio, WindowType signalWindowType)
      {
         if (overlapRatio < 0 || overlapRatio > 0.9)
         {
            throw new ArgumentException("Overlapratio must be between 0-0.9");
         }

         _signalWindowType = signalWindowType;
         _overlap = overlapRatio;
         _fftOrder = fftOrder;
         // Segment length 2^order, and _overlapSize is the hop between segments. For example, order 8 with
         // 0.5 overlap gives 256 and 128.
         _fftSize = FFT.OrderToLength(_fftOrder);
         _overlapSize = Math.Max(1, (int)(_fftSize * (1-_overlap)));
         _fft = new FFT(fftOrder);
      }

      /// <summary>
      /// Get the FFT order for a given Periodogram
      /// </summary>
      public int FFTOrder
      {
         get { return _fftOrder; }
      }

      /// <summary>
      /// Get the overlap ratio.
      /// </summary>
      public double OverlapRatio
      {
         get { return _overlap; }
      }

      /// <summary>
      /// Calculate the minimum signal size to pass as input to Calculate.
      /// </summary>
      public int MinimumSampleSize
      {
         // Only 20% of one segment is required, so a single zero-padded segment is allowed.
         get { return (int)Math.Ceiling(0.2*_fftSize); }
      }

      /// <summary>
      /// Get the signal window type used in this instance
      /// </summary>
      public WindowType SignalWindow
      {
         get{ return _signalWindowType; }
      }
      
      /// <summary>
      /// Calculate the spectrum of a given signal.
      /// </summary>
      /// <param name="data">
      /// The signal to convert to a spectrum.
      /// </param>
      /// <param name="fullSpectrum">
      /// "True" If the full spectrum shall be returned, false if
      /// only half of the spectrum shall be returned..
      /// </param>
      public double[] Calculate(double[] data, bool fullSpectrum)
      {
         if (data.Length < MinimumSampleSize)
         {
            throw new ArgumentException("data.Length < MinimumSize");
         }

         DoubleVector avPsd;
         int offset;
         DoubleVector segment;
         int noAverages;
         double fullSegmentRatio;
         
         bool hasMoreSpectrums = true;
         offset = 0;
         noAverages = 0;
         avPsd = new DoubleVector(_fftSize, 0.0);

         var examinedData = new DoubleVector(data);

         while (hasMoreSpectrums)
         {
            fullSegmentRatio = 1;

            // is this the last spectrum to calculate the Periodogram over?
            if (offset + _fftSize > data.Length)
            {
               segment = new DoubleVector(_fftSize, 0.0);
               examinedData.SubVector(offset, data.Length).CopyTo(segment, 0);
               
               // se if you have a truncated segment (less than _fftSize length). N.B this can happen 
               // when performing the overlap
               fullSegmentRatio = (double)(data.Length - offset) / (double)_fftSize;

               hasMoreSpectrums = false;
            }
            else
            {
               segment = examinedData.SubVector(offset, offset + _fftSize);
            }

            segment = (DoubleVector)Windowing.SignalWindow.ApplyWindow(segment, _signalWindowType);
            // Segments are always exactly _fftSize long, which matches the preset FFT length.
            Spectrum spectrum = _fft.Forward(segment);

            // if the segment is truncated (see comments above)
            if (fullSegmentRatio != 1)
            {
               avPsd +=  new DoubleVector(spectrum.Power) * fullSegmentRatio;
            }
            else
            {
               avPsd += (DoubleVector)spectrum.Power;
            }

            offset += _overlapSize;
            noAverages++;
         }

         // The average divides by the count of segments, partial ones included, and by the
         // window's power scaling.
         avPsd = (avPsd / ((attenuation ? Windowing.SignalWindow.GetPowerScalingFactor(_signalWindowType) : 1) * noAverages * (normalize ? (double)_fftSize * _fftSize : 1)));

         // The half spectrum keeps bins 0.._fftSize/2-1.
         return fullSpectrum ? (double[])avPsd : (double[])avPsd.SubVector(0, _fftSize / 2);
      }
   }
}
