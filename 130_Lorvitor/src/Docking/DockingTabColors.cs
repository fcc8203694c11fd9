/*
 * Holds the colors used to draw a docking tab, with fixed defaults. ColorsChanged is raised when
 * BorderColor or BackgroundSouth is set. TextColor can also be set, but raises nothing, and the
 * remaining colors are read-only after construction.
 */
using System;
using System.Drawing;

namespace Docking
{
	public class DockingTabColors
	{
		public DockingTabColors()
		{
			_backgroundSouth = Color.FromArgb(197, 209, 203);
			_activeTextColor = Color.Black;
			_inactiveTextColor = Color.FromArgb(80, 80, 80);
			_glow = Color.FromArgb(48, 115, 206);
		}

		/// <summary>
		/// Copies all six values, including the nullable TextColor. Event subscribers are not
		/// copied, so the copy starts with no listeners.
		/// </summary>
		public DockingTabColors(DockingTabColors other)
		{
			_backgroundSouth = other._backgroundSouth;
			_inactiveTextColor = other._inactiveTextColor;
			_activeTextColor = other._activeTextColor;
			_borderColor = other._borderColor;
			_textColor = other.TextColor;
			_glow = other._glow;
		}

		public DockingTabColors Clone()
		{
			return new DockingTabColors(this);
		}

		public event EventHandler ColorsChanged;

		private Color _backgroundSouth;
		private Color _inactiveTextColor;
		private Color _activeTextColor;
		private Color _glow;

		public Color BorderColor
		{
			get { return _borderColor; }
			// Raises ColorsChanged even when the value is unchanged.
			set
			{
				_borderColor = value;
				RaiseColorsChanged();
			}
		}

		public Color ActiveBorderColor
		{
			// Always the same value as BorderColor.
			get { return BorderColor; }
		}

		public Color BackgroundSouth
		{
			get { return _backgroundSouth; }
			set
			{
				_backgroundSouth = value;
				RaiseColorsChanged();
			}
		}

		public Color ActiveTextColor
		{
			get { return _activeTextColor; }
		}

		public Color InactiveTextColor
		{
			get { return _inactiveTextColor; }
		}

		private Color _borderColor = Color.FromArgb(119, 141, 164);
		/// <summary>
		/// Null unless it is set or copied from another instance.
		/// </summary>
		private Color? _textColor;

		public Color? TextColor
		{
			get { return _textColor; }
			set { _textColor = value; }
		}

		private void RaiseColorsChanged()
		{
			if (ColorsChanged != null)
				ColorsChanged(this, EventArgs.Empty);
		}

		public Color Glow
		{
			get { return _glow; }
		}
	}
}
