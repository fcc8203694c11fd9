/*
 * Sheet whose columns can be added, inserted at an index, removed, or created from one of
 * ColumnTypes with a property bag.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

namespace Lorvitor.ApplicationModel
{
	public interface IColumnSheet : ISheet
	{
		void Add(IColumn column);
		void Insert(IColumn column, int index);
		void Remove(IColumn column);
		IColumn Create(string type, PropertyBag properties);
		IColumn[] Columns { get; }
		string[] ColumnTypes { get; }
		PropertyBag GetDefaultColumnProperties(string type);
	}
}
