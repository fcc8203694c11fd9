/*
 * Sheet whose IColumn items can be added, inserted at an index or removed; Create takes a type
 * name from ColumnTypes and a PropertyBag.
 */
namespace BraneRix.ComponentModel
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
