// The animation library's managed types: the property types the main window and the forms animate (int positions
// and sizes, float widths), plus double.
using System;

namespace Transitions
{
	internal static class ManagedTypes
	{
		/// <summary>
		/// Picks the interpolator for the property's exact type, so any other type (int? or long,
		/// for example) gives null, which Transition.add turns into a NotSupportedException.
		/// </summary>
		internal static IManagedType For(Type type)
		{
			if (type == typeof(int)) return new ManagedType_Int();
			if (type == typeof(float)) return new ManagedType_Float();
			if (type == typeof(double)) return new ManagedType_Double();
			return null;
		}
	}

	internal class ManagedType_Int : IManagedType
	{
		public Type getManagedType() => typeof(int);
		public object copy(object o) => (int)o;
		public object getIntermediateValue(object start, object end, double dPercentage)
		{
			int s = (int)start, e = (int)end;
			// This is linear interpolation rounded to the nearest int: from 10 to 20 at 0.25 gives
			// 12.5, which Math.Round's default rounding to even makes 12.
			return (int)Math.Round(s + dPercentage * (e - s));
		}
	}

	internal class ManagedType_Float : IManagedType
	{
		public Type getManagedType() => typeof(float);
		public object copy(object o) => (float)o;
		public object getIntermediateValue(object start, object end, double dPercentage)
		{
			float s = (float)start, e = (float)end;
			// Unlike the int case, nothing is rounded here; the double result is only narrowed to
			// float.
			return (float)(s + dPercentage * (e - s));
		}
	}

	internal class ManagedType_Double : IManagedType
	{
		public Type getManagedType() => typeof(double);
		public object copy(object o) => (double)o;
		public object getIntermediateValue(object start, object end, double dPercentage)
		{
			double s = (double)start, e = (double)end;
			// Percentage 0 returns start and percentage 1 returns end.
			return s + dPercentage * (e - s);
		}
	}
}
