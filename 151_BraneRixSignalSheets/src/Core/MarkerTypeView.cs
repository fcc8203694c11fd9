// Written from its callers (SignalCanvas, SelectionView, MoveSelectionTask): the bar at
// the bottom of the canvas that offers the marker types a selection can be scored as, and remembers the chosen one.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraneRix.SignalSheets.Drawing;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.SignalSheets.Core
{
	public class MarkerTypeView : Box
	{
		private readonly bool _displayRecent;
		private readonly bool _displayAll;
		private List<IEventType> _keys = new List<IEventType>();
		private int _selected = -1;

		public MarkerTypeView(ISignalSheet sheet, bool displayRecent, bool displayAll)
		{
			_displayRecent = displayRecent;
			_displayAll = displayAll;
			Update(sheet, displayRecent, displayAll);
		}

		/// <summary>The chosen type, or null.</summary>
		public IEventType SelectedKey => _selected >= 0 && _selected < _keys.Count ? _keys[_selected] : null;

		/// <summary>
		/// The event types that can be scored on the view's signal: the types the scoring already holds first, then
		/// (with all) every other type; scoring types only when asked for.
		/// </summary>
		public static IEnumerable<IEventType> GetPossibleMarkerKeys(ISignalView view, IEventManager events, ISignalTypeManager signalTypes, MarkerKey[] markerKeys, bool all)
		{
			var result = new List<IEventType>();
			foreach (MarkerKey key in markerKeys ?? new MarkerKey[0]) {
				IEventType type = events.Types[key.Type];
				if (type != null && !result.Contains(type))
					result.Add(type);
			}
			if (all)
				result.AddRange(events.Types.Where(t => !result.Contains(t)));
			return result;
		}

		public void Update(ISignalSheet sheet, bool displayRecent, bool displayAll)
		{
			IEventType selected = SelectedKey;
			IWorkspace workspace = sheet.Workspace;
			MarkerKey[] keys = displayRecent && workspace.Recording != null ? workspace.Recording.Scorings.Active.MarkerKeys : new MarkerKey[0];
			_keys = GetPossibleMarkerKeys(sheet.ActiveSignal as ISignalView, workspace.Application.Events, workspace.Application.SignalTypes, keys, displayAll).ToList();
			_selected = selected != null ? _keys.IndexOf(selected) : -1;
		}

		public void SetSelectedType(MarkerType type)
		{
			_selected = _keys.FindIndex(k => k.Type == type);
			Redraw();
		}

		public void SelectNextKey(bool wrap)
		{
			if (_keys.Count == 0) return;
			_selected = _selected + 1 < _keys.Count ? _selected + 1 : (wrap ? 0 : _keys.Count - 1);
		}

		public void SelectPreviousKey(bool wrap)
		{
			if (_keys.Count == 0) return;
			_selected = _selected > 0 ? _selected - 1 : (wrap ? _keys.Count - 1 : 0);
		}

		/// <summary>Tab and Shift+Tab step through the types.</summary>
		public override bool KeyDown(KeyEventArgs args)
		{
			if (args.KeyCode != Keys.Tab)
				return false;
			if (args.Shift) SelectPreviousKey(true); else SelectNextKey(true);
			Redraw();
			return true;
		}

		public override void Draw(DrawEventArgs args)
		{
			int x = Bounds.X;
			for (int i = 0; i < _keys.Count && x < Bounds.Right; i++) {
				string label = _keys[i].Properties.Label;
				SizeF size = args.Canvas.MeasureString(label, SystemFonts.DefaultFont);
				var rect = new Rectangle(x, Bounds.Y, (int)size.Width + 6, Bounds.Height - 1);
				using (Brush brush = new SolidBrush(i == _selected ? _keys[i].Properties.CaptionColor : Color.WhiteSmoke))
					args.Canvas.FillRectangle(brush, rect);
				args.Canvas.DrawRectangle(Pens.Gray, rect);
				args.Canvas.DrawString(label, SystemFonts.DefaultFont, Brushes.Black, x + 3, Bounds.Y + 3);
				x = rect.Right + 2;
			}
		}
	}
}
