using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BraneRix.ParameterLibrary.Models
{
	public interface IUniquelyIdentifiable
	{
		string Uid { get; }
	}

	/// <summary>
	/// Desribes which objects a method may be applied to.
	/// </summary>
	[Flags]
	public enum MethodModelType
	{
		None = 0,
		Period = 1,
		Marker = 1 << 1,
		Signal = 1 << 2,
	}

	/// <summary>
	/// Describes that types of outputs a method should produce.
	/// </summary>
	[Flags]
	public enum MethodOutputType
	{
		Count = 1,
		DateTime = 1 << 1,
		Duration = 1 << 2,
		Percentage = 1 << 3,

		FloatingValue = 1 << 4,
		IntegerValue = 1 << 5,

		/// <summary>
		/// Combines every output flag; add new flags here too or Any will not cover them.
		/// </summary>
		Any = Count | DateTime | Duration | Percentage | FloatingValue | IntegerValue
	}

	/// <summary>
	/// Describes that database parts of the Parameter schema.
	/// </summary>
	public static class ParametersSchema
	{
		public const string DbGroup = "parameters";
		public const string DbParameterDefName = "parameter";
		public const string DbMethodModelName = "method";

		public const string Uid = "uid";
		public const string Name = "name";
		public const string Category = "category";
		public const string Version = "version";
		public const string Description = "description";
		public const string Arguments = "arguments";

		public const string Alias = "alias";
	}

	/// <summary>
	/// Describes assumptions, in the form of a tree.
	/// </summary>
	public class TypeItem : INotifyPropertyChanged
	{
		private TypeItem _parent;
		private List<TypeItem> _children;

		private bool? _isChecked = false;

		public TypeItem(string name, string label, TypeItem parent = null)
		{
			Name = name;
			Label = label;
			_children = new List<TypeItem>();
			_parent = parent;
		}

		public TypeItem AddChild(string name, string label)
		{
			var child = new TypeItem(name, label, this);
			// Child change events are forwarded with the child as sender, so a root listener sees
			// changes anywhere in the tree.
			child.PropertyChanged += RaisePropertyChanged;
			_children.Add(child);
			return child;
		}

		private void RaisePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(sender, e);
			}
		}

		public IEnumerable<TypeItem> Children
		{
			get { return _children; }
		}

		public string Name { get; private set; }

		public string Label { get; private set; }

		public override string ToString()
		{
			var segments = new List<string>();
			if (_parent != null)
			{
				segments.Add(_parent.Name);
			}

			// The result joins only the parent's name and this name, for example "Group-Item"
			// gives "group-item"; deeper ancestors are not included.
			if (Name != string.Empty)
			{
				segments.Add(Name);
			}

			return string.Join("-", segments).ToLower();
		}

		public bool? IsChecked
		{
			get { return _isChecked; }
			set { SetIsChecked(value, true, true); }
		}

		private void SetIsChecked(bool? value, bool updateChildren, bool updateParent)
		{
			// Null, false and true are distinct states, so switching between any two of them is a
			// change and raises an event.

			// No change?  Do nothing.
			if (value == _isChecked)
			{
				return;
			}

			_isChecked = value;

			// Update children.
			if (updateChildren && _isChecked != null)
			{
				// Any non-null change, including setting true, clears all children, so a checked
				// parent and checked children exclude each other.
				_children.ForEach(c => c.SetIsChecked(false, true, false));
			}

			// Update parent.
			if (updateParent && _parent != null)
			{
				_parent.VerifyCheckState();
			}

			OnPropertyChanged("IsChecked");
		}

		private void VerifyCheckState()
		{
			bool? state = null;
			// The parent becomes false when no child is checked and null (indeterminate) when any
			// is, and the update climbs to further ancestors.
			var noneChecked = !_children.Any(t => t.IsChecked ?? false);
			if (noneChecked)
			{
				state = false;
			}

			SetIsChecked(state, false, true);
		}

		private void OnPropertyChanged(string prop)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(prop));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
