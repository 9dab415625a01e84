namespace ScanToPDF.Plugin
{
    /// <summary>
    /// Where a value of the program's data file is kept: for the machine (all users) or for the person,
    /// and what it is.
    /// </summary>
    public enum DataType
    {
        Machine,
        Configuration,
        CustomData,
        XMLString,
        Person,
        Decimal,
    }
}
