/*
 * Declares the views stacked in a sheet, the groups that hold them and the models that save and
 * restore them. A view has an id, a vertical position, a height, a minimum size and drawing flags.
 * It may also have a signal, a marker group or a marker key. A view can join an ISheetViewGroup,
 * which orders its views, moves them up or down and is told when a child's bounds change.
 */
using Lorvitor.ComponentModel;
using System;

namespace Lorvitor.ApplicationModel {

	using Lorvitor.ComponentModel;
	using Lorvitor.ComponentModel.UI;
	using System.Drawing;
	using System.Windows.Forms;

	public interface ISheetView {
		event EventHandler SignalGroupChanged;

		Guid ID { get; set; }

		int Height { get; }
		int YPosition { get; }

		int MinSize { get; }

		/// <summary>
		/// Position and height are set together in one call, while YPosition and Height stay
		/// read-only.
		/// </summary>
		void SetPositionHeight(int yPos, int height);

		Padding ContentPadding { get; set; }

		ISignal Signal { get; }

		ISheetViewModel GetModel();

		bool IsGroupable { get; }

		string Label { get; }

		bool DrawTimeAxis { get; set; }

		bool DrawAxisGrid { get; set; }
		bool DrawAxisGridBordered { get; set; }

		bool DrawBorder { get; set; }


		void PrepareToBeGrouped();

		ISheetViewGroup SignalGroup { get; set; }

		Rectangle Bounds { get; }

		IEventGroup MarkerGroup { get; }
		MarkerKey MarkerKey { get; }

		ISignalSheet SignalSheet { get; }

		void Redraw();

		void OnSettingsTabRequested(object sender, SettingsTabRequestedEventArgs e);
	}

	public interface ISheetViewGroup {
		event EventHandler GroupChanged;

		void AddToGroup(ISheetView view);
		void RemoveFromGroup(ISheetView view);
		void ArrangeGroup();
		void SortGroup();
		int GetGroupIdx(ISheetView view);
		void MoveSignalUp(ISheetView view);
		void MoveSignalDown(ISheetView view);
		bool IsPartOfGroup(ISheetView view);

		ISheetView[] GroupedViews { get; }
		bool ClipOnlyWholeGroup { get; }
		Guid ID { get; }
		Rectangle Bounds { get; }

		void ChildBoundsChanged(ISheetView view);
	}

	public interface ISheetViewModel {
		(double, double) GetAxis();

		ISheetView Restore(ISignalSheet sheet, bool userStrictTyping);
	}
}
