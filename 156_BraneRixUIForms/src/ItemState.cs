/*
 * Names the three states an item can have: none, focused or selected.
 */
namespace BraneRix.UI.Forms {
    public enum ItemState {
        None,
        Focus,
        Selected
    }
}
