using System;

namespace Lorvitor.ComponentModel
{
	[Flags]
	public enum ReadOptions
	{
		None = 0,
		/// <summary>
		/// When set, invalid data is filled with zeros in what is read.
		/// </summary>
		ZeroFillInvalidData = 1 << 0
	}
}
