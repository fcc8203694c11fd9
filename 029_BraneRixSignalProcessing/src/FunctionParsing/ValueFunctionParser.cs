using System;
using System.Linq;
using System.Text;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace BraneRix.SignalProcessing.FunctionParsing
{
    ///<summary>A parser that can generate a function of one variable "x" specified by the string at compile time<summary>
    /// <example>The example shows how to use this class
    /// <code>
    /// string funcX = "tan(6+x)";
    /// ValueFunctionParser funcParser = new ValueFunctionParser();
    /// if ( funcParser.Init(funcX) )
    /// {
    ///    return funcParser.FunctionEvaluator.Eval(x); // x = 1.5 for instance.
    /// }
    /// else
    /// {
    /// // Error
    /// }
    /// </code>
    /// </example>
    public class ValueFunctionParser
        : FunctionParser<ValueFunctionParser.ValueFunctionEvaluator>
    {

        /// <summary>Abstract base classof all Evaluators, generated at runtime from Function's String<summary>
        public abstract class ValueFunctionEvaluator : FunctionBase
        {
            ///<summary>Should implement a expression which returns the value of a function at a specific independent variable "x". <.summary> 
            public abstract double Eval(double x);
        }

        private string _function = string.Empty;

        ///<summary> Initializes the runtime Function(containing the math expressions represented by a string) which is generated at 
        /// compile time and returns bool<summary>
        ///<param name="function"> A valid math algorithm stored in a string<param> 
        public bool Init(string function)
        {
            if (string.IsNullOrEmpty(function))
                return false;
            // Only plain math tokens and the comparisons iif takes are accepted; member access (a dot before a name) is not.
            if (Regex.IsMatch(function, @"[^0-9a-zA-Z_\s+\-*/%^(),.<>=!&|?:]|\.\s*[a-zA-Z_]"))
                return false;
            _function = ParseFunction(function);
            return Init();
        }

        private string ParseFunction(string function)
        {
            return Regex.Replace(function.ToLower(), @"(x)\^([-]?[0-9]*[.]?[0-9]+)", "pow(${1}, ${2})");
        }

        protected override void OnAddAssembly(StringCollection assemblies)
        { }

        // Implementation of the code generation
        protected override string OnGenerateSource()
        {
            StringBuilder srcCode = new StringBuilder();
            srcCode.AppendLine("using System;");
            srcCode.AppendLine("using BraneRix.SignalProcessing.FunctionParsing;");
            srcCode.AppendLine("class expression : ValueFunctionParser.ValueFunctionEvaluator");
            srcCode.AppendLine("{");
            srcCode.AppendLine("public expression(){}");
            srcCode.AppendLine("public override double Eval(double x)");
            srcCode.AppendLine("{");
            srcCode.AppendLine("return " + _function + ";");
            srcCode.AppendLine("}");
            srcCode.AppendLine("}");
            return srcCode.ToString();
        }
    }
}
