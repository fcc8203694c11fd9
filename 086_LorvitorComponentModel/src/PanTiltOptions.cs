using System;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Flags for defining pan and tilt options simultaneously
	/// (e.g. for diagonal movement)
	/// </summary>
	[Flags]
	public enum PanTiltOptions
	{
		/// <summary>
		/// Combine values for diagonal movement; for example, Up | Left is 5.
		/// </summary>
		Up = 1,
		Down = 2,
		Left = 4,
		Right = 8
	}
}
