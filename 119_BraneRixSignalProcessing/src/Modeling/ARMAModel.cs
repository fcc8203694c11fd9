namespace BraneRix.SignalProcessing.Modeling
{
   /// <summary>
   /// Base class used to calculate moving average, autoregressive
   /// or moving average and autoregressive parameters.
   /// </summary>
   public abstract class ARMAModel
   {
      /// <summary>
      /// Calculate a set of parameters estimating the data.
      /// </summary>
      /// <param name="data">
      /// The data to estimate.
      /// </param>
      /// <returns>
      /// A set of ARMA parameters.
      /// </returns>
      public abstract ARMAParameters Estimate(double[] data);
   }
}
