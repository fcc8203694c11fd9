using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
   /// <summary>
   /// A fast and less exact percentile calculator for finding centiles of small sets over a large range.
   /// This is used when calculating percentiles of normalization parameters, which will then be multiplied with a normalization factor.
   /// In that case, a slightly less exact percentile does not provide a discernible difference in that multiplied result.
   /// 
   /// With this information, this is what is known:
   /// - We need accuracy in the range of about 1/1 000 000 for indices in the range of 1 to 2 000 000. That makes 2 000 000 resolution sufficien
   /// - We need the ability to store the sum of the entries in a bin, while returning the average, which will probably be slightly off with regards to the exact percentile as a percentile indicates the position of an element in a range where all parts have the same density.
   /// - This is acceptable though due to the small demands of accuracy for the intended use.
   /// 
   /// Finally for level one, there is no exterme outliers. Therefore pre-initializing the range with 2000 items from the data set is a way to make sure 
   /// we get the correct level one ranges, which is 1/2048.
   /// </summary>
   public class FuzzyPercentileCalculator
   {
      /// <summary>
      /// The range is fixed from this many samples, so no binning happens before 2000 have arrived.
      /// </summary>
      private const int InitializationCount = 2000;

      private List<double> _initial;

      private FuzzyPercentileCalculatorContent _content;

      public FuzzyPercentileCalculator()
      {
         _initial = new List<double>(InitializationCount);
      }

      public void Add(IEnumerable<double> samples)
      {
         foreach (var s in samples)
         {
            this.Add(s);
         }
      }

      public void Add(double sample)
      {
         if (_content != null)
         {
            _content.Add(sample);
            return;
         }

         _initial.Add(sample);
         // The 2000th sample fills the buffer, which is then handed to the binned store and
         // dropped.
         if (_initial.Count < InitializationCount)
         {
            return;
         }

         _content = new FuzzyPercentileCalculatorContent(_initial);
         _initial = null;
      }

      /// <summary>
      /// Before binning starts, the result is read from a sorted copy of the buffer; the
      /// buffer itself keeps arrival order.
      /// </summary>
      public double Centile(double ratio)
      {
         if (_initial != null)
         {
            if (_initial.Count == 0)
            {
               return double.NaN;
            }

            // With 10 samples and ratio 0.5 this gives index 4. The -1 and the clamp keep ratio 0
            // at index 0.
            var index = System.Math.Max((int)(_initial.Count * ratio) - 1, 0);
            var sorted = new List<double>(_initial);
            sorted.Sort();
            return sorted[index];
         }

         return _content.Centile(ratio);
      }
   }
}
