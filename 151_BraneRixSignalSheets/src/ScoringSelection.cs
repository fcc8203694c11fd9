/*
 * Keeps a filtered list of the recording's scoring keys, each marked with whether the active group
 * contains it, and raises Refreshed when that list changes. The ScoringSelectionType given to the
 * constructor fixes which key types are kept. Initialize rebuilds the items and subscribes to
 * group updates and, for multi-state scorings, to Opened. Both handlers rebuild the list and
 * compare it with the stored one, raising Refreshed only on a difference. Close detaches the
 * handlers.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.SignalSheets
{
	public enum ScoringSelectionType
	{
		All,
		Manual,
		Automatic,
		Imported,
	}

	public class ScoringSelection
	{
		private IRecording _recording;
		private List<ScoringSelectionItem> _items;

		public event System.EventHandler<ScoringKeyEventArgs> Refreshed;

		public ScoringSelection(ScoringSelectionType type)
		{
			Type = type;
			_items = new List<ScoringSelectionItem>();
		}

		internal void Close()
		{
			ReleaseRecording();
		}

		/// <summary>
		/// A null key counts as relevant and All accepts every key. Each other selection type
		/// matches exactly one ScoringType.
		/// </summary>
		bool IsRelevant(ScoringKey key)
		{
			if (key == null)
				return true;		// Assume all in the case of creation

			if (Type == ScoringSelectionType.All)
				return true;

			bool relevant = false;

			switch (Type)
			{
			case ScoringSelectionType.Manual:
					relevant = key.Type == ScoringType.Manual;
					break;
			case ScoringSelectionType.Automatic:	
					relevant = key.Type == ScoringType.Automatic;
					break;
			case ScoringSelectionType.Imported:	
					relevant = key.Type == ScoringType.Imported;
					break;
			}

			return relevant;
		}

		public ScoringSelectionType Type { get; }

		public ScoringSelectionItem[] Items => _items.ToArray();

		/// <summary>
		/// For a non-null recording this needs non-null Scorings and an active group. Refreshed
		/// fires with a null key even when no recording is given.
		/// </summary>
		public void Initialize(IRecording recording)
		{
			ReleaseRecording();

			_recording = recording;

			_items.Clear();

			if (_recording != null)
			{
				IMultipleStateScorings multistateScorings = _recording.Scorings as IMultipleStateScorings;
				if (multistateScorings != null)
					multistateScorings.Opened += OnScoringOpened;

				_recording.Scorings.Active.Group.Updated += OnGroupChanged;
				_items = GetItems();
			}

			RaiseRefresh(null);
		}

		private List<ScoringSelectionItem> GetItems()
		{
			List<ScoringSelectionItem> items = new List<ScoringSelectionItem>();

			if (_recording == null)
				return items;
				
			foreach (ScoringKey key in _recording.Scorings.Keys)
			{
				if (IsRelevant(key))
				{
					bool isChecked = _recording.Scorings.Active.Group.Contains(key);
					items.Add(new ScoringSelectionItem(key, isChecked));
				}
			}
			return items;
		}

		void OnGroupChanged(object sender, System.EventArgs e)
		{
			if (SyncOnHasChanged())
				RaiseRefresh(null);	
		}

		/// <summary>
		/// The lists are compared position by position, so the same keys in a different order count
		/// as changed. For example, with three matching keys but one checked state flipped, the
		/// list is replaced and true is returned.
		/// </summary>
		bool SyncOnHasChanged()
		{
			List<ScoringSelectionItem> items = GetItems();

			bool changed = items.Count != _items.Count;
			if (!changed)
			{
				for (int i = 0; i < items.Count; i++)
				{
					changed = items[i].Key.CompareTo(_items[i].Key) != 0 || items[i].IsChecked != _items[i].IsChecked;
					if (changed)
						break;
				}
			}

			if (changed)
				_items = items;

			return changed;
		}

		private void ReleaseRecording()
		{
			if (_recording == null)
				return;

			IMultipleStateScorings multistateScorings = _recording.Scorings as IMultipleStateScorings;
			if (multistateScorings != null)
				multistateScorings.Opened -= OnScoringOpened;

			_recording.Scorings.Active.Group.Updated -= OnGroupChanged;
		}

		private void RaiseRefresh(ScoringKey key)
		{
			Refreshed?.Invoke(this, new ScoringKeyEventArgs(key));
		}

		/// <summary>
		/// Passes the opened scoring's key so listeners can tell which scoring caused the refresh.
		/// </summary>
		private void OnScoringOpened(object sender, ScoringOpenedEventArgs e)
		{
			if (SyncOnHasChanged())
				RaiseRefresh(e.Scoring.Key);
		}
	}
}
