using System.Collections.Generic;
using Vallator.Parsers;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// Asks the plug-ins for the value of a function called in an expression, with its evaluated arguments.
    /// </summary>
    public class EvaluateFunctionEventArgs : ScanToPDFBaseEventArgs
    {
        public EvaluateFunctionEventArgs(IScanToPDF scanToPDFInstance, string functionName, ParameterList functionParameters)
            : base(scanToPDFInstance)
        {
            FunctionName = functionName;
            FunctionParameters = functionParameters;
            UseOperandParameters = true;
            FunctionParams = new List<object>();
            foreach (Operand operand in functionParameters)
                FunctionParams.Add(operand.Value);
        }

        public string FunctionName { get; private set; }

        /// <summary>
        /// The arguments as operands (GetParameter and GetStringParameter count from 1).
        /// </summary>
        public ParameterList FunctionParameters { get; private set; }

        /// <summary>
        /// The same arguments as plain values.
        /// </summary>
        public IList<object> FunctionParams { get; private set; }

        /// <summary>
        /// True when FunctionParameters holds the arguments, as it does for a call in an expression.
        /// </summary>
        public bool UseOperandParameters { get; set; }

        public ScanToPDFDocument Document { get; set; }

        public ScanToPDFPage CurrentPage { get; set; }

        private object value;

        public object Value
        {
            get { return value; }
            set { this.value = value; HasValue = true; }
        }

        public bool HasValue { get; set; }
    }
}
