namespace ScanToPDF.UI
{
    /// <summary>
    /// Images of the activation key list: a bad key, a good key.
    /// </summary>
    public enum KeyStatusEnum
    {
        Bad,
        Good,
    }
}
