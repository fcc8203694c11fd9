/*
 * Declares Action delegates with zero, two, three or four arguments and Func delegates with zero
 * to four arguments plus a result, all in Amib.Threading. Code inside that namespace finds these
 * names before the imported System ones, because C# searches the enclosing namespace's members
 * first. No one-argument Action is declared here.
 */
#region

using System;
using Amib.Threading.Internal;

#endregion

namespace Amib.Threading
{
	#region nested specializations

	#region ActionT4 nested delegates

	public delegate void Action<T1, T2, T3, T4>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);

	#endregion

	#region ActionT3 nested delegates

	public delegate void Action<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3);

	#endregion

	#region ActionT2 nested delegates

	public delegate void Action<T1, T2>(T1 arg1, T2 arg2);

	#endregion

	#region Action nested delegates

	public delegate void Action();

	#endregion

	#region Func nested delegates

	public delegate TResult Func<TResult>();
	public delegate TResult Func<T, TResult>(T arg1);
	public delegate TResult Func<T1, T2, TResult>(T1 arg1, T2 arg2);
	public delegate TResult Func<T1, T2, T3, TResult>(T1 arg1, T2 arg2, T3 arg3);
	public delegate TResult Func<T1, T2, T3, T4, TResult>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);

	#endregion

	#endregion
}
