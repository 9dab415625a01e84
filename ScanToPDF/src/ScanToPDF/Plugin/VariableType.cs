namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The type a captured text is converted to before it is kept as a variable.
    /// </summary>
    public enum VariableType
    {
        Unspecified,
        String,
        Number,
        Decimal,
        Date,
        Switch,
    }
}
