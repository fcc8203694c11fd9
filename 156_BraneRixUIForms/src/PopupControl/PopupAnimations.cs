using System;
using System.Windows.Forms;

namespace PopupControl
{
	/// <summary>
	/// Specifies a combination of animation effects that the popup window uses 
	/// when showing or hiding.
	/// </summary>
	[Flags()] internal enum PopupAnimations
	{
		/// <summary>
		/// No animation.
		/// </summary>
		None = 0,
		/// <summary>
		/// Animates the window from left to right. This flag can be used with 
		/// roll or slide animation.
		/// </summary>
		LeftToRight = 0x00000001,
		/// <summary>
		/// Animates the window from right to left.  This flag can be used with 
		/// roll or slide animation.
		/// </summary>
		RightToLeft = 0x00000002,
		/// <summary>
		/// Animates the window from top to bottom. This flag can be used with 
		/// roll or slide animation.
		/// </summary>
		TopToBottom = 0x00000004,
		/// <summary>
		/// Animates the window from bottom to top. This flag can be used with 
		/// roll or slide animation.
		/// </summary>
		BottomToTop = 0x00000008,
		/// <summary>
		/// Makes the popup window appears to collapse inward if hide is 
		/// specified or expand outward when showing. The various directions do 
		/// not apply. Roll or slide or blend animation cannot be used with 
		/// this value.
		/// </summary>
		Center = 0x00000010,
		/// <summary>
		/// Uses slide animation. By default, it uses roll animation.
		/// </summary>
		Slide = 0x00040000,
		/// <summary>
		/// Uses a fade effect. This flag can be used only with center animation.
		/// </summary>
		Blend = 0x00080000,
		/// <summary>
		/// Uses a roll animation. This is the default.
		/// </summary>
		Roll = 0x00100000,
		/// <summary>
		/// Uses a default animation as determined by system wide setting.
		/// </summary>
		SystemDefault = 0x00200000
	}
}
