/*
 * Carries one Alias to event handlers. The alias is set once in the constructor and exposed
 * read-only.
 */
using System;

namespace BraneRix.ComponentModel
{
	/// <include path='Docs/AliasEventArgs.xmldoc' file='Type[@name="AliasEventArgs"]/*'/>
	public class AliasEventArgs : EventArgs
	{
		Alias _alias;

		/// <include path='Docs/AliasEventArgs.xmldoc' file='Constructor[@name="PublicConstructor"]/*'/>
		public AliasEventArgs(Alias alias)
		{
			_alias = alias;
		}

		/// <include path='Docs/AliasEventArgs.xmldoc' file='Property[@name="PublicAlias"]/*'/>
		public Alias Alias
		{
			get
			{ return _alias; }
		}
	}
}
