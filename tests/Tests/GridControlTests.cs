using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using BraneRix.UI.Forms.GridControl;
using Lorvitor.ComponentModel.UI;
using Xunit;

namespace Tests
{
    // The grid control (the marker grid sheet's table): cells come from GetCellData once per column and row until the cache is
    // dropped; a header click makes the column active and selected, Delete asks to remove the selected columns, and a row click
    // asks for a time sync only when that is allowed.
    public class GridControlTests
    {
        private class Column : RealProxy
        {
            private readonly string _name;
            public Column(string name) : base(typeof(IColumn)) { _name = name; }
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object value = call.MethodName == "get_Name" || call.MethodName == "get_Label" ? _name : null;
                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }

        private class TestGrid : Grid
        {
            public void Click(int x, int y) => OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            public void Key(Keys key) => OnKeyDown(new KeyEventArgs(key));
        }

        [Fact]
        public void Asks_each_cell_once_until_the_cache_is_dropped_and_turns_clicks_and_keys_into_its_events()
        {
            var duration = (IColumn)new Column("Duration").GetTransparentProxy();
            var type = (IColumn)new Column("Type").GetTransparentProxy();
            var asked = new List<string>();
            using (var form = new Form { Width = 400, Height = 200 })
            {
                var grid = new TestGrid { Dock = DockStyle.Fill };
                form.Controls.Add(grid);
                grid.AddColumn(duration);
                grid.AddColumn(type);
                grid.GetCellData += (column, row) => { asked.Add(column.Name + row); return new[] { column.Name + " " + row }; };
                grid.RowCount = 2;
                form.Show();
                var bmp = new System.Drawing.Bitmap(grid.Width, grid.Height);
                Action paint = () => { using (var g = System.Drawing.Graphics.FromImage(bmp)) grid.PaintGrid(new PaintEventArgs(g, grid.ClientRectangle)); };
                paint();
                Assert.Equal(new[] { "Duration0", "Type0", "Duration1", "Type1" }, asked.ToArray());
                paint();
                Assert.Equal(4, asked.Count);
                grid.InvalidateCache();
                paint();
                Assert.Equal(8, asked.Count);
                bmp.Save(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "grid-control.png"));

                var changes = 0;
                grid.ActiveColumnChanged += (s, e) => changes++;
                // the header of the second column (after the row numbers and the first column)
                grid.Click(50 + 100 + 10, 5);
                Assert.Same(type, grid.ActiveColumn);
                Assert.Equal(new[] { type }, grid.SelectedColumns.Select(c => c.Column).ToArray());
                Assert.Equal(1, changes);

                IColumn[] toRemove = null;
                grid.RemoveColumns += (s, e) => toRemove = e.Columns;
                grid.Key(Keys.Delete);
                Assert.Equal(new[] { type }, toRemove);

                var synced = new List<int>();
                grid.TimeSyncChanged += (s, e) => synced.Add(e.StartRow);
                // a row, no sync allowed yet
                grid.Click(60, 40);
                Assert.Empty(synced);
                grid.AllowTimeSync = true;
                // below the last row: nothing
                grid.Click(60, 500);
                // the middle of the second row
                grid.Click(60, grid.HeaderFont.Height + 6 + (grid.RowFont.Height + 4) * 3 / 2);
                Assert.Equal(new[] { 1 }, synced.ToArray());
            }
        }
    }
}
