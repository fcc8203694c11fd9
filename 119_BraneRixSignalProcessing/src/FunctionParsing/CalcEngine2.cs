/*
 * Spreadsheet-style statistical functions for the partial CalcEngine class. Public Compute methods
 * take an argument string and split it on ParseArgumentSeparator. They resolve each piece with
 * GetValueFromArg and parse numbers with DoubleUtils.TryParseInvariant. Each returns its result as
 * a string, or an entry of FormulaErrorStrings chosen by ir, it or id. processList and
 * processLogicalList flatten argument lists and colon ranges (expanded by GetCellsFromArgs) into
 * double arrays; Variance and GeneralStdev are the shared sample-statistics helpers. Some
 * functions build on others: ComputeQuartile hands a rebuilt argument string to ComputePercentile,
 * and ComputeRsq squares ComputePearson's parsed result.
 */
using System;
using System.Collections;
using Lorvitor.SystemUtilities;

namespace BraneRix.SignalProcessing.FunctionParsing
{
	/// <exclude/>
	public partial class CalcEngine
	{

		/// <summary>
		/// Takes the new x value, the known ys and the known xs, fits a least-squares line and
		/// evaluates it at the new x. Example: xs 1,2,3 and ys 2,4,6 give means 2 and 4, numerator
		/// 4, denominator 2, slope 2, intercept 0, so a new x of 5 returns "10".
		/// </summary>
		public string ComputeForecast(string range)
		{
			//Excel FORECAST  function:
			// forecast_value = A + B*new x value
			//where A = y-intercept and B = linear slope

			//some code reuse from slope, intercept functions
			string[] parts = range.Split(ParseArgumentSeparator);

			int len = parts.GetLength(0);

			// Exactly three arguments are accepted; any other count returns the error string at
			// index ir.
			if(len != 3)
			{
				return this.FormulaErrorStrings[ir];
			}

			double x, yAve, xAve;


         double new_x_value;
			if(!DoubleUtils.TryParseInvariant(this.GetValueFromArg(parts[0]), out new_x_value))
			{
				return this.FormulaErrorStrings[it];
			}


			double[] yArr = this.processList(parts[1]);
			double[] xArr = this.processList(parts[2]);

			// Counts are taken after processList has dropped non-numeric entries, so the two
			// ranges must yield the same number of numbers, and at least one.
			len = xArr.GetLength(0);
			if(len <= 0 || len != yArr.GetLength(0))
			{
             return this.FormulaErrorStrings[ir];
         }
			xAve = 0;
			yAve = 0;
			for (int i = 0; i < len; i++)
			{
				xAve += xArr[i];
				yAve += yArr[i];
			}

			xAve /= len;
			yAve /= len;

			double numerator = 0, denominator = 0, xDif;
			for (int i = 0; i < len; i++)
			{
				xDif = xArr[i] - xAve;
				numerator += xDif * (yArr[i] - yAve);
				denominator += xDif * xDif;
			}


			// If every x is equal, the denominator is zero and the double division produces NaN or
			// infinity rather than an error string.
			double slope = numerator / denominator;
			// The fitted line passes through the point of means, which fixes the intercept once
			// the slope is known.
			double intercept = yAve - slope * xAve;
			return (intercept + slope * new_x_value).ToString();
		}

    /// <summary>
    /// Sample variance: the squared deviations from the mean are divided by n - 1. Example: 1,2,3
    /// has mean 2 and squared deviations summing to 2, giving 1. The length is not checked here.
    /// </summary>
    private double Variance(double[] inputArr)
    {
      double xav = 0;
      int len = inputArr.GetLength(0);
      for (int i = 0; i < len; i++)
      {
        xav += inputArr[i];
      }
      xav /= len;

      double var = 0;
      for (int i = 0; i < len; i++)
      {
        double x = inputArr[i] - xav;
        var += x * x;
      }
      // With a single value this divisor is zero.
      var /= (len - 1);

      return var;
    }

    /// <summary>
    /// Excess kurtosis of the numbers in the range; at least four values are needed because the
    /// formula divides by (n - 3).
    /// </summary>
    public string ComputeKurt(string range)
    {
      double[] inputArr = this.processList(range);
      int inputLen = inputArr.GetLength(0);

      if (inputLen <=  3)
      {
        return this.FormulaErrorStrings[ir];
      }

      // Squaring the sample variance gives the fourth power of the sample standard deviation used
      // in the kurtosis denominator.
      double std = Math.Pow(this.Variance(inputArr), 2);

      // The mean is recomputed here because Variance does not return it.
      double xav = 0;
      for (int i = 0; i < inputLen; i++)
      {
        xav += inputArr[i];
      }
      xav /= inputLen;

      double dummy = 0;
      for (int i = 0; i < inputLen; i++)
      {
        dummy += Math.Pow(inputArr[i] - xav, 4);
      }
      // Unbiased excess kurtosis: n(n + 1) / ((n - 1)(n - 2)(n - 3) s^4) times the sum of fourth
      // deviations, minus 3(n - 1)^2 / ((n - 2)(n - 3)). The products are formed in double
      // precision.
      dummy = ((double)inputLen * (inputLen + 1)) / ((double)(inputLen - 1) * (inputLen - 2) * (inputLen - 3) * std) * dummy - (3.0 * (inputLen - 1) * (inputLen - 1)) / ((double)(inputLen - 2) * (inputLen - 3));
      return dummy.ToString();
    }

		/// <summary>
		/// Returns the k-th largest number; the first argument is the data and the second is k.
		/// </summary>
		public string ComputeLarge(string range)
		{
			string[] parts = range.Split(ParseArgumentSeparator);
			int len = parts.GetLength(0);

			if(len != 2)
			{
				return this.FormulaErrorStrings[ir];
			}

			double k;

			if(!DoubleUtils.TryParseInvariant(this.GetValueFromArg(parts[1]), out k))
			{
				return this.FormulaErrorStrings[it];
			}

			// The cast truncates toward zero, so a k of 2.9 selects the second largest.
			int nth = (int)k;

			double[] data = this.processList(parts[0]);
			int dataLen = data.GetLength(0);

			if(nth < 1 || nth > dataLen)
			{
				return this.FormulaErrorStrings[it];
			}

			Array.Sort(data);

			// After the ascending sort, the k-th largest sits k places from the end. Example:
			// 5,1,3 sorts to 1,3,5, and k = 1 reads index 2, giving 5.
			return data[dataLen - nth].ToString();
		}

    /// <summary>
    /// Passes ln(x), the mean and the standard deviation to standardNormal. If any argument fails
    /// to parse, the result is "0" instead of an error string.
    /// </summary>
    public string ComputeLognormdist(string argList)
    {
      string[] parts = argList.Split(ParseArgumentSeparator);

      int len = parts.GetLength(0);

      if (len != 3)
        return this.FormulaErrorStrings[ir];

      double y = 0;
      // All three arguments are resolved to values before any parsing.
      for (int i = 0; i < len; i++)
        parts[i] = this.GetValueFromArg(parts[i]);

      double x, le_ave, le_std;

      if (DoubleUtils.TryParseInvariant(parts[0], out x)
          && DoubleUtils.TryParseInvariant(parts[1], out le_ave)
          && DoubleUtils.TryParseInvariant(parts[2], out le_std))
      {
        y = standardNormal(Math.Log(x), le_ave, le_std);
      }
      return y.ToString();
    }

    /// <summary>
    /// Exponentiates the value returned by Loginv for the probability, mean and standard deviation.
    /// As in ComputeLognormdist, a parse failure returns "0".
    /// </summary>
    public string ComputeLoginv(string argList)
    {
      string[] parts = argList.Split(ParseArgumentSeparator);

      int len = parts.GetLength(0);

      if (len != 3)
        return this.FormulaErrorStrings[ir];

      double y = 0;

      for (int i = 0; i < len; i++)
        parts[i] = this.GetValueFromArg(parts[i]);

      double p, les_ave, les_std;

      if (DoubleUtils.TryParseInvariant(parts[0], out p) &&
          DoubleUtils.TryParseInvariant(parts[1], out les_ave) &&
          DoubleUtils.TryParseInvariant(parts[2], out les_std))
      {
        y = Math.Exp(Loginv(p, les_ave, les_std));
      }

      return y.ToString();
    }

		/// <summary>
		/// Largest value across all arguments. Each argument is a single value or a colon range.
		/// Text that upper-cases to trueValue counts as 1, other non-empty text goes through
		/// TryParseInvariant, and empty values are skipped.
		/// </summary>
		public string ComputeMaxa(string range)
		{
			string rawData;
			// max starts at double.MinValue so that any counted value replaces it.
			double max = double.MinValue, tmp;

         string[] parts = range.Split(ParseArgumentSeparator);
			foreach(string arg in parts)
			{
				// A colon marks a range, which is expanded to individual cell references before
				// each cell is resolved.
				if(arg.IndexOf( ':' ) > -1)//parse as range
				{
					string[] refs = this.GetCellsFromArgs(arg);
					foreach(string cellRef in refs)
					{
						try
						{
							rawData = this.GetValueFromArg(cellRef);
						}
						catch(Exception e)
						{
							// An exception from resolving a value ends the whole function, and the
							// exception message is returned as the result.
							return e.Message;
						}

						if(rawData.Length > 0)
						{
							tmp = 0;

							if(rawData.ToUpper() == trueValue)
							{
								tmp = 1;
							}
							else
							{
								DoubleUtils.TryParseInvariant(rawData, out tmp);
							}

							max = Math.Max(max, tmp);
						}
					}
				}
				else//parse as value
				{
					try
					{
						rawData = this.GetValueFromArg(arg);
					}
					catch(Exception e)
					{
						return e.Message;
					}
					if(rawData.Length > 0)
					{
						tmp = 0;
						if(rawData.ToUpper() == trueValue)
						{
							tmp = 1;
						}
						else
						{
							DoubleUtils.TryParseInvariant(rawData, out tmp);
						}

						max = Math.Max(max, tmp);
					}
				}
			}

			// If the sentinel is still in place, no non-empty value was counted and the result is
			// an empty string. A real value equal to double.MinValue also ends up here.
			if(max == double.MinValue)
			{
				return string.Empty;
			}

			return max.ToString();
		}

		/// <summary>
		/// Median of the numbers: after sorting, an odd count takes the middle element and an even
		/// count averages the two middle ones. Example: 1,2,3,4 gives middle = 2 and returns (3 +
		/// 2) / 2 = 2.5.
		/// </summary>
		public string ComputeMedian(string range)
		{
			double[] data = this.processList(range);
			Array.Sort(data);

			// An empty list returns the error string at index it. The sort before this check is
			// harmless on an empty array.
			if(data.GetLength(0) == 0)
			{
				return this.FormulaErrorStrings[it];
			}

			int middle = data.GetLength(0) / 2;

			string result = string.Empty;
			// from Excel's MEDIAN ref
			if(data.GetLength(0) % 2 == 1)
			{
				result = data[middle].ToString();
			}
			else
			{
				result = ((data[middle] + data[middle - 1]) / 2.0).ToString();
			}
			return result;
		}

		/// <summary>
		/// Mirror of ComputeMaxa with Math.Min, starting from double.MaxValue. TRUE counts as 1,
		/// and an empty string is returned when no non-empty value was seen.
		/// </summary>
		public string ComputeMina(string range)
		{
			string rawData;
			double min = double.MaxValue, tmp;

         string[] parts = range.Split(ParseArgumentSeparator);
			foreach(string arg in parts)
			{
				if(arg.IndexOf( ':' ) > -1)//parse as range
				{
					string[] refs = this.GetCellsFromArgs(arg);
					foreach(string cellRef in refs)
					{
						try
						{
							rawData = this.GetValueFromArg(cellRef);
						}
						catch(Exception e)
						{
							return e.Message;
						}

						if(rawData.Length > 0)
						{
							tmp = 0;

							if(rawData.ToUpper() == trueValue)
							{
								tmp = 1;
							}
							else
							{
								DoubleUtils.TryParseInvariant(rawData, out tmp);
							}

							min = Math.Min(min, tmp);
						}
					}
				}
				else//parse as value
				{
					try
					{
						rawData = this.GetValueFromArg(arg);
					}
					catch(Exception e)
					{
						return e.Message;
					}

					if(rawData.Length > 0)
					{
						tmp = 0;
						if(rawData.ToUpper() == trueValue)
						{
							tmp = 1;
						}
						else
						{
							DoubleUtils.TryParseInvariant(rawData, out tmp);
						}

						min = Math.Min(min, tmp);
					}
				}
			}

			if(min == double.MaxValue)
			{
				return string.Empty;
			}
			return min.ToString();
		}

		/// <summary>
		/// Finds the most frequent number by scanning runs of equal values in the sorted data.
		/// Returns an empty string when no value repeats.
		/// </summary>
		public string ComputeMode(string range)
		{
			double[] data = this.processList(range);
			Array.Sort(data);

			// curLen counts repeats beyond the first element of the current run; pos holds the
			// longest such count so far. The strict comparison keeps the earliest, that is
			// smallest, value among ties. Example: 1,2,2,3,3 returns 2.
			int pos = 0, curLen = 0;
			double mode = double.NaN;
			for (int i = 1; i < data.GetLength(0); i++)
			{
				if (data[i] == data[i - 1])
				{
					curLen++;
				}
				else
				{
					if (curLen > pos)
					{
						pos = curLen;
						mode = data[i - 1];
					}
					curLen = 0;
				}
			}
			// The last run is never closed by a change of value inside the loop, so it is checked
			// here.
			if (curLen > pos)
			{
				pos = curLen;
				mode = data[data.GetLength(0) - 1];
			}

			// pos stays 0 when every value is distinct, including for empty or single-element
			// input.
			if(pos>0)
			{
				return mode.ToString();
			}

			return string.Empty;
		}

    /// <summary>
    /// Three arguments. The first two are truncated to int and passed with the probability to
    /// Negbionmdist. A parse failure returns "0".
    /// </summary>
    public string ComputeNegbinomdist(string argList)
    {
      string[] parts = argList.Split(ParseArgumentSeparator);
      int len = parts.GetLength(0);

      if (len != 3)
      {
        return this.FormulaErrorStrings[ir];
      }

      double r=0;
      for (int i = 0; i < len; i++)
        parts[i] = this.GetValueFromArg(parts[i]);

      double number_f, number_s, probability;
      // The first argument is parsed into number_s and the second into number_f; they go to
      // Negbionmdist as x and y respectively.
      if(DoubleUtils.TryParseInvariant(parts[0], out number_s) && 
        DoubleUtils.TryParseInvariant(parts[1], out number_f) &&
        DoubleUtils.TryParseInvariant(parts[2], out probability))
      {
        r = Negbionmdist((int)number_s, (int)number_f, probability);
      }
      return r.ToString();
    }

    /// <summary>
    /// Product of Permutation(y - 1, x + y - 1), p raised to y, and (1 - p) raised to x.
    /// </summary>
    private double Negbionmdist(int x, int y, double p)
    {
      return (Permutation(y - 1, x + y - 1) * Math.Pow(p, y) * Math.Pow(1 - p, x));
    }




		/// <summary>
		/// Pearson correlation coefficient; the first range is read as ys and the second as xs,
		/// which does not change the result.
		/// </summary>
		public string ComputePearson(string range)
		{
			//some code reuse from slope, intercept functions
			string[] parts = range.Split(ParseArgumentSeparator);


			int len = parts.GetLength(0);


			if(len != 2)
			{
				return this.FormulaErrorStrings[ir];
			}

			double[] yArr = this.processList(parts[0]);
			double[] xArr = this.processList(parts[1]);

			len = xArr.GetLength(0);
			// At least two paired numbers are required, and both ranges must yield the same count
			// after non-numeric entries are dropped.
			if(len < 2 || len != yArr.GetLength(0))
			{
				return this.FormulaErrorStrings[ir];
			}

			double xAve = 0, yAve = 0;
			for (int i = 0; i < len; i++)
			{
				xAve += xArr[i];
				yAve += yArr[i];
			}

			xAve /= len;
			yAve /= len;

			double numerator = 0, xDif, yDif, denom1 = 0, denom2= 0;
			for (int i = 0; i < len; i++)
			{
				xDif = xArr[i] - xAve;
				yDif = yArr[i] - yAve;
				numerator += xDif * yDif;
				denom1 += xDif * xDif;
				denom2 += yDif * yDif;
			}

			// Example: xs 1,2,3 and ys 2,4,6 give numerator 4, denom1 2 and denom2 8, so 4 /
			// sqrt(16) = 1. A constant range makes the product zero.
			return (numerator / Math.Sqrt(denom1 * denom2)).ToString();
		}

		/// <summary>
		/// Percentile k (0 to 1 inclusive) of the data, by linear interpolation between sorted
		/// values spaced 1/(n - 1) apart.
		/// </summary>
		public string ComputePercentile(string range)
		{
			string[] parts = range.Split(ParseArgumentSeparator);

			if(parts.GetLength(0) != 2)
			{
				return this.FormulaErrorStrings[ir];
			}
			double k;
			// A k that does not parse or lies outside [0, 1] returns the error string at index it.
			if(!DoubleUtils.TryParseInvariant(this.GetValueFromArg(parts[1]), out k) || k < 0 || k > 1)
			{
				return this.FormulaErrorStrings[it];
			}

			double[] data = this.processList(parts[0]);
			int dataLen = data.GetLength(0);

			Array.Sort(data);

			if(dataLen == 0)
			{
				return this.FormulaErrorStrings[it];
			}
			// Example: 10,20,30,40 with k = 0.5 gives rSize 1/3. The loop stops at i = 1 because
			// 2/3 > 0.5, rescales k to 0.5 within that interval, and returns 20 + 0.5 * 10 = 25.
			double rSize = 1.0 / (dataLen - 1);
			double retVal = data[dataLen - 1];
			// When k = 1 no interval matches and the initial value, the largest element, is
			// returned. With one element rSize is infinite, the loop never runs, and that element
			// is returned.
			for (int i = 0; i < (dataLen - 1); i++)
			{
				if (((i + 1) * rSize) > k)
				{
					k = (k - (i * rSize)) / rSize;
					retVal = data[i] + k * (data[i + 1] - data[i]);
					break;
				}
			}

			return retVal.ToString();
		}

		/// <summary>
		/// Relative rank of x within the range as a fraction from 0 to 1. Arguments are the range,
		/// x and an optional number of significant digits.
		/// </summary>
		public string ComputePercentrank(string range)
		{

			string[] parts = range.Split(ParseArgumentSeparator);
         int partsLen = parts.GetLength(0);
			if(partsLen != 2 && partsLen != 3)
			{
				return this.FormulaErrorStrings[ir];
			}
			double x;
			// Default of three digits, used when only two arguments are given.
			double sign_fig = 3;

			if(!DoubleUtils.TryParseInvariant(this.GetValueFromArg(parts[1]), out x) )
			{
				return this.FormulaErrorStrings[it];
			}

			if(partsLen == 3)
			{
				if(!DoubleUtils.TryParseInvariant(this.GetValueFromArg(parts[2]), out sign_fig) || sign_fig < 1)
				{
					return this.FormulaErrorStrings[it];
				}
			}

			double[] arr = this.processList(parts[0]);

			int len = arr.GetLength(0);
			Array.Sort(arr);

         // y stays 1 when no element exceeds x, so an x at or above the maximum ranks as 1.
         double y=1;
			for (int i = 0; i < len; i++)
			{
				// i is the first sorted element greater than x. If that is index 0, x is below
				// every value and the error string at index it is returned.
				if (arr[i] > x) //annoying linear interpolation type thingy
				{
					if (i == 0)
					{
						return this.FormulaErrorStrings[it];
					}
					int j = 0;
					while (i - j - 2 >= 0 && arr[i - j - 2] == x)
					{
						j++;
					}
					// i is the first index above x and j counts further entries equal to x below
					// i - 1, so i - 1 - j entries are smaller than x.
					y = (double)(i - 1 - j) / (len - 1);
					// When x falls strictly between two values, the result is interpolated between
					// (i - 1)/(n - 1) and i/(n - 1). Example: 1,2,3,4 with x = 2.5 gives i = 2,
					// and y moves from 1/3 halfway toward 2/3, returning 0.5.
					if (i > 0 && arr[i - 1] < x)
					{
						double xx = (double)i / (len - 1);
						y = xx + (y - xx) * (1 - ((x - arr[i - 1]) / (arr[i] - arr[i - 1])));
					}
					break;
				}
			}
         // Builds a format such as "0.###", so the result is rounded to that many decimal places.
         // A fractional digit count is truncated.
         string sig = "0." + new string('#', (int)sign_fig);
			return y.ToString(sig);
		}

		/// <summary>
		/// Number of ordered selections: the product of the integers from n - k + 1 to n. Example:
		/// 5 and 2 give 4 * 5 = 20. A k of 0 gives 1.
		/// </summary>
		public string ComputePermut(string argList)
		{
			string[] parts = argList.Split(ParseArgumentSeparator);

			if(parts.GetLength(0) != 2)
			{
				// Unlike most functions here, a wrong argument count returns the error string at
				// index id.
				return this.FormulaErrorStrings[id];
			}

			double returnVal = 0;

         int i;

			double number, number_chosen;
			int number_chosen_int;
			int number_int;
			double retVal;
			if(DoubleUtils.TryParseInvariant(this.GetValueFromArg(parts[0]), out number) &&
					DoubleUtils.TryParseInvariant(this.GetValueFromArg(parts[1]), out number_chosen))
			{
				// Adding 0.1 before truncation lets a value such as 4.9999 from floating-point
				// arithmetic count as 5.
				number_chosen_int = (int)(number_chosen + 0.1);


				number_int = (int)(number + 0.1);

				retVal = 1;
				for (i = number_int - number_chosen_int + 1; i <= number_int; i++)
				{
					retVal *= i;
				}
				returnVal = retVal;
			}
			else
			{
				return this.FormulaErrorStrings[it];
			}

			return returnVal.ToString();
		}

		/// <summary>
		/// Poisson probability of the first argument, truncated to int, given the mean in the
		/// second. The third argument selects the cumulative form. A parse failure returns "0".
		/// </summary>
		public string ComputePoisson(string argList)
		{
			double result = 0;

         string[] parts = argList.Split(ParseArgumentSeparator);

			int len = parts.GetLength(0);

			if(len != 3)
			{
				return this.FormulaErrorStrings[ir];
			}

			double numberCalls;
         double dbleMean;
			int poisson_CumlNo; 
			int intNumberCalls; 
			double a;
			int i;
			for (i = 0; i < len; i++)
			{
				parts[i] = this.GetValueFromArg(parts[i]);
			}

			if(DoubleUtils.TryParseInvariant(parts[0], out numberCalls) &&
					DoubleUtils.TryParseInvariant(parts[1], out dbleMean))
			{
            // The third value is compared to trueValue exactly, without the upper-casing
            // ComputeMaxa uses.
            double poisson_Mean = parts[2] == trueValue ? 1 : 0;

				intNumberCalls = (int)numberCalls;
				// Non-cumulative form: e^-mean * mean^x / x!, with the factorial built in a.
				if (poisson_Mean == 0.0)
				{
					a = 1;
					for (i = 2; i <= intNumberCalls; i++)
					{
						a *= i;
					}
					result = Math.Exp(-dbleMean) * Math.Pow(dbleMean, intNumberCalls) / a;
				}
				else
				{
					// Cumulative form: c holds mean^k and b holds k!, and the terms for k = 0..x
					// are summed. Example: mean 2 and x = 1 gives (1 + 2) * e^-2, about 0.406.
					double b = 1;
					result = 0;
					double c = 1;
					for (poisson_CumlNo = 0; poisson_CumlNo <= intNumberCalls; poisson_CumlNo++)
					{
						result += c / b;
						b *= (poisson_CumlNo + 1);
						c *= dbleMean;
					}
					result = Math.Exp(-dbleMean) * result;
				}
			}
			return result.ToString();
		}


		/// <summary>
		/// Sums the entries of the second range whose counterpart in the first range lies between
		/// the lower and upper bounds, inclusive.
		/// </summary>
		public string ComputeProb(string range)
		{
         string[] parts = range.Split(ParseArgumentSeparator);

         int len = parts.GetLength(0);

			if(len != 3 && len != 4)
			{
				return this.FormulaErrorStrings[ir];
			}

         string firstBound = this.GetValueFromArg(parts[2]);
      
			double lowerBound = 0;
			if(!DoubleUtils.TryParseInvariant(firstBound, out lowerBound))
			{
				return this.FormulaErrorStrings[it];
			}

			double[] values, prob;
         double sum;
			int i;
			double higherLimit;
         // With three arguments the upper bound equals the lower bound, so only exact matches
         // count.
         double upperBound = lowerBound;
			if(len == 4)
			{
            DoubleUtils.TryParseInvariant(this.GetValueFromArg(parts[3]), out upperBound);
			}

         //parse the ranges
         values = this.processList(parts[1]);
         // Despite the names, prob holds the first range, which is compared to the bounds, and
         // values holds the second range, which is summed.
         prob = this.processList(parts[0]);


         int valsLen = prob.GetLength(0);
         if(valsLen!=values.GetLength(0))
         {
            return this.FormulaErrorStrings[ir];
         }

         sum = 0;
         // Example: first range 1,2,3, second range 0.2,0.3,0.5 and bounds 2 to 3 give 0.3 + 0.5 =
         // 0.8.
         for (i = 0; i < valsLen; i++)
         {
            higherLimit = prob[i];
            if (higherLimit >= lowerBound && higherLimit <= upperBound)
            {
               sum += values[i];
            }
         }

			return sum.ToString();
		}

		/// <summary>
		/// Quartile 0 to 4 is computed as the percentile at quart * 0.25. The index is not
		/// truncated, so 1.5 asks for the 0.375 percentile.
		/// </summary>
		public string ComputeQuartile(string range)
		{
			string[] parts = range.Split(ParseArgumentSeparator);

			int len = parts.GetLength(0);

			if(len != 2)
			{
				return this.FormulaErrorStrings[ir];
			}

			double index;
			if(DoubleUtils.TryParseInvariant(this.GetValueFromArg(parts[1]), out index) && index >= 0 && index <= 4)
			{
            string arg1 = parts[0];
            // The percentile is turned back into text and joined to the original range so that
            // ComputePercentile can parse it.
            string arg2 = index*0.25 + "";
            string compArg = arg1 + ParseArgumentSeparator + arg2;

            return this.ComputePercentile(compArg);
			}
         else
         {
            return this.FormulaErrorStrings[it];
         }
		}

		/// <summary>
		/// Rank of a number among the numeric values of a range. A third argument of 1 ranks
		/// ascending; anything else ranks descending.
		/// </summary>
		public string ComputeRank(string range)
		{
			int retVal = 0;

			string[] parts = range.Split(ParseArgumentSeparator);

			int len = parts.GetLength(0);
			if(len != 2 && len != 3)
			{
				return this.FormulaErrorStrings[ir];
			}

         double num, ref_;

         // If the number itself does not parse, retVal stays 0 and "0" is returned.
         double order = 0;
			string curVal = this.GetValueFromArg(parts[0]);
			if(DoubleUtils.TryParseInvariant(curVal, out num))
			{
				if(len == 3)
				{
					curVal = this.GetValueFromArg(parts[2]);
					DoubleUtils.TryParseInvariant(curVal, out order);
				}

            string comparands = parts[1];
            ref_ = 0;
            bool isEqual = false;

            // Only a colon range is scanned; a second argument without a colon leaves the rank at
            // 0.
            if (comparands.IndexOf(':') > -1) //parse as range
					{
						string[] refs = this.GetCellsFromArgs(comparands);
						foreach(string cellRef in refs)
						{
							try
							{
								curVal = this.GetValueFromArg(cellRef);
							}
							catch(Exception e)
							{
								return e.Message;
							}

							if(DoubleUtils.TryParseInvariant(curVal, out ref_))
							{
								// Ascending order counts smaller values and descending order
								// counts larger ones; an equal value only sets isEqual.
								if(order == 1)
                        {
                           if (ref_ < num)
                           {
                              retVal++;
                           }
                           else if (ref_ == num)
                           {
                              isEqual = true;
                           }
                        }
								else
                        {
                           if (ref_ > num)
                           {
                              retVal++;
                           }
                           else if (ref_ == num)
                           {
                              isEqual = true;
                           }
                        }
							}
						}
               // One is added once if the number occurs, however many times. Example: 3,5,7 with 5
               // descending counts 7 and adds 1, giving 2. A number not present gets the count of
               // better values.
               if (isEqual)
               {
                  retVal++;
               }
				}

			}

			return retVal.ToString();
		}

		/// <summary>
		/// Squares the Pearson coefficient after parsing it back from ComputePearson's string
		/// result.
		/// </summary>
		public string ComputeRsq(string range)
		{
			string sqrt = ComputePearson(range);

			double result = 0;
			if(DoubleUtils.TryParseInvariant(sqrt, out result))
			{
				result = result * result;
			}

			return result.ToString();
		}

		/// <summary>
		/// Sample skewness: n / ((n - 1)(n - 2)) times the sum of cubed standardized deviations. At
		/// least three values are needed.
		/// </summary>
		public string ComputeSkew(string range)
		{
			double[] data = this.processList(range);
			int dataLen = data.GetLength(0);

			if(dataLen < 3)
			{
				return this.FormulaErrorStrings[it];
			}

			double dummy;
         double aveDev = 0;
			double stdDev = this.GeneralStdev(data, out aveDev);

			dummy = 0;
			for (int i = 0; i < dataLen; i++)
			{
				// aveDev is the mean returned through GeneralStdev's out parameter.
				dummy += Math.Pow((data[i] - aveDev) /(stdDev), 3);
			}
			return (dataLen * dummy / (dataLen - 1) / (dataLen - 2)).ToString();
		}

		/// <summary>
		/// Sample standard deviation with an n - 1 divisor; the mean is also returned through
		/// aveXVals.
		/// </summary>
		private double GeneralStdev(double[] xVals, out double aveXVals)
		{
			int n = xVals.GetLength(0);
			aveXVals = 0;

			for(int i = 0; i < n; i = i + 1)
			{
				aveXVals = aveXVals +xVals[i];
			}

			aveXVals = aveXVals/n;

			double sumX2 = 0;
         double diff = 0;
			for(int i = 0; i < n; i++)
			{
				diff = xVals[i]-aveXVals;
				sumX2 += diff*diff;

			}

			// With one value the divisor is zero.
			return Math.Sqrt(sumX2/(n - 1));
		}

		/// <summary>
		/// Slope of the least-squares line; the first range is ys and the second is xs.
		/// </summary>
		public string ComputeSlope(string range)
		{
			//adapted from http://office.microsoft.com/en-us/excel/HA010006934.aspx

			//= sum((xs - mean(xs))*(ys - mean(ys)))/sum((xs - mean(xs))^2)

			//some code reuse from intercept function

			string[] parts = range.Split(ParseArgumentSeparator);


			int len = parts.GetLength(0);


			if(len != 2)
			{
				return this.FormulaErrorStrings[ir];
			}

			double[] yArr = this.processList(parts[0]);
			double[] xArr = this.processList(parts[1]);

			len = xArr.GetLength(0);
			// At least two pairs with equal counts are needed; a constant xs range still makes the
			// denominator zero.
			if(len < 2 || len != yArr.GetLength(0))
			{
				return this.FormulaErrorStrings[ir];
			}

			double xAve = 0, yAve = 0;
			for (int i = 0; i < len; i++)
			{
				xAve += xArr[i];
				yAve += yArr[i];
			}

			xAve /= len;
			yAve /= len;

			double numerator = 0, denominator = 0;
			double xDif;
         for (int i = 0; i < len; i++)
			{
				xDif = xArr[i] - xAve;
				numerator += xDif * (yArr[i] - yAve);
				denominator += xDif * xDif;
			}
			return (numerator / denominator).ToString();
		}

		/// <summary>
		/// k-th smallest number, mirroring ComputeLarge. Example: 5,1,3 with k = 2 sorts to 1,3,5
		/// and returns 3.
		/// </summary>
		public string ComputeSmall(string range)
		{
			string[] parts = range.Split(ParseArgumentSeparator);

			int len = parts.GetLength(0);

			if(len != 2)
			{
				return this.FormulaErrorStrings[ir];
			}

         double k;
 			if(!DoubleUtils.TryParseInvariant(this.GetValueFromArg(parts[1]), out k))
			{
				return this.FormulaErrorStrings[it];
			}
			double[] data = this.processList(parts[0]);
			len = data.GetLength(0);

         // Truncation toward zero, so 2.9 selects the second smallest.
         int position = (int)k;

			if(position < 1 || position > len)
			{
				return this.FormulaErrorStrings[it];
			}

			Array.Sort(data);
			return (data[position - 1]).ToString();
		}

    /// <summary>
    /// z-score (x - mu) / sigma for the three arguments. A parse failure returns "0".
    /// </summary>
    public string ComputeStandardize(string argList)
    {
      string[] parts = argList.Split(ParseArgumentSeparator);

      int len = parts.GetLength(0);

      if (len != 3)
        return FormulaErrorStrings[ir];

      double sigma = 0, mu=0, x=0, returnVal=0;

      for (int i = 0; i < len; i++)
        parts[i] = GetValueFromArg(parts[i]);

      if(DoubleUtils.TryParseInvariant(parts[0], out x) &&
        DoubleUtils.TryParseInvariant(parts[1], out mu) &&
        DoubleUtils.TryParseInvariant(parts[2], out sigma))
      {
        returnVal = (x - mu) / sigma;
      }

      return returnVal.ToString();
    }

		/// <summary>
		/// Sample standard deviation of the numeric values; fewer than two values returns the error
		/// string at index it.
		/// </summary>
		public string ComputeStdev(string range)
		{
			double[] data = this.processList(range);
			if(data.GetLength(0) < 2)
			{
				return this.FormulaErrorStrings[it];
			}
			double ave = 0;
			return this.GeneralStdev(data, out ave).ToString();
		}

		/// <summary>
		/// Same as ComputeStdev, but through processLogicalList, so TRUE and other non-empty text
		/// also contribute entries.
		/// </summary>
		public string ComputeStdeva(string range)
		{
			double[] data = this.processLogicalList(range);
			if(data.GetLength(0) < 2)
			{
				return this.FormulaErrorStrings[it];
			}
			double ave = 0;
			return this.GeneralStdev(data, out ave).ToString();
		}

		public string ComputeStdevp(string range)
		{
			double[] data = this.processList(range);
			int dataLen = data.GetLength(0);
			if(dataLen < 2)
				return this.FormulaErrorStrings[it];
         
			double ave = 0;
			// Rescales the sample deviation by sqrt((n - 1)/n) to get the population deviation.
			// Example: 1,3 has sample deviation sqrt(2), and sqrt(2) * 1 / sqrt(2) = 1.
			return (this.GeneralStdev(data, out ave) * Math.Sqrt(dataLen - 1) / Math.Sqrt(dataLen)).ToString();//visual basic uses std*sqrt(n-1)/sqrt(n): helps with inexact values
		}

		public string ComputeStdevpa(string range)
		{
			double[] data = this.processLogicalList(range);
			int dataLen = data.GetLength(0);
			if(dataLen < 2)
				return this.FormulaErrorStrings[it];

         double ave = 0;
			return (this.GeneralStdev(data, out ave) * Math.Sqrt(dataLen - 1) / Math.Sqrt(dataLen)).ToString();//visual basic uses std*sqrt(n-1)/sqrt(n): helps with inexact values
		}

		/// <summary>
		/// Standard error of the predicted y in a linear regression; the first range is ys and the
		/// second is xs.
		/// </summary>
		public string ComputeSteyx(string range)
		{
			//Excel STEYX function:
			//some code reuse from slope, intercept functions
			string[] parts = range.Split(ParseArgumentSeparator);


			int len = parts.GetLength(0);


			if(len != 2)
			{
				return this.FormulaErrorStrings[ir];
			}

			double[] yArr = this.processList(parts[0]);
			double[] xArr = this.processList(parts[1]);

			len = xArr.GetLength(0);
			// More than two pairs are required because the residual variance divides by n - 2.
			if(len <= 2 || len != yArr.GetLength(0))
			{
				return this.FormulaErrorStrings[ir];
			}

			double xAve = 0, yAve = 0;
			for (int i = 0; i < len; i++)
			{
				xAve += xArr[i];
				yAve += yArr[i];
			}

			xAve /= len;
			yAve /= len;

			double numerator = 0, dummy1 = 0, dummy2 = 0, xDif = 0, yDif = 0;
			for (int i = 0; i < len; i++)
			{
				yDif = yArr[i] - yAve;
				xDif = xArr[i] - xAve;
				numerator += xDif * yDif;
				dummy1 += xDif * xDif;
				dummy2 += yDif * yDif;
			}

			// dummy2 - numerator^2/dummy1 is the residual sum of squares: the y variation minus
			// the part explained by the fitted line.
			return Math.Sqrt((dummy2 - numerator * numerator / dummy1) / (len - 2)).ToString();
		}

		/// <summary>
		/// Mean after dropping a fraction of the sorted data split equally between both ends; the
		/// second argument is the fraction.
		/// </summary>
		public string ComputeTrimmean(string range)
		{
			string[] parts = range.Split(ParseArgumentSeparator);

			int len = parts.GetLength(0);


			if(len != 2)
			{
				return this.FormulaErrorStrings[ir];
			}

			double[] xArr;
			double average, percent;

			if(!DoubleUtils.TryParseInvariant(this.GetValueFromArg(parts[1]), out percent))
			{
				return this.FormulaErrorStrings[it];
			}
			xArr = this.processList(parts[0]);
			len = xArr.GetLength(0);
			// Example: 10 values and a fraction of 0.2 give 2 points, halved to 1 trimmed from
			// each end, so the middle 8 are averaged.
			int Pnum_of_points = (int)(percent * len);
			Pnum_of_points = Pnum_of_points / 2;
			// A fraction that trims nothing from an end, or that would trim every value, is
			// rejected.
			if(Pnum_of_points<1  || 2*Pnum_of_points>=len)
				return this.FormulaErrorStrings[it];

			Array.Sort(xArr);
			average = 0;
			// len becomes the exclusive end index, so the divisor below is the count of kept
			// values.
			len = len - Pnum_of_points;
			for (int i = Pnum_of_points; i < len; i++)
			{
				average += xArr[i];
			}


			return (average / (len - Pnum_of_points)).ToString();
		}

		/// <summary>
		/// Sample variance of the numeric values via Variance.
		/// </summary>
		public string ComputeVar(string range)
		{
			double[] inputArr = this.processList(range);
			return this.Variance(inputArr).ToString();
		}

		/// <summary>
		/// Flattens an argument list into a double array. Each piece is a single value or a colon
		/// range expanded through GetCellsFromArgs. Only values that parse as numbers are kept, so
		/// the array can be shorter than the cells it came from.
		/// </summary>
		private double[] processList(string argList)
		{
			string arg = string.Empty;
			double dummy;
			// The ArrayList holds boxed doubles; ToArray(typeof(double)) unboxes them into the
			// returned double[].
			ArrayList values = new ArrayList();
         string[] args = argList.Split(ParseArgumentSeparator);
			foreach(string subarg in args)
			{
				// A cell whose resolution throws is treated as empty and skipped, so one
				// unresolvable cell does not abort the range.
				if(subarg.IndexOf(':') > -1)
				{
					string[] refs = this.GetCellsFromArgs(subarg);
					foreach(string cellRef in refs)
					{
						//if the function fails then it means we've been passed a function which we cannot solve yet
						//skip the cell if this is the first range (we might be able to solve the next ranges)
						try
						{
							arg = this.GetValueFromArg(cellRef);
						}
						catch
						{
                     //non numeric data will also throw an error
							arg = string.Empty;
						}
						if(arg.Length > 0)
						{
							if(DoubleUtils.TryParseInvariant(arg, out dummy))
							{
								values.Add(dummy);
							}
						}
					}
				}
				else
				{
					try
					{
						arg = this.GetValueFromArg(subarg);
					}
					catch
					{
                  //non numeric data will also throw an error
					}
					if(arg.Length > 0)
					{
						if(DoubleUtils.TryParseInvariant(arg, out dummy))
						{
							values.Add(dummy);
						}
					}
				}
			}
			return (double[])(values.ToArray(typeof(double)));
		}

		/// <summary>
		/// Like processList, but every non-empty value adds an entry. Text that upper-cases to
		/// trueValue becomes 1, and other text is read through TryParseInvariant.
		/// </summary>
		private double[] processLogicalList(string argList)
		{
			string arg = string.Empty;
			double dummy;
			ArrayList values = new ArrayList();
			string[] args = argList.Split(ParseArgumentSeparator);
			foreach(string subarg in args)
			{
				if(subarg.IndexOf (':') > -1)
				{
					string[] refs = this.GetCellsFromArgs(subarg);
					foreach(string cellRef in refs)
					{
						//if the function fails then it means we've been passed a function which we cannot solve yet
						//skip the cell if this is the first range (we might be able to solve the next ranges)
						try
						{
							arg = this.GetValueFromArg(cellRef);
						}
						catch
						{
							arg = string.Empty;
						}

						// dummy is reset to 0 before each value.
						if(arg.Length > 0)
						{
							dummy = 0;
							if(arg.ToUpper() == trueValue)
							{
								dummy = 1;
							}
							else
							{
							 DoubleUtils.TryParseInvariant(arg, out dummy);
							}
							values.Add(dummy);
						}
					}
				}
				else
				{
					//if the function fails then it means we've been passed a function which we cannot solve yet
					//skip the cell if this is the first range (we might be able to solve the next ranges)
					try
					{
						arg = this.GetValueFromArg(subarg);
					}
					catch
					{

					}

					if(arg.Length > 0)
					{
						dummy = 0;
						if(arg.ToUpper() == trueValue)
						{
							dummy = 1;
						}
						else
						{
						 DoubleUtils.TryParseInvariant(arg, out dummy);
						}

						values.Add(dummy);
					}
				}
			}

			return (double[])(values.ToArray(typeof(double)));
		}

		/// <summary>
		/// Sample variance including logical and text entries from processLogicalList.
		/// </summary>
		public string ComputeVara(string range)
		{
			double[] inputArr = this.processLogicalList(range);
			return this.Variance(inputArr).ToString();
		}

		/// <summary>
		/// Population variance from the sample variance times (n - 1)/n. Example: 1,3 has sample
		/// variance 2, and 2 * 1/2 = 1.
		/// </summary>
		public string ComputeVarp(string range)
		{
			double[] inputArr = this.processList(range);
			int inputLen = inputArr.GetLength(0);
			// With no values n is zero and this division is not guarded.
			return (((double)(inputLen - 1) * this.Variance(inputArr)) / (double)inputLen).ToString();
		}

		public string ComputeVarpa(string range)
		{
			double[] inputArr = this.processLogicalList(range);
			int inputLen = inputArr.GetLength(0);
			return (((double)(inputLen - 1) * this.Variance(inputArr)) / (double)inputLen).ToString();
		}

    /// <summary>
    /// Weibull density or cumulative probability. Three arguments give the density; a fourth equal
    /// to trueValue gives the cumulative form. A parse failure returns "0".
    /// </summary>
    public string ComputeWeibull(string argList)
    {
      string[] parts = argList.Split(ParseArgumentSeparator);


      int len = parts.GetLength(0);

      if (len != 4 && len != 3)
      {
        return this.FormulaErrorStrings[ir];
      }
      int i;
      double shape, scale, xx;
      double cumlProb = 0, prob = 0;
      for (i = 0; i < len; i++)
      {
        parts[i] = this.GetValueFromArg(parts[i]);
      }

      // Going by the formulas, the first argument acts as the point, the second as the exponent
      // and the third as the divisor of the point, whatever the variable names say.
      if(DoubleUtils.TryParseInvariant(parts[0], out shape) &&
        DoubleUtils.TryParseInvariant(parts[1], out scale) && 
        DoubleUtils.TryParseInvariant(parts[2], out xx))
      {
        if(len != 3)
        {
          cumlProb = parts[3] == trueValue ? 1 : 0;
        }
         if (cumlProb == 0)
         {
            // Density: e / d^e * x^(e - 1) * exp(-(x/d)^e), where x, e and d are the first, second
            // and third arguments.
            prob = scale / (Math.Pow(xx, scale)) * Math.Pow(shape, scale - 1) * Math.Exp(-Math.Pow(shape / xx, scale));
         }
         else
         {
            // Cumulative: 1 - exp(-(x/d)^e), with the same roles as the density.
            prob = 1 - Math.Exp(-Math.Pow(shape / xx, scale));
         }
      }
      return prob.ToString();
    }

		/// <summary>
		/// Takes the data range, a test value and an optional sigma. Scales the gap between the
		/// mean and the test value by the standard error, passes it to standardNormal with mean 0
		/// and sd 1, and subtracts the result from 1.
		/// </summary>
		public string ComputeZtest(string range)
		{
			string[] parts = range.Split(ParseArgumentSeparator);
			int len = parts.GetLength(0);

			if(len != 2 && len != 3)
			{
				return this.FormulaErrorStrings[ir];
			}

         string mustBeNumberString;
			double[] data;
			double ave, x_minus_std;

         // The test value must parse; otherwise the error string at index it is returned.
         mustBeNumberString = this.GetValueFromArg(parts[1]); ;
         if(!DoubleUtils.TryParseInvariant(mustBeNumberString,out x_minus_std))
         {
            return this.FormulaErrorStrings[it];
         }

			data = this.processList(parts[0]);

         // The sample standard deviation is always computed because the call also supplies the
         // mean through ave.
         double std = this.GeneralStdev(data, out ave);

			// A third argument replaces the sample standard deviation with the given sigma.
			if(len == 3)
			{

            mustBeNumberString = this.GetValueFromArg(parts[2]); ;
            DoubleUtils.TryParseInvariant(mustBeNumberString, out std);
			}
			// The standard error is sigma / sqrt(n). Example: mean 5, test value 4, sigma 2 and n
			// = 4 give a z of (5 - 4) / 1 = 1.
			return (1 - standardNormal((ave - x_minus_std) / (std / Math.Sqrt(data.GetLength(0))), 0, 1)).ToString();
		}
      
	}
}
