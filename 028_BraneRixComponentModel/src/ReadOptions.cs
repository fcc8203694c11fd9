using System;

namespace BraneRix.ComponentModel
{
    /// <summary>An enumerator that defines different ways to read signal data</summary>
    /// <remarks>The options can be combined in a bitwise fashion</remarks>
    [Flags]
    public enum ReadOptions
    {
        /// <summary>None means all signal information will be returned </summary>
        None = 0,

        /// <summary>Set data to zero where data is invalid</summary>
        ZeroFillInvalidData = 1
    }
}
