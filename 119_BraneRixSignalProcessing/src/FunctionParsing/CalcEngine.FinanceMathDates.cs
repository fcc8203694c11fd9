/*
 * Spreadsheet-style worksheet functions: present value, rate and depreciation, inverse hyperbolic
 * and rounding math, paired and conditional range sums, date and time serial numbers, and
 * average-based statistics. Most methods split one argument string on ParseArgumentSeparator,
 * resolve each piece with GetValueFromArg (ranges through GetCellsFromArgs), parse it with
 * DoubleUtils.TryParseInvariant, and return the result as text or as an entry of
 * FormulaErrorStrings. The date functions share _getTimeAsIntFromDate and _getDateFromTimeAsInt,
 * which convert between DateTime and day counts from jp and shift by one when Treat1900AsLeapYear
 * is set. ComputeRounddown and ComputeRoundup nudge the value and then reuse ComputeRound.
 */
using System;
using Lorvitor.SystemUtilities;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;


namespace BraneRix.SignalProcessing.FunctionParsing
{
	public partial class CalcEngine
	{
		#region ISignalCalculation
		/// <summary>
		/// Computes the present value of an investment as a function of the rate of return, number of periods and payment. Calculation for beginning of period.
		/// </summary>
		/// <param name="argList">Semi-colon delimited string containing the variables for interest rate, -nper, -pmt, -fv (optional), beginning (optional).</param>
		//=PV(Interest_rate, Nper, Pmt, Fv, Type)
		public string ComputePv(string argList)
		{
			int i;
			string[] args = argList.Split(ParseArgumentSeparator);
			int squareNumber = args.GetLength(0);
			// Three to five arguments are accepted: rate, nper and pmt, then optional fv and type;
			// any other count returns the error at ir.
			if( squareNumber != 5 && squareNumber != 4 && squareNumber != 3 )
				return (FormulaErrorStrings[ir]);

			// retVal holds the parsed rate until the formula below overwrites it with the present
			// value.
			double fv = 0, pe = 0, pmt = 0, bg = 0, retVal = 0;
			bg = 0;
			fv = 0;
			for(i = 0; i < squareNumber; i++)
			{
				args[i] = GetValueFromArg(args[i]);
			}

			if( DoubleUtils.TryParseInvariant(args[0], out retVal) && DoubleUtils.TryParseInvariant(args[1], out pe) && DoubleUtils.TryParseInvariant(args[2], out pmt) )
			{
				if( squareNumber == 3 || DoubleUtils.TryParseInvariant(args[3], out fv) )
				{
					if( squareNumber <= 4 || DoubleUtils.TryParseInvariant(args[4], out bg) )
					{
						// The type flag is normalised so that any magnitude above .5 counts as 1
						// (payment at the start of the period) and anything else as 0; for example
						// -1 gives 1 and 0.4 gives 0.
						if( Math.Abs(bg) > .5 )
							bg = 1;
						else
							bg = 0;

						double powr = Math.Pow((1+retVal), pe);
						// Example: rate .1, nper 2, pmt -100, fv 0, type 0 gives powr 1.21,
						// numerator -100*(1-1.21) = 21 and denominator .121, so the result is
						// about 173.55, the value of two payments of 100.
						retVal = (pmt*(1+retVal*bg)*(1-powr) - retVal * fv) / (retVal*powr);

					}
					else
						return FormulaErrorStrings[it];
				}
				else
					return FormulaErrorStrings[it];
			}
			else
				return FormulaErrorStrings[it];

			// Formatted with the plain ToString, so the current culture applies, unlike
			// ComputeRand and ComputeTime, which pass Culture.Invariant.
			return retVal.ToString();
		}
        /// <summary>
        /// Computes the interest rate per period of an annuity. Calculation for beginning of period.
        /// </summary>
        /// <param name="argList">Semi-colon delimited string containing the variables for nper, pmt, pv, fv (optional), beginning (optional), guess (optional).</param>
		public string ComputeRate(string argList)
		{
			string[] args = argList.Split( ParseArgumentSeparator );
			int squareNumber = args.GetLength(0);
			// Three to six arguments: nper, pmt and pv, then optional fv, type and starting guess;
			// missing optional values keep the defaults set below (fv 0, type 0, guess .1).
			if( squareNumber != 6 && squareNumber != 5 && squareNumber != 4 && squareNumber != 3)
				return (FormulaErrorStrings[ir]);

			int i, j;
			double nper, pmt, pv, fv = 0, pe = 0, guess = .1;
			for(i = 0; i < squareNumber; i++)
			{
				args[i] = GetValueFromArg(args[i]);
			}

			if( DoubleUtils.TryParseInvariant(args[0], out nper) && DoubleUtils.TryParseInvariant(args[1], out pmt) && DoubleUtils.TryParseInvariant(args[2], out pv) )
			{
				if( squareNumber == 3 || DoubleUtils.TryParseInvariant(args[3], out fv) )
				{
					if( squareNumber <= 4 || DoubleUtils.TryParseInvariant(args[4], out pe) )
					{
						if( squareNumber <= 5 || DoubleUtils.TryParseInvariant(args[5], out guess) )
						{
							if( Math.Abs(pe) > .5 )
								pe = 1;
							else
								pe = 0;

							double d1, d2, fx, derivx;
							double d = .0000001;
							double fval;
							// Newton iteration, up to 20 steps. num/den is the payment that the
							// current guess implies, so each step moves the guess by (pmt -
							// num/den) divided by the derivative of num/den.
							for(j=0;j<20;j++)
							{
								// The absolute value keeps the base of Math.Pow non-negative,
								// since a negative base with a fractional nper would give NaN.
								d2 = Math.Abs(guess+1);
								d1 = Math.Pow(d2, nper);
								double	d3 = Math.Pow(d2, nper - 1);
								double num = guess*(fv+pv*d1);
								double den = ((1+guess*pe)*(1-d1));
								// ftmp is the derivative of num with respect to the guess, and
								// fval on the next line is the derivative of den; the quotient
								// rule then gives derivx.
								double	ftmp = fv+pv*(d1+guess*nper*d3);
								    fval = (1+guess*pe)*-nper*d3+(1-d1)*pe;
								derivx = (ftmp*den-num*(fval)) / (den*den);
								fx = (pmt - num/den) / derivx;

								// Convergence is a step smaller than 1e-7; the final step is still
								// added before the break, so j stays below 20 only when this
								// branch was taken.
								if(Math.Abs(fx) < d)
								{
									guess += fx;
									break;
								}
								else
									guess += fx;
							}

							// If we don't hit break then we didn't converge, so we maxed too many iters.
							if(j < 20)
								return (guess.ToString());
						}
						else
							return FormulaErrorStrings[it];
					}
					else
						return FormulaErrorStrings[it];
				}
				else
					return FormulaErrorStrings[it];
			}
			else
				return FormulaErrorStrings[it];

			return FormulaErrorStrings[it];
		}
		
		//=SLN(Cost, Salvage, Life)
		/// <summary>
		/// Calculates the straight line depreciation for a single period of an asset
		/// </summary>
		/// <param name="argList">Semi-colon delimited string containing the cost, salvage, and number of periods (life) of the asset.</param>
		/// <returns></returns>
		public string ComputeSln(string argList)
		{
			string[] args = argList.Split(ParseArgumentSeparator);
			int squareNumber = args.GetLength(0);
			double dpr = 0;
			// Exactly three arguments are required; any other count returns the error at ib.
			if( squareNumber != 3 ) 
			{
				return FormulaErrorStrings[ib];
			}
			else
			{
				int i;
				double c, s, n;
				for(i = 0; i < squareNumber; i++)
				{
					args[i] = GetValueFromArg(args[i]);
				}

				if( DoubleUtils.TryParseInvariant(args[0], out c) && DoubleUtils.TryParseInvariant(args[1], out s) && DoubleUtils.TryParseInvariant(args[2], out n) )
				{
					// Example: cost 1000, salvage 100, life 9 gives 900 / 9 = 100 per period.
					dpr = (c-s) / n;
				}
				else
					return FormulaErrorStrings[it];
			}
			return dpr.ToString();
		}

		//=SYD(Cost, Salvage, Life, Period)
		/// <summary>
		/// Calculates the sum of years digits depreciation allowance for a specific period, based on the global sum of years digits depreciation (i.e. the sum of all years of the life of the asset).
		/// </summary>
		/// <param name="argList">Semi-colon delimited string containing the cost, salvage, number of periods (life) and period of the asset.</param>
		/// <returns></returns>
		public string ComputeSyd(string argList)
		{
			string[] args = argList.Split(ParseArgumentSeparator);
			int squareNumber = args.GetLength(0);
			// Exactly four arguments: cost, salvage, life and period.
			if( squareNumber != 4 )
				return FormulaErrorStrings[ir];

			int i;
			double us, cost, salvage, life, period;
			us = 0;
			for(i = 0; i < squareNumber; i++)
			{
				args[i] = GetValueFromArg(args[i]);
			}

			if( DoubleUtils.TryParseInvariant(args[0], out cost) && DoubleUtils.TryParseInvariant(args[1], out salvage) && DoubleUtils.TryParseInvariant(args[2], out life) && DoubleUtils.TryParseInvariant(args[3], out period) )
			{
				// Example: cost 1000, salvage 100, life 3 gives 900*3*2/12 = 450 for period 1, 300
				// for period 2 and 150 for period 3, which add up to the full 900.
				us = (cost-salvage) * (life - period + 1) * 2 / (life * (life+1));
			}
			else
				return FormulaErrorStrings[it];

			return us.ToString();
		}
		
		 /// <summary>
		 /// Variable declining-balance depreciation summed over a range of periods. Arguments are
		 /// cost, salvage, life, start period, end period, an optional factor (default 2) and an
		 /// optional flag (default 0).
		 /// </summary>
		 public string ComputeVdb(string argList)
		{
			string[] args = argList.Split(ParseArgumentSeparator);
			int squareNumber = args.GetLength(0);
			if( squareNumber != 5 && squareNumber != 6 && squareNumber != 7)
				return FormulaErrorStrings[ir];

			int i, j;
			double tmp, rep = 2, no = 0, us, cost, salvage, life, period, startPeriod, endPrd1, endPrd2, endPrd;
			us = 0; 
			rep = 2;
			no = 0;
			endPrd2 = 0;
			for(i = 0; i < squareNumber; i++)
			{
				args[i] = GetValueFromArg(args[i]);
			}


			if( DoubleUtils.TryParseInvariant(args[0], out cost) && 
				DoubleUtils.TryParseInvariant(args[1], out salvage) && 
				DoubleUtils.TryParseInvariant(args[2], out life) && 
				DoubleUtils.TryParseInvariant(args[3], out startPeriod) && 
				DoubleUtils.TryParseInvariant(args[4], out period) )
			{
				if( squareNumber == 5 || DoubleUtils.TryParseInvariant(args[5], out rep) )
				{
					if( squareNumber <= 6 || DoubleUtils.TryParseInvariant(args[6], out no))
					{
						double rate = rep / life;
						endPrd1 = 0;
						endPrd = (cost-salvage)/life;
						// When the flag's magnitude exceeds .5, any period whose declining-balance
						// amount falls below the straight-line amount endPrd is raised to endPrd.
						bool acc = Math.Abs(no) > .5;
					
						// The loop runs for j = 1 up to the first whole number not below the end
						// period, and endPrd1 accumulates the depreciation taken so far. Example:
						// cost 1000, salvage 100, life 5, start 0, end 2, factor 2 gives rate .4
						// and amounts 400 and 240, so the result is 640.
						for(j=1; j - 1 < period; j++)
						{
							// In the year equal to life, whatever is still above salvage is taken,
							// so the total never goes past cost minus salvage there.
							if(j == life)
								tmp = cost-salvage-endPrd1;
							else
							{
								tmp = (cost-endPrd1)*rate;
								if(acc && tmp < endPrd)
									tmp = endPrd;
							}
							endPrd1 += tmp;

							// Whole periods after the start and up to the end are added in full. A
							// final period that overruns the end by less than .99 adds only its
							// share; for an end of 2.5 and j = 3, half of that year's amount is
							// added.
							if(j > startPeriod && j <= period)
								endPrd2 += tmp;
							else if(j-period < 0.99 && j-period > 0)
								endPrd2 += tmp * (period - j + 1);
						}
					}
					else
						return FormulaErrorStrings[it];
				}
				else
					return FormulaErrorStrings[it];
			}
			else
				return FormulaErrorStrings[it];

			return endPrd2.ToString();
		}


        /// <summary>
        /// Returns a random number between 0 and 1.
        /// </summary>
        /// <param name="args">Empty string.</param>
        /// <returns></returns>
        public string ComputeRand(string args)
        {
            // The Random instance is created on the first call and reused afterwards, so later
            // calls continue one sequence; the argument is ignored.
            if (jn == null)
                jn = new Random();

            return jn.NextDouble().ToString(Culture.Invariant);
        }
		public string ComputeAcosh(string args)
		{
			double d;

			// Inputs below 1 return the error at it; for example 1 gives ln(1 + 0) = 0.
			if( DoubleUtils.TryParseInvariant(GetValueFromArg(args), out d) && d >= 1 )
			    d = Math.Log(d + Math.Sqrt(d*d - 1));
			else
				return FormulaErrorStrings[it];

			return d.ToString();
		}
		public string ComputeAsinh(string args)
		{
			double d;

			// The formula is applied to the magnitude and the sign is restored with Math.Sign, so
			// -x returns the negative of x's result and 0 returns 0.
			if( DoubleUtils.TryParseInvariant(GetValueFromArg(args), out d) )
			    d = Math.Sign(d)*Math.Log(Math.Abs(d) + Math.Sqrt(d*d + 1));
			else
				return FormulaErrorStrings[it];

			return d.ToString();
		}
		public string ComputeAtanh(string args)
		{
			double d;

			if( DoubleUtils.TryParseInvariant(GetValueFromArg(args), out d) )
			{
				double d1;
				d1 = Math.Abs(d);
				// Only magnitudes strictly below 1 are accepted, because the log argument is
				// unbounded at 1; both 1 and -1 return the error at it.
				if(d1<1)
					d = .5 * Math.Sign(d) * Math.Log((1 + d1)/(1-d1));
				else
					return FormulaErrorStrings[it];
			}
			else
				return FormulaErrorStrings[it];

			return d.ToString();
		}
		public string ComputeAtan2(string argList)
		{
			string[] args = argList.Split( ParseArgumentSeparator );
			int squareNumber = args.GetLength(0);
			// Exactly two arguments; any other count returns the error at id.
			if( squareNumber != 2)
				return FormulaErrorStrings[id];

			double d, d2, d3 = 0;
			if( DoubleUtils.TryParseInvariant(GetValueFromArg(args[0]), out d) &&
				DoubleUtils.TryParseInvariant(GetValueFromArg(args[1]), out d2) )
			    d3 = Math.Atan2(d2, d);
			else
				return FormulaErrorStrings[it];

			return d3.ToString();
		}
		public string ComputeCombin(string argList)
		{
			string[] args = argList.Split( ParseArgumentSeparator );
			int squareNumber = args.GetLength(0);
			if( squareNumber != 2)
				return FormulaErrorStrings[id];

			double result = 0;
			int ib, ia;
			double d, d2;
			if( DoubleUtils.TryParseInvariant(GetValueFromArg(args[0]), out d) &&
				DoubleUtils.TryParseInvariant(GetValueFromArg(args[1]), out d2) )
			{
				// Adding .1 before truncating absorbs values just under an integer, such as
				// 4.9999999 becoming 5, while 4.8 still becomes 4. The second argument goes first
				// to _factorial.
				ib = (int) (d2+.1);
				ia = (int) (d+.1);
				result = _factorial(ib, ia);
			}
			else
				return FormulaErrorStrings[it];

			return result.ToString();
		}
		public string ComputeDegrees(string args)
		{
			double val;
			double result = 0;

			if( DoubleUtils.TryParseInvariant(GetValueFromArg(args), out val) )
				result = 180*val/Math.PI;
			else
				return FormulaErrorStrings[it];

			return result.ToString();
		}
		public string ComputeEven(string args)
		{
			double val;
			double result = 0;

			if( DoubleUtils.TryParseInvariant(GetValueFromArg(args), out val) )
			{
				int sign = Math.Sign(val);
				val = Math.Abs(val);
				// The magnitude is rounded up to an integer before the parity test, so the result
				// moves away from zero; for example -2.3 becomes 3, which is odd, so -4 is
				// returned. For 0, the sign is 0 and the result is 0.
				if( (int) val != val)
					val = (int) (val + 1);

				if( val % 2 == 1 )
					result = sign * (val + 1);
				else
					result = sign * val;
			}
			else
				return FormulaErrorStrings[it];

			return result.ToString();
		}
		public string ComputeFact(string args)
		{
			double val;
			double result = 0;

			// Negative input returns the error at it, and fractions are truncated. Values up to 12
			// index jo directly; larger ones start from jo[12] and multiply in 13 through v.
			if( DoubleUtils.TryParseInvariant(GetValueFromArg(args), out val) && val >= 0 )
			{
				int v = (int) val;
				if(v>12)
				{
					result = jo[12];
					for(int i=13;i<=v;i++)
					{
						result *= (double) i;
					}
				}
				else
					result = jo[v];
			}
			else
				return FormulaErrorStrings[it];

			return result.ToString();
		}
		public string ComputeOdd(string args)
		{
			double val;
			double result = 0;

			if( DoubleUtils.TryParseInvariant(GetValueFromArg(args), out val) )
			{
				int sign = Math.Sign(val);
				val = Math.Abs(val);
				if( (int) val != val)
					val = (int) (val + 1);
				// Same scheme as ComputeEven, but even magnitudes are bumped by one; 2 gives 3 and
				// -1.5 gives -3. Input 0 returns 0 because its sign is 0.
				if( val % 2== 0 )
					result = sign * (val + 1);
				else
					result = sign * val;
			}
			else
				return FormulaErrorStrings[it];

			return result.ToString();
		}
		public string ComputeRadians(string args)
		{
			double result = 0;
			double val;

			if( DoubleUtils.TryParseInvariant(GetValueFromArg(args), out val) )
				result = Math.PI*val/180;
			else
				return FormulaErrorStrings[it];

			return result.ToString();
		}
		public string ComputeRound(string argList)
		{
			string[] args = argList.Split( ParseArgumentSeparator );
			int squareNumber = args.GetLength(0);
			// A single argument is passed whole to DoMathSign with Math.Round.
			if(squareNumber == 1)
				return this.DoMathSign(argList, Math.Round).ToString();
			if( squareNumber != 2)
				return FormulaErrorStrings[it];

			double val = 0, power = 0;
			double result = 0, ten = 0;

			if( DoubleUtils.TryParseInvariant(GetValueFromArg(args[0]), out val) &&
				DoubleUtils.TryParseInvariant(GetValueFromArg(args[1]), out power) )
			{
				// Positive digit counts use Math.Round directly. Zero or negative counts round to
				// a multiple of 10^-power; for example 1234 with -2 gives ten = 100,
				// Math.Round(12.34) = 12, and so 1200. Math.Round defaults to rounding halves to
				// even, so 2.5 rounds to 2.
				if(power > 0)
				{
					result = Math.Round(val, (int)power);
				}
				else
				{
					ten = Math.Pow(10, (-power));
					result = Math.Round(val/ten) * (ten);
				}
			}
			else
				return FormulaErrorStrings[it];

			return result.ToString();
		}
		public string ComputeRounddown(string argList)
		{
			double val = 0;
			string[] args = argList.Split( ParseArgumentSeparator );
			int squareNumber = args.GetLength(0);
			if(squareNumber == 1)
			{
				DoubleUtils.TryParseInvariant(GetValueFromArg(argList), out val);
				// Moving the value half a unit toward zero before rounding truncates it; 2.7
				// becomes 2.2 and rounds to 2. The shifted value is formatted back into text and
				// parsed again by ComputeRound.
				val -= .5*Math.Sign(val);
				return ComputeRound(String.Format("{0}", val));
			}
			if( squareNumber != 2)
				return FormulaErrorStrings[it];

			double power = 0;

			DoubleUtils.TryParseInvariant(GetValueFromArg(args[0]), out val);
			DoubleUtils.TryParseInvariant(GetValueFromArg(args[1]), out power);

			// The half unit scales with the digit count; for 3.14159 with 2 digits the shift is
			// .005, giving 3.13659, which rounds to 3.14.
			val -= .5*Math.Pow(10, -power) * Math.Sign(val);
			return ComputeRound(String.Format("{0}{1}{2}", val, ParseArgumentSeparator, power));
		}
		public string ComputeRoundup(string argList)
		{
			double val = 0;
			string[] args = argList.Split( ParseArgumentSeparator );
			int squareNumber = args.GetLength(0);
			if(squareNumber == 1)
			{
				DoubleUtils.TryParseInvariant(GetValueFromArg(argList), out val);
				// Moving the value half a unit away from zero before rounding rounds it up; 2.2
				// becomes 2.7 and rounds to 3.
				val += .5*Math.Sign(val);
				return ComputeRound(String.Format("{0}", val));
			}
			if( squareNumber != 2)
				return FormulaErrorStrings[it];

			double power = 0;

			DoubleUtils.TryParseInvariant(GetValueFromArg(args[0]), out val);
			DoubleUtils.TryParseInvariant(GetValueFromArg(args[1]), out power);
			val += .5*Math.Pow(10, -power) * Math.Sign(val);

			return ComputeRound(String.Format("{0}{1}{2}", val, ParseArgumentSeparator, power));
		}
        public string ComputeSumif(string argList)
        {
			string args2;
			int x;
			string[] args = argList.Split( ParseArgumentSeparator );
			int squareNumber = args.GetLength(0);
			// Two or three arguments: the criteria range, the criterion and an optional separate
			// sum range.
			if( squareNumber !=2 && squareNumber != 3)
				return FormulaErrorStrings[ir];

			string range = args[0];
			string search = args[1];
			// A criterion that starts with the jf character and has no following < or > gets a
			// leading "=". Any other criterion has jf stripped out, and gets "=" when no comparison
			// leads it. This way each cell text plus the criterion forms a comparison expression.
			if( search.Length > 1 && search[0] == jf[0] && "<>".IndexOf(search[1]) == -1 ) 
				search = "=" + search;
			else 
				search = search.Replace(jf, string.Empty);
			if( search.Length > 0 && "<>=".IndexOf(search[0]) == -1 )
				search = "=" + search;

            string[] criteriaCells;
			string[] sumValues;
			double retTotal;

			// With only two arguments, the criteria range is also summed.
			string sumRange = (squareNumber == 2) ? range : args[2];

			criteriaCells = GetCellsFromArgs(range);
			sumValues = GetCellsFromArgs(sumRange);
			retTotal=0;
			int x1 = criteriaCells.GetLength(0);
			for(x = 0; x < x1; x++)
			{
				args2 = criteriaCells[x];
				args2 +=search;
				// The cell text followed by the criterion, such as an entry followed by ">3", is
				// passed through both time-formula helpers in this order before being compared
				// with trueValue.
				args2 = ParenthasizeTimeFormulaElement(args2);
				args2 = CleanTimesFromArgs(args2);
				// The combined comparison is evaluated through the time-formula helpers, and the
				// cell counts only when the result equals trueValue. sumValues is indexed by the criteria
				// position, so the sum range has to be at least as long as the criteria range.
				if(args2 == trueValue)
				{
					args2 = sumValues[x];
					args2 = GetValueFromArg(args2);
					double d;
					if( DoubleUtils.TryParseInvariant(args2, out d) )
						retTotal += d ;
				}
			}
			return retTotal.ToString();
        }
		public string ComputeSumsq(string range)
		{
			string val;
			double result = 0;
			double intVal;

			foreach(string s in range.Split( ParseArgumentSeparator ))
			{
				// Pieces containing ':' are expanded into their cells through GetCellsFromArgs;
				// all other pieces are resolved singly.
				if(s.IndexOf(':') > -1)
				{
					foreach(string s2 in GetCellsFromArgs(s))
					{
						// An exception from GetValueFromArg ends the whole call, and its message
						// is returned as the result.
						try
						{ val = GetValueFromArg(s2); }
						catch(Exception e)
						{ return e.Message; }
						// Empty and non-numeric values are skipped rather than counted as zero.
						if(val.Length > 0 && DoubleUtils.TryParseInvariant(val, out intVal))
							result += intVal*intVal;
					}
				}
				else
				{
					try
					{ val = GetValueFromArg(s); }
					catch(Exception e)
					{ return e.Message; }
					if(val.Length > 0 && DoubleUtils.TryParseInvariant(val, out intVal))
						result += intVal*intVal;
				}
			}
			return result.ToString();
		}

		public string ComputeSumx2my2(string range)
		{
			int i;
			string[] args = range.Split( ParseArgumentSeparator );
			int squareNumber = args.GetLength(0);
			if( squareNumber != 2)
				return FormulaErrorStrings[id];

			string[] stringsX, stringsY;
			int nb;
			double result;
			string valx = args[0];
			string valy = args[1];
			stringsX = GetCellsFromArgs(valx);
			stringsY = GetCellsFromArgs(valy);
			
			nb = stringsX.GetLength(0);
			result = 0;
			double x = 0, y = 0;
			// Both ranges must resolve to the same number of cells, or the error at it is
			// returned. A pair in which either side fails to parse is skipped entirely.
			if(nb != stringsY.GetLength(0))
				return FormulaErrorStrings[it];
			else
			{
				for(i = 0; i < nb; i++)
				{
					if( DoubleUtils.TryParseInvariant(GetValueFromArg(stringsX[i]), out x) &&
						DoubleUtils.TryParseInvariant(GetValueFromArg(stringsY[i]), out y) )
					{
						// Example: x 3 and y 2 add 9 - 4 = 5.
						result += x*x - y*y;
					}
				}
			}

			return result.ToString();
		}

		public string ComputeSumx2py2(string range)
		{
			int i;
			string[] args = range.Split( ParseArgumentSeparator );
			int squareNumber = args.GetLength(0);
			if( squareNumber != 2)
				return FormulaErrorStrings[id];

			string[] stringsX, stringsY;
			int nb;
			double result;
			string valx = args[0];
			string valy = args[1];
			stringsX = GetCellsFromArgs(valx);
			stringsY = GetCellsFromArgs(valy);
			
			nb = stringsX.GetLength(0);
			result = 0;
			double argx = 0, y = 0;
			if(nb != stringsY.GetLength(0))
				return FormulaErrorStrings[it];
			else
			{
				for(i = 0; i < nb; i++)
				{
					if( DoubleUtils.TryParseInvariant(GetValueFromArg(stringsX[i]), out argx) &&
						DoubleUtils.TryParseInvariant(GetValueFromArg(stringsY[i]), out y) )
					{
						// Example: 3 and 4 add 9 + 16 = 25.
						result += Math.Pow(argx, 2) + Math.Pow(y, 2);
					}
				}
			}

			return result.ToString();
		}

		/// <summary>
		/// Calculates the sum of the squares of the differences of corresponding values in two cell ranges.
		/// </summary>
		/// <param name="range">The two cell ranges, separated by the argument separator.</param>
		/// <returns>The result string.</returns>
		public string ComputeSumxmy2(string range)
		{
			int i;
			string[] args = range.Split( ParseArgumentSeparator );
			int squareNumber = args.GetLength(0);
			if( squareNumber != 2)
				return FormulaErrorStrings[id];

			string[] stringsX, stringsY;
			int nb;
			double result;
			string valx = args[0];
			string valy = args[1];
			stringsX = GetCellsFromArgs(valx);
			stringsY = GetCellsFromArgs(valy);
			
			nb = stringsX.GetLength(0);
			result = 0;
			double argx=0, argy=0;
			if(nb != stringsY.GetLength(0))
				return FormulaErrorStrings[it];
			else
			{
				for(i = 0; i < nb; i++)
				{
					if( DoubleUtils.TryParseInvariant(GetValueFromArg(stringsX[i]), out argx) &&
						DoubleUtils.TryParseInvariant(GetValueFromArg(stringsY[i]), out argy) )
					{
						// Example: 5 and 2 add (5 - 2)^2 = 9.
						result += Math.Pow(argx-argy, 2);
					}
				}
			}

			return result.ToString();
		}
        /// <summary>
        /// Returns the date as an integer - year, month, day.
        /// </summary>
        /// <param name="argList">String list consisting of three ordered args.</param>
        /// <returns></returns>
        public string ComputeDate(string argList)
        {
            string[] args = argList.Split(ParseArgumentSeparator);
            int squareNumber = args.GetLength(0);
            if (squareNumber != 3)
                return FormulaErrorStrings[ir];

            int i;
            double val, month, day;
            int result = 0;
            for(i = 0; i < squareNumber; i++)
            {
                args[i] = GetValueFromArg(args[i]);
            }

            // If any part fails to parse, result stays 0 and "0" is returned rather than an error
            // string.
            if( DoubleUtils.TryParseInvariant(args[0], out val) &&
                DoubleUtils.TryParseInvariant(args[1], out month) &&
                DoubleUtils.TryParseInvariant(args[2], out day) )
            {
                // Fractions of year, month and day are truncated by the int casts.
                result = _getTimeAsIntFromDate((int)val, (int)month, (int)day);
            }

            return result.ToString();
        }
        private int _getTimeAsIntFromDate(int year, int month, int day)
        {
			int ret = 0;

			// Year values below 1900 are offset by 1900, so 5 becomes 1905, while 1905 is left as
			// it is.
			if(year < 1900)
				year += 1900;
			// The DateTime constructor throws ArgumentOutOfRangeException for an impossible date
			// such as month 13, and that exception leaves ComputeDate uncaught.
			ret = 1 + (new DateTime(year, month, day, 0, 0, 0) - jp).Days;
			// With Treat1900AsLeapYear set, counts above 59 get one added; _getDateFromTimeAsInt
			// undoes the same step, so the two stay inverses of each other.
			if(Treat1900AsLeapYear && ret > 59)
				ret++;

			return ret;
        }
        private DateTime _getDateFromTimeAsInt(int val)
        {
			// Example with the flag set: 61 becomes 60 and then 59, which is jp plus 59 days; 60
			// also ends at 59, so 60 and 61 map to the same DateTime.
			val--;
			//account for Excels flawed handling
			if(Treat1900AsLeapYear && val > 59)
				val--;

			DateTime rtnDate;
			rtnDate = jp.AddDays(val);

			return rtnDate;
        }

		public string ComputeDatevalue(string argList)
		{
			// After jf is removed, the text is parsed with DateTime.Parse under the current
			// culture, and a failed parse returns the error at it.
			argList = argList.Replace(jf, string.Empty);
			DateTime dt;
			try
            {
				dt = DateTime.Parse(argList);
			}
			catch
			{ return FormulaErrorStrings[it]; }

			// TimeSpan.Days keeps only whole days, so a time of day in the text does not change
			// the result. Unlike _getTimeAsIntFromDate, no year offset is applied.
			int result = 1 + (dt - jp).Days;
			if(Treat1900AsLeapYear && result > 59)
				result++;

			return result.ToString();
		}
		public string ComputeDay(string argList)
		{
			double val;
			double result = 1;

			if( DoubleUtils.TryParseInvariant(GetValueFromArg(argList), out val) )
				result = _getDateFromTimeAsInt((int) val).Day;
			else
				return FormulaErrorStrings[it];

			return result.ToString();
		}
		public string ComputeDays360(string argList)
		{
			int result;
			DateTime dt2, dt1;
			string[] args = argList.Split(ParseArgumentSeparator);
			int squareNumber = args.GetLength(0);
			if( squareNumber != 2 && squareNumber != 3)
				return FormulaErrorStrings[ir];

			bool isEurope = false;
			result = 0;
			double start, end;
			if( DoubleUtils.TryParseInvariant(GetValueFromArg(args[0]), out start) &&
				DoubleUtils.TryParseInvariant(GetValueFromArg(args[1]), out end) )
			{
				// The assignment inside the condition records whether a third argument equal to trueValue
				// selects the European method. Any other third value returns an error.
				if(squareNumber == 2 || (isEurope = args[2] == trueValue) )
				{
					bool invert;
					dt1 = _getDateFromTimeAsInt((int) start);
					dt2 = _getDateFromTimeAsInt((int) end);
					invert = false;
					// The dates are swapped so that dt1 is the earlier one, and invert records the
					// swap so the count can be negated at the end.
					if(dt2 < dt1)
					{
						invert = true;
						DateTime dt = dt1;
						dt1 = dt2;
						dt2 = dt;
					}

					//adjust off dates - isEurope doesn't matter...
					if(dt1.Day == 31) dt1 = dt1.AddDays(-1);

					// Without the European flag, an end day of 31 moves to the first of the next
					// month when the start day is before 30, and otherwise to day 30. Example:
					// start month 1 day 15, end month 3 day 31 of the same year; the end becomes
					// month 4 day 1, giving 30 - 15 + 1 = 16 days plus 30*(4 - 1 - 1) = 60, so 76.
					if(dt2.Day == 31 && !isEurope && dt1.Day < 30) dt2 = dt2.AddDays(1);
					else if(dt2.Day == 31) dt2 = dt2.AddDays(-1);

					//calculate days
					// The months below are counted one short, which these 30 days make up.
					if(dt2.Month == dt1.Month)
						result = dt2.Day - dt1.Day + 30;
					else
						result = 30 - dt1.Day + dt2.Day;

					//calculate years
					if(dt2.Year == dt1.Year)
						result += 30 * (dt2.Month - dt1.Month - 1);
					else
						result += (30 * (12 - dt1.Month + dt2.Month - 1) + 360 * (dt2.Year-dt1.Year - 1));

					if(invert)
						result = -result;
				}
				else
					return FormulaErrorStrings[it];
			}
			else
				return FormulaErrorStrings[it];

			return result.ToString();
		}
		/// <summary>
		/// Computes the hour value from a semi-colon (argList) delimited list of args or from an OADateTime Value.
		/// </summary>
		/// <param name="argList">Fo argument(s). If OADateTime, this arg is empty. Otherwise OADateTime Value or Datum String. </param>
		/// <returns>Formula computed.</returns>
		public string ComputeHour(string argList)
		{		
			double val = 0;
			DateTime dt = DateTime.Now;
			argList = GetValueFromArg(argList);
			// Text containing jf is stripped and parsed with no catch, so a failed parse there
			// throws out of the method.
			if(argList.IndexOf(jf) > -1)
			{				
				argList = argList.Replace(jf, string.Empty);
				dt = DateTime.Parse(argList);
			}
			else
			{
				try
				{
					dt = DateTime.Parse(argList);
				}
				catch
				{
					// Text that DateTime.Parse rejects is read as an OLE Automation date, so 0.75
					// gives hour 18. If that parse also fails, dt keeps its DateTime.Now start
					// value.
					if(DoubleUtils.TryParseInvariant(argList, out val))
						dt = DateTime.FromOADate(val);
				}
			}
			return (dt.Hour).ToString();
		}
		public string ComputeMinute(string argList)
		{
			double val = 0;
			DateTime dt = DateTime.Now;
			// Same resolution sequence as ComputeHour, returning the minute.
			argList = GetValueFromArg(argList);
			if(argList.IndexOf(jf) > -1)
			{
				argList = argList.Replace(jf, string.Empty);
				dt = DateTime.Parse(argList);
			}
			else
			{
				try
				{
					dt = DateTime.Parse(argList);
				}
				catch
				{
					if(DoubleUtils.TryParseInvariant(argList, out val))
						dt = DateTime.FromOADate(val);
				}
			}
			return (dt.Minute).ToString();
		}
		public string ComputeSecond(string argList)
		{
			double val = 0;
			DateTime dt = DateTime.Now;
			// Same resolution sequence as ComputeHour, returning the second.
			argList = GetValueFromArg(argList);
			if(argList.IndexOf(jf) > -1)
			{
				argList = argList.Replace(jf, string.Empty);
				dt = DateTime.Parse(argList);
			}
			else
			{
				try
				{
					dt = DateTime.Parse(argList);
				}
				catch
				{
					if(DoubleUtils.TryParseInvariant(argList, out val))
						dt = DateTime.FromOADate(val);
				}
			}
			return (dt.Second).ToString();
		}
		public string ComputeMonth(string argList)
		{
			double val;
			double result = 1;

			if( DoubleUtils.TryParseInvariant(GetValueFromArg(argList), out val) )
				result = _getDateFromTimeAsInt((int) val).Month;
			else
				return FormulaErrorStrings[it];

			return result.ToString();
		}
		public string ComputeNow(string argList)
		{
			// Returns the OLE Automation value with the time of day as its fraction, whereas
			// ComputeToday returns a whole day count built through _getTimeAsIntFromDate.
			return DateTime.Now.ToOADate().ToString();
		}
		public string ComputeToday(string argList)
		{
			DateTime dt = DateTime.Now;

			return _getTimeAsIntFromDate(dt.Year, dt.Month, dt.Day).ToString();
		}
		public string ComputeTime(string argList)
		{
			int i;
			string[] args = argList.Split(ParseArgumentSeparator);
			int squareNumber = args.GetLength(0);
			if( squareNumber != 3)
				return FormulaErrorStrings[ir];

			double hr, min, sec;
			double result = 0;
			for(i = 0; i < squareNumber; i++)
			{
				args[i] = GetValueFromArg(args[i]);
			}

			if( DoubleUtils.TryParseInvariant(args[0], out hr) && 
				DoubleUtils.TryParseInvariant(args[1], out min) && 
				DoubleUtils.TryParseInvariant(args[2], out sec) )
			{
				// The result is a fraction of a day; 6, 30 and 0 give (6 + .5)/24, about 0.2708.
				// If any part fails to parse, the result stays 0.
				result = (hr + (min + sec/60)/60)/24;
			}

			return result.ToString(Culture.Invariant);
		}

		public string ComputeTimevalue(string argList)
		{
			double result;
			DateTime dt = DateTime.Now;
			argList = GetValueFromArg(argList);
			// GetValueFromArg is called before the try block, so only Parse failures are turned
			// into the error at it.
			try
			{
				if(argList.IndexOf(jf) > -1)
				{
					argList = argList.Replace(jf, string.Empty);
					dt = DateTime.Parse(argList);
					// Example: 12:00:00 gives (12 + 0)/24 = .5; the d suffixes keep the division
					// in floating point.
					result = (dt.Hour+(dt.Minute+dt.Second/60d)/60d)/24d;
				}
				else
				{
					dt = DateTime.Parse(argList);
					result = (dt.Hour+(dt.Minute+dt.Second/60d)/60d)/24d;
				}
			}
			catch
			{
				return FormulaErrorStrings[it];
			}
			return result.ToString(Culture.Invariant);
		}
		public string ComputeWeekday(string argList)
		{
			double i;
			string[] args = argList.Split(ParseArgumentSeparator);
			int squareNumber = args.GetLength(0);
			if( squareNumber != 1 && squareNumber != 2)
				return FormulaErrorStrings[ir];

			double arg2 = 1;
			i = 0;
			double arg1;

			if( DoubleUtils.TryParseInvariant(GetValueFromArg(args[0]), out arg1) )
			{
				if( squareNumber == 1 || DoubleUtils.TryParseInvariant(GetValueFromArg(args[1]), out arg2) )
				{
					// DayOfWeek numbers Sunday 0 through Saturday 6. Type 1 shifts this to Sunday
					// 1 through Saturday 7. Other types move Sunday to 7, giving Monday 1 through
					// Sunday 7, and type 3 then subtracts one so Monday is 0. If the first
					// argument fails to parse, "0" is returned.
					i = (int) _getDateFromTimeAsInt((int) arg1).DayOfWeek;
					if(arg2 == 1d)
						i++;
					else
					{
						if(i == 0)
							i = 7;
						if(arg2 == 3)
							--i;
					}
				}
			}
			return i.ToString();
		}
		public string ComputeYear(string argList)
		{
			double val;
			double result = 1;

			if( DoubleUtils.TryParseInvariant(GetValueFromArg(argList), out val) )
				result = _getDateFromTimeAsInt((int) val).Year;
			else
				return FormulaErrorStrings[it];

			return result.ToString();
		}

		public string ComputeAvedev(string range)
		{
			string val;
			double result = 0;
			ArrayList al = new ArrayList();
			double intVal;

			foreach(string s in range.Split( ParseArgumentSeparator ))
			{
				if(s.IndexOf(':') > -1)
				{
					foreach(string s2 in GetCellsFromArgs(s))
					{
						try
						{ val = GetValueFromArg(s2); }
						catch(Exception e)
						{ return e.Message; }
						if(val.Length > 0 && DoubleUtils.TryParseInvariant(val, out intVal))
						{
 							result += intVal;
							al.Add(intVal);
						}
					}
				}
				else
				{
					try
					{ val = GetValueFromArg(s); }
					catch(Exception e)
					{ return e.Message; }
					if(val.Length > 0 && DoubleUtils.TryParseInvariant(val, out intVal))
					{
						result += intVal;
						al.Add(intVal);
					}
				}
            }

			// The first pass collects the sum and the values; this pass averages their absolute
			// distances from the mean. Example: 1, 2, 3 and 6 have mean 3, deviations 2, 1, 0 and
			// 3, and a result of 1.5. With no numeric values the result is 0.
			if(al.Count > 0)
			{
				double avg = result/al.Count;
				result = 0;
				for(int i=0; i<al.Count; i++)
					result += Math.Abs((double) al[i] - avg);
				result /= al.Count;
			}
			  
			return result.ToString();	  
		}
		public string ComputeAveragea(string range)
		{
			string val;
			double result = 0;
			int count = 0;
			double intVal;

			foreach(string s in range.Split( ParseArgumentSeparator ))
			{
				if(s.IndexOf(':') > -1)
				{
					foreach(string s2 in GetCellsFromArgs(s))
					{
						try
						{ val = GetValueFromArg(s2); }
						catch(Exception e)
						{ return e.Message; }
						// Every non-empty value counts toward the divisor, but only numeric ones
						// add to the sum, so text pulls the average down; 4 and "x" give 4/2 = 2.
						if(val.Length > 0)
						{
							count++;
							if(DoubleUtils.TryParseInvariant(val, out intVal))
								result += intVal;
						}
					}
				}
				else
				{
					try
					{ val = GetValueFromArg(s); }
					catch(Exception e)
					{ return e.Message; }
					if(val.Length > 0)
					{
						count++;
						if(DoubleUtils.TryParseInvariant(val, out intVal))
							result += intVal;
					}
				}
			}
				
			if(count > 0)
				result /= count;

			return result.ToString();
		}
		
		/// <summary>
		/// Computes the natural logarithm of the gamma function of x. 
		/// 
		/// Used in GammaLn calc.
		/// </summary>
		/// <param name="x"></param>
		/// <returns></returns>
		private double _gammln(double x)
		{
			double gs, d, x2;

			x2 = x;
			d = 0;
			// Below 7, x is raised by the recurrence ln G(x) = ln G(x+k) - ln(x(x+1)...(x+k-1)),
			// and the expansion on the final line is evaluated at the shifted x2. For 2.5, d
			// becomes 2.5*3.5*4.5*5.5*6.5 and x2 becomes 7.5.
			if (x2<7)
			{
				d = x2;
				x2++;
				while (x2 < 7)
				{
					d *= x2;
					if(x2 < 7)
						x2++;
				}
				d = -Math.Log(d);
			}
			gs = 1/(x2*x2);

			// gs is 1/x2^2, and the bracket is a nested polynomial in gs built from jq[1] to
			// jq[4], divided by x2.
			return d + (x2-.5)*Math.Log(x2) - x2 + jq[0] + (((-jq[1]*gs + jq[2])*gs - jq[3])*gs + jq[4]) / x2;
		}
		public string ComputeGammaln(string argList)
		{
			double val = 0;

			// Only positive input is accepted; zero and negative values return the error at it.
			if( DoubleUtils.TryParseInvariant(GetValueFromArg(argList), out val) && val > 0 )
				val = _gammln(val);
			else
				return FormulaErrorStrings[it];

			return val.ToString();
		}


		#endregion // ISignalCalculation
	}
}
