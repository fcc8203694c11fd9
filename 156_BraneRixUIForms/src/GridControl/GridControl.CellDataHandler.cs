/*
 * Declares a callback returning the strings for one grid cell, by column and row index.
 */
using System.Windows.Forms;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Forms.GridControl
{
    public delegate string[] CellDataHandler(IColumn column, int rowIdx);
}
