/*
 * Tests that CalcEngine parses formulas and computes them over an in-memory grid, returning each
 * result as a string. Grid implements ICalcData with a dictionary keyed by (row, column), gives
 * null for empty cells and raises ValueChanged on every write. With UseDependencies on, the engine
 * reacts to that event by writing formula results back into the grid. Sheet must run first in each
 * test, because it sets the engine's static separators and formula character before building a
 * grid seeded with A1=3, B1=4, A2=5 and A3=7.5. Errors come back either as an ArgumentException or
 * as an entry of FormulaErrorStrings.
 */
using System;
using System.Collections.Generic;
using BraneRix.SignalProcessing.FunctionParsing;
using Xunit;

namespace Tests
{
    public class CalcEngineTests
    {
        private class Grid : ICalcData
        {
            public readonly Dictionary<(int, int), object> Cells = new Dictionary<(int, int), object>();
            public event ValueChangedEventHandler ValueChanged;
            /// <summary>
            /// Unset cells read as null, as empty cells.
            /// </summary>
            public object GetValueRowCol(int row, int col) => Cells.TryGetValue((row, col), out var v) ? v : null;
            public void SetValueRowCol(object value, int row, int col)
            {
                Cells[(row, col)] = value;
                // The event carries the new value as text, an empty string for null, and the
                // engine listens to it for recalculation.
                ValueChanged?.Invoke(this, new ValueChangedEventArgs(row, col, value?.ToString() ?? string.Empty));
            }
            public void WireParentObject() { }
        }

        private static (Grid, CalcEngine) Sheet()
        {
            // the separators are the process's (a formula column made under a culture with a decimal comma sets ',' and ';'),
            // the formula character the thread's: each caller sets it, as the formula columns do
            (CalcEngine.ParseDecimalSeparator, CalcEngine.ParseArgumentSeparator, CalcEngine.FormulaCharacter) = ('.', ',', '=');
            var grid = new Grid();
            // A1, B1, A2, A3
            grid.Cells[(1, 1)] = "3";
            grid.Cells[(1, 2)] = "4";
            grid.Cells[(2, 1)] = "5";
            grid.Cells[(3, 1)] = "7.5";
            return (grid, new CalcEngine(grid));
        }

        [Fact]
        public void FormulaOverCellsKeepsPrecedence()
        {
            var (_, engine) = Sheet();
            // The product is taken first: 3+4*2 = 11, while the bracketed form gives (3+4)*2 = 14,
            // and 3/4 = 0.75.
            Assert.Equal("11", engine.ParseAndComputeFormula("=A1+B1*2"));
            Assert.Equal("14", engine.ParseAndComputeFormula("=(A1+B1)*2"));
            Assert.Equal("0.75", engine.ParseAndComputeFormula("=A1/B1"));
        }

        [Fact]
        public void LibraryFunctionOverRange()
        {
            var (_, engine) = Sheet();
            // A1:A3 sums 3+5+7.5 = 15.5, and Sqrt(15.5+0.5) = 4.
            Assert.Equal("15.5", engine.ParseAndComputeFormula("=Sum(A1:A3)"));
            Assert.Equal("16.5", engine.ParseAndComputeFormula("=1+SUM(A1:A3)"));
            Assert.Equal("4", engine.ParseAndComputeFormula("=Sqrt(Sum(A1:A3)+0.5)"));
        }

        [Fact]
        public void ModeAndPercentRankCountRepeatedValues()
        {
            var (grid, engine) = Sheet();
            // C1:C4
            grid.Cells[(1, 3)] = "1";
            grid.Cells[(2, 3)] = "2";
            grid.Cells[(3, 3)] = "2";
            grid.Cells[(4, 3)] = "3";
            // the repeated value is the last run
            Assert.Equal("2", engine.ParseAndComputeFormula("=MODE(C1:C3)"));
            // one of the four values lies below 2
            Assert.Equal("0.333", engine.ParseAndComputeFormula("=PERCENTRANK(C1:C4,2)"));
        }

        [Fact]
        public void SumProductMultipliesMatchingCellsOfColonRanges()
        {
            var (_, engine) = Sheet();
            // 3*3 + 5*5 + 7.5*7.5
            Assert.Equal("90.25", engine.ParseAndComputeFormula("=SUMPRODUCT(A1:A3,A1:A3)"));
        }

        [Fact]
        public void Days360CountsDatesInTheSameMonth()
        {
            var (_, engine) = Sheet();
            // serials of 10 and 20 January 2024, and of 5 January 2025
            Assert.Equal("10", engine.ParseAndComputeFormula("=DAYS360(45301,45311)"));
            // Over 30-day months and 360-day years, one year less five days gives 360-5 = 355.
            Assert.Equal("355", engine.ParseAndComputeFormula("=DAYS360(45301,45662)"));
        }

        [Fact]
        public void IntKeepsANegativeWholeNumber()
        {
            var (grid, engine) = Sheet();
            grid.Cells[(1, 4)] = "-3";
            // A negative whole number is already an integer, so INT gives back -3 unchanged.
            Assert.Equal("-3", engine.ParseAndComputeFormula("=INT(D1)"));
        }

        [Fact]
        public void ComparisonGivesLogicalLiteral()
        {
            var (_, engine) = Sheet();
            // 3<4 is true and 3>4 is false, written as the logical literals.
            Assert.Equal("TRUE", engine.ParseAndComputeFormula("=A1<B1"));
            Assert.Equal("FALSE", engine.ParseAndComputeFormula("=A1>B1"));
        }

        [Fact]
        public void FormulaEnteredInGridIsWrittenBackAndRefreshed()
        {
            var (grid, engine) = Sheet();
            // Without dependencies, writing a formula into the grid would not be computed or
            // recalculated.
            engine.UseDependencies = true;
            // C1
            grid.SetValueRowCol("=A1*2", 1, 3);
            // The formula cell now holds its computed result 3*2 = 6 as text, not the formula.
            Assert.Equal("6", grid.GetValueRowCol(1, 3));
            // A1 changes, C1 follows
            grid.SetValueRowCol("10", 1, 1);
            // Changing A1 to 10 recomputes C1 as 10*2 = 20.
            Assert.Equal("20", grid.GetValueRowCol(1, 3));
        }

        [Fact]
        public void ErrorsAreTheEnginesErrorStrings()
        {
            var (grid, engine) = Sheet();
            // an unknown name is no cell reference
            var e = Assert.Throws<ArgumentException>(() => engine.ParseAndComputeFormula("=A1+FOO"));
            // The engine throws with the message at index 7 of its error list rather than
            // returning it.
            Assert.Equal(engine.FormulaErrorStrings[7], e.Message);
            // a function given a wrong argument answers the wrong-arguments error
            Assert.Equal(engine.FormulaErrorStrings[28], engine.ParseAndComputeFormula("=LOG(A1,2,3)"));
            // a formula typed into the grid with an unmatched parenthesis shows the error value
            grid.SetValueRowCol("=(A1+1", 2, 2);
            // A formula written into the grid shows the error string in its cell instead of
            // throwing.
            Assert.Equal(engine.FormulaErrorStrings[8], grid.GetValueRowCol(2, 2));
        }
    }
}
