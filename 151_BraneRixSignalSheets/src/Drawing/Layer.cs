/*
 * Layer is a Composite, visible by default, that reports the canvas's LayersBounds as its bounds
 * and draws each visible child only when it intersects the pass's dirty area.
 */
using System.Drawing;
using Lorvitor.ComponentModel;

namespace BraneRix.SignalSheets.Drawing
{
	public class Layer : Composite
	{
		private bool _visible;


		public Layer ()
		{
			_visible = true;
		}


		public override void Draw (DrawEventArgs args)
		{
			foreach (View view in this.Views) {
				if (view.Visible)
					if (args.IsInDirtyArea (view))
						view.Draw (args);
			}
		}


		public override Rectangle Bounds
		{
			get{ return this.Canvas.LayersBounds; }
		}


		/// <summary>
		/// An empty hook that subclasses can override.
		/// </summary>
		public virtual void CanvasSizeChanged (Size diff)
		{
		}


		public bool Visible {
		    get {
		        return  _visible;
		    }
		    set {
		        _visible = value;
		    }
		}
	}
}
