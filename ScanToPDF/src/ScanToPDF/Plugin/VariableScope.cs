namespace ScanToPDF.Plugin
{
    /// <summary>
    /// Where a value captured by a plug-in is kept as a variable.
    /// </summary>
    public enum VariableScope
    {
        /// <summary>Only while the step that captures it runs: no variable is written.</summary>
        Step,
        /// <summary>The program's global variables.</summary>
        Global,
        /// <summary>The output document's metadata.</summary>
        MetaData,
        /// <summary>The page's own variables.</summary>
        Page,
    }
}
