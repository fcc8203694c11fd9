namespace BraneRix.UI.Forms
{
	/// <summary>
	/// Where should we obtain system image lists from?
	/// </summary>
	public enum SystemImageListSize
	{
		/// <summary>
		/// Use the 32x32 pixel system image list
		/// </summary>
		LargeIcons = 0x0,
		/// <summary>
		/// Use the 16x16 pixel system image list
		/// </summary>
		SmallIcons = 0x1,
		/// <summary>
		/// Extra large icons
		/// </summary>
		ExtraLargeIcons = 0x2,
		Large = LargeIcons
	}
}
