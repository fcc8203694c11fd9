using System;
using System.Runtime.InteropServices;

namespace BraneRix.SignalProcessing.IPP
{
    /// <summary>
    /// Static wrappers over the native window functions. Each window comes in two forms: one
    /// returns a new windowed array and leaves the source untouched, the other, the ref overload,
    /// overwrites the source in place. Every native status code goes through ThrowOnFailure.
    /// </summary>
    public class Window
    {
		#region [IPP32b DLL Imports]
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinHann_32f([MarshalAs(UnmanagedType.LPArray)] float[] pSrc, [MarshalAs(UnmanagedType.LPArray)] float[] pDst, int len);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinHann_32f_I([MarshalAs(UnmanagedType.LPArray)] float[] pSrcDst, int len);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinHann_64f([MarshalAs(UnmanagedType.LPArray)] double[] pSrc, [MarshalAs(UnmanagedType.LPArray)] double[] pDst, int len);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinHann_64f_I([MarshalAs(UnmanagedType.LPArray)] double[] pSrcDst, int len);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinBartlett_32f([MarshalAs(UnmanagedType.LPArray)] float[] pSrc, [MarshalAs(UnmanagedType.LPArray)] float[] pDst, int len);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinBartlett_32f_I([MarshalAs(UnmanagedType.LPArray)] float[] pSrcDst, int len);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinBartlett_64f([MarshalAs(UnmanagedType.LPArray)] double[] pSrc, [MarshalAs(UnmanagedType.LPArray)] double[] pDst, int len);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinBartlett_64f_I([MarshalAs(UnmanagedType.LPArray)] double[] pSrcDst, int len);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinBlackman_32f([MarshalAs(UnmanagedType.LPArray)] float[] pSrc, [MarshalAs(UnmanagedType.LPArray)] float[] pDst, int len, float alpha);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinBlackman_32f_I([MarshalAs(UnmanagedType.LPArray)] float[] pSrcDst, int len, float alpha);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinBlackman_64f([MarshalAs(UnmanagedType.LPArray)] double[] pSrc, [MarshalAs(UnmanagedType.LPArray)] double[] pDst, int len, double alpha);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinBlackman_64f_I([MarshalAs(UnmanagedType.LPArray)] double[] pSrcDst, int len, double alpha);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinBlackmanStd_32f([MarshalAs(UnmanagedType.LPArray)] float[] pSrc, [MarshalAs(UnmanagedType.LPArray)] float[] pDst, int len);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinBlackmanStd_64f([MarshalAs(UnmanagedType.LPArray)] double[] pSrc, [MarshalAs(UnmanagedType.LPArray)] double[] pDst, int len);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinBlackmanStd_32f_I([MarshalAs(UnmanagedType.LPArray)] float[] pSrcDst, int len);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinBlackmanStd_64f_I([MarshalAs(UnmanagedType.LPArray)] double[] pSrcDst, int len);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinBlackmanOpt_32f([MarshalAs(UnmanagedType.LPArray)] float[] pSrc, [MarshalAs(UnmanagedType.LPArray)] float[] pDst, int len);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinBlackmanOpt_64f([MarshalAs(UnmanagedType.LPArray)] double[] pSrc, [MarshalAs(UnmanagedType.LPArray)] double[] pDst, int len);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinBlackmanOpt_32f_I([MarshalAs(UnmanagedType.LPArray)] float[] pSrcDst, int len);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinBlackmanOpt_64f_I([MarshalAs(UnmanagedType.LPArray)] double[] pSrcDst, int len);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinHamming_32f([MarshalAs(UnmanagedType.LPArray)] float[] pSrc, [MarshalAs(UnmanagedType.LPArray)] float[] pDst, int len);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinHamming_32f_I([MarshalAs(UnmanagedType.LPArray)] float[] pSrcDst, int len);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinHamming_64f([MarshalAs(UnmanagedType.LPArray)] double[] pSrc, [MarshalAs(UnmanagedType.LPArray)] double[] pDst, int len);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinHamming_64f_I([MarshalAs(UnmanagedType.LPArray)] double[] pSrcDst, int len);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinKaiser_32f([MarshalAs(UnmanagedType.LPArray)] float[] pSrc, [MarshalAs(UnmanagedType.LPArray)] float[] pDst, int len, float alpha);
		/// <summary>
		/// The alpha parameter is a float even in the 64-bit variant, so double callers lose
		/// precision when they convert to it.
		/// </summary>
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinKaiser_64f([MarshalAs(UnmanagedType.LPArray)] double[] pSrc, [MarshalAs(UnmanagedType.LPArray)] double[] pDst, int len, float alpha);
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinKaiser_32f_I([MarshalAs(UnmanagedType.LPArray)] float[] pSrcDst, int len, float alpha);
		/// <summary>
		/// The alpha parameter is a float here as well, as in the other 64-bit Kaiser variant.
		/// </summary>
		[DllImport("ippspx.dll")]
		private static extern ErrorHandling.StatusCodes ippsWinKaiser_64f_I([MarshalAs(UnmanagedType.LPArray)] double[] pSrcDst, int len, float alpha); 
		#endregion

		#region [Hanning]
		/// <summary>
		/// Creates a Hanning window of the same length as the source.
		/// </summary>
		/// <param name="source">Source data.</param>
		/// <returns></returns>
		public static float[] Hanning(float[] source)
		{
			ErrorHandling.ThrowOnNull(source);
			float[] retVal = new float[source.GetLength(0)];
			// Despite the summary, the result is the source multiplied by the window, not the bare
			// window. Pass an all-ones array to get the window shape itself.
			ErrorHandling.ThrowOnFailure(ippsWinHann_32f(source, retVal, source.GetLength(0)));
			return retVal;
		}
		/// <summary>
		/// Applies a hanning window to the specified data.
		/// </summary>
		/// <param name="source">Source data.</param>
		public static void Hanning(ref float[] source)
		{
			ErrorHandling.ThrowOnNull(source);
			// The ref modifier is never used to reassign source; the existing array is changed in
			// place.
			ErrorHandling.ThrowOnFailure(ippsWinHann_32f_I(source, source.GetLength(0)));
		}
		/// <summary>
		/// Creates a Hanning window of the same length as the source.
		/// </summary>
		/// <param name="source">Source data.</param>
		/// <returns></returns>
		public static double[] Hanning(double[] source)
		{
			ErrorHandling.ThrowOnNull(source);
			double[] retVal = new double[source.GetLength(0)];
			ErrorHandling.ThrowOnFailure(ippsWinHann_64f(source, retVal, source.GetLength(0)));
			return retVal;
		}
		/// <summary>
		/// Applies a hanning window to the specified data.
		/// </summary>
		/// <param name="source">Source data.</param>
		public static void Hanning(ref double[] source)
		{
			ErrorHandling.ThrowOnNull(source);
			ErrorHandling.ThrowOnFailure(ippsWinHann_64f_I(source, source.GetLength(0)));
		}
		#endregion
		#region [Bartlett]
		/// <summary>
		/// Creates a Bartlett window of the same length as the source.
		/// </summary>
		/// <param name="source">Source data.</param>
		/// <returns></returns>
		public static float[] Bartlett(float[] source)
		{
			ErrorHandling.ThrowOnNull(source);
			float[] retVal = new float[source.GetLength(0)];
			ErrorHandling.ThrowOnFailure(ippsWinBartlett_32f(source, retVal, source.GetLength(0)));
			return retVal;
		}
		/// <summary>
		/// Applies a Bartlett window to the specified data.
		/// </summary>
		/// <param name="source">Source data.</param>
		public static void Bartlett(ref float[] source)
		{
			ErrorHandling.ThrowOnNull(source);
			ErrorHandling.ThrowOnFailure(ippsWinBartlett_32f_I(source, source.GetLength(0)));
		}
		/// <summary>
		/// Creates a Bartlett window of the same length as the source.
		/// </summary>
		/// <param name="source">Source data.</param>
		/// <returns></returns>
		public static double[] Bartlett(double[] source)
		{
			ErrorHandling.ThrowOnNull(source);
			double[] retVal = new double[source.GetLength(0)];
			ErrorHandling.ThrowOnFailure(ippsWinBartlett_64f(source, retVal, source.GetLength(0)));
			return retVal;
		}
		/// <summary>
		/// Applies a Bartlett window to the specified data.
		/// </summary>
		/// <param name="source">Source data.</param>
		public static void Bartlett(ref double[] source)
		{
			ErrorHandling.ThrowOnNull(source);
			ErrorHandling.ThrowOnFailure(ippsWinBartlett_64f_I(source, source.GetLength(0)));
		}
		#endregion
		#region [Blackman]
		/// <summary>
		/// Creates a Blackman window of the same length as the source using the specified alpha coefficient.
		/// </summary>
		/// <param name="source">Source data.</param>
		/// <param name="alpha">The alpha coefficient.</param>
		/// <returns></returns>
		public static float[] Blackman(float[] source, float alpha)
		{
			ErrorHandling.ThrowOnNull(source);
			float[] retVal = new float[source.GetLength(0)];
			ErrorHandling.ThrowOnFailure(ippsWinBlackman_32f(source, retVal, source.GetLength(0), alpha));
			return retVal;
		}
		/// <summary>
		/// Applies a Blackman window to the specified data using the specified alpha coefficient.
		/// </summary>
		/// <param name="source">Source data.</param>
		/// <param name="alpha">The alpha coefficient.</param>
		public static void Blackman(ref float[] source, float alpha)
		{
			ErrorHandling.ThrowOnNull(source);
			ErrorHandling.ThrowOnFailure(ippsWinBlackman_32f_I(source, source.GetLength(0), alpha));
		}
		/// <summary>
		/// The values 0 and 1 select how the Blackman overloads that take a type compute alpha.
		/// </summary>
		public enum BlackmanType
		{
			Standard = 0,
			Optimal = 1
		}
		/// <summary>
		/// Creates a Blackman window of the same length as the source based on the type setting. 
		/// </summary>
		/// <param name="source">Source data.</param>
		/// <param name="type">The type of blackman window.</param>
		/// <returns></returns>
		/// <remarks>Following blackman window standards, there are two conditions; one where alpha is set to relected PI/13 where alpha coefficient is -0.16, second when type desired is optimal where alpha is set to ref{alpha = -0.5 / (1.0 + Math.Cos(2.0 * Math.PI / (source.Length - 1)));} PI/13 is the default setting.</remarks>
		public static float[] Blackman(float[] source, BlackmanType type)
		{
			// Standard alpha is -0.16.
			float alpha = -0.16F;
			// Optimal alpha depends on the length. For N = 65: cos(2π/64) ≈ 0.9952, so alpha ≈
			// -0.5 / 1.9952 ≈ -0.2506.
			if (type == BlackmanType.Optimal)
			{
				// This runs before the null check, so a null source throws NullReferenceException
				// here rather than the ThrowOnNull error. A length of 1 divides by zero, giving an
				// infinite angle and a NaN alpha.
				alpha = (float)(-0.5 / (1.0 + Math.Cos(2.0 * Math.PI / (source.Length - 1))));
			}
			ErrorHandling.ThrowOnNull(source);
			float[] retVal = new float[source.GetLength(0)];
			ErrorHandling.ThrowOnFailure(ippsWinBlackman_32f(source, retVal, source.GetLength(0), alpha));
			return retVal;
		}
		/// <summary>
		/// Applies a Blackman window to the specified data based on the blackman type setting.
		/// </summary>
		/// <param name="source">Source data.</param>
		/// <param name="type">The type of blackman window.</param>
		public static void Blackman(ref float[] source, BlackmanType type)
		{
			// Same alpha rule as the returning overload, including the null source being read
			// before it is checked.
			float alpha = -0.16F;
			if (type == BlackmanType.Optimal)
			{
				alpha = (float)(-0.5 / (1.0 + Math.Cos(2.0 * Math.PI / (source.Length - 1))));
			}
			ErrorHandling.ThrowOnNull(source);
			ErrorHandling.ThrowOnFailure(ippsWinBlackman_32f_I(source, source.GetLength(0), alpha));
		}
		/// <summary>
		/// Creates a Blackman window of the same length as the source using the specified alpha coefficient.
		/// </summary>
		/// <param name="source">Source data.</param>
		/// <param name="alpha">The alpha coefficient.</param>
		/// <returns></returns>
		public static double[] Blackman(double[] source, double alpha)
		{
			ErrorHandling.ThrowOnNull(source);
			double[] retVal = new double[source.GetLength(0)];
			ErrorHandling.ThrowOnFailure(ippsWinBlackman_64f(source, retVal, source.GetLength(0), alpha));
			return retVal;
		}
		/// <summary>
		/// Applies a Blackman window to the specified data using the specified alpha coefficient.
		/// </summary>
		/// <param name="source">Source data.</param>
		/// <param name="alpha">The alpha coefficient.</param>
		public static void Blackman(ref double[] source, double alpha)
		{
			ErrorHandling.ThrowOnNull(source);
			ErrorHandling.ThrowOnFailure(ippsWinBlackman_64f_I(source, source.GetLength(0), alpha));
		}
		/// <summary>
		/// Creates a Blackman window of the same length as the source based on the type setting. 
		/// </summary>
		/// <param name="source">Source data.</param>
		/// <param name="type">The type of blackman window.</param>
		/// <returns></returns>
		/// <remarks>Following blackman window standards, there are two conditions; one where alpha is set to relected PI/13 where alpha coefficient is -0.16, second when type desired is optimal where alpha is set to ref{alpha = -0.5 / (1.0 + Math.Cos(2.0 * Math.PI / (source.Length - 1)));} PI/13 is the default setting.</remarks>
		public static double[] Blackman(double[] source, BlackmanType type)
		{
			// The float literal widens to double as about -0.1599999994, not exactly -0.16.
			double alpha = -0.16f;
			if (type == BlackmanType.Optimal)
			{
				// A null source fails here before ThrowOnNull, as in the float overloads.
				alpha = -0.5 / (1.0 + Math.Cos(2.0 * Math.PI / (source.Length - 1)));
			}
			ErrorHandling.ThrowOnNull(source);
			double[] retVal = new double[source.GetLength(0)];
			ErrorHandling.ThrowOnFailure(ippsWinBlackman_64f(source, retVal, source.GetLength(0), alpha));
			return retVal;
		}
		/// <summary>
		/// Applies a Blackman window to the specified data based on the blackman type setting.
		/// </summary>
		/// <param name="source">Source data.</param>
		/// <param name="type">The type of blackman window.</param>
		public static void Blackman(ref double[] source, BlackmanType type)
		{
			// The float literal widens to about -0.1599999994, matching the returning double
			// overload.
			double alpha = -0.16f;
			if (type == BlackmanType.Optimal)
			{
				alpha = -0.5 / (1.0 + Math.Cos(2.0 * Math.PI / (source.Length - 1)));
			}
			ErrorHandling.ThrowOnNull(source);
			ErrorHandling.ThrowOnFailure(ippsWinBlackman_64f_I(source, source.GetLength(0), alpha));
		}
		#endregion
		#region [Hamming]
		/// <summary>
		/// Creates a Hamming window of the same length as the source.
		/// </summary>
		/// <param name="source">Source data.</param>
		/// <returns></returns>
		public static float[] Hamming(float[] source)
		{
			ErrorHandling.ThrowOnNull(source);
			float[] retVal = new float[source.GetLength(0)];
			ErrorHandling.ThrowOnFailure(ippsWinHamming_32f(source, retVal, source.GetLength(0)));
			return retVal;
		}
		/// <summary>
		/// Applies a Hamming window to the specified data.
		/// </summary>
		/// <param name="source">Source data.</param>
		public static void Hamming(ref float[] source)
		{
			ErrorHandling.ThrowOnNull(source);
			ErrorHandling.ThrowOnFailure(ippsWinHamming_32f_I(source, source.GetLength(0)));
		}
		/// <summary>
		/// Creates a Hamming window of the same length as the source.
		/// </summary>
		/// <param name="source">Source data.</param>
		/// <returns></returns>
		public static double[] Hamming(double[] source)
		{
			ErrorHandling.ThrowOnNull(source);
			double[] retVal = new double[source.GetLength(0)];
			ErrorHandling.ThrowOnFailure(ippsWinHamming_64f(source, retVal, source.GetLength(0)));
			return retVal;
		}
		/// <summary>
		/// Applies a Hamming window to the specified data.
		/// </summary>
		/// <param name="source">Source data.</param>
		public static void Hamming(ref double[] source)
		{
			ErrorHandling.ThrowOnNull(source);
			ErrorHandling.ThrowOnFailure(ippsWinHamming_64f_I(source, source.GetLength(0)));
		}
		#endregion
		#region [Kaiser]
		/// <summary>
		/// Creates a Kaiser window of the same length as the source.
		/// </summary>
		/// <param name="source">Source data.</param>
		/// <param name="alpha">The alpha coefficient.</param>
		/// <returns></returns>
		public static float[] Kaiser(float[] source, float alpha)
		{
			ErrorHandling.ThrowOnNull(source);
			float[] retVal = new float[source.GetLength(0)];
			ErrorHandling.ThrowOnFailure(ippsWinKaiser_32f(source, retVal, source.GetLength(0), alpha));
			return retVal;
		}
		/// <summary>
		/// Applies a Kaiser window to the specified data.
		/// </summary>
		/// <param name="source">Source data.</param>
		/// <param name="alpha">The alpha coefficient.</param>
		public static void Kaiser(ref float[] source, float alpha)
		{
			ErrorHandling.ThrowOnNull(source);
			ErrorHandling.ThrowOnFailure(ippsWinKaiser_32f_I(source, source.GetLength(0), alpha));
		}
		/// <summary>
		/// Creates a Kaiser window of the same length as the source.
		/// </summary>
		/// <param name="source">Source data.</param>
		/// <param name="alpha">The alpha coefficient.</param>
		/// <returns></returns>
		public static double[] Kaiser(double[] source, double alpha)
		{
			ErrorHandling.ThrowOnNull(source);
			double[] retVal = new double[source.GetLength(0)];
			// Alpha is narrowed to float because the native signature takes a float.
			ErrorHandling.ThrowOnFailure(ippsWinKaiser_64f(source, retVal, source.GetLength(0), (float)alpha));
			return retVal;
		}
		/// <summary>
		/// Applies a Kaiser window to the specified data.
		/// </summary>
		/// <param name="source">Source data.</param>
		/// <param name="alpha">The alpha coefficient.</param>
		public static void Kaiser(ref double[] source, double alpha)
		{
			ErrorHandling.ThrowOnNull(source);
			ErrorHandling.ThrowOnFailure(ippsWinKaiser_64f_I(source, source.GetLength(0), (float)alpha));
		}
		#endregion
	}
}
