/*
 * Names the part of a tab that a point hits; None is the default.
 */
namespace Docking
{
	public enum TabHitTest
	{
		None,
		Content,
		CloseButton,
		Image,
		Title
	}
}
