namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The kind of value a variable of the expression language holds; the plug-ins name the same kinds in several ways.
    /// </summary>
    public enum VariableDataType
    {
        String,
        Integer,
        Number,
        Bool,
        Text = String,
        TextVar = String,
        VariableString = String,
        StringType = String,
        IntegerType = Integer,
        NumericData = Number,
    }
}
