using System;

namespace BraneRix.ComponentModel
{
	/// <include path='Docs/IAlias.xmldoc' file='Type[@name="IAlias"]/*'/>
	public interface IAlias
	{
	}
}
