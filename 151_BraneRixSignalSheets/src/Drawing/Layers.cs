/*
 * Layers holds the canvas's layers in a ViewList whose parent is this collection, and forwards
 * each child refresh and bounds change straight to the Canvas. Enumeration yields layers in list
 * order. Removal through IComposite is refused, so RemoveLayer is the way to take a layer out.
 */
using System;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Lorvitor.ComponentModel;
using BraneRix.SignalSheets.Properties;

namespace BraneRix.SignalSheets.Drawing
{
	public class Layers : IComposite, IEnumerable<View>, IEnumerable
	{
		private readonly ViewList _layers;
		private readonly Canvas _canvas;


		public Layers (Canvas canvas)
		{
			_canvas = canvas;
			_layers = new ViewList (this);
		}

		/// <summary>
		/// AddLayer only inserts Layer instances, so the cast holds for entries added through it.
		/// </summary>
		public Layer this [int idx] {
			get{ return (Layer)_layers [idx]; }
		}


		public void AddLayer (Layer layer)
		{
			_layers.Add (layer);
		}


		public void RemoveLayer (Layer layer)
		{
			_layers.Remove (layer);
		}


		public void RefreshChild (View child)
		{
			_canvas.RefreshChild (child);
		}


		public void ChildBoundsChanged (View view, Rectangle viewArea, Rectangle eraseBounds)
		{
			_canvas.ChildBoundsChanged (view, viewArea, eraseBounds);
		}


		Canvas IComposite.Canvas
		{
			get{ return _canvas; }
		}


		public int Count
		{
			get{ return _layers.Count; }
		}


		IEnumerable<View> IComposite.Children
		{
			get{ return _layers; }
		}


		/// <summary>
		/// Throws NotSupportedException, so views cannot detach a layer through the composite
		/// interface.
		/// </summary>
		void IComposite.RemoveView (View view)
		{
			throw new NotSupportedException ();
		}


		public IEnumerator<View> GetEnumerator ()
		{
			return _layers.GetEnumerator ();
		}


		IEnumerator IEnumerable.GetEnumerator ()
		{
			return _layers.GetEnumerator ();
		}
	}
}
