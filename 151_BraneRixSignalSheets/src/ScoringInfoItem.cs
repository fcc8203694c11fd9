/*
 * Holds a scoring key with selected and active flags. Each flag raises its own change event only
 * when its value actually changes: IsActiveStateChanged passes the key in ScoringKeyEventArgs, and
 * IsSelectedStateChanged passes plain EventArgs.
 */
using System;

using Lorvitor.ComponentModel;

namespace BraneRix.SignalSheets
{
	public class ScoringInfoItem
	{
		private ScoringKey _key;
		private bool _selected;
		private bool _active;

		public ScoringInfoItem(ScoringKey key)
		{
			_key = key;
			_selected = false;
			_active = false;
		}

		public event EventHandler<ScoringKeyEventArgs> IsActiveStateChanged;

		public event EventHandler IsSelectedStateChanged;

		public ScoringKey Key => _key;

		public bool IsSelected
		{
			get => _selected;
			set
			{
				// Assigning the current value is ignored, so it raises no event.
				if (_selected != value)
				{
					_selected = value;
					RaiseEvent(IsSelectedStateChanged);
				}
			}
		}

		public bool IsActive
		{
			get => _active;
			set
			{
				if (value != _active)
				{
					_active = value;
					IsActiveStateChanged?.Invoke(this, new ScoringKeyEventArgs(_key));
				}
			}
		}

		// Events
		private void RaiseEvent(EventHandler handler)
		{
			handler?.Invoke(this, new EventArgs());
		}
	}
}
