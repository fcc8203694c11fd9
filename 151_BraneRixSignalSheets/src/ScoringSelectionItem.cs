/*
 * Pairs a scoring key with a checked flag. The one-argument constructor starts unchecked, and
 * changing IsChecked raises no notification.
 */
using Lorvitor.ComponentModel;

namespace BraneRix.SignalSheets
{
	public class ScoringSelectionItem
	{
		private ScoringKey _key;
		private bool _isChecked;

		public ScoringKey Key => _key;

		public bool IsChecked
		{
			get => _isChecked;
			set
			{
				_isChecked = value;
			}
		}

		public ScoringSelectionItem(ScoringKey key, bool isChecked)
		{
			_key = key;
			_isChecked = isChecked;
		}

		public ScoringSelectionItem(ScoringKey key)
			: this(key, false)
		{
		}


	}
}
