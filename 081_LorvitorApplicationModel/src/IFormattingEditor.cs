using System.Windows.Forms;

namespace Lorvitor.ApplicationModel
{
	/// <summary>
	/// Editor for the formatting of one kind of object. It is picked from IFormattingEditors by
	/// Name or by CanEditObject.
	/// </summary>
	public interface IFormattingEditor
	{
		///<summary>
		/// Name of this formatting editor
		///</summary> 
		string Name { get; }
		/// <summary>
		/// Determines if this editor can be used to edit the provided object
		/// </summary>
		bool CanEditObject(object editObject);
		/// <summary>
		/// Apply the user configurations onto the editing object
		/// </summary>
		void ApplyChanges();
		/// <summary>
		/// Update the editors UI to match the editing object settings
		/// </summary>
		void UpdateUI();
		/// <summary>
		/// Create the user interface for the input workspace
		/// </summary>
		UserControl CreateUI(IWorkspace workspace);

	}
}
