namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A variable that a plug-in makes known to the expression language (its value comes through plugInGetVariableValue).
    /// </summary>
    public class VariableDefinition
    {
        public VariableDefinition(string name, VariableDataType dataType)
        {
            Name = name;
            DataType = dataType;
        }

        public string Name { get; private set; }

        public VariableDataType DataType { get; private set; }
    }
}
