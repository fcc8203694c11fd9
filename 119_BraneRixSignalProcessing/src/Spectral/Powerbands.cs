using System.Collections.Generic;
using System.Linq;

using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalProcessing.Spectral
{
   /// <summary>
   /// Abstract base class for calculations of average power in given powerbands
   /// over given traits.
   /// </summary>
   public abstract class Powerbands
   {
      protected List<PowerbandInfo> _powerbands;
      protected WindowType _windowType = WindowType.Rectangular;
      protected double _bandwidth = 1;
      protected double _scalingFactor = 0;

      public abstract double[] Calculate(double[] data);

      /// <param name="windowType">
      ///   Any of the WindowType constants.
      /// </param>
      public Powerbands(double bandwidth, WindowType windowType)
      {
         _bandwidth = bandwidth;
         _windowType = windowType;
         _powerbands = new List<PowerbandInfo>();
      }

      /// <summary>
      /// Add an powerband to the collection to calculate average power of.
      /// </summary>
      public void AddPowerBand(PowerbandInfo info)
      {
         _powerbands.Add(info);
      }

      /// <summary>
      /// Get or set the highest value of the spectrum.
      /// </summary>
      public double Bandwidth
      {
         get { return _bandwidth; }
         set { _bandwidth = value; }
      }

      /// <summary>
      /// Get the window type used when windowing the data.
      /// </summary>
      public WindowType WindowType
      {
         get { return _windowType; }
      }

      protected double[] CalculatePowerbands(double[] power, double windowScaling)
      {
         double[] powerbands = new double[_powerbands.Count];

         // auto-adjust scale factor if the scale factor
         // is the default one.
         double scale = _bandwidth * 2 / (power.Length * windowScaling);
         // A non-positive scale, from zero or negative bandwidth or scaling, falls back to
         // 1/count.
         if (scale <= 0)
         {
            if (_powerbands.Count > 0)
            {
               scale = 1.0 / _powerbands.Count; // make sure the powerbands do not add up to > 1
            }
            else
            {
               scale = 1;  // make sure powerbands scale factor is not 0, which may go on to cause
                           // numeric underflow errors and or imprecise features
            }
         }
         for (int i = 0; i < _powerbands.Count; i++)
         {
            // Overwrites each band's ScaleFactor, so any value a caller set is lost on every call.
            _powerbands[i].ScaleFactor = scale;
            // Always uses the full-spectrum mapping, so power must hold the full spectrum.
            powerbands[i] = PowerbandInfo.CalculatePowerband(power, _powerbands[i], _bandwidth);
         }
         
         return powerbands;
      }

      public PowerbandInfo[] PowerbandInfos
      {
         get
         {
            // A copy of the list, but the PowerbandInfo objects in it are shared.
            return _powerbands.ToArray();
         }
      }

      /// <summary>
      /// Get the minimum sample size needed to calculate the average power
      /// over a set of powerbands.
      /// </summary>
      public virtual int MinimumSampleSize
      {
         get { return 4; }
      }
   }
}
