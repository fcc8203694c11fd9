using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	public interface IHomePagePlugin : IPlugin
	{
		//	Mimic the pattern used for sheets		
		bool CanCreate { get; }
		/// <summary>
		/// Creates the page shown inside the tab from CreateTab.
		/// </summary>
		Control CreatePage();
		Control CreateTab();
	}
}
