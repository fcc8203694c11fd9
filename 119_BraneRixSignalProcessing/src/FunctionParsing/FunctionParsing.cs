using System;
using System.Collections;
using BraneRix.SignalProcessing;

namespace BraneRix.SignalProcessing.FunctionParsing
{
    /// <summary>
    /// Formula classes derive from this so a formula body can call these lowercase helpers and
    /// constants directly.
    /// </summary>
    public abstract class FunctionBase
    {
        protected const double pi  = 3.141592653589793 ;
        protected const double pi2 = 6.283185307179586 ;
        /// <summary>
        /// double.Epsilon is the smallest positive subnormal double, about 4.9e-324, not a rounding
        /// tolerance.
        /// </summary>
        protected const double eps = double.Epsilon;
        protected const double e = 2.718281828459045 ;
        protected const double nan = double.NaN;

        protected FunctionBase() { }

        protected double abs(double x) { return Math.Abs(x);} 
        protected double acos(double x) { return Math.Acos(x);} 
        protected double asin(double x) { return Math.Asin(x);} 
        protected double atan(double x) { return Math.Atan(x);} 
        protected double cos(double x) { return Math.Cos(x);} 
        protected double cosh(double x) { return Math.Cosh(x);}
        protected double exp(double x) { return Math.Exp(x);} 
        protected double exp10(double x) { return Math.Pow(10.0, x);} 
        protected double exp2(double x) { return Math.Pow(2.0, x);}
        protected double ln(double x) { return Math.Log(x);} 
        /// <summary>
        /// log is base 10 here, the same as log10, and ln is the natural logarithm.
        /// </summary>
        protected double log(double x) { return Math.Log10(x);} 
        protected double log10(double x) { return Math.Log10(x);} 
        /// <summary>
        /// Change of base, so log2(8) = ln 8 / ln 2, about 3. The result may differ from the exact
        /// integer in the last bits.
        /// </summary>
        protected double log2(double x) { return Math.Log(x)/Math.Log(2.0);}
        protected double sign(double x) { return Math.Sign(x);} 
        protected double sin(double x) { return Math.Sin(x);} 
        protected double sinh(double x) { return Math.Sinh(x);}
        protected double sqrt(double x) { return Math.Sqrt(x);} 
        protected double tan(double x) { return Math.Tan(x);}
        protected double tanh(double x) { return Math.Tanh(x);}
        /// <summary>
        /// Gives 0 for negative x, 1 for positive x and 0.5 at exactly zero, because Math.Sign(0)
        /// is 0. NaN makes Math.Sign throw.
        /// </summary>
        protected double u(double x) { return (Math.Sign(x) + 1.0)/2;} 

        protected double pow(double x, double p) { return Math.Pow(x, p);} 

        protected double box(double x) 
        { 
            if (mod2pi(x) < pi) 
            {
                return 1; 
            } 
            else 
            { 
                return -1; 
            }
        }
        /// <summary>
        /// Rises from 0 toward 1 over each 2*pi period, so pi gives 0.5.
        /// </summary>
        protected double ramp(double x) { return mod2pi(x)/pi2;} 
        private static double mod2pi(double x) { double xp = x%pi2; return xp < 0 ? xp + pi2 : xp;} 
        /// <summary>
        /// Rises from 0 at x = 0 to 1 at x = pi, then falls back to 0 at 2*pi. For example, 3*pi/2
        /// gives (2*pi - 3*pi/2)/pi = 0.5.
        /// </summary>
        protected double tri(double x) 
        { 
            double xModuloPi2 = mod2pi(x); 
            if (xModuloPi2 < pi) 
            {
                return xModuloPi2/pi;
            }
            else
            { 
                return (pi2 - xModuloPi2)/pi;
            }
        }

        protected double floor(double x) { return Math.Floor(x);}
        protected double ceil(double x) { return Math.Ceiling(x);}
        /// <summary>
        /// Math.Round without a mode rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        protected double round(double x) { return Math.Round(x);}
        protected double round(double x, int digits) { return Math.Round(x, digits);}

        protected double iif(bool argument, double trueValue, double falseValue) { if (argument == true) { return trueValue; } else { return falseValue; } }

        /// <summary>
        /// The remainder takes the sign of value, so mod(-1, 3) is -1, not 2. A zero modulus gives
        /// NaN.
        /// </summary>
        protected double mod(double value, double modulus) { return value % modulus; }
    } 

    public class FormulaInfoHashtable : Hashtable
    {
        public FormulaInfoHashtable()
            :base()
        {}

        /// <summary>
        /// A missing key or a value that is not a FormulaInfo both read back as null. The setter
        /// stores any FormulaInfo, including null.
        /// </summary>
        new public FormulaInfo this[Object obj]
        {
            get
            {
                return base[obj] as FormulaInfo;
            }
            set
            {
                base[obj] = value;
            }
        }
    }

    public class FormulaInfo
    {
        string _FormularText;
        string _ParsedFormula;
        string _FormulaValue; 

        /// <summary>
        /// The starting value is one above int.MinValue.
        /// </summary>
        internal int _LastValue = int.MinValue + 1;
        /// <summary>The calcID the value was last computed in (CalcEngine's name for _LastValue).</summary>
        internal int LastCalcID { get { return _LastValue; } set { _LastValue = value; } }

        /// <summary>
        /// formula string
        /// </summary>
        public string FormulaText
        {
            get{ return _FormularText; }
            set { _FormularText = value; }
        }

        public string ParsedFormula
        {
            get { return _ParsedFormula; }
            set { _ParsedFormula = value; }
        }

        public string FormulaValue
        {
            get { return _FormulaValue; }
            set { _FormulaValue = value; }
        }

    }

    public class GridSheetFamilyItem 
    {
        public System.Collections.Hashtable SheetNameToParentObject;
        public System.Collections.Hashtable TokenToParentObject;

        internal System.Collections.Hashtable _GridToGridFamilyInfo;

        internal System.Collections.Hashtable _GridFamilyInfoToGrid;

        public System.Collections.Hashtable ParentObjectToToken;
        public System.Collections.Hashtable SheetNameToToken;
        
        internal System.Collections.Hashtable CrossForumlaReferences;

        internal bool FormulasLinked;

        /// <summary>The family's shared DependentCells, DependentFormulaCells and FormulaInfoTable,
        /// and whether its grids are registered as sheets (see CalcEngine).</summary>
        internal System.Collections.Hashtable DependentCells, DependentFormulaCells, FormulaInfoTable;
        internal bool IsSheet;
    }

    public class RangeInfo
    {
        private int _top;
        private int _left;
        private int _bottom;
        private int _right;

        /// <summary>
        /// The bounds are stored as given, with no check that top is at most bottom or left is at
        /// most right.
        /// </summary>
        public RangeInfo(int top, int left, int bottom, int right)
        {
            _top = top;
            _bottom = bottom;
            _left = left;
            _right = right;
        }

        /// <summary>
        /// Creates a range from its bounds.
        /// </summary>
        /// <param name="top">Top index of a range</param>
        /// <param name="left">Left index of a range</param>
        /// <param name="bottom">Bottom index of a range</param>
        /// <param name="right">Right index of a range</param>
        /// <returns>A RangeInfo object</returns>
        public static RangeInfo Cells(int top, int left, int bottom, int right)
        {
            return new RangeInfo(top, left, bottom, right);
        }

        /// <summary>
        /// Convert column index to alphabetic representation
        /// </summary>
        /// <param name="col">Column index</param>
        /// <returns>Column's alphabetic representation</returns>
        public static string GetAlphaLabel(int col)
        {
            char[] tmp = new char[10];
            int i = 0;
            // Bijective base-26 labels: 1 becomes "A", 26 becomes "Z", 27 becomes "AA". Zero or a
            // negative index gives an empty string, and at most nine letters are produced, so very
            // large indexes lose their leading letters.
            for (; col > 0 && i < 9; col /= 26, i++)
            {
                // Decrementing before each digit makes "Z" a digit value rather than a carry. For
                // 28, 27 % 26 = 1 gives "B", then 27 / 26 = 1, 0 % 26 gives "A", so the label is
                // "AB".
                col--;
                tmp[i] = (char)((col % 26) + 65);
            }

            char[] rob = new Char[i];
            // Digits were collected least significant first, so they are reversed into reading
            // order.
            for (int j = 0; j < i; j++)
            {
                rob[i - j - 1] = tmp[j];
            }
            return new string(rob);
        }

        /// <summary>
        /// Top Index of the Range
        /// </summary>
        public int Top
        {
            get { return _top; }
            set { _top = value; }
        }

        /// <summary>
        /// Left Index of the range
        /// </summary>
        public int Left
        {
            get { return _left; }
            set { _left = value; }
        }

        /// <summary>
        /// Bottom index of the Range
        /// </summary>
        public int Bottom
        {
            get { return _bottom; }
            set { _bottom = value; }
        }

        /// <summary>
        /// Right index of the Range
        /// </summary>
        public int Right
        {
            get { return _right; }
            set { _right = value; }
        }
    }

    /// <summary>
    ///  Event data for a changed cell of a grid.
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
        private int _rowIndex;
        private int _colIndex;
        private string _value;

        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="row">row number of cell</param>
        /// <param name="col">column number of cell</param>
        /// <param name="value">text property of cell</param>
        public ValueChangedEventArgs(int row, int col, string value)
        {
            _rowIndex = row;
            _colIndex = col;
            _value = value;
        }
	
        /// <summary>
        /// Gets/sets the RowIndex property.
        /// </summary>
        public int RowIndex
        {
            get { return _rowIndex; }
            set { _rowIndex = value; }
        }

        /// <summary>
        /// Gets/sets the Value property.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Gets/sets the ColIndex property.
        /// </summary>
        public int ColIndex
        {
            get { return _colIndex; }
            set { _colIndex = value; }
        }
    }
}
