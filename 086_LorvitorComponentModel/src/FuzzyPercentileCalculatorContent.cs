using System;
using System.Collections.Generic;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.ComponentModel
{
   /// <summary>
   /// Implementation of the <see cref="FuzzyPercentileCalculator"/>. It is a content implementation which is done calculating
   /// an initial range.
   /// 
   /// Actually, the id idea was not to do the initial caclulation, but to allocate 2000 bins around zero and then start with data
   /// as they come, therby expanding the symmetrically. However, this resulted in very little resolution in the lower range. This 
   /// still works because the added test ensures that the stdev (calculated from the initial values) will be least 16 times greater
   /// than the data spead in the initial bin, but in many cases the top and bottom values would be so far off that we get an 
   /// unreasonable large spread area.
   /// 
   /// </summary>
   internal class FuzzyPercentileCalculatorContent
   {
      /// <summary>
      /// 2048 bins give the 1/2048 first-level resolution.
      /// </summary>
      private const int NumberOfBins = 2048;

      private Entry[] _content;

      private int _totalCount;

      private double _lowerLimit;

      private double _delta;

      public FuzzyPercentileCalculatorContent(IEnumerable<double> initial)
      {
         _content = new Entry[NumberOfBins];
         _totalCount = 0;
         for (int i = 0; i < NumberOfBins; i++)
         {
            _content[i] = new Entry();
         }

         var stats = initial.CalculateStats();
         SetRangeParameters(stats);

         foreach (var sample in initial)
         {
            var index = IndexFor(sample);
            _content[index].Add(sample);
            _totalCount++;
         }
      }

      private int IndexFor(double value)
      {
         return IndexFor(value, _lowerLimit, _delta);
      }

      private static int IndexFor(double value, double lowerLimit, double delta)
      {
         return (int)((value - lowerLimit) / delta);
      }

      private bool IndexOutsideRange(int index)
      {
         return ((index < 0) || (index >= _content.Length));
      }

      private void SetRangeParameters(CalcExtensions.StatCalcResults results)
      {
         var stdev = results.StandardDeviation;
         // The range spans the wider of min/max ±1 stdev and mean ±4 stdev, so the first bins
         // leave room on both sides.
         _lowerLimit = Math.Min(results.Lowest - stdev, results.Mean - (4 * stdev));
         var upperLimit = Math.Max(results.Highest + stdev, results.Mean + (4 * stdev));
         _delta = (upperLimit - _lowerLimit) / NumberOfBins;
         // If every initial sample is equal, stdev is 0 and the width would be 0; a tiny width
         // avoids dividing by zero.
         if (_delta == 0)
         {
            _delta = 1e-9;
         }
      }

      internal void Add(double sample)
      {
         var index = IndexFor(sample);

         if (this.IndexOutsideRange(index))
         {
            ExtendRangeToInclude(sample);
            index = IndexFor(sample);
         }

         _content[index].Add(sample);
         _totalCount++;
      }

      private void ExtendRangeToInclude(double sample)
      {
         var index = -1;

         int counter = 0;
         do
         {
            counter++;
            // Each pass doubles the width and moves the lower edge down by a quarter of the new
            // span, so the old range ends up centred.
            _delta = 2 * _delta; // inner two bins are to be the same.
            _lowerLimit -= (_delta * NumberOfBins / 4);
            index = IndexFor(sample);
         }
         while (IndexOutsideRange(index));

         // After k doublings, 2^k old bins fold into one new bin; k ≥ 64 is capped so the shift
         // cannot overflow.
         var ratio = counter >= 64 ? long.MaxValue : (long)Math.Pow(2, counter);

         // At a ratio of 2048 or more, every old bin would fold into less than one new bin.
         if (ratio >= NumberOfBins)
         {
            // We have extended enough that no space remains.
            PackExistingToOneEntryExtendAndRepopulate(counter);
            return;
         }

         var newContent = new Entry[NumberOfBins / ratio];
         for (int i = 0; i < newContent.Length; i++)
         {
            newContent[i] = new Entry();
         }
         for (int i = 0; i < NumberOfBins; i++)
         {
            var ni = i / ratio;
            newContent[ni].ExtendWith(_content[i]);
            _content[i].Clear();
         }

         // The folded bins go in the middle; e.g. with ratio 2, 1024 bins start at offset 512,
         // matching the quarter shift above.
         var offset = (NumberOfBins - newContent.Length) / 2;
         //Pack down
         for (int i = 0; i < newContent.Length; i++)
         {
            _content[i + offset] = newContent[i];
         }
      }

      private void PackExistingToOneEntryExtendAndRepopulate(int counter)
      {
         var entry = new Entry();
         for (int i = 0; i < NumberOfBins; i++)
         {
            entry.ExtendWith(_content[i]);
            _content[i].Clear();
         }

         // Everything is merged into one bin, placed at the overall mean in the range that
         // ExtendRangeToInclude has already widened.
         // If no sample has been stored, Average is 0/0, which is NaN.
         var index = IndexFor(entry.Average());
         _content[index] = entry;
      }

      internal double Centile(double ratio)
      {
         if (ratio < 0 || ratio > 1)
         {
            throw new ArgumentException("ratio");
         }

         if (_totalCount == 0)
         {
            return double.NaN;
         }

         // Gives the zero-based rank of the wanted sample; e.g. 0.5 of 4000 gives rank 1999.
         var index = (int)Math.Ceiling(Math.Max((ratio * _totalCount) - 1, 0));
         int total = 0;
         foreach (var entry in this._content)
         {
            total += entry.Count;
            // Returns the mean of the bin holding that rank, not the sample itself, which is the
            // fuzziness accepted above.
            if (total > index)
            {
               return entry.Average();
            }
         }
         throw new Exception("Non reachable code");
      }

      private class Entry
      {
         private double _sum;

         public Entry()
         {
            _sum = 0;
            Count = 0;
         }

         private Entry(double sum, int count)
         {
            _sum = sum;
            Count = count;
         }

         public int Count { get; private set; }

         public void Add(double sample)
         {
            _sum += sample;
            this.Count++;
         }

         public void Clear()
         {
            _sum = 0;
            Count = 0;
         }

         public double Average()
         {
            // An empty bin returns NaN; Centile only stops on bins whose count moved the total
            // past the rank.
            return _sum / Count;
         }

         public static Entry operator +(Entry a, Entry b)
         {
            return new Entry(a._sum + b._sum, a.Count + b.Count);
         }

         public void ExtendWith(Entry other)
         {
            _sum += other._sum;
            Count += other.Count;
         }
      }
   }
}
