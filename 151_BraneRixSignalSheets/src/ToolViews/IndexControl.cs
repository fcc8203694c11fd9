/*
 * Declares two enums with implicit values from zero, so IndexType defaults to AHI and
 * ControlLayout defaults to Single.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.SignalSheets.Core;
using BraneRix.SignalSheets.Drawing;
using BraneRix.UI.Forms;
using System;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.ToolViews
{
	public enum IndexType
	{
		AHI,
		RDI,
		CAI
	}

	public enum ControlLayout
	{
		Single,
		Double
	}
}
