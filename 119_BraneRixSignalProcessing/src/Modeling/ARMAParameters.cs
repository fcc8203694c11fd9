namespace BraneRix.SignalProcessing.Modeling
{
   /// <summary>
   /// Represents the autoregressive parameters
   /// of a given signal. The class represent a linear
   /// filter with the following traits
   /// </summary>
   public class ARMAParameters
   {
      /// <summary>
      /// Numerator coefficients of the filter, held by reference to the caller's array.
      /// </summary>
      private double[] _numerator;
      private double[] _denumerator;
      /// <summary>
      /// Power scale; 1 unless the three-argument constructor sets it.
      /// </summary>
      private double _sigma;

      /// <summary>
      /// Create a new AR parameter set.
      /// </summary>
      /// <param name="numerator">Numerator or zeros of the filter</param>
      /// <param name="denumerator">Denumerator or poles of the filter</param>
      /// <param name="sigma">Powerscale for the denumerator or innovation sequence</param>
      public ARMAParameters(double[] numerator, double[] denumerator, double sigma) : this(numerator, denumerator)
      {
         // Runs after the two-argument constructor, so it replaces the default scale of 1.
         _sigma = sigma;
      }
      /// <summary>
      /// Create a new AR parameter set.
      /// </summary>
      /// <param name="numerator">Numerator or zeros of the filter</param>
      /// <param name="denumerator">Denumerator or poles of the filter</param>
      public ARMAParameters(double[] numerator, double[] denumerator)
      {
         _numerator = numerator;
         _denumerator = denumerator;
         _sigma = 1;
      }

      /// <summary>
      /// Get the numerator part of the filter.
      /// </summary>
      public double[] Numerator
      {
         get { return _numerator; }
      }

      /// <summary>
      /// Get the denumerator part of the filter.
      /// </summary>
      public double[] Denumerator
      {
         get { return _denumerator; }
      }

      /// <summary>
      /// Get the power scale factor.
      /// </summary>
      public double PowerScale
      {
         get { return _sigma; }
      }
   }
}
