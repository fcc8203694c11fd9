using System.Collections;

namespace BraneRix.SignalProcessing.FunctionParsing
{
    /// <summary>
    /// A class, whose instance is used to store all the data regarding a family item, for a grid component.
    /// </summary>
    public class GridSheetFamilyItem
    {
        internal Hashtable sheetDependentCells = new Hashtable();
        internal Hashtable sheetDependentFormulaCells = new Hashtable();
        public Hashtable SheetNameToParentObject = new Hashtable();
        public Hashtable TokenToParentObject = new Hashtable();
        public Hashtable ParentObjectToToken = new Hashtable();
        public Hashtable SheetNameToToken = new Hashtable();
        internal Hashtable sheetFormulaInfoTable = new Hashtable();
        internal bool isSheeted = false;
    }
}
