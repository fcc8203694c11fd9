/*
 * Evaluates spreadsheet-style formulas for a host grid that implements ICalcData, and keeps cell
 * values current as the grid is edited. The constructor subscribes to the host's ValueChanged
 * event. GridValueChanged catches each value that starts with the formula character and runs it
 * through ParseFormula. ParseFormula calls DoParseFormula, which sets aside string literals,
 * uppercases the text, swaps sheet names for tokens, rewrites absolute references and reduces
 * parentheses from the innermost outward through DoOperate. The parsed result goes to
 * ComputeFormula, and the value is written back while IgnoreValueChanged is raised so the write
 * does not re-enter. Formula records and dependency maps live either on this engine or in a
 * GridSheetFamilyItem shared by every grid registered as a sheet in the same family. Refresh and
 * UpdateDependenciesAndCell then recompute dependent cells.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace BraneRix.SignalProcessing.FunctionParsing
{
    public partial class CalcEngine
    {


        /// <summary>
        /// Default formula character.
        /// </summary>
        [ThreadStatic]
        private static char formulaChar = '=';

        /// <summary>
        /// Thread-static map from a sheet family ID to its GridSheetFamilyItem, created lazily by
        /// GetSheetFamilyItem and used only once sheetFamilyID is nonzero.
        /// </summary>
        [ThreadStatic]
        private static System.Collections.Hashtable sheetFamilyItems = null;
        /// <summary>
        /// Maps a trimmed, lowercased variable name to its token; stays null until
        /// RegisterVariableNames runs.
        /// </summary>
        private System.Collections.Hashtable variableNameTokens;
        /// <summary>
        /// Reverse of variableNameTokens: maps each token back to the variable name exactly as it
        /// was registered.
        /// </summary>
        private System.Collections.Hashtable tokenVariableNames;
        /// <summary>
        /// Recalculation stamp: a FormulaInfo whose LastCalcID equals it counts as computed in the
        /// current pass, and UpdateDependenciesAndCell skips it.
        /// </summary>
        private int calcID;
        private bool useDependencies;
        private bool throwCircularException;
        /// <summary>
        /// Per-engine formula table, used only when the parent object is not registered as a sheet;
        /// sheets use the table of their family item.
        /// </summary>
        private System.Collections.Hashtable formulaInfoTable;
        /// <summary>
        /// The grid that cell references resolve against. GridValueChanged reassigns it to the
        /// sender, and Refresh and UpdateDependenciesAndCell swap it temporarily for another
        /// sheet's grid.
        /// </summary>
        private ICalcData parentObject;
        /// <summary>
        /// Key of the cell whose formula is being computed; it is saved and restored around every
        /// ComputeFormula call.
        /// </summary>
        internal string currentCell = string.Empty;
        /// <summary>
        /// Fallback store for DependentCells when the parent is not a sheet.
        /// </summary>
        private System.Collections.Hashtable dependentCells;
        /// <summary>
        /// Fallback store for DependentFormulaCells when the parent is not a sheet.
        /// </summary>
        private System.Collections.Hashtable dependentFormulaCells;
        /// <summary>
        /// Next family ID that CreateSheetFamilyID hands out. While it is zero, GetSheetFamilyItem
        /// returns the single default item and never reads modelToSheetFamilyID.
        /// </summary>
        [ThreadStatic]
        private static int sheetFamilyID = 0;
        [ThreadStatic]
        private static GridSheetFamilyItem defaultSheetFamilyItem = null;
        /// <summary>
        /// Thread-wide counter that numbers sheet tokens, so tokens are unique across all families
        /// on a thread, not just within one family.
        /// </summary>
        [ThreadStatic]
        internal static int sheetTokenCount = 0;
        /// <summary>
        /// Maps a registered model to its family ID. Once sheetFamilyID is nonzero,
        /// GetSheetFamilyItem unboxes this lookup directly, so every model passed to it must have
        /// been registered here first.
        /// </summary>
        [ThreadStatic]
        internal static System.Collections.Hashtable modelToSheetFamilyID = null;
        /// <summary>
        /// ReplaceAbsoluteCellRef treats this separator like a digit when it walks back over a
        /// number.
        /// </summary>
        public static volatile char ParseDecimalSeparator = '.';
        public static volatile char ParseArgumentSeparator = ',';
        public static bool Treat1900AsLeapYear = true;
        public static int MaxStackDepth = 50;
        /// <summary>
        /// Factorials 0! through 12!; 12! = 479001600 is the largest factorial that fits in an int,
        /// because 13! = 6227020800 does not.
        /// </summary>
        private static int[] factorials = new int[] { 1, 1, 2, 6, 24, 120, 720, 5040, 40320, 362880, 3628800, 39916800, 479001600 };
        private static double[] logGammaCoefficients = new double[] { 0.918938533204673, 0.000595238095238, 0.000793650793651, 0.002777777777778, 0.083333333333333 };
        /// <summary>
        /// Matches the length of gaussAbscissas and gaussWeights, which hold 16 entries each.
        /// </summary>
        private static int gaussPointCount = 16;
        private static double[] gaussAbscissas = new double[] { 0.04830766569, 0.14447196158, 0.23928736225, 0.33186860228, 0.42135127613, 0.50689990893, 0.58771575724, 0.66304426693, 0.73218211874, 0.79448379597, 0.84936761373, 0.89632115577, 0.93490607594, 0.96476225559, 0.98561151155, 0.99726386185 };
        private static double[] gaussWeights = new double[] { 0.09654008851, 0.09563872008, 0.09384439908, 0.0911738787, 0.087652093, 0.08331192423, 0.07819389579, 0.07234579411, 0.06582222278, 0.05868409348, 0.05099805926, 0.04283589802, 0.03427386291, 0.02539206531, 0.01627439473, 0.00701861001 };
        /// <summary>
        /// While true, GridValueChanged returns at once. The engine sets it around its own
        /// SetValueRowCol writes and then restores the previous value, so nested writes keep the
        /// outer setting.
        /// </summary>
        public bool IgnoreValueChanged;
        /// <summary>
        /// When false, DoParseFormula returns the exception message as its result for failures in
        /// the sheet-name and absolute-reference steps. Parenthesis errors thrown in its main loop
        /// are always thrown.
        /// </summary>
        private bool rethrowParseExceptions = true;
        /// <summary>
        /// When true, Refresh returns without recomputing anything.
        /// </summary>
        private bool calculatingSuspended = false;
        /// <summary>
        /// Refresh stops going deeper once recursiveCallCount exceeds this limit.
        /// </summary>
        private int maximumRecursiveCalls = 100;
        /// <summary>
        /// Current depth of nested Refresh calls; the finally block in Refresh decrements it on
        /// each exit.
        /// </summary>
        private int recursiveCallCount = 0;
        /// <summary>
        /// Set by RecalculateRange so that GridValueChanged does not drop formula records while
        /// cells are rewritten with their own values.
        /// </summary>
        private bool recalculatingRange = false;
        internal int computeLevel = 0;
        /// <summary>
        /// Messages indexed by the integer error fields declared below. It has 29 entries, covering
        /// indices 0 through 28, so errorNotCompleted = 24 selects the 25th entry.
        /// </summary>
        public System.String[] FormulaErrorStrings = new System.String[]{
		
		w.cg(-1150607734), 
		w.cg(-1150607628), 
		w.cg(-1150607679), 
		w.cg(-1150607661), 
		w.cg(-1150607824), 
		w.cg(-1150607767), 
		w.cg(-1150607780), 
		w.cg(-1150607475), 
		w.cg(-1150607377), 
		w.cg(-1150607374), 
		w.cg(-1150607401), 
		w.cg(-1150607562), 
		w.cg(-1150607589), 
		w.cg(-1150607489), 
		w.cg(-1150607552), 
		w.cg(-1150607529), 
		w.cg(-1150611295), 
		w.cg(-1150611318), 
		w.cg(-1150611312), 
		w.cg(-1150611207), 
		w.cg(-1150611264), 
		w.cg(-1150611245), 
		w.cg(-1150611395), 
		string.Empty, 
		w.cg(-1150611446), 
		w.cg(-1150611349), 
		w.cg(-1150611381), 
		w.cg(-1150611373), 
		w.cg(-1150611022)};

        /// <summary>
        /// Instance fields rather than constants, giving the FormulaErrorStrings index each error
        /// reports; errorParenMismatch, errorParam and errorNotCompleted are the ones thrown in
        /// this part of the class.
        /// </summary>
        internal int error1 = 1, 
                     error2 = 2,
                     error3 = 3, 
                     error4 = 4,
                     error5 = 5, 
                     error6 = 6,
                     error7 = 7,
                     errorParenMismatch = 8,
                     error9 = 9,
                     error10 = 10,
                     error11 = 11,
                     error12 = 12,
                     error13 = 13,
                     error14 = 14,
                     error15 = 15,
                     error16 = 16,
                     error17 = 17,
                     error18 = 18,
                     error19 = 19,
                     error20 = 20,
                     error21 = 21,
                     errorParam = 22,
                     error23 = 23,
                     errorNotCompleted = 24,
                     error25 = 25,
                     error26 = 26,
                     error27 = 27,
                     error28 = 28;
        private char ifChar = 'i'; //represents the logical function 'IF'
        private string ifString = w.cg(-1150610974); //The original "IF" string
        private char notEqualChar = 'w'; //Represents the NOT statem,ent '<>'
        private string notEqualString = w.cg(-1150610950); //Represents the original '<>' statement
        /// <summary>
        /// Single characters that ReplaceAbsoluteCellRef puts in place of the absolute-reference
        /// texts below. DoOperate then hands them to DoBasicOperation in its first pass.
        /// </summary>
        private char absoluteColumnChar = 'x';
        private char absoluteRowChar = 'r';
        private string absoluteColumnString = w.cg(-1150610958); //String representing an Absolute Cell Reference with Column Locked ($B1)
        private string absoluteRowColumnString = w.cg(-1150611003); //String representing an Absolute Cell Reference with both Row and Column locked ($B$2)
        private string absoluteRowString = w.cg(-1150610979); //String representing an Absolute Cell Reference with Row Locked (B$1)
        private string quoteString = w.cg(-1150610988); //The double quote character.
        private string quoteAlternative1 = w.cg(-1150611156);
        private string quoteAlternative2 = w.cg(-1150611164);
        private char[] argumentSeparators = new char[]{','};
        private System.DateTime defaultSheetDate = new System.DateTime(1900, 1, 1, 0, 0, 0); //the default sheet time is January 1, 1900
        private char markerChar = '`';
        /// <summary>
        /// Filled by the constructor with the operator letters that DoOperate's passes use.
        /// </summary>
        private char[] mathOperators;
	
        /// <summary>
        /// If turned on, this will check to be sure that a cell referenced in a formula is not the same as the original formula
        /// and thus returns an error.
        /// </summary>
        private bool checkCircularReference = false;
        /// <summary>
        /// Created in the constructor before InitLibraryFunctions runs. DoParseFormula checks the
        /// name in front of each '(' against LibraryFunctions to decide whether a group is a
        /// function call.
        /// </summary>
        private System.Collections.Hashtable libraryFunctions = null;
        private System.Collections.Hashtable functionCache;
        private System.Random random;
        private System.Collections.ArrayList tempList = new System.Collections.ArrayList();
        private double tinyValue = 1e-20;
        private string powerString = w.cg(-1150611140);
        private string multiplyString = w.cg(-1150611151);
        private int auxIndex = 0, auxCount = 0;

        /// <summary>
        /// Constructor for the CalcEngine.  Takes the ParentObject as a parameter
        /// </summary>
        /// <param name="ParentObject">ICalcData object representing the hosting grid</param>
        public CalcEngine(ICalcData ParentObject)
        {
            // The table must exist before InitLibraryFunctions runs.
            this.libraryFunctions = new Hashtable();

            this.parentObject = ParentObject;
            // The parent is wired before the handler is attached, so edits reach GridValueChanged
            // from then on.
            parentObject.WireParentObject();
            parentObject.ValueChanged += new ValueChangedEventHandler(GridValueChanged);
            InitLibraryFunctions();
            
            //these are used only to test if there are any math operations in a string.
            mathOperators = new char[] { 'a', 's', 'm', 'd', 'l', 'g', 'e', 'k', 'j', 'o', 'c', '~'};
        }
        /// <summary>
        /// Returns the current ID and then advances it, so the first call returns 0 and leaves
        /// sheetFamilyID at 1, which switches GetSheetFamilyItem to per-family items. At
        /// Int32.MaxValue it wraps to Int32.MinValue before returning, so MaxValue is never handed
        /// out and the increment cannot overflow.
        /// </summary>
        public static int CreateSheetFamilyID()
        {
            if (sheetFamilyID == System.Int32.MaxValue)
                sheetFamilyID = System.Int32.MinValue;
            return sheetFamilyID++;
        }
        /// <summary>
        /// Returns to the single default family: sheetFamilyID goes back to zero and the model map
        /// is dropped. sheetFamilyItems is left as it is.
        /// </summary>
        public static void ResetSheetFamilyID()
        {
            sheetFamilyID = 0;
            if (modelToSheetFamilyID != null)
            {
                modelToSheetFamilyID.Clear();
                modelToSheetFamilyID = null;
            }
        }

        /// <summary>
        /// Registers a list of variable names for referencing within formulae
        /// column names, for example.  Case insensitive.
        /// </summary>
        /// <param name="list">List of string values representing variable names to register.</param>
        public void RegisterVariableNames(string[] list)
        {
            // Both maps are created together, so tokenVariableNames is non-null whenever
            // variableNameTokens is.
            if (this.variableNameTokens == null)
            {
                variableNameTokens = new Hashtable();
                tokenVariableNames = new Hashtable();
            }

            foreach (string variableName in list)
            {
                // Names are trimmed and lowercased before lookup, so " Price" and "price" count as
                // the same variable.
                string test = variableName.Trim().ToLower();
                // A duplicate name keeps its first token and its first original spelling.
                if (!variableNameTokens.ContainsKey(test))
                {
                    // A token is a fixed prefix followed by a 1-based sequence number, so the
                    // first name registered gets suffix 1 and the third gets suffix 3.
                    // ResetVariableNames restarts the numbering.
                    string rep = w.cg(-1150611195) + (variableNameTokens.Count + 1).ToString();
                    variableNameTokens.Add(test, rep);
                    tokenVariableNames.Add(rep, variableName);
                }
            }
        }

        /// <summary>
        /// Drops both maps. After this, PlaceVariablenameTokensIntoFormula needs a new
        /// RegisterVariableNames call before it is given a formula that contains '['.
        /// </summary>
        public void ResetVariableNames()
        {
            if (variableNameTokens != null)
            {
                variableNameTokens.Clear();
                variableNameTokens = null;
                tokenVariableNames.Clear();
                tokenVariableNames = null;
            }
        }

        /// <summary>
        /// Used to strip out variable names from a formula as they are
        /// pushed to the recipe engine.
        /// </summary>
        /// <param name="formula"></param>
        /// <returns></returns>
        public string PlaceVariablenameTokensIntoFormula(string formula)
        {
            // Replaces each bracketed name with its token, then searches again from the start of
            // the rewritten string. For example, "[Price]*2" with Price registered first becomes
            // the first token followed by "*2".
            int oBracket = formula.IndexOf('[');
            while (oBracket > -1)
            {
                int cBracket = formula.IndexOf(']', oBracket);
                if (cBracket > -1)
                {
                    // The text between the brackets is lowercased and trimmed so it matches the
                    // keys stored by RegisterVariableNames.
                    string test = formula.Substring(oBracket + 1, cBracket - oBracket - 1).ToLower().Trim();
                    test = variableNameTokens[test] as string;
                    if (test != null)
                    {
                        string lst = string.Empty;
                        // Takes the tail only when ']' is not the last character; otherwise the
                        // tail stays empty.
                        if (cBracket < (formula.Length - 1))
                            lst = formula.Substring(cBracket + 1);
                        if (oBracket > 0)
                            formula = formula.Substring(0, oBracket) + test + lst;
                        else
                            formula = test + lst;
                        oBracket = formula.IndexOf('[');
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
            return formula;
        }



        /// <summary>
        /// Starts a new recalculation pass. At Int32.MaxValue it wraps to MinValue + 1, so a live
        /// calcID never equals Int32.MinValue, the value UpdateDependenciesAndCell uses to mark
        /// dependents stale.
        /// </summary>
        public void UpdateCalcID()
        {
            calcID++;
            if (calcID == System.Int32.MaxValue)
                calcID = System.Int32.MinValue + 1;
        }
        public int GetCalcID()
        {
            return calcID;
        }

        public bool UseDependencies
        {
            get { return useDependencies; }
            set { useDependencies = value; }
        }

        /// <summary>
        /// Looks up the stored formula text for a cell by building its key the same way
        /// GridValueChanged does: the column label plus the row number, prefixed with the grid's
        /// sheet token when the family has sheet names. Returns an empty string when the cell holds
        /// no formula.
        /// </summary>
        public string GetFormulaRowCol(ICalcData grd, int row, int col)
        {
            GridSheetFamilyItem fi = CalcEngine.GetSheetFamilyItem(grd);
            string s = RangeInfo.GetAlphaLabel(col) + row.ToString();

            if (fi.SheetNameToParentObject != null)
            {
                s = (((fi.ParentObjectToToken[grd]) as string) + s);
            }

            if (this.FormulaInfoTable.ContainsKey(s))
                return ((FormulaInfo)this.FormulaInfoTable[s]).FormulaText;
            return string.Empty;
        }

        /// <summary>
        /// Strips at most one leading formula character and then at most one leading '+', so "=+A1"
        /// and "+A1" both reach DoParseFormula as "A1".
        /// </summary>
        public string ParseAndComputeFormula(string formula)
        {
            if ((formula.Length > 0) && (formula[0] == formulaChar))
            {
                formula = formula.Substring(1);
            }

            if ((formula.Length > 0) && (formula[0] == '+'))
            {
                formula = formula.Substring(1);
            }

            string tmp = DoParseFormula(formula);
            return DoComputeFormula(tmp);
        }

        public string ParseFormula(string formula)
        {
            if ((formula.Length > 0) && (formula[0] == formulaChar))
            {
                formula = formula.Substring(1);
            }

            if ((formula.Length > 0) && (formula[0] == '+'))
            {
                formula = formula.Substring(1);
            }

            return DoParseFormula(formula);
        }

        /// <summary>
        /// Expects text already produced by ParseFormula or DoParseFormula.
        /// </summary>
        public string ComputeFormula(string parsedFormula)
        {
            return DoComputeFormula(parsedFormula);
        }

        public bool ThrowCircularException
        {
            get { return throwCircularException; }
            set { throwCircularException = value; }
        }

        /// <summary>
        /// Grids registered as sheets share their family's table, so a formula key can be found
        /// from any grid in the family; other engines keep their own table. Either table is created
        /// on first access.
        /// </summary>
        public Hashtable FormulaInfoTable
        {
            get
            {
                if (IsSheet())
                {
                    GridSheetFamilyItem fi = CalcEngine.GetSheetFamilyItem(this.parentObject);
                    if (fi.FormulaInfoTable == null)
                        fi.FormulaInfoTable = new Hashtable();
                    return fi.FormulaInfoTable;
                }
                else
                {
                    if (this.formulaInfoTable == null)
                        this.formulaInfoTable = new Hashtable();
                    return this.formulaInfoTable;
                }
            }
        }

        private static bool IsEmptyString(string s)
        {
            if (s == null || s.Length == 0)
                return true;
            else
                return false;
        }

        public static char FormulaCharacter
        {
            get { return formulaChar; }
            set { formulaChar = value; }
        }

        /// <summary>
        /// True only after RegisterGridAsSheet has marked the family item of the current parent
        /// object.
        /// </summary>
        internal bool IsSheet()
        {
            GridSheetFamilyItem fi = CalcEngine.GetSheetFamilyItem(this.parentObject);
            return (fi != null) && fi.IsSheet;
        }

        /// <summary>
        /// While no family ID has been created, every model shares one lazily created default item.
        /// After that, each family ID gets its own item, created on first request.
        /// </summary>
        public static GridSheetFamilyItem GetSheetFamilyItem(ICalcData model)
        {
            if (sheetFamilyID != 0)
            {
                if (sheetFamilyItems == null)
                    sheetFamilyItems = new Hashtable();
                int id = (int)modelToSheetFamilyID[model];
                if (sheetFamilyItems[id] == null)
                {
                    sheetFamilyItems.Add(id, new GridSheetFamilyItem());
                }
                return sheetFamilyItems[id] as GridSheetFamilyItem;
            }
            else
            {
                if (defaultSheetFamilyItem == null)
                    defaultSheetFamilyItem = new GridSheetFamilyItem();
                return defaultSheetFamilyItem;
            }
        }

        /// <summary>
        /// Maps a cell key to a Hashtable whose keys are the formula cells Refresh recomputes when
        /// that cell changes. Sheets share the family's table.
        /// </summary>
        public Hashtable DependentCells
        {
            get
            {
                if (IsSheet())
                {
                    GridSheetFamilyItem fi = CalcEngine.GetSheetFamilyItem(this.parentObject);
                    if (fi.DependentCells == null)
                        fi.DependentCells = new Hashtable();
                    return fi.DependentCells;
                }
                else
                {
                    if (this.dependentCells == null)
                        this.dependentCells = new Hashtable();
                    return this.dependentCells;
                }
            }
        }

        /// <summary>
        /// Maps a formula cell key to a Hashtable whose keys are the cells
        /// UpdateDependenciesAndCell brings up to date before that cell. GridValueChanged adds an
        /// empty set for each new formula.
        /// </summary>
        public Hashtable DependentFormulaCells
        {
            get
            {
                if (IsSheet())
                {
                    GridSheetFamilyItem fi = CalcEngine.GetSheetFamilyItem(parentObject);
                    if (fi.DependentFormulaCells == null)
                        fi.DependentFormulaCells = new Hashtable();
                    return fi.DependentFormulaCells;
                }
                else
                {
                    if (dependentFormulaCells == null) dependentFormulaCells = new Hashtable();
                    return dependentFormulaCells;
                }
            }
        }

        /// <summary>
        /// Debug text showing the current cell key and the number of entries in DependentCells.
        /// </summary>
        public override string ToString()
        {
            return w.cg(-1150611171) + (currentCell == null ? w.cg(-1150611097) : currentCell.ToString()) + w.cg(-1150611080) + (DependentCells == null ? -1 : DependentCells.Count).ToString() + w.cg(-1150611164);
        }

        /// <summary>
        /// Binds a reference name to a model within a family and gives it a sheet token. A fixed
        /// text is removed from the name first, and the name is uppercased so it matches the
        /// uppercased formulas in ProcessSheetNames.
        /// </summary>
        public void RegisterGridAsSheet(string refName, ICalcData model, int sheetFamilyID)
        {
            refName = refName.Replace(w.cg(-1150611080), string.Empty);

            // The handler is attached here only when the model map already exists; the first
            // registration on a thread attaches nothing at this point.
            if (CalcEngine.modelToSheetFamilyID != null)
            {
                model.WireParentObject();
                model.ValueChanged += new ValueChangedEventHandler(GridValueChanged);
            }

            if (CalcEngine.modelToSheetFamilyID == null)
                CalcEngine.modelToSheetFamilyID = new Hashtable();

            // A model keeps the first family ID it was registered with.
            if (CalcEngine.modelToSheetFamilyID[model] == null)
                CalcEngine.modelToSheetFamilyID.Add(model, sheetFamilyID);

            GridSheetFamilyItem fi = CalcEngine.GetSheetFamilyItem(model);

            fi.IsSheet = true;
            string name = refName.ToUpper();
            if (fi.SheetNameToParentObject == null)
                fi.SheetNameToParentObject = new Hashtable();
            if (fi.TokenToParentObject == null)
                fi.TokenToParentObject = new Hashtable();
            if (fi.SheetNameToToken == null)
                fi.SheetNameToToken = new Hashtable();
            if (fi.ParentObjectToToken == null)
                fi.ParentObjectToToken = new Hashtable();
            string token;
            // Registering a name that already exists reuses its token and rebinds it to the new
            // model without creating a new token.
            if (fi.SheetNameToParentObject.ContainsKey(name))
            {
                token = (string)fi.SheetNameToToken[name];
                fi.TokenToParentObject[token] = model;
                fi.ParentObjectToToken[model] = token;
                return;
            }

            // A new token is the current sheetTokenCount wrapped in the same fixed delimiter on
            // both sides. The counter advances afterwards, so the first sheet gets number 0.
            string sSheet = w.cg(-1150611088) + CalcEngine.sheetTokenCount.ToString() + w.cg(-1150611088);

            CalcEngine.sheetTokenCount++;
            fi.TokenToParentObject.Add(sSheet, model);
            fi.SheetNameToToken.Add(name, sSheet);
            fi.SheetNameToParentObject.Add(name, model);
            fi.ParentObjectToToken.Add(model, sSheet);
        }

        /// <summary>
        /// Removes the name-to-model, name-to-token and token-to-model entries. The model's
        /// ParentObjectToToken entry and its family ID mapping remain.
        /// </summary>
        public static void UnregisterGridAsSheet(string refName, ICalcData model)
        {
            GridSheetFamilyItem fi = CalcEngine.GetSheetFamilyItem(model);

            string name = refName.ToUpper();
            if (fi.SheetNameToParentObject != null && fi.SheetNameToParentObject.ContainsKey(name))
            {
                fi.SheetNameToParentObject.Remove(name);
                string token = (string)fi.SheetNameToToken[name];
                fi.SheetNameToToken.Remove(name);
                fi.TokenToParentObject.Remove(token);
            }
        }

        /// <summary>
        /// Reacts to each cell edit in a wired grid. A formula cell is parsed if needed, computed,
        /// stored and written back; a formula overwritten by a plain value is forgotten. Either
        /// way, cells that depend on the edited cell are refreshed.
        /// </summary>
        private void GridValueChanged(object sender, ValueChangedEventArgs e)
        {
            if (IgnoreValueChanged)
                return;

            ICalcData grd = sender as ICalcData;

            // References in the formula then resolve against the grid that was edited.
            this.parentObject = sender as ICalcData;

            GridSheetFamilyItem fi = CalcEngine.GetSheetFamilyItem(grd);
            // Builds the cell key as the column label plus the row number, prefixed with the sheet
            // token when the family has sheet names, matching the keys in the formula and
            // dependency tables.
            string s = RangeInfo.GetAlphaLabel(e.ColIndex) + e.RowIndex.ToString();
            if (fi.SheetNameToParentObject != null)
            {
                s = (((fi.ParentObjectToToken[grd]) as string) + s);
            }

            bool ignoreValue;

            if (e.Value.Length > 0 && e.Value[0] == formulaChar)
            {
                this.currentCell = s;
                bool ok = true;
                FormulaInfo fi1;
                // An existing record is reparsed only when its text changed or its last parse
                // failed. If parsing fails, the exception message becomes the cell value and
                // computing is skipped.
                if (this.FormulaInfoTable.ContainsKey(s))
                {
                    fi1 = this.FormulaInfoTable[s] as FormulaInfo;
                    if (e.Value != fi1.FormulaText || fi1.ParsedFormula == null)
                    {
                        fi1.FormulaText = e.Value;
                        try
                        {
                            fi1.ParsedFormula = ParseFormula(e.Value);
                        }
                        catch (System.Exception excep)
                        {
                            fi1.ParsedFormula = null;
                            fi1.FormulaValue = excep.Message;
                            ok = false;
                        }
                    }
                    if (ok)
                        fi1.FormulaValue = ComputeFormula(fi1.ParsedFormula);
                    fi1.LastCalcID = calcID;
                }
                else
                {
                    fi1 = new FormulaInfo();
                    fi1.FormulaText = e.Value;

                    // A new formula starts with an empty prerequisite set so
                    // UpdateDependenciesAndCell recognizes it as a formula cell.
                    if (!this.DependentFormulaCells.ContainsKey(s))
                        this.DependentFormulaCells.Add(s, new Hashtable());

                    try
                    {
                        fi1.ParsedFormula = ParseFormula(e.Value);
                    }
                    catch (System.Exception excep)
                    {
                        fi1.FormulaValue = excep.Message;
                        ok = false;
                    }
                    if (ok)
                        fi1.FormulaValue = ComputeFormula(fi1.ParsedFormula);
                    fi1.LastCalcID = calcID;
                    FormulaInfoTable.Add(s, fi1);
                }
                // The computed value is written back with IgnoreValueChanged raised, so this write
                // does not call GridValueChanged again. The earlier flag value is restored
                // afterwards.
                ignoreValue = this.IgnoreValueChanged;
                this.IgnoreValueChanged = true;
                grd.SetValueRowCol(fi1.FormulaValue, e.RowIndex, e.ColIndex);
                this.IgnoreValueChanged = ignoreValue;
            }
            else if (!recalculatingRange && this.FormulaInfoTable.ContainsKey(s))
            {
                FormulaInfoTable.Remove(s);
                RemoveObsoleteDependency(s);
            }

            // Every formula that depends on this cell is recomputed.
            if (DependentCells.ContainsKey(s))
            {
                Refresh(s);
            }
        }

        /// <summary>
        /// Builds the key in the same form as the tokens made by RegisterGridAsSheet, with
        /// targetSheetID in place of the counter. It then starts a new calcID so each formula is
        /// recomputed at most once in this pass.
        /// </summary>
        public void PullUpdatedValue(int targetSheetID, int row, int col)
        {
            string s = w.cg(-1150611088) + targetSheetID.ToString() + w.cg(-1150611088) + RangeInfo.GetAlphaLabel(col) + row.ToString();

            UpdateCalcID();

            // A cell with no formula role just has its value copied from GetValueFromParentObject
            // into the parent grid, with the change event suppressed.
            if (!DependentFormulaCells.ContainsKey(s) && !FormulaInfoTable.ContainsKey(s))
            {
                string val = GetValueFromParentObject(s);
                bool OriginalIgnoreValue = this.IgnoreValueChanged;
                this.IgnoreValueChanged = true;
                parentObject.SetValueRowCol(val, row, col);
                this.IgnoreValueChanged = OriginalIgnoreValue;
            }
            else
                UpdateDependenciesAndCell(s);
        }

        /// <summary>
        /// Works depth first: every prerequisite in DependentFormulaCells is updated before cell1.
        /// A cell missing from that table returns at once, so only cells that GridValueChanged
        /// registered as formulas are recomputed.
        /// </summary>
        public void UpdateDependenciesAndCell(string cell1)
        {
            if (DependentFormulaCells.ContainsKey(cell1))
            {
                Hashtable ht = (Hashtable)DependentFormulaCells[cell1];
                foreach (string s in ht.Keys)
                {
                    UpdateDependenciesAndCell(s);
                }
            }
            else return;

            ICalcData originalParentObject = parentObject;

            GridSheetFamilyItem fi = CalcEngine.GetSheetFamilyItem(parentObject);
            // A sheet token in the key moves parentObject to that sheet's grid while the cell is
            // computed and written; the original grid is restored at the end.
            string sToken = GetTokenFromFormula(cell1);

            if (sToken.Length > 0)
            {
                parentObject = fi.TokenToParentObject[sToken] as ICalcData;
            }

            if (FormulaInfoTable.ContainsKey(cell1))
            {
                FormulaInfo fi1 = (FormulaInfo)FormulaInfoTable[cell1];
                // The LastCalcID check makes a cell shared by several chains compute only once per
                // calcID.
                if (fi1.LastCalcID != calcID)
                {
                    string original = currentCell;
                    this.currentCell = cell1;
                    fi1.FormulaValue = ComputeFormula(fi1.ParsedFormula);
                    //reset all dependent (down) cells so that they can be recalculated
                    if (DependentCells.ContainsKey(cell1))
                    {
                        Hashtable ht = (Hashtable)DependentCells[cell1];
                        foreach (string s in ht.Keys)
                        {
                            FormulaInfo f = FormulaInfoTable[s] as FormulaInfo;
                            if (f != null)
                                f.LastCalcID = System.Int32.MinValue;
                        }
                    }
                    fi1.LastCalcID = calcID;
                    this.currentCell = original;
                }
                bool originalValueChanged = IgnoreValueChanged;
                IgnoreValueChanged = true;
                int row = RowIndex(cell1);
		    	int col = ColIndex(cell1);
                // The value is written even when it was not recomputed, so the grid shows the
                // stored result.
                parentObject.SetValueRowCol(fi1.FormulaValue, row, col);
                IgnoreValueChanged = originalValueChanged;
            }

            parentObject = originalParentObject;
        }

        public bool RethrowParseExceptions
        {
            get
            {
                return rethrowParseExceptions;
            }
            set
            {
                rethrowParseExceptions = value;
            }
        }

        public bool CalculatingSuspended
        {
            get
            {
                return calculatingSuspended;
            }
            set
            {
                calculatingSuspended = value;
            }
        }

        public int MaximumRecursiveCalls
        {
            get { return maximumRecursiveCalls; }
            set { maximumRecursiveCalls = value; }
        }

        /// <summary>
        /// Recomputes every formula cell that depends on s, writes each result to its grid, and
        /// recurses into that cell's own dependents. For a chain A1 to B1 to C1, refreshing A1
        /// computes B1 and then Refresh("B1") computes C1.
        /// </summary>
        public void Refresh(string s)
        {
            if (CalculatingSuspended)
                return;
            // Past MaximumRecursiveCalls the call decrements the counter and returns without
            // recomputing, which bounds the depth of chains and cycles.
            if (recursiveCallCount > MaximumRecursiveCalls)
            {
                recursiveCallCount--;
                return;
            }
            if (DependentCells[s] != null)
            {
                Hashtable ht1 = (Hashtable)DependentCells[s];
                recursiveCallCount++;
                try
                {
                    GridSheetFamilyItem fi = CalcEngine.GetSheetFamilyItem(this.parentObject);

                    /*We use this checkCircularReference portion of the function
                     to be sure that no cells referenced in the formula
                     are the cell that is being calculated, which would
                     cause an infinite loop.  For example, a cell referencing itself*/
                    bool circularROk = checkCircularReference;
                    // checkCircularReference stays on while dependents are computed and is then
                    // restored to its earlier value.
                    checkCircularReference = true;
                    foreach (object o in ht1.Keys)
                    {
                        string s1 = o as string;
                        if (s1 != null)
                        {
                            ICalcData originalParentObject = parentObject;
                            // The key's sheet token picks the grid the dependent lives in;
                            // parentObject is put back after each dependent.
                            string sToken = GetTokenFromFormula(s1);

                            if (sToken.Length > 0)
                            {
                                parentObject = fi.TokenToParentObject[sToken] as ICalcData;
                            }

                            int row = RowIndex(s1);
                            int col = ColIndex(s1);
                            FormulaInfo fi1 = this.FormulaInfoTable[s1] as FormulaInfo;
                            if (fi1 != null)
                            {
                                string original = currentCell;
                                this.currentCell = s1;
                                fi1.FormulaValue = ComputeFormula(fi1.ParsedFormula);
                                fi1.LastCalcID = calcID;
                                this.currentCell = original;
                                bool ignoreChange = IgnoreValueChanged;
                                IgnoreValueChanged = true;
                                parentObject.SetValueRowCol(fi1.FormulaValue, row, col);
                                IgnoreValueChanged = ignoreChange;
                                Refresh(s1);
                            }

                            parentObject = originalParentObject;
                        }
                    }
                    checkCircularReference = circularROk;
                }
                finally
                {
                    recursiveCallCount--;
                }
            }
        }

        /// <summary>
        /// Builds keys without a sheet token, so it only reaches cells stored under unprefixed
        /// keys.
        /// </summary>
        public void RefreshRange(RangeInfo range)
        {
            for (int r = range.Top; r <= range.Bottom; r++)
            {
                for (int c = range.Left; c <= range.Right; c++)
                {
                    string s = RangeInfo.GetAlphaLabel(c) + r.ToString();
                    Refresh(s);
                }
            }
        }

        /// <summary>
        /// Writes each cell's current value back to it, which fires ValueChanged so
        /// GridValueChanged reparses and recomputes the formula cells. The recalculatingRange flag
        /// keeps those formulas from being dropped while this runs.
        /// </summary>
        public void RecalculateRange(RangeInfo range, ICalcData data)
        {
            recalculatingRange = true;
            for (int r = range.Top; r <= range.Bottom; r++)
            {
                for (int c = range.Left; c <= range.Right; c++)
                {
                    data.SetValueRowCol(data.GetValueRowCol(r, c), r, c);
                }
            }
            recalculatingRange = false;
        }

        /// <summary>
        /// Replaces each quoted literal with a placeholder made of quoteString, a running index and
        /// quoteString again, and returns a map from placeholder to the original literal with its
        /// quotes. Returns null when there is no quote. Hiding literals keeps the later uppercasing
        /// and operator rewriting from touching their text.
        /// </summary>
        private Hashtable DoExtractStrings(ref string mystr)
        {
            int idx, idx2;
            Hashtable strValues = null;
            string val;
            string sVal;
            int i;
            string DoubleQuoteChar = quoteString + quoteString;
            i = 0;

            idx = -1;
            if ((idx = mystr.IndexOf(quoteString)) > -1)
            {
                while ((idx > -1) && (idx < mystr.Length))
                {
                    if (strValues == null)
                        strValues = new Hashtable();
                    //find the ending quote
                    idx2 = idx + 1 < mystr.Length ? mystr.IndexOf(quoteString, idx + 1) : -1;
                    if (idx2 > -1)
                    {
                        val = quoteString + i.ToString() + quoteString;
                        // A quote immediately followed by another quote is treated as an escaped
                        // quote, and the search moves on to the next closing quote. Running out of
                        // text throws the errorNotCompleted message.
                        if ((idx2 < (mystr.Length - 2)) && (mystr[idx2 + 1] == quoteString[0]))
                        {
                            idx2 = mystr.IndexOf(quoteString, idx2 + 2);
                            if (idx2 == -1)
                                throw new ArgumentException(this.FormulaErrorStrings[errorNotCompleted]);
                        }
                        sVal = mystr.Substring(idx, idx2 - idx + 1);
                        strValues.Add(val, sVal);
                        sVal = sVal.Replace(DoubleQuoteChar, quoteString);
                        i++;
                        // replace the string with our placeholder
                        mystr = mystr.Substring(0, idx) + val + mystr.Substring(idx2 + 1);
                        // Searching resumes after the inserted placeholder, so the placeholder's
                        // own quotes are not treated as a new literal.
                        idx = idx + val.Length;
                        if (idx < mystr.Length)
                            idx = mystr.IndexOf(quoteString, idx);
                    }
                    else
                        throw new ArgumentException(this.FormulaErrorStrings[errorNotCompleted]);
                }
            }
            return strValues;
        }

        /// <summary>
        /// Puts the original literals back in place of their placeholders after parsing.
        /// </summary>
        private void ReplaceExtractedStrings(ref string mystr, Hashtable strVals)
        {
            foreach (string s in strVals.Keys)
                mystr = mystr.Replace(s, (string)strVals[s]);
        }


        /// <summary>
        /// Takes a formula with consistent parentheses and recursively evaluates
        /// the innermost parenthetical subformula.
        /// </summary>
        /// <param name="formula">An unparsed formula string</param>
        /// <returns>Parsed formula</returns>
        internal string DoParseFormula(string formula)
        {
            if (IsEmptyString(formula))
                return formula;
            // The alternative quote texts are normalized to quoteString before extraction, so
            // literals using them are also protected.
            formula = formula.Replace(this.quoteAlternative1, quoteString);
            formula = formula.Replace(this.quoteAlternative2, quoteString);
            int startParen; //index of the first ")" if any exist, else -1
            int endParen; //index of the "(" paired with startParen
            Hashtable lstStrings = DoExtractStrings(ref formula);
            // remove formula start char
            if ((formulaChar != 0) && (formulaChar == formula[0]))
                formula = formula.Substring(1);
            startParen = 0;
            // Uppercases with the invariant culture so cell references, named ranges and function
            // names match regardless of case or locale.
            formula = formula.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            formula = formula.Replace(w.cg(-1150611080), string.Empty);
            // These replacement texts are the same ones DoOperate later maps to the single
            // characters 'h' and 'f'.
            formula = formula.Replace(w.cg(-1150611128), w.cg(-1150611133));
            formula = formula.Replace(w.cg(-1150611110), w.cg(-1150610771));
            // A formula that is exactly a named range's name is replaced by that range's
            // definition.
            if (NamedRanges.ContainsKey(formula))
            {
                formula = ((string)NamedRanges[formula]).ToUpper();
            }
            //parse out sheet names
            if (formula.IndexOf('!') > -1)
            {
                GridSheetFamilyItem fi = CalcEngine.GetSheetFamilyItem(this.parentObject);

                if (fi.SheetNameToParentObject != null && fi.SheetNameToParentObject.Count > 0)
                {
                    try
                    {
                        ProcessSheetNames(ref formula);
                    }
                    catch (Exception e)
                    {
                        if (rethrowParseExceptions)
                            throw (e);
                        return e.Message;
                    }
                }
            }
            try
            {
                formula = ReplaceAbsoluteCellRef(formula);
            }
            catch (Exception e)
            {
                if (rethrowParseExceptions)
                    throw e;
                return e.Message;
            }

            // Each pass takes the first ')' and the nearest '(' before it, so the innermost group
            // is reduced first. In "(1+(2*3))" the first ')' is at index 7 and the nearest '('
            // before it is at index 3, so "2*3" is reduced before the outer group.
            while ((startParen = formula.IndexOf(')')) > -1)
            {
                endParen = formula.Substring(0, startParen).LastIndexOf('(');
                if (endParen == -1)
                    throw new ArgumentException(this.FormulaErrorStrings[errorParenMismatch]);
                // Empty parentheses, as in "NAME()", throw the errorParam message.
                if (endParen == startParen - 1)
                    throw new ArgumentException(this.FormulaErrorStrings[errorParam]);
                string temp = formula.Substring(endParen + 1, startParen - endParen - 1);
                // Substring(i, j) gets substring of length j starting at i
                // - so this gets expression in parens
                // A library function's name before '(' stays with its arguments as the group
                // "q" + V(arguments) + "$" + NAME + "]", which DoComputeFormula calls.
                int nameStart = endParen;
                // Walks back over letters and digits just before '(' to find a function name. In
                // "SUM(A1)" this yields "SUM"; a name that is not a library function leaves the
                // group as a plain subexpression.
                while (nameStart > 0 && char.IsLetterOrDigit(formula[nameStart - 1]))
                    nameStart--;
                string name = formula.Substring(nameStart, endParen - nameStart);
                if (name.Length > 0 && LibraryFunctions[name] != null)
                    formula = formula.Substring(0, nameStart) + "q" + V(DoOperate(temp)) + "$" + name + "]"
                        + formula.Substring(startParen + 1);
                else
                formula = formula.Substring(0, endParen)
                    + DoOperate(temp) + formula.Substring(startParen + 1);
            }
            // Any '(' still left after every ')' has been matched means unbalanced parentheses.
            if (formula.IndexOf('(') > -1)
                throw new ArgumentException(this.FormulaErrorStrings[errorParenMismatch]);

            string retVal = DoOperate(formula);   //formula can no longer contain '(' or ')'

            // Literals are restored only after all operator processing, so their contents never
            // reach DoOperate.
            if (lstStrings != null && lstStrings.Count > 0)
            {
                ReplaceExtractedStrings(ref retVal, lstStrings);
            }
            return retVal;
        }




        
        /// <summary>
        /// Takes a formula with no parentheses, and performs all the operations, reducing the
        /// statement to one value
        /// </summary>
        /// <param name="formula">Unparsed string (presumed to have no parentheses)</param>
        /// <returns>Parsed string</returns>
        private string DoOperate(string formula)
        {
            // Drops a single leading unary '+'.
            if ((formula.Length > 0) && (formula[0] == '+'))
                formula = formula.Substring(1);
            if (formula == w.cg(-1150610780))
                return formula;
            // Applied again because this method also handles single parenthesized groups.
            formula = ReplaceAbsoluteCellRef(formula);
            StringBuilder sb = new StringBuilder(formula);
            // Maps multi-character operators to single letters ('f', 'h', 'p', notEqualChar,
            // ifChar) and removes one fixed text, so every later pass scans single characters.
            formula = sb.Replace(w.cg(-1150610771), 'f'.ToString()).Replace(w.cg(-1150611133), 'h'.ToString()).
                Replace(w.cg(-1150610759), 'p'.ToString()).
                Replace(w.cg(-1150610768), string.Empty).Replace(this.notEqualString, this.notEqualChar.ToString()).Replace(this.ifString, this.ifChar.ToString()).ToString();
            bool contin = true;
            // Each call pairs an array of letters with an array of characters, position by
            // position. The calls run in precedence order, so later passes work on what earlier
            // ones produced: absolute-reference markers, then '~' with notEqualChar, then '*' and
            // '/', then '+' and '-', then comparisons, then IF. Once contin turns false, no
            // further pass runs.
            formula = DoBasicOperation(formula, new char[] { 't', 'v' }, new char[] { this.absoluteColumnChar, this.absoluteRowChar }, ref contin);
            formula = DoBasicOperation(formula, new char[] { '~' }, new char[] { this.notEqualChar }, ref contin);
            if (contin)
            {
                //multiplication (m) and division (d)
                formula = DoBasicOperation(formula, new char[] { 'm', 'd' }, new char[] { '*', '/' }, ref contin);
            }
            if (contin)
            {
                //then addition (a) and subtraction (s)
                formula = DoBasicOperation(formula, new char[] { 'a', 's' }, new char[] { '+', '-' }, ref contin);
            }
            if (contin)
            {
                //Next is the comparison operators
                formula = DoBasicOperation(formula, new char[] { 'l', 'g', 'e', 'k', 'j', 'o' },
                    new char[] { '<', '>', '=', 'f', 'h', 'p' }, ref contin);
            }
            if (contin)
            {
                //this is the logical function IF
                formula = DoBasicOperation(formula, new char[] { 'c' }, new char[] { this.ifChar }, ref contin);
            }
            return formula;
        }

        /// <summary>
        /// Replaces every registered sheet name followed by a fixed delimiter with that sheet's
        /// token, so references to other sheets carry the token that selects their grid.
        /// </summary>
        private void ProcessSheetNames(ref string formula)
        {
            GridSheetFamilyItem fi = CalcEngine.GetSheetFamilyItem(this.parentObject);
            foreach (string name in fi.SheetNameToToken.Keys)
            {
                string token = (string)fi.SheetNameToToken[name];
                string item = name.ToUpper() + w.cg(-1150611088);
                formula = formula.Replace(item, token);
            }
        }


        /// <summary>
        /// Converts absolute cell references like $B1 B$1 and $B$1 to B1
        /// </summary>
        /// <param name="mystr"></param>
        private string ReplaceAbsoluteCellRef(string mystr)
        {
            // Three passes, one for each absolute-reference text. An occurrence is replaced by a
            // single marker character only when a run of digits or decimal separators directly
            // precedes it, that run is not itself preceded by an uppercase letter, and at least
            // one digit follows it.
            int idx = 0;
            //find any $B1
            while (idx > -1 && (idx = mystr.IndexOf(this.absoluteColumnString, idx)) > -1)
            {
                int idx2 = idx;
                while (idx2 > 0 && (char.IsDigit(mystr[idx2 - 1]) || mystr[idx2 - 1] == ParseDecimalSeparator))
                    idx2--;
                if (idx2 != idx && (idx2 == 0 || !char.IsUpper(mystr[idx2 - 1])))
                {
                    int idx3 = idx + this.absoluteColumnString.Length;
                    while (idx3 < mystr.Length && System.Char.IsDigit(mystr[idx3]))
                        idx3++;
                    if (idx3 != idx + this.absoluteColumnString.Length)
                    {
                        mystr = mystr.Substring(0, idx) + this.absoluteColumnChar.ToString() + mystr.Substring(idx + this.absoluteColumnString.Length);
                    }
                }
                // Moving one character forward ensures the next IndexOf search makes progress
                // whether or not a replacement happened.
                idx++;
            }
            idx = 0;
            //find any B$1
            while (idx > -1 && (idx = mystr.IndexOf(this.absoluteRowString, idx)) > -1)
            {
                int idx2 = idx;
                while (idx2 > 0 && (char.IsDigit(mystr[idx2 - 1]) || mystr[idx2 - 1] == ParseDecimalSeparator))
                    idx2--;
                if (idx2 != idx && (idx2 == 0 || !char.IsUpper(mystr[idx2 - 1])))
                {
                    int idx3 = idx + this.absoluteRowString.Length;
                    while (idx3 < mystr.Length && System.Char.IsDigit(mystr[idx3]))
                        idx3++;
                    if (idx3 != idx + this.absoluteRowString.Length)
                    {
                        mystr = mystr.Substring(0, idx) + this.absoluteRowChar.ToString() + mystr.Substring(idx + this.absoluteRowString.Length);
                    }
                }
                idx++;
            }
            idx = 0;
            //find any $B$1
            while (idx > -1 && (idx = mystr.IndexOf(this.absoluteRowColumnString, idx)) > -1)
            {
                int idx2 = idx;
                while (idx2 > 0 && (char.IsDigit(mystr[idx2 - 1]) || mystr[idx2 - 1] == ParseDecimalSeparator))
                    idx2--;
                if (idx2 != idx && (idx2 == 0 || !char.IsUpper(mystr[idx2 - 1])))
                {
                    int idx3 = idx + this.absoluteRowColumnString.Length;
                    while (idx3 < mystr.Length && System.Char.IsDigit(mystr[idx3]))
                        idx3++;
                    if (idx3 != idx + this.absoluteRowColumnString.Length)
                    {
                        // In the combined row-and-column pass, the match is also replaced by
                        // absoluteColumnChar.
                        if (idx2 == -1 || !char.IsUpper(mystr[idx2]))
                        {
                            mystr = mystr.Substring(0, idx) + this.absoluteColumnChar.ToString() + mystr.Substring(idx + this.absoluteRowColumnString.Length);
                        }
                    }
                }
                idx++;
            }
            return mystr;
        }

        /// <summary>
        /// Removes each 'b' that lies outside every [ ] pair, scanning from the right. Going right
        /// to left, ']' lowers the count and '[' raises it, so a count of zero means outside all
        /// brackets.
        /// </summary>
        private string ReplaceIfAndNot(string s)
        {
            if (s.IndexOf('b') > -1)
            {
                int bracketCount = 0;
                for (int i = s.Length - 1; i > 0; i--)
                {
                    if (s[i] == ']')
                        bracketCount--;
                    else if (s[i] == '[')
                        bracketCount++;
                    else if (s[i] == 'b' && bracketCount == 0)
                    {
                        s = s.Remove(i, 1);
                    }
                }
            }
            return s;
        }

        /// <summary>
        /// Get the position of the outer-most operand, from left to right
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private int GetOuterMostOperand(string s)
        {
            // Returns the index of the first 'b' outside all [ ] pairs, scanning from the left, or
            // -1 if there is none. Going left to right, '[' raises the count and ']' lowers it.
            int retVal = -1;
            if (s.IndexOf('b') > -1)
            {
                int i;
                int bracketCount = 0;
                for (i = 0; i < s.Length; i++)
                {
                    if (s[i] == ']')
                        bracketCount--;
                    else if (s[i] == '[')
                        bracketCount++;
                    else if (s[i] == 'b' && bracketCount == 0)
                    {
                        retVal = i;
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Get the position of the inner-most operand, from right to left
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private int GetInnerMostOperand(string s)
        {
            // Returns the index of the last 'b' outside all [ ] pairs, scanning from the right
            // down to index 0, or -1 if there is none.
            int retVal = -1;
            if (s.IndexOf('b') > -1)
            {
                int bracketCount = 0;
                for (int i = s.Length-1; i >= 0; i--)
                {
                    if (s[i] == ']')
                        bracketCount--;
                    else if (s[i] == '[')
                        bracketCount++;
                    else if (s[i] == 'b' && bracketCount == 0)
                    {
                        retVal = i;
                        break;
                    }
                }
            }
            return retVal;
        }
    }
}
