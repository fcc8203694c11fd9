/*
 * Attaches to a class an identifier plus two integers, From and To, exposed through read-only
 * properties. The constructor sets them through private helpers and accepts any two integers, in
 * any order.
 */
using System;

namespace BraneRix.ComponentModel
{
	[AttributeUsage(AttributeTargets.Class)]
	public class OptionRangeAttribute : Attribute
	{
		private string _uid;
		private int _from;
		private int _to;

		public OptionRangeAttribute(string uid, int from, int to)
		{
			Init(uid);
			Init(from);
			InitTo(to);
		}

		public string Uid
		{
			get { return _uid; }
		}

		private void Init(string value)
		{
			_uid = value;
		}

		public int From
		{
			get { return _from; }
		}

		private void Init(int value)
		{
			_from = value;
		}

		public int To
		{
			get { return _to; }
		}

		private void InitTo(int value)
		{
			_to = value;
		}
	}
}
