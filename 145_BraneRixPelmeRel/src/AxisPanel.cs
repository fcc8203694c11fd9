/*
 * A double-buffered panel that holds a settable list of result views.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Lorvitor.CommonStyles;
using BraneRix.UI.Forms;

namespace BraneRix.PelmeRel
{
	class AxisPanel : DoubleBufferedPanel
	{
		private List<ResultView> _views;
		public List<ResultView> Views
		{
			get { return _views; }
			set { _views = value; }
		}
	}
}
