/*
 * Choices for how far one mouse-wheel scroll moves the view. Values follow declaration order from
 * 0.
 */
namespace Lorvitor.ComponentModel
{
	public enum MouseWheelScrollMode
	{
		TenthPage,
		OneEpoch,
		FullPage,
	    Page, SingleTenthPage
	}
}
