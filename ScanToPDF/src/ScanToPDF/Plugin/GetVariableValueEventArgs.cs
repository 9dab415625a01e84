namespace ScanToPDF.Plugin
{
    /// <summary>
    /// Asks the plug-ins for the value of a variable of the expression language.
    /// </summary>
    public class GetVariableValueEventArgs : ScanToPDFBaseEventArgs
    {
        public GetVariableValueEventArgs(IScanToPDF scanToPDFInstance, string variableName)
            : base(scanToPDFInstance)
        {
            VariableName = variableName;
        }

        public string VariableName { get; private set; }

        private object value;

        public object Value
        {
            get { return value; }
            set { this.value = value; HasValue = true; }
        }

        public bool HasValue { get; set; }

        /// <summary>
        /// The document the expression is evaluated for, if any.
        /// </summary>
        public ScanToPDFDocument Document { get; set; }

        /// <summary>
        /// The page the expression is evaluated for, if any.
        /// </summary>
        public ScanToPDFPage Page { get; set; }
    }
}
