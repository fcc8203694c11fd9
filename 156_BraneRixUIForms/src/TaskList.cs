using System;

namespace BraneRix.UI.Forms
{
	#region Helper classes


	/// <summary>
	/// Constants used by the shell, etc...
	/// </summary>
	[Flags]
	public enum ShellIconStateConstants
	{
		/// <summary>
		/// Display normal icon
		/// </summary>
		ShellIconStateNormal = 0x000,
		/// <summary>
		/// Display the item as a link
		/// </summary>
		ShellIconStateLinkOverlay = 0x8000,
		/// <summary>
		/// Show the icon in the selected state (all this does is add blue into the icon - so we don't just want to use this)
		/// </summary>
		ShellIconStateSelected = 0x10000,
		/// <summary>
		/// Display an open icon (like "My Documents - open at the moment")
		/// </summary>
		ShellIconStateOpen = 0x2,
		/// <summary>
		/// Shows shell overlays (such as a share icon)
		/// </summary>
		ShellIconAddOverlays = 0x020
	}

	/// <summary>
	/// Constants that can be used to control drawing
	/// </summary>
	[Flags]
	public enum ImageListDrawItemConstants
	{
		/// <summary>
		/// Draw the icon using the mask
		/// </summary>
		ILD_NORMAL = 0x0,
		/// <summary>
		/// Draw using the background color of the image list
		/// </summary>
		ILD_TRANSPARENT = 0x00000001,
		/// <summary>
		/// Not in VB - Draw image blended 25% with the blend color
		/// </summary>
		ILD_BLEND25 = 0x00000002,
		/// <summary>
		/// Value 4. Combined with ILD_BLEND25 (2) it gives 6. When drawn, the image is blended with
		/// the blend color to show a selected item.
		/// </summary>
		ILD_SELECTED = 0x00000004,
		/// <summary>
		/// No used in VB - Draw the icon using the mask
		/// </summary>
		ILD_MASK = 0x00000010,
		/// <summary>
		/// Not used in VB - Draw the icon without using the mask 
		/// </summary>
		ILD_IMAGE = 0x00000020,
		/// <summary>
		/// Draws with the raster operation supplied by the caller's draw parameters, instead of the
		/// default copy.
		/// </summary>
		ILD_ROP = 0x00000040,
		/// <summary>
		/// Preserves the alpha channel in dest. XP only.
		/// </summary>
		ILD_PRESERVEALPHA = 0x00001000,
		/// <summary>
		/// Causes the image to be scaled to cx, cy instead of clipped.
		/// </summary>
		ILD_SCALE = 0x00002000,
		/// <summary>
		/// Scales the image to the current DPI of the display.
		/// </summary>
		ILD_DPISCALE = 0x00004000
	}

	/// <summary>
	/// Constants that affect hot states
	/// </summary>
	[Flags]
	public enum ImageListDrawStateConstants
	{
		/// <summary>
		/// The state as specified by a normal draw operation
		/// </summary>
		ILS_NORMAL = 0x00000000,
		/// <summary>
		/// Adds a glow effect to the icon, which causes the icon to appear to glow with a given color around the edges. (Not used in vb)
		/// </summary>
		ILS_GLOW = 0x00000001,
		/// <summary>
		/// Adds a drop shadow effect to the icon. (Not used in VB)
		/// </summary>
		ILS_SHADOW = 0x00000002,
		/// <summary>
		/// Saturates the icon by increasing each color component of the RGB triplet by the value defined in parameter "Frame" (Not used in vb)
		/// </summary>
		ILS_SATURATE = 0x00000004,
		/// <summary>
		/// Alpha blends the icon. Alpha blending controls the transparency level of an icon, according to the value of its alpha channel. (Not used in vb)
		/// </summary>
		ILS_ALPHA = 0x00000008
	}

	/// <summary>
	/// List view extended styles
	/// </summary>
	public enum LVS_EX
	{
		/// <summary>
		/// LVS_EX_DOUBLEBUFFER
		/// </summary>
		LVS_EX_DOUBLEBUFFER = 0x00010000,
		/// <summary>
		/// LVM_SETEXTENDEDLISTVIEWSTYLE
		/// </summary>
		LVM_SETEXTENDEDLISTVIEWSTYLE = 0x1000 + 54
	}

	#endregion
}

namespace BraneRix.UI.Forms.Controls
{
	/// <summary>
	/// Constants used to signal the initial state of the Controls
	/// </summary>
	public enum ButtonState
	{
		/// <summary>
		/// The Normal state of the control
		/// </summary>
		Normal,
		/// <summary>
		/// The mouse is hot
		/// </summary>
		Hot,
		/// <summary>
		/// The mouse is down
		/// </summary>
		Pressed,
		/// <summary>
		/// The control is disabled
		/// </summary>
		Disabled
	}
	/// <summary>
	/// Constants used to signal which side the image is on
	/// </summary>
	public enum ImageLocation
	{
		/// <summary>
		/// Image is on the left
		/// </summary>
		Left,
		/// <summary>
		/// Image is on the right
		/// </summary>
		Right
	}
}
