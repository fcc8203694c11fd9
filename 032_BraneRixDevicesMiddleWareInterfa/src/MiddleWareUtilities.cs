/*
 * Helpers for turning native return codes into exceptions and for simple impedance arithmetic.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.Devices.MiddleWareInterface
{
	internal static class MiddleWareUtilities
	{
		public static void ProcessMiddlewareErrorCodes (int error, string failureDescription)
		{
		    if (error != 0)
		    {
		        throw new ApplicationException (failureDescription + "\r\nFailure: " + error);
		    }
		}		
		
		/// <summary>
		/// Returns its input unchanged.
		/// </summary>
		public static double CalculateImpedanceValue (double x)
		{
			return x;
		}
		
		internal static double GetAvreage (List<double> _impSamples)
		{
			double sum = 0.0;
			
			foreach (double impValue in _impSamples) 
			{
				sum += impValue;
			}
			
			// An empty list gives 0.0 / 0, which is NaN, not an exception.
			return sum/_impSamples.Count;
		}
	}
}
