/*
 * Compiles generated C# source at runtime into an in-memory assembly and creates an instance of
 * its class named "expression" as the evaluator of type T. Subclasses supply the source through
 * OnGenerateSource and may add references through OnAddAssembly, and Init runs compilation and
 * construction. ColumnFunctionParser rewrites bracketed names such as [a] into lookups on a values
 * dictionary, records each distinct name, and emits an Eval body that returns the rewritten
 * expression.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Reflection;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace BraneRix.SignalProcessing.FunctionParsing
{
    public abstract class FunctionParser<T>
    {
        protected abstract string OnGenerateSource();
        /// <summary>
        /// Stays at its default until Init both compiles the source and constructs the "expression"
        /// type.
        /// </summary>
        private T _evaluator;
        public T FunctionEvaluator
        {
            get { return _evaluator; }
        }

        protected virtual void OnAddAssembly(StringCollection assemblies)
        {

        }

        protected bool Init()
        {
            // User csharp compiler to create an in memory dll
            CodeDomProvider provider = CodeDomProvider.CreateProvider("CSharp");

            //Define the in memory dll
            System.CodeDom.Compiler.CompilerParameters parameters = new System.CodeDom.Compiler.CompilerParameters();
            parameters.GenerateInMemory = true;
            parameters.GenerateExecutable = false;
            // Define the assembly dependancies
            // Mono: file names are case-sensitive off Windows
            parameters.ReferencedAssemblies.Add("System.dll");
            // References this library's own assembly so the generated class can derive from the
            // evaluator base types declared here.
            parameters.ReferencedAssemblies.Add(typeof(FunctionParser<T>).Assembly.Location);
            // Runs before OnGenerateSource, so subclasses can add references without seeing the
            // generated text.
            OnAddAssembly(parameters.ReferencedAssemblies);
            // Generate the source code
            string sourceCode = OnGenerateSource();
            // Compile the source code
            CompilerResults result = provider.CompileAssemblyFromSource(parameters, sourceCode);
            // If there are no errors then compile was sucessful
            if (result.Errors.Count == 0 && result.CompiledAssembly != null)
            {
                Type expressionType;
                Assembly asm = result.CompiledAssembly;
                // Lookup the new expression class for the Evaluate method
                expressionType = asm.GetType("expression");
                // A true result only means compilation succeeded; if lookup or construction fails,
                // FunctionEvaluator keeps its earlier value.
                try
                {
                    if (expressionType != null) // OK.
                        _evaluator = (T)Activator.CreateInstance(expressionType);
                }
                catch (Exception)
                {
                }
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    ///<summary>
    ///Arithmetic function parser that can replace variable references with indexes into a dictionary of values
    ///This class define a parser capable of evaluating arithmetic function. 
    ///</summary>
    public class ColumnFunctionParser
        : FunctionParser<ColumnFunctionParser.ColumnFunctionEvaluator>
    {
        private string _function = string.Empty;
        private List<string> _variables = new List<string>();


        
        public abstract class ColumnFunctionEvaluator : FunctionBase
        {
            public abstract double Eval(Dictionary<string, double> values);
        }

        #region Initialization
        ///<summary>Parses the function and collects the variable references it contains</summary> 
        public bool Init(string function)
        {
            // Any exception, such as from ToLower on a null function, gives false; the variable
            // list has already been cleared by then.
            try
            {
                _variables.Clear();
                // Lowercasing happens before the rewrite, so "[Temp]" and "[temp]" both become the
                // key "temp".
                _function = ParseVariables(function.ToLower());
                
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        #endregion Initialization

        public string[] Variables
        {
            get { return _variables.ToArray(); }
        }

        private string ParseVariables(string function)
        {
            // The lazy .+? stops each match at the first ']': "[a]+[b]" becomes
            // values["a"]+values["b"]. A greedy match would instead take "a]+[b" as a single name.
            return Regex.Replace(function, @"\[(.+?)\]", new MatchEvaluator(ReplaceMethod), RegexOptions.IgnoreCase);
        }

        private string ReplaceMethod(Match match)
        {

            string name = match.Groups[1].Value;
            string result = string.Format("values[\"{0}\"]", name);
            // Each name is kept once, in order of first appearance, so Variables lists the
            // distinct inputs.
            if (!_variables.Contains(name))
            {
                _variables.Add(name);
            }
            return result;
        }




        protected override void OnAddAssembly(StringCollection assemblies)
        {}

        /// <summary>
        /// Reads _function, so Init(string) must run first; otherwise the body is "return ;".
        /// </summary>
        protected override string OnGenerateSource()
        {
            StringBuilder srcCode = new StringBuilder();
            srcCode.AppendLine("using System;");
            srcCode.AppendLine("using System.Collections.Generic;");
            srcCode.AppendLine("using BraneRix.SignalProcessing.FunctionParsing;");
            srcCode.AppendLine("class expression : ColumnFunctionParser.ColumnFunctionEvaluator");
            srcCode.AppendLine("{");
            srcCode.AppendLine("public expression(){}");
            srcCode.AppendLine("public override double Eval(Dictionary<string, double> values)");
            srcCode.AppendLine("{");
            srcCode.AppendLine("return " + _function + ";");
            srcCode.AppendLine("}");
            srcCode.AppendLine("}");
            return srcCode.ToString();
        }
    }
}
