/*
 * Carries a signal group together with an old and a new name; the constructor stores all three,
 * and the read-only properties return them unchanged.
 */
using System;

using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.SignalTyping
{
	public partial class SignalGroupEventArgs : EventArgs
	{
		private readonly string m_oldName;
		private readonly string m_newName;

		public SignalGroupEventArgs(SignalGroup group, string oldName, string newName)
		{
			m_oldName = oldName;
			m_newName = newName;
			signalGroup = group;
		}

		public SignalGroup SignalGroup
		{
			get
			{
				return signalGroup;
			}
		}

		public string NewName
		{
			get
			{
				return m_newName;
			}
		}

		public string OldName
		{
			get
			{
				return m_oldName;
			}
		}
	}
}
